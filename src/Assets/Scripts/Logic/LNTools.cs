/// <summary>
/// 网络超时等通用处理
/// </summary>
public static class LNTools
{
    /// <summary>
    /// This is a LocKey value, so ExitToLogin can cast it back to find its message.
    /// </summary>
    public const int TimeOutErrorCode = (int)LocKey.KEY_NET_TIMEOUT;

    /// <summary>
    /// 关闭等待页, 带着原因回到登录
    /// </summary>
    public static void ExitToLogin(int errorCode)
    {
        MLPanelMgr.Close(MLPanelMgr.Wait);
        // If login is already the current state, only the wait panel closes.
        if (MainRoot.GetCurGameState() != "CStateLogin")
        {
            LoginManager.GetInstance().mBackLoginReason = LocManager.GetInstance().GetString((LocKey)errorCode);
            MainRoot.ChangeCtrl("CStateLogin", false);
        }
    }
}
