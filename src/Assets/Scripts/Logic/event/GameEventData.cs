/// <summary>
/// 游戏事件数据
/// </summary>
public class GameEventData
{
    public int eventType;
    public object data;
}
