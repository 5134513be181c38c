/// <summary>
/// 德州座位的显示方式: 自己旁观时空座显示坐下, 自己坐下后空座显示邀请
/// </summary>
public enum Game4PlayerMode
{
    enPlayerMode_Watch = 0,
    enPlayerMode_Game = 1,
}
