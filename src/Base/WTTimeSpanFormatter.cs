using System;
using System.Globalization;

namespace GalviDex.Base
{
    /// <summary>
    /// Text form of durations. The unit ("d" days, "h" hours, "m" minutes, "s" seconds) gives the
    /// meaning of a plain number; "h:mm[:ss]" (hours may exceed 23) is read in any unit. Days are
    /// shown as a number, the other units as "h:mm:ss".
    /// </summary>
    public static class WTTimeSpanFormatter
    {
        public static TimeSpan Parse(string text, string unit)
        {
            if (!TryParse(text, unit, out TimeSpan result))
                throw new FormatException($"'{text}' is not a duration");
            return result;
        }

        public static bool TryParse(string text, string unit, out TimeSpan result)
        {
            result = TimeSpan.Zero;
            text = text?.Trim();
            if (string.IsNullOrEmpty(text))
                return false;

            var culture = CultureInfo.CurrentCulture;
            // A plain number is read in the unit; a unit other than "d", "h" or "m", null
            // included, means seconds.
            if (!text.Contains(":"))
            {
                // Uses the current culture: with unit "h", "1,5" in a comma-decimal culture is 1 h
                // 30 min.
                if (!double.TryParse(text, NumberStyles.Float, culture, out double value))
                    return false;
                result = unit == "d" ? TimeSpan.FromDays(value)
                       : unit == "h" ? TimeSpan.FromHours(value)
                       : unit == "m" ? TimeSpan.FromMinutes(value)
                       : TimeSpan.FromSeconds(value);
                return true;
            }

            string[] parts = text.Split(':');
            // Accepts "h:mm" or "h:mm:ss"; minutes are not range-checked, so "1:90" gives 2:30:00.
            if (parts.Length > 3 || !int.TryParse(parts[0], NumberStyles.Integer, culture, out int hours)
                || !int.TryParse(parts[1], NumberStyles.Integer, culture, out int minutes))
                return false;
            double seconds = 0;
            // Seconds may have a fraction, read in the current culture.
            if (parts.Length == 3 && !double.TryParse(parts[2], NumberStyles.Float, culture, out seconds))
                return false;
            result = new TimeSpan(hours, minutes, 0) + TimeSpan.FromSeconds(seconds);
            return true;
        }

        public static string ToDisplayString(this TimeSpan ts, string unit)
        {
            // Days show up to two decimals (36 h gives "1.5"). Other units truncate TotalHours, so
            // 26 h gives "26:00:00", and drop milliseconds. Abs keeps one sign: -1.5 h gives
            // "-1:30:00".
            return unit == "d"
                ? ts.TotalDays.ToString("0.##", CultureInfo.CurrentCulture)
                : $"{(int)ts.TotalHours}:{Math.Abs(ts.Minutes):00}:{Math.Abs(ts.Seconds):00}";
        }
    }

    /// <summary>
    /// Percent text ("25 %", "25%" or "25") as a fraction (0.25).
    /// </summary>
    public static class WTPercentValueFormatter
    {
        public static float Parse(string text)
        {
            if (!TryParse(text, out float result))
                throw new FormatException($"'{text}' is not a percent value");
            return result;
        }

        public static bool TryParse(string text, out float result)
        {
            bool ok = float.TryParse(text?.Replace("%", "").Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out result);
            // Also divides on failure, where result stays 0; "50 %" gives 0.5.
            result /= 100f;
            return ok;
        }
    }
}
