namespace Game13
{
    /// <summary>
    /// 游戏 13 的房间根节点
    /// </summary>
    public class UIGame13Root : GameRoot<UIGame13Root>
    {
    }
}
