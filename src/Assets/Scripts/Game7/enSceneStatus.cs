namespace Game7
{
    /// <summary>
    /// 桌子的屏幕方向
    /// </summary>
    public enum enSceneStatus
    {
        HorizontalScreen,
        VerticalScreen,
    }
}
