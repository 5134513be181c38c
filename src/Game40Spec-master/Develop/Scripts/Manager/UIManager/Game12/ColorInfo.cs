/// <summary>
/// 彩票 4D/3D 的赔率种类 (房间赔率 roomOdds.betType), 与投注类型 LotteryProto.BetEvent 同值
/// </summary>
public class ColorInfo
{
    public enum BetType
    {
        IN_DA_4D = 801,
        IN_XIAO_4D,
        IN_GULOU_4D,
        IN_WEILOU_4D,
        IN_SHUNZI_4D,
        IN_DUIZI_4D,
        IN_FENGHUANG_4D,
        IN_TONGHUA_4D,
        IN_DA_3D,
        IN_XIAO_3D,
        IN_GULOU_3D,
        IN_WEILOU_3D,
        IN_SHUNZI_3D,
        IN_DUIZI_3D,
        IN_FENGHUANG_3D,
        IN_TONGHUA_3D,
    }
}
