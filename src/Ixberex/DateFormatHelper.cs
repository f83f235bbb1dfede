using System;
using System.Globalization;

namespace Ixberex
{
    public static class DateFormatHelper
    {
        /// <summary>
        /// "hh:mm:ss", the hours not wrapped at a day (90061 gives "25:01:01"); below 0 counts as
        /// 0.
        /// </summary>
        public static string FormatTime(int seconds)
        {
            seconds = Math.Max(0, seconds);
            return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }

        /// <summary>
        /// "hh:mm:ss", with whole days in front from one day on (90061 gives "1d 01:01:01"); below
        /// 0 counts as 0.
        /// </summary>
        public static string FormatRemainTime(long seconds)
        {
            seconds = Math.Max(0, seconds);
            long days = seconds / 86400;
            string time = string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600 % 24, seconds / 60 % 60, seconds % 60);
            if (days > 0)
            {
                return days + "d " + time;
            }
            return time;
        }

        /// <summary>
        /// One unit only, the largest that fits, days at most, with at most one decimal: 300 gives
        /// "5m", 5400 gives "1.5h", 172800 gives "2d".
        /// </summary>
        public static string FormatMaxUnitDayOutOne(int seconds)
        {
            if (seconds >= 86400)
            {
                return (seconds / 86400f).ToString("0.#", CultureInfo.InvariantCulture) + "d";
            }
            if (seconds >= 3600)
            {
                return (seconds / 3600f).ToString("0.#", CultureInfo.InvariantCulture) + "h";
            }
            if (seconds >= 60)
            {
                return (seconds / 60f).ToString("0.#", CultureInfo.InvariantCulture) + "m";
            }
            return seconds + "s";
        }
    }
}
