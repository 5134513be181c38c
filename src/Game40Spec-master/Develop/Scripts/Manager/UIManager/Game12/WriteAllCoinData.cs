/*
 * Writes odds into a Text as a decimal: 15000 shows as 1.5, 10000 as 1.
 */
using System.Globalization;
using UnityEngine.UI;

/// <summary>
/// 彩票的赔率文本: 服务器的赔率以万分之一计, 显示为小数
/// </summary>
public static class WriteAllCoinData
{
    public static void ShowCoinText(Text text, long value)
    {
        text.text = (value / 10000.0).ToString("0.####", CultureInfo.InvariantCulture);
    }
}
