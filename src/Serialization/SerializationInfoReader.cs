/*
 * Declares reads of stored entries by name, each returning one fixed type. Every value type here
 * has both a plain getter and a nullable getter, while string has only one because it can already
 * hold null. GetValue covers any type without its own getter.
 */
using System;

namespace Solribex.Serialization
{
    public interface SerializationInfoReader
    {
        bool GetBoolean(string name);
        byte GetByte(string name);
        char GetChar(string name);
        DateTime GetDateTime(string name);
        decimal GetDecimal(string name);
        double GetDouble(string name);
        float GetFloat(string name);
        Guid GetGuid(string name);
        short GetInt16(string name);
        int GetInt32(string name);
        long GetInt64(string name);
        bool? GetNullableBoolean(string name);
        byte? GetNullableByte(string name);
        char? GetNullableChar(string name);
        DateTime? GetNullableDateTime(string name);
        decimal? GetNullableDecimal(string name);
        double? GetNullableDouble(string name);
        float? GetNullableFloat(string name);
        Guid? GetNullableGuid(string name);
        short? GetNullableInt16(string name);
        int? GetNullableInt32(string name);
        long? GetNullableInt64(string name);
        sbyte? GetNullableSByte(string name);
        ushort? GetNullableUInt16(string name);
        uint? GetNullableUInt32(string name);
        ulong? GetNullableUInt64(string name);
        sbyte GetSByte(string name);
        ushort GetUInt16(string name);
        uint GetUInt32(string name);
        ulong GetUInt64(string name);
        string GetString(string name);
        /// <summary>
        /// Returns object, so the caller must cast or unbox the result. The type argument names the
        /// wanted type, since this one method serves every type without a dedicated getter.
        /// </summary>
        object GetValue(string name, Type type);
    }
}
