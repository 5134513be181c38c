namespace GAPLEProto
{
    /// <summary>
    /// 一张牌以哪一半接在牌链上: 左半, 右半, 双牌 (两半相同)
    /// </summary>
    public enum CardConnectType
    {
        BOTH = 0,
        LEFT = 1,
        RIGHT = 2,
    }
}
