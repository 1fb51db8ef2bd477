/*
 * Small helpers over lists and string sequences: case-insensitive membership by default, in-place
 * element mapping, joining tokens with a separator, and testing whether a value is among a set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalviDex.Base
{
    /// <summary>
    /// common list extensions
    /// </summary>
    public static class ListExtensions
    {
        public static bool Contains(this IEnumerable<string> source, string toCheck, StringComparison comp = StringComparison.InvariantCultureIgnoreCase) {
            return source.Any(sstring => sstring.Equals(toCheck, comp));
        }

        /// <summary>
        /// Overwrites each element with the action's result and returns the same list, so calls can
        /// be chained.
        /// </summary>
        public static List<T> ForEachAsFor<T>(this List<T> source, Func<T, T> action) {
            for (Int32 index = 0; index < source.Count; index++) {
                source[index] = action.Invoke(source[index]);
            }
            return source;
        }

        public static string AsString(this IEnumerable<string> listOfTokens, string separator = ",") {
            return string.Join(separator, listOfTokens.ToArray());
        }

        /// <summary>
        /// Resolves to Enumerable.Contains with default equality, so strings here compare
        /// case-sensitively.
        /// </summary>
        public static bool IsOneOf<T>(this T self, params T[] elems) { return elems.Contains(self); }
        public static bool IsOneOf<T>(this T self, IEnumerable<T> elems) { return elems.Contains(self); }
    }
}
