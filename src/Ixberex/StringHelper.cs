using System;
using System.Globalization;

namespace Ixberex
{
    public static class StringHelper
    {
        private static readonly string[] s_Units = { "", "K", "M", "B", "T" };

        /// <summary>
        /// Short form of an amount: below 1000 with at most one decimal ("12.5"), above that with
        /// at most two decimals and a unit of thousands: K, M, B, T, then aa, ab, ... az, ba, ...
        /// (1234567 gives "1.23M").
        /// </summary>
        public static string MinifyFormat(this double value)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                return value.ToString(CultureInfo.InvariantCulture);
            }
            int unitIndex = 0;
            while (Math.Abs(Math.Round(value, unitIndex == 0 ? 1 : 2, MidpointRounding.AwayFromZero)) >= 1000)
            {
                value /= 1000;
                unitIndex++;
            }
            if (unitIndex == 0)
            {
                return value.ToString("0.#", CultureInfo.InvariantCulture);
            }
            return value.ToString("0.##", CultureInfo.InvariantCulture) + GetUnit(unitIndex);
        }

        private static string GetUnit(int index)
        {
            if (index < s_Units.Length)
            {
                return s_Units[index];
            }
            int letterIndex = index - s_Units.Length;
            char first = (char)('a' + letterIndex / 26);
            char second = (char)('a' + letterIndex % 26);
            return new string(new char[] { first, second });
        }
    }
}
