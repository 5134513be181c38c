/// <summary>
/// Joker Poker Gamble 的押法: 原注, 半注, 双倍
/// </summary>
public enum GambleBetType
{
    enGambleBetType_Normal,
    enGambleBetType_Half,
    enGambleBetType_Double,
}
