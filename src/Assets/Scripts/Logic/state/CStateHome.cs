/// <summary>
/// 大厅状态
/// </summary>
public class CStateHome : CStateBase
{
    public override void Enter()
    {
        MLPanelMgr.CloseAll();
        MLPanelMgr.Show(MLPanelMgr.Lobby, false);
    }
}
