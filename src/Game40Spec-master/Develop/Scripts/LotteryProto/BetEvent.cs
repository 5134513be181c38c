namespace LotteryProto
{
    /// <summary>
    /// 4D/3D 的投注类型 (大, 小, 单, 双 依次循环)
    /// </summary>
    public enum BetEvent
    {
        DA_4D = 801,
        XIAO_4D,
        GULOU_4D,
        WEILOU_4D,
        SHUNZI_4D,
        DUIZI_4D,
        FENGHUANG_4D,
        TONGHUA_4D,
        DA_3D,
        XIAO_3D,
        GULOU_3D,
        WEILOU_3D,
        SHUNZI_3D,
        DUIZI_3D,
        FENGHUANG_3D,
        TONGHUA_3D,
    }
}
