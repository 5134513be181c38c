/// <summary>
/// 登录状态: 登录场景与登录页; 回到登录的原因在登录场景连过一次之后显示
/// </summary>
public class CStateLogin : CStateBase
{
    /// <summary>
    /// Reason for returning to login, taken from LoginManager on Enter; empty means nothing is to
    /// be shown.
    /// </summary>
    private string mReason = string.Empty;

    /// <summary>
    /// Becomes true once the connection is seen in the Connecting state.
    /// </summary>
    private bool mConnectStarted;

    public override void Enter()
    {
        MLPanelMgr.CloseAll();
        MLPanelMgr.Show(MLPanelMgr.Login, false);
        MLPanelMgr.Show(MLPanelMgr.LoginPage, false);
        LoginManager login = LoginManager.GetInstance();
        mReason = login.mBackLoginReason;
        mConnectStarted = false;
        // Cleared at the source so each reason is shown at most once.
        login.mBackLoginReason = string.Empty;
    }

    public override void Update()
    {
        if (string.IsNullOrEmpty(mReason))
        {
            return;
        }
        // The message waits for a connect attempt to start and then end. Connecting then Connected
        // shows the box on the first later frame; a status that never reaches Connecting shows
        // nothing.
        if (WsNetMgr.GetNetStatus() == NetConnectStatus.enConnectStatus_Connecting)
        {
            mConnectStarted = true;
        }
        else if (mConnectStarted)
        {
            GameManager.ShowMessage(mReason, GameManager.MessageType.enType_Box);
            mReason = string.Empty;
        }
    }
}
