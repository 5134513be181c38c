/// <summary>
/// 登录状态: 登录场景与登录页
/// </summary>
public class CStateLogin : CStateBase
{
    public override void Enter()
    {
        MLPanelMgr.CloseAll();
        MLPanelMgr.Show(MLPanelMgr.Login, false);
        MLPanelMgr.Show(MLPanelMgr.LoginPage, false);
        LoginManager login = LoginManager.GetInstance();
        if (!string.IsNullOrEmpty(login.mBackLoginReason))
        {
            GameManager.ShowMessage(login.mBackLoginReason, GameManager.en.enType_Box);
            login.mBackLoginReason = string.Empty;
        }
    }
}
