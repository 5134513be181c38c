namespace Game20
{
    /// <summary>
    /// 游戏 20 的房间根节点
    /// </summary>
    public class UIGame20Root : GameRoot<UIGame20Root>
    {
    }
}
