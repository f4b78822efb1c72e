using System;

namespace FENRAVO.Common.APIService
{
    public static class TimeSpanEx
    {
        /// <summary>
        /// Formats the span as total hours, minutes and seconds ("26:03:00"), with ".fff" milliseconds behind them when withMilliseconds.
        /// </summary>
        public static string FormatRushTime(this TimeSpan span, bool withMilliseconds)
        {
            // Days fold into the hours, so 1 day 2 h 3 min gives "26:03:00". "00" pads the hours
            // to at least two digits.
            return string.Format(withMilliseconds ? "{0:00}:{1:mm\\:ss\\.fff}" : "{0:00}:{1:mm\\:ss}", (int)span.TotalHours, span);
        }
    }
}
