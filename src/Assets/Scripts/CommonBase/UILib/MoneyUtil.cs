using System.Globalization;

/// <summary>
/// 金额显示: 千位用逗号分开
/// </summary>
public static class MoneyUtil
{
    public static string FormatMoney(long value)
    {
        return value.ToString("#,0", CultureInfo.InvariantCulture);
    }
}
