/// <summary>
/// 游戏 5 的房间根节点
/// </summary>
public class UIGame5Root : GameRoot<UIGame5Root>
{
}
