/// <summary>
/// 大老二的牌型 (CardDataManager 以 np 称之): 按大小排列, 五张牌的牌型 4..8 与 CardDataManager.end(Type) 的编号相同
/// </summary>
public enum Big2CardType
{
    /// <summary>
    /// Order is the ranking: CardDataManager compares types with &gt; and &lt;.
    /// </summary>
    zero,
    single,
    pair,
    triple,
    straight,
    flush,
    fullHouse,
    fourKind,
    SFlush,
}
