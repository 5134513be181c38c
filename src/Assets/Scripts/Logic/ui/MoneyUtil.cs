/*
 * Formats amounts with invariant-culture comma grouping and no decimals, so the output is the same
 * on every device locale.
 */
using System.Globalization;

/// <summary>
/// 金额显示
/// </summary>
public static class MoneyUtil
{
    /// <summary>千位分隔: 1234567 -> 1,234,567</summary>
    public static string FormatMoney(long value)
    {
        return value.ToString("N0", CultureInfo.InvariantCulture);
    }
}
