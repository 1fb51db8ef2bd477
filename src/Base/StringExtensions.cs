using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GalviDex.Base
{
    public static class StringExtensions
    {
        /// <summary>
        /// The first length characters, or the whole string when it is shorter.
        /// </summary>
        public static string Left(this string s, int length)
        {
            return s == null || s.Length <= length ? s : s.Substring(0, length);
        }

        /// <summary>
        /// The last length characters, or the whole string when it is shorter.
        /// </summary>
        public static string Right(this string s, int length)
        {
            return s == null || s.Length <= length ? s : s.Substring(s.Length - length);
        }

        /// <summary>
        /// "Name" gives "[Name]"; a name already in brackets is kept.
        /// </summary>
        public static string WrapSquareBrackets(this string s)
        {
            return s.StartsWith("[") && s.EndsWith("]") ? s : "[" + s + "]";
        }

        /// <summary>
        /// "[Name]" gives "Name"; other text is kept.
        /// </summary>
        public static string UnwrapSquareBrackets(this string s)
        {
            return Unwrap(s, '[', ']');
        }

        /// <summary>
        /// Removes one pair of enclosing double or single quotes.
        /// </summary>
        public static string UnwrapQuotes(this string s)
        {
            return Unwrap(Unwrap(s, '"', '"'), '\'', '\'');
        }

        private static string Unwrap(string s, char open, char close)
        {
            return s != null && s.Length >= 2 && s[0] == open && s[s.Length - 1] == close ? s.Substring(1, s.Length - 2) : s;
        }

        /// <summary>
        /// "A, B" gives ["A", "B"]: the parts trimmed, empty parts left out.
        /// </summary>
        public static List<string> SplitToList(this string s, char separator = ',')
        {
            return s.Split(separator).Select(part => part.Trim()).Where(part => part.Length > 0).ToList();
        }

        /// <summary>
        /// Index of the first character where the strings differ; the shorter length when one
        /// starts with the other, the length when they are equal.
        /// </summary>
        public static int FindFirstDiff(this string s, string other)
        {
            int length = System.Math.Min(s.Length, other.Length);
            int i = 0;
            while (i < length && s[i] == other[i])
                i++;
            return i;
        }

        public static bool EqualsIgnoringDiacriticsAndCase(this string s, string other)
        {
            return string.Compare(s, other, CultureInfo.InvariantCulture, CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreCase) == 0;
        }

        public static string Reverse(string s)
        {
            char[] chars = s.ToCharArray();
            System.Array.Reverse(chars);
            return new string(chars);
        }

        public static string ToInvariantString(this float value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string[] PrefixNames(string prefix, string[] names)
        {
            return names.Select(name => prefix + name).ToArray();
        }

        /// <summary>
        /// The text without the prefix when it starts with it, else the text itself.
        /// </summary>
        public static string TrimStart(this string s, string prefix, StringComparison comparison) =>
            s.StartsWith(prefix, comparison) ? s.Substring(prefix.Length) : s;

        /// <summary>
        /// The text for a debug line when the flag is set, else an empty string.
        /// </summary>
        public static string DebugStr(this bool flag, string text) => flag ? text : string.Empty;

        /// <summary>
        /// The character count times.
        /// </summary>
        public static string Repeat(this char c, int count)
        {
            return new string(c, count);
        }
    }
}
