/*
 * Converts between DateTime and fixed or configurable string formats, counts seconds from a fixed
 * base date, and sorts dates into Italian-labelled recency groups. Every method is static. The two
 * view formats are process-wide mutable state changed through SetFormatDate and SetFormatDateTime,
 * so a change there alters DateFormatDate and both single-argument DateFormatDateTime overloads
 * for every caller. The parsing overloads use ParseExact and throw FormatException when the text
 * does not match the format exactly.
 */
using BridaTix.Common.Enums;
using System;
using System.Globalization;

namespace BridaTix.Common
{
    public class DateUtility
    {
        /// <summary>
        /// The all-digit formats are fixed width, so their strings sort as text in chronological
        /// order. FORMAT_ALL_NUMBERS is 17 characters long, and DateFormatNumbers(string)
        /// normalises its input to that length.
        /// </summary>
        private const string FORMAT_ALL_NUMBERS_ONLYDATE = "yyyyMMdd";
        private const string FORMAT_ALL_NUMBERS = "yyyyMMddHHmmssfff";
        private const string FORMAT_DATETIME_NUMBERS = "yyyyMMddHHmmss";
        private const string FORMAT_ALL_NUMBERS_ONLYHOUR = "yyyyMMddHH";
        private const string FORMAT_VIEW_ONLYDATE = "dd-MMM-yyyy";
        private const string FORMAT_OPRISK_DATE = "yyyy-MM-dd HH:mm:ss";
        

        /// <summary>
        /// Unlike the constants, these defaults can be replaced at runtime and are shared by all
        /// threads without locking.
        /// </summary>
        private static string _formatViewDatetime = "dd-MMM-yyyy HH:mm:ss";
        private static string _formatViewDate = "dd-MMM-yyyy";

        /// <summary>
        /// Selects the unit DateDiff converts a span into; GetOpRiskDate passes Second.
        /// </summary>
        private enum DateInterval
        {
            Second = 0,
            Minute = 1,
            Hour = 2,
            Day = 3,
            Week = 4,
            Month = 5,
            Quarter = 6,
            Year = 7
        }

        public static void SetFormatDate(string formatDate)
        {
            _formatViewDate = formatDate;
        }

        public static void SetFormatDateTime(string formatDateTime)
        {
            _formatViewDatetime = formatDateTime;
        }

        public static string DateFormatNumbers(DateTime date)
        {
            return date.ToString(FORMAT_ALL_NUMBERS);
        }

        /// <summary>
        /// Forces the input to exactly 17 characters before parsing: longer text is cut, and
        /// shorter text is right-padded with '0'. An 8-digit yyyyMMdd value gains nine zeros and
        /// parses as midnight with zero milliseconds. A 10-digit yyyyMMddHH value parses as the
        /// start of that hour. Null input throws NullReferenceException at Length.
        /// </summary>
        public static DateTime DateFormatNumbers(string date)
        {
            if (date.Length > FORMAT_ALL_NUMBERS.Length)
            {
                date = date.Substring(0, FORMAT_ALL_NUMBERS.Length);
            }
            if (date.Length < FORMAT_ALL_NUMBERS.Length)
            {
                date = date.PadRight(FORMAT_ALL_NUMBERS.Length, '0');
            }
            return DateTime.ParseExact(date, FORMAT_ALL_NUMBERS, CultureInfo.InvariantCulture);
        }

        public static DateTime DateOpriskFormat(string date)
        {
            return DateTime.ParseExact(date, FORMAT_OPRISK_DATE, CultureInfo.InvariantCulture);
        }

        public static string DateFormatNumbersOnlyDate(DateTime date)
        {
            return date.ToString(FORMAT_ALL_NUMBERS_ONLYDATE);
        }

        public static string DateFormatNumbersOnlyHour(DateTime date)
        {
            return date.ToString(FORMAT_ALL_NUMBERS_ONLYHOUR);
        }

