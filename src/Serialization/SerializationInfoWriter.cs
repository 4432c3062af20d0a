/*
 * Declares writes of values under names. The set of overloads matches the reader's getters,
 * pairing a plain and a nullable form for each value type, plus string. Two object overloads take
 * values of any other type, one of them with an explicit Type. C# picks the overload from each
 * argument's compile-time type, so the caller's declared type decides which AddValue runs.
 */
using System;

namespace Solribex.Serialization
{
    public interface SerializationInfoWriter
    {
        void AddValue(string name, bool value);
        void AddValue(string name, bool? value);
        void AddValue(string name, byte value);
        void AddValue(string name, byte? value);
        void AddValue(string name, char value);
        void AddValue(string name, char? value);
        void AddValue(string name, DateTime value);
        void AddValue(string name, DateTime? value);
        void AddValue(string name, decimal value);
        void AddValue(string name, decimal? value);
        void AddValue(string name, double value);
        void AddValue(string name, double? value);
        void AddValue(string name, float value);
        void AddValue(string name, float? value);
        void AddValue(string name, Guid value);
        void AddValue(string name, Guid? value);
        void AddValue(string name, short value);
        void AddValue(string name, short? value);
        void AddValue(string name, int value);
        void AddValue(string name, int? value);
        void AddValue(string name, long value);
        void AddValue(string name, long? value);
        void AddValue(string name, sbyte value);
        void AddValue(string name, sbyte? value);
        void AddValue(string name, ushort value);
        void AddValue(string name, ushort? value);
        void AddValue(string name, uint value);
        void AddValue(string name, uint? value);
        void AddValue(string name, ulong value);
        void AddValue(string name, ulong? value);
        void AddValue(string name, string value);
        /// <summary>
        /// A value held in an object variable lands here even when it is an int or another type
        /// with its own overload, because overload choice uses the static type.
        /// </summary>
        void AddValue(string name, object value);
        /// <summary>
        /// Takes the Type apart from the value, in the same shape as the Type argument of the
        /// reader's GetValue.
        /// </summary>
        void AddValue(string name, object value, Type type);        
    }
}
