/*
 * Kinds of action a chip pile came from, passed to Point3DChips.AddChips.
 */
namespace PointGame
{
    /// <summary>
    /// 筹码堆的来由
    /// </summary>
    internal enum enChipAct
    {
        NONE,
        MIN_BLIND,
        BIG_BLIND,
        CHECK,
        CALL,
        RIASE,
        FOLD,
    }
}
