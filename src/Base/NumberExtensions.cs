using System;

namespace GalviDex.Base
{
    /// <summary>
    /// extensions of common number types
    /// </summary>
    public static class NumberExtensions
    {
        /// <summary>
        /// returns the percentage value as string
        /// with the % sign as suffix
        /// </summary>
        /// <param name="val">0-1 value</param>
        /// <returns></returns>
        public static string ToStringPercentage(this float val)
        {
            // e.g. 0.25 gives "25%"; the number uses the current culture's format.
            return (val * 100f) + "%";
        }

        // Common extensions for Integers
        public static Int32 CeilingOdd(this int n) { return n | 1; }
        /// <summary>
        /// Only 0 changes; negative values pass through.
        /// </summary>
        public static Int32 AtLeastOne(this int n) { return n == 0 ? 1 : n; }
        /// <summary>
        /// The arithmetic shift rounds down: 7 gives 3, -7 gives -4.
        /// </summary>
        public static Int32 Half(this int n) { return n >> 1; }

        public static double ToRadian(this double degree)
        {
            // e.g. 180 gives π.
            return (Math.PI * degree) / 180.0;
        }

        public static uint RotateLeft(this uint uiNumber, ushort shift)
        {
            // The shift works modulo 32, e.g. 0x80000001 rotated by 1 gives 0x00000003.
            return ((uiNumber >> (32 - shift)) |
                   (uiNumber << shift));
        }

        public static uint ReverseBytes(this uint uiNumber) {
            // e.g. 0x11223344 gives 0x44332211.
            return ((uiNumber & 0x000000FF) << 24) |
		           ((uiNumber >> 24) & 0x000000FF) |
		           ((uiNumber & 0x00FF0000) >> 8) |
		           ((uiNumber & 0x0000FF00) << 8);
        }
    }
}
