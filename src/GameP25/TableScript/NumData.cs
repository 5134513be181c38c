using System.Globalization;

/// <summary>
/// Gamble 上的数字: 一万起以千 (K) 为单位
/// </summary>
public static class NumData
{
    /// <summary>9999 -> 9,999; 12345 -> 12.3K</summary>
    public static string NumToTenThousand(long value)
    {
        if (value < 10000 && value > -10000)
        {
            return MoneyUtil.FormatMoney(value);
        }
        return (value / 100 / 10.0).ToString("#,0.#", CultureInfo.InvariantCulture) + "K";
    }
}
