/// <summary>
/// 游戏状态: 进入房间后由房间页接管 (大厅与其上的页面都关掉)
/// </summary>
public class CStateGame : CStateBase
{
    public override void Enter()
    {
        MLPanelMgr.CloseAll();
    }
}