        public static DateTime DateFormatNumbersOnlyDate(string date)
        {
            return DateTime.ParseExact(date, FORMAT_ALL_NUMBERS_ONLYDATE, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Formats with the current culture, so the MMM abbreviation follows the thread culture.
        /// DateFormatOnlyDate(string) also parses with CurrentCulture, so a round trip holds only
        /// while the culture stays the same.
        /// </summary>
        public static string DateFormatOnlyDate(DateTime date)
        {
            return date.ToString(FORMAT_VIEW_ONLYDATE);
        }

        public static string DateFormatOnlyDate(DateTime date, string formatString)
        {
            return date.ToString(formatString);
        }

        public static DateTime DateFormatOnlyDate(string date)
        {
            return DateTime.ParseExact(date, FORMAT_VIEW_ONLYDATE, CultureInfo.CurrentCulture);
        }

        public static DateTime DateFormatOnlyDate(string date, string formatString)
        {
            return DateTime.ParseExact(date, formatString, CultureInfo.CurrentCulture);
        }

        public static string DateFormatDateTime(DateTime date)
        {
            return date.ToString(_formatViewDatetime);
        }

        /// <summary>
        /// Unlike the one-argument overload, this one formats with the invariant culture, so month
        /// names and separators do not depend on the thread culture.
        /// </summary>
        public static string DateFormatDateTime(DateTime date, string format)
        {
            return date.ToString(format,CultureInfo.InvariantCulture);
        }

        public static string DateFormatDate(DateTime date)
        {
            return date.ToString(_formatViewDate);
        }

        /// <summary>
        /// Parses with the shared view format and the current culture; the overload that takes a
        /// format uses the invariant culture instead.
        /// </summary>
        public static DateTime DateFormatDateTime(string date)
        {
            return DateTime.ParseExact(date, _formatViewDatetime, CultureInfo.CurrentCulture);
        }

        public static DateTime DateFormatDateTime(string date, string format)
        {
            return DateTime.ParseExact(date, format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Counts whole seconds from midnight of day1 to date, truncated toward zero by the cast in
        /// DateDiff. Dates before day1 give negative values. DateTime.Kind is ignored, so local and
        /// UTC values are compared by ticks alone.
        /// </summary>
        public static long GetOpRiskDate(DateTime date)
        {
            var day1 = new DateTime(1990, 1, 1);
            return DateDiff(DateInterval.Second, day1, date);
        }

        /// <summary>
        /// Subtracts ticks into a TimeSpan and converts it by unit. Day-based units use whole days,
        /// with 7, 30, 90 and 365 days standing for week, month, quarter and year. A span of 100
        /// days and 5 hours gives Day 100, Week 14, Month 3, Quarter (100/30)/3 = 1 and Year 0.
        /// Hour, Minute and Second truncate the Total values.
        /// </summary>
        private static long DateDiff(DateInterval Interval, DateTime StartDate, DateTime EndDate)
        {

            long lngDateDiffValue = 0;
            var TS = new TimeSpan(EndDate.Ticks - StartDate.Ticks);

            switch (Interval)
            {
                case DateInterval.Day:
                    lngDateDiffValue = TS.Days;
                    break;
                case DateInterval.Hour:
                    lngDateDiffValue = (long)TS.TotalHours;
                    break;
                case DateInterval.Minute:
                    lngDateDiffValue = (long)TS.TotalMinutes;
                    break;
                case DateInterval.Month:
                    lngDateDiffValue = TS.Days / 30;
                    break;
                case DateInterval.Quarter:
                    lngDateDiffValue = (TS.Days / 30) / 3;
                    break;
                case DateInterval.Second:
                    lngDateDiffValue = (long)TS.TotalSeconds;
                    break;
                case DateInterval.Week:
                    lngDateDiffValue = TS.Days / 7;
                    break;
                case DateInterval.Year:
                    lngDateDiffValue = TS.Days / 365;
                    break;
            }
            return (lngDateDiffValue);
        }

        /// <summary>
        /// Checks ranges from newest to oldest and returns the first match: today, yesterday, since
        /// this week's Monday, since last week's Monday, since the 1st of this month, since the 1st
        /// of last month, since 1 January, otherwise Vecchie. Each label covers only what earlier
        /// checks left. Dates after today pass the week check and get Questa Settimana.
        /// </summary>
        public static string GetDateGroup(DateTime date)
        {
            if (date.Date == DateTime.Today)
                return "Oggi";

            // Adding one day turns yesterday into today, which is how the yesterday case is
            // detected.
            var yDay = date.AddDays(1);
            if (yDay.Date == DateTime.Today)
                return "Ieri";

            if (date.Date >= DateTime.Now.StartOfWeek(DayOfWeek.Monday).Date)
                return "Questa Settimana";

            // Stepping back seven days before taking the Monday gives last week's Monday. On a
            // Wednesday, for example, it lands on the Monday nine days earlier.
            if (date.Date >= DateTime.Now.AddDays(-7).StartOfWeek(DayOfWeek.Monday).Date)
                return "Settimana Scorsa";

            if (date.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
                return "Questo Mese";

            // AddMonths(-1) on the 1st of this month gives the 1st of last month, which in January
            // is December of the previous year.
            if (date.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1))
                return "Mese Scorso";

            if (date.Date >= new DateTime(DateTime.Now.Year, 1, 1))
                return "Quest'anno";


            //Vecchie
            return "Vecchie";
        }

        /// <summary>
        /// Maps the history filter to its label. FromBeginning and any value without a case fall
        /// through to default.
        /// </summary>
        public static string GetDateGroup(HistoryItems RefPeriod)
        {
            switch (RefPeriod)
            {
                case HistoryItems.Today:
                    return "Oggi";
                case HistoryItems.Yesterday:
                    return "Ieri";
                case HistoryItems.OneWeekAgo:
                    return "7 giorni";
                case HistoryItems.OneMonthAgo:
                    return "30 giorni";
                default:
                    return "Dall'inizio";
            }
        }

        /// <summary>
        /// FromBeginning returns DateTime.MinValue, so every date is on or after it. Any other
        /// value is used as a count of days back from now: a member whose numeric value is n yields
        /// midnight n days ago.
        /// </summary>
        public static DateTime GetDateGroupDate(HistoryItems period)
        {
            if (period == HistoryItems.FromBeginning)
            {
                return DateTime.MinValue.Date;
            }

            return DateTime.Now.AddDays(((int)period) * -1).Date;
        }

        /// <summary>
        /// Returns local time as 14 digits, without the milliseconds that
        /// DateFormatNumbers(DateTime) includes.
        /// </summary>
        public static string GetCurrentTimeNumbers()
        {
            return DateTime.Now.ToString(FORMAT_DATETIME_NUMBERS);
        }
    }
}
