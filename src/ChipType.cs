/// <summary>
/// 座位下注筹码上显示的类型 (mTypeArray 的下标; 3 是全下)
/// </summary>
public enum ChipType
{
    MIN_BLIND = 0,
    BIG_BLIND = 1,
    RIASE = 2,
    CHECK = 4,
    CALL = 5,
    FOLD = 6,
}
