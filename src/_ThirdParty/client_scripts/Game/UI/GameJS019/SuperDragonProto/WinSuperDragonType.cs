/*
 * Win categories in declaration order, so NONE is 0, BLUE 1, BLACK 2, RED 3 and ANY 4.
 */
namespace SuperDragonProto
{
    /// <summary>
    /// 赢的类型 (赔付表的序号加一)
    /// </summary>
    public enum WinSuperDragonType
    {
        enWinSuperDragonType_NONE,
        enWinSuperDragonType_BLUE,
        enWinSuperDragonType_BLACK,
        enWinSuperDragonType_RED,
        enWinSuperDragonType_ANY,
    }
}
