/// <summary>
/// 当前所在功能
/// </summary>
public enum GameFunc
{
    enFunc_Default,
    /// <summary>七张扑克的机台列表: 离开机台后回到这里</summary>
    enFunc_SevenPage,
}
