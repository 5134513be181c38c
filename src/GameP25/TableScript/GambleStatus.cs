/// <summary>
/// Joker Poker Gamble 可用的按钮 (服务器给出): 能押双倍, 不能押双倍; 都没有时只能押半注
/// </summary>
public enum GambleStatus
{
    GST_DOUBLECANBET = 1,
    GST_DOUBLENOTBET = 2,
}
