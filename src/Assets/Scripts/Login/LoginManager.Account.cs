public sealed partial class LoginManager
{
    /// <summary>
    /// 没有连着服务器
    /// </summary>
    public bool IsOffline()
    {
        return WsNetMgr.GetNetStatus() != NetConnectStatus.enConnectStatus_Connected;
    }
}
