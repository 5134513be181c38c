/// <summary>
/// 游戏 40 的房间根节点
/// </summary>
public class UIGame40Root : GameRoot<UIGame40Root>
{
}
