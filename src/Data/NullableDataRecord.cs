/*
 * Extension readers that test IsDBNull before calling the matching typed getter on the same
 * ordinal. A database null comes back as a C# null, so the typed getter only sees non-null
 * columns. The ordinal i can come from MapColumnsIndexes.
 */
using System;
using System.Data;

namespace Solribex.Data
{
    public static class NullableDataRecord
    {
        public static bool? GetNullableBoolean(this IDataRecord record, int i)
        {
            // Casting null to bool? gives the conditional the type bool?, and the bool from
            // GetBoolean converts to it implicitly; the other value-type readers use the same
            // pattern.
            return record.IsDBNull(i) ? (bool?)null : record.GetBoolean(i);
        }

        public static byte? GetNullableByte(this IDataRecord record, int i)
        {
            return record.IsDBNull(i) ? (byte?)null : record.GetByte(i);
        }

        public static char? GetNullableChar(this IDataRecord record, int i)
        {
            return record.IsDBNull(i) ? (char?)null : record.GetChar(i);
        }

        public static DateTime? GetNullableDateTime(this IDataRecord record, int i)
        {
            return record.IsDBNull(i) ? (DateTime?)null : record.GetDateTime(i);
        }

        public static decimal? GetNullableDecimal(this IDataRecord record, int i)
        {
            return record.IsDBNull(i) ? (decimal?)null : record.GetDecimal(i);
        }

        public static double? GetNullableDouble(this IDataRecord record, int i)
        {
            return record.IsDBNull(i) ? (double?)null : record.GetDouble(i);
        }

        public static float? GetNullableFloat(this IDataRecord record, int i)
        {
            return record.IsDBNull(i) ? (float?)null : record.GetFloat(i);
        }

        public static short? GetNullableInt16(this IDataRecord record, int i)
        {
            return record.IsDBNull(i) ? (short?)null : record.GetInt16(i);
        }

        public static int? GetNullableInt32(this IDataRecord record, int i)
        {
            return record.IsDBNull(i) ? (int?)null : record.GetInt32(i);
        }

        public static long? GetNullableInt64(this IDataRecord record, int i)
        {
            return record.IsDBNull(i) ? (long?)null : record.GetInt64(i);
        }

        public static string GetNullableString(this IDataRecord record, int i)
        {
            // string is a reference type, so the null branch needs no cast.
            return record.IsDBNull(i) ? null : record.GetString(i);
        }

        public static object GetNullableValue(this IDataRecord record, int i)
        {
            // Unlike a bare GetValue, a null column gives null here and not DBNull.Value; non-null
            // values come back boxed as the provider reads them.
            return record.IsDBNull(i) ? null : record.GetValue(i);
        }
    }
}
