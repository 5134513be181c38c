/*
 * Shortens an amount by dividing it by 1000 up to three times and adding K, M or B. It then cuts
 * toward zero to the given number of decimals and drops trailing zeros: 999,999 with 1 decimal
 * gives 999.9K, and 5,000,000,000,000 gives 5000B.
 */
using System;
using System.Globalization;

namespace Valravik
{
    /// <summary>
    /// 金额的简写: 千 K, 百万 M, 十亿 B, 小数最多 decimals 位 (舍去多余的)
    /// </summary>
    public static class VT
    {
        private static readonly string[] UNITS = { "", "K", "M", "B" };

        public static string GetSimpleDecStrByLong(long value, int decimals)
        {
            decimal number = value;
            int unit = 0;
            while (Math.Abs(number) >= 1000 && unit < UNITS.Length - 1)
            {
                number /= 1000;
                unit++;
            }
            decimal scale = (decimal)Math.Pow(10, decimals);
            number = Math.Truncate(number * scale) / scale;
            return number.ToString("0." + new string('#', decimals), CultureInfo.InvariantCulture) + UNITS[unit];
        }
    }
}
