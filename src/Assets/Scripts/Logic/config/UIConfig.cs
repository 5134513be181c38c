/// <summary>
/// 界面常量
/// </summary>
public static class UIConfig
{
    /// <summary>数字滚动的时间</summary>
    public const float NumberRunDuration = 1f;
}
