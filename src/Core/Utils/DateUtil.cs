/*
 * Holds fixed date patterns and the helpers that format and parse with them. It also supplies the
 * current time in UTC and a local year-month stamp.
 */
using AlneVel.Core.Log;
using System;
using System.Globalization;

namespace AlneVel.Core.Utils
{
    public class DateUtil
    {

        public const string FORMAT_NORMAL = "dd-MM-yyyy";

        public const string FORMAT_NORMAL2 = "yyyy-MM-dd";

        public const string FORMAT_YEAR_MONTH = "yyyyMM";

        public static DateTime GetNowUtc() { return DateTime.UtcNow; }

        public static String Format(DateTime dt, String format) { return dt.ToString(format); }

        public static DateTime ParseToDateTime(String s)
        {
            // The match is exact, day first, with dashes. Any other shape throws FormatException.
            return DateTime.ParseExact(s, FORMAT_NORMAL, CultureInfo.CurrentCulture);
        }

        public static DateTime ParseToDateTime2(String s)
        {
            return DateTime.ParseExact(s, FORMAT_NORMAL2, CultureInfo.CurrentCulture);
        }

        public static DateTime? ParseToDateTime(int year, int month, int day)
        {
            try
            {
                return new DateTime(year, month, day);
            }
            catch (Exception e)
            {
                LogService.PageLog(e.Message);
                // Impossible parts, such as month 13 or day 30 of month 2, are logged and returned
                // as null instead of throwing.
                return null;
            }
        }

        public static String CurrentYearMonth()
        {
            // Uses local time, unlike GetNowUtc, and zero-pads the month, so month 3 gives the
            // year followed by 03.
            return DateTime.Now.ToString(FORMAT_YEAR_MONTH);
        }

    }
}
