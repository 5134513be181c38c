/// <summary>
/// 游戏 25 的房间根节点
/// </summary>
public class UIGame25Root : GameRoot<UIGame25Root>
{
}
