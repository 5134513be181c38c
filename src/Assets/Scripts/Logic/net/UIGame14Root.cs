/// <summary>
/// 游戏 14 的房间根节点
/// </summary>
public class UIGame14Root : GameRoot<UIGame14Root>
{
}
