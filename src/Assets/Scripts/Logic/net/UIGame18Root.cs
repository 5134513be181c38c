namespace Game18
{
    /// <summary>
    /// 游戏 18 的房间根节点
    /// </summary>
    public class UIGame18Root : GameRoot<UIGame18Root>
    {
    }
}
