/// <summary>
/// 游戏 8 的房间根节点
/// </summary>
public class UIGame8Root : GameRoot<UIGame8Root>
{
}
