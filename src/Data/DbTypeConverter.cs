/*
 * Maps CLR types to ADO.NET DbType values through one fixed table that holds each listed primitive
 * and its nullable form. GetDbType falls back to DbType.Binary for any unlisted type, while
 * TryGetDbType reports the miss by returning false.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Solribex.Data
{
    public static class DbTypeConverter
    {
        /// <summary>
        /// A nullable type maps to the same DbType as its underlying type; char, enums and arrays
        /// are not keys, so GetDbType gives them Binary.
        /// </summary>
        private static readonly Dictionary<Type, DbType> typeDictionary = new Dictionary<Type, DbType>()
        {
            { typeof(byte), DbType.Byte },
            { typeof(bool), DbType.Boolean },
            { typeof(DateTime), DbType.DateTime },
            { typeof(decimal), DbType.Decimal },
            { typeof(double), DbType.Double },
            { typeof(Guid), DbType.Guid },
            { typeof(short), DbType.Int16 },
            { typeof(int), DbType.Int32 },
            { typeof(long), DbType.Int64 },
            { typeof(sbyte), DbType.SByte },
            { typeof(float), DbType.Single },
            { typeof(string), DbType.String },
            { typeof(TimeSpan), DbType.Time },
            { typeof(ushort), DbType.UInt16 },
            { typeof(uint), DbType.UInt32 },
            { typeof(ulong), DbType.UInt64 },
            { typeof(byte?), DbType.Byte },
            { typeof(bool?), DbType.Boolean },
            { typeof(DateTime?), DbType.DateTime },
            { typeof(decimal?), DbType.Decimal },
            { typeof(double?), DbType.Double },
            { typeof(Guid?), DbType.Guid },
            { typeof(short?), DbType.Int16 },
            { typeof(int?), DbType.Int32 },
            { typeof(long?), DbType.Int64 },
            { typeof(sbyte?), DbType.SByte },
            { typeof(float?), DbType.Single },
            { typeof(TimeSpan?), DbType.Time },
            { typeof(ushort?), DbType.UInt16 },
            { typeof(uint?), DbType.UInt32 },
            { typeof(ulong?), DbType.UInt64 },
        };

        /// <summary>
        /// Example: typeof(long?) yields Int64 and typeof(byte[]) yields Binary; a null type throws
        /// from the dictionary lookup.
        /// </summary>
        public static DbType GetDbType(this Type type)
        {
            DbType d;
            if (typeDictionary.TryGetValue(type, out d))
            {
                return d;
            }
            else
            {
                return DbType.Binary;
            }
        }
        
        /// <summary>
        /// On a miss, dbType is set to default(DbType) and false is returned.
        /// </summary>
        public static bool TryGetDbType(this Type type, out DbType dbType)
        {
            return DbTypeConverter.typeDictionary.TryGetValue(type, out dbType);
        }
    }
}
