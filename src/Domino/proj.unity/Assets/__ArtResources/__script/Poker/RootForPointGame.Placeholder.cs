/// <summary>
/// 占位: 心跳读取的成员, 引入该游戏时删除
/// </summary>
public partial class RootForPointGame : GameRoot<RootForPointGame>
{
}
