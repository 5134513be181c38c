/// <summary>
/// 游戏 9 的房间根节点
/// </summary>
public class UIGame9Root : GameRoot<UIGame9Root>
{
}
