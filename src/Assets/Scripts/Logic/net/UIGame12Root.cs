namespace Game12
{
    /// <summary>
    /// 游戏 12 的房间根节点
    /// </summary>
    public class UIGame12Root : GameRoot<UIGame12Root>
    {
    }
}
