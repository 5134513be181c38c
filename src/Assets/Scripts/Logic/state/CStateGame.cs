/// <summary>
/// 游戏状态: 进入房间后由房间页接管
/// </summary>
public class CStateGame : CStateBase
{
    public override void Enter()
    {
        MLPanelMgr.Close(MLPanelMgr.Lobby);
    }
}
