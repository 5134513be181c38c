namespace SuperDragonProto
{
    /// <summary>
    /// 滚轴上的龙: 空, 蓝, 黑, 红
    /// </summary>
    public enum DragonSymbolType
    {
        enDragon_EMPTY,
        enDragon_BLUE,
        enDragon_BLACK,
        enDragon_RED,
    }
}
