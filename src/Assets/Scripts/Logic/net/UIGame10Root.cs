/// <summary>
/// 游戏 10 的房间根节点
/// </summary>
public class UIGame10Root : GameRoot<UIGame10Root>
{
}
