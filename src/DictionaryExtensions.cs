using System.Collections.Generic;
using System.Linq;

namespace Solribex
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Returns the key of the first entry whose value equals the given one. No such entry
        /// throws InvalidOperationException.
        /// </summary>
        public static TKey FindKeyByValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TValue value)
        {
            return dictionary.First(pair => EqualityComparer<TValue>.Default.Equals(pair.Value, value)).Key;
        }
    }
}
