/*
 * A name-keyed store of field values with their recorded types, filled by the GetObjectData of a
 * Serializable through the AddValue overloads and read back through the typed Get methods. Each
 * typed AddValue records the static type of the chosen overload, the object overload records
 * value.GetType(), and the three-argument overload records the type passed in. Names are unique:
 * adding one twice throws ArgumentException from the dictionary, and reading an absent name throws
 * KeyNotFoundException. Enumeration yields name and FieldInfo pairs, and SqlQueryFactory turns
 * those names into column lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Solribex.Serialization
{
    public class SerializationInfo : SerializationInfoReader, SerializationInfoWriter, IEnumerable<KeyValuePair<string, SerializationInfo.FieldInfo>>
    {
        /// <summary>
        /// Value is boxed, and Type is the recorded type, which stays nullable for a nullable
        /// overload even when Value is null; for example, AddValue("Age", (int?)null) stores Value
        /// null and Type int?.
        /// </summary>
        public class FieldInfo
        {
            public object Value { get; set; }
            public Type Type { get; set; }
        }

        /// <summary>
        /// Backing store for every add, read, count and enumeration, and it is never replaced after
        /// construction.
        /// </summary>
        private Dictionary<string, FieldInfo> _info;

        //
        // CONSTRUCTORS
        // ------------------------------------------------------------
        public SerializationInfo()
        {
            _info = new Dictionary<string, FieldInfo>();
        }

        //
        // STATIC
        // ------------------------------------------------------------
        public static SerializationInfo CreateFromInstance<T>(T instance) where T : Serializable
        {
            var info = new SerializationInfo();
            instance.GetObjectData(info);
            return info;
        }


        //
        // PROPERTIES
        // ------------------------------------------------------------
        public int Count
        {
            // Number of distinct names added; SqlQueryFactory uses it to presize its list and
            // builder.
            get { return _info.Count; }
        }

        //
        // SERIALIZATION WRITE
        // ------------------------------------------------------------
        public void AddValue(string name, byte value)
        {
            // Overload resolution picks the exact-type overload, so a byte argument lands here and
            // not in a wider or nullable one.
            _info.Add(name, new FieldInfo { Type = typeof(byte), Value = value });
        }

        public void AddValue(string name, bool? value)
        {
            // Boxing a non-null bool? stores a plain boxed bool, so Value.GetType() is bool while
            // Type still says bool?.
            _info.Add(name, new FieldInfo { Type = typeof(bool?), Value = value });
        }

        public void AddValue(string name, char value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(char), Value = value });
        }

        public void AddValue(string name, decimal? value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(decimal?), Value = value });
        }

        public void AddValue(string name, decimal value)
        {
            // Overloads exist for each primitive in plain and nullable form; a decimal argument
            // picks this one exactly, and a decimal? picks the one above.
            _info.Add(name, new FieldInfo { Type = typeof(decimal), Value = value });
        }

        public void AddValue(string name, DateTime? value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(DateTime?), Value = value });
        }

        public void AddValue(string name, DateTime value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(DateTime), Value = value });
        }

        public void AddValue(string name, char? value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(char?), Value = value });
        }

        public void AddValue(string name, byte? value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(byte?), Value = value });
        }

        /// <summary>
        /// A 1.5f argument lands here, while a plain 1.5 is a double and lands in the double
        /// overload.
        /// </summary>
        public void AddValue(string name, float value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(float), Value = value });
        }

        public void AddValue(string name, short value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(short), Value = value });
        }

        public void AddValue(string name, long value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(long), Value = value });
        }

        public void AddValue(string name, ushort value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(ushort), Value = value });
        }

        public void AddValue(string name, ulong value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(ulong), Value = value });
        }

        /// <summary>
        /// Chosen only when no typed overload fits, as for an enum, an array or a value of static
        /// type object. A null value is rejected because its type cannot be read, so nulls go
        /// through the three-argument overload.
        /// </summary>
        public void AddValue(string name, object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            _info.Add(name, new FieldInfo { Type = value.GetType(), Value = value });
        }

        public void AddValue(string name, string value)
        {
            // A null string is accepted and stored with Type string.
            _info.Add(name, new FieldInfo { Type = typeof(string), Value = value });
        }

        public void AddValue(string name, ulong? value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(ulong?), Value = value });
        }

        public void AddValue(string name, uint? value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(uint?), Value = value });
        }

        public void AddValue(string name, uint value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(uint), Value = value });
        }

        public void AddValue(string name, ushort? value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(ushort?), Value = value });
        }

        public void AddValue(string name, sbyte? value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(sbyte?), Value = value });
        }

        public void AddValue(string name, sbyte value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(sbyte), Value = value });
        }

        public void AddValue(string name, long? value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(long?), Value = value });
        }

        public void AddValue(string name, int? value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(int?), Value = value });
        }

        /// <summary>
        /// An int literal such as 5 lands here, since the exact int match beats the int?, long and
        /// other overloads it also converts to.
        /// </summary>
        public void AddValue(string name, int value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(int), Value = value });
        }

        public void AddValue(string name, short? value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(short?), Value = value });
        }

        public void AddValue(string name, Guid? value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(Guid?), Value = value });
        }

        public void AddValue(string name, Guid value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(Guid), Value = value });
        }

        public void AddValue(string name, float? value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(float?), Value = value });
        }

        public void AddValue(string name, double? value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(double?), Value = value });
        }

        public void AddValue(string name, double value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(double), Value = value });
        }

        public void AddValue(string name, bool value)
        {
            _info.Add(name, new FieldInfo { Type = typeof(bool), Value = value });
        }

        public void AddValue(string name, object value, Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            // value may be null here; only type is checked, so this records a null together with
            // an explicit type.
            _info.Add(name, new FieldInfo { Type = type, Value = value });
        }

        //
        // SERIALIZATION READ
        // ------------------------------------------------------------
        public bool GetBoolean(string name)
        {
            // Each typed reader unboxes with a cast, which needs the exact stored type. A value
            // added as int makes GetInt64 throw InvalidCastException, and a null stored value
            // makes a non-nullable reader throw NullReferenceException.
            return (bool)_info[name].Value;
        }

        public byte GetByte(string name)
        {
            return (byte)_info[name].Value;
        }

        public char GetChar(string name)
        {
            return (char)_info[name].Value;
        }

        public DateTime GetDateTime(string name)
        {
            return (DateTime)_info[name].Value;
        }

        public decimal GetDecimal(string name)
        {
            return (decimal)_info[name].Value;
        }

        public double GetDouble(string name)
        {
            return (double)_info[name].Value;
        }

        public float GetFloat(string name)
        {
            return (float)_info[name].Value;
        }

        public Guid GetGuid(string name)
        {
            return (Guid)_info[name].Value;
        }

        public short GetInt16(string name)
        {
            return (short)_info[name].Value;
        }

        public int GetInt32(string name)
        {
            // Example: after AddValue("Id", 7), GetInt32("Id") returns 7 and
            // GetNullableInt32("Id") returns 7 as int?.
            return (int)_info[name].Value;
        }

        public long GetInt64(string name)
        {
            return (long)_info[name].Value;
        }

        public bool? GetNullableBoolean(string name)
        {
            // Unboxing to bool? accepts null or a boxed bool, so values added through either the
            // bool or the bool? overload read back here; the other nullable readers behave the
            // same way.
            return (bool?)_info[name].Value;
        }

        public byte? GetNullableByte(string name)
        {
            return (byte?)_info[name].Value;
        }

        public char? GetNullableChar(string name)
        {
            return (char?)_info[name].Value;
        }

        public DateTime? GetNullableDateTime(string name)
        {
            return (DateTime?)_info[name].Value;
        }

        public decimal? GetNullableDecimal(string name)
        {
            return (decimal?)_info[name].Value;
        }

        public double? GetNullableDouble(string name)
        {
            return (double?)_info[name].Value;
        }

        public float? GetNullableFloat(string name)
        {
            return (float?)_info[name].Value;
        }

        public Guid? GetNullableGuid(string name)
        {
            return (Guid?)_info[name].Value;
        }

        public short? GetNullableInt16(string name)
        {
            return (short?)_info[name].Value;
        }

        public int? GetNullableInt32(string name)
        {
            return (int?)_info[name].Value;
        }

        public long? GetNullableInt64(string name)
        {
            return (long?)_info[name].Value;
        }

        public sbyte? GetNullableSByte(string name)
        {
            return (sbyte?)_info[name].Value;
        }

        public ushort? GetNullableUInt16(string name)
        {
            return (ushort?)_info[name].Value;
        }

        public uint? GetNullableUInt32(string name)
        {
            return (uint?)_info[name].Value;
        }

        public ulong? GetNullableUInt64(string name)
        {
            return (ulong?)_info[name].Value;
        }

        public sbyte GetSByte(string name)
        {
            return (sbyte)_info[name].Value;
        }

        public string GetString(string name)
        {
            // Returns null for a stored null and throws InvalidCastException for any non-string
            // value.
            return (string)_info[name].Value;
        }

        public ushort GetUInt16(string name)
        {
            return (ushort)_info[name].Value;
        }

        public uint GetUInt32(string name)
        {
            return (uint)_info[name].Value;
        }

        public ulong GetUInt64(string name)
        {
            return (ulong)_info[name].Value;
        }

        public object GetValue(string name, Type type)
        {
            // Returns the boxed value as stored, with no conversion.
            return _info[name].Value;
        }

        public IEnumerator<KeyValuePair<string, FieldInfo>> GetEnumerator()
        {
            // Enumerates the dictionary itself, so adding a value during enumeration throws
            // InvalidOperationException; the order is whatever the dictionary yields.
            return ((IEnumerable<KeyValuePair<string, FieldInfo>>)_info).GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Non-generic form for IEnumerable callers, yielding the same pairs as objects.
            return ((IEnumerable)_info).GetEnumerator();
        }
    }
}
