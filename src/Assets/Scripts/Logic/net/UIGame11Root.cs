/// <summary>
/// 游戏 11 的房间根节点
/// </summary>
public class UIGame11Root : GameRoot<UIGame11Root>
{
}
