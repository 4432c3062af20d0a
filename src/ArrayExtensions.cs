/*
 * Extension helpers for arrays and sequences: joining two arrays into a new one, finding where the
 * first or every element matches a predicate, comparing sequences where either side may be null,
 * and writing a sequence as a comma-separated string inside braces. Each method stands alone, and
 * none of them shares state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Solribex
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// Allocates a new array of the combined length and leaves both inputs unchanged. Because
        /// array2 is params, a.Concat(x, y) appends the loose items. A null array1 or array2 throws
        /// when its Length is read.
        /// </summary>
        public static T[] Concat<T>(this T[] array1, params T[] array2)
        {
            var result = new T[array1.Length + array2.Length];
            Array.Copy(array1, result, array1.Length);
            Array.Copy(array2, 0, result, array1.Length, array2.Length);
            return result;
        }

        /// <summary>
        /// Returns the zero-based position of the first match and stops enumerating there. It
        /// returns -1 when nothing matches or the source is empty.
        /// </summary>
        public static int IndexOf<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (predicate == null) throw new ArgumentNullException("predicate");
            int index = 0;
            foreach (TSource element in source)
            {
                if (predicate(element)) return index;

                index++;
            }
            return -1;
        }

        /// <summary>
        /// This is an iterator method, so the null checks run only when enumeration starts, not at
        /// the call. Positions come back lazily in ascending order.
        /// </summary>
        public static IEnumerable<int> IndexesOf<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (predicate == null) throw new ArgumentNullException("predicate");
            int index = 0;
            foreach (TSource element in source)
            {
                if (predicate(element))
                {
                    yield return index;
                }

                index++;
            }
        }

        /// <summary>
        /// Two nulls, or the same instance, compare equal. A single null is unequal. Otherwise
        /// elements are compared in order with the default equality comparer.
        /// </summary>
        public static bool NullableSequenceEqual<TSource>(this IEnumerable<TSource> first, IEnumerable<TSource> second)
        {
            if (ReferenceEquals(first, second)) return true;
            if (first == null || second == null) return false;
            return first.SequenceEqual(second);
        }

        /// <summary>
        /// For example, {1, 2} gives "{ 1, 2 }": the trailing ", " is trimmed before " }" is added.
        /// An empty source gives "{ }", and a null item throws on ToString.
        /// </summary>
        public static string StringJoin<T>(this IEnumerable<T> source)
        {
            var sb = new StringBuilder("{ ");
            var i = 0;

            foreach (var item in source)
            {
                sb.Append(item.ToString());
                sb.Append(", ");
                i++;
            }

            if (i > 0)
            {
                sb.Remove(sb.Length - 2, 2);
                sb.Append(" }");
            }
            else
            {
                sb.Append("}");
            }

            return sb.ToString();
        }
    }
}
