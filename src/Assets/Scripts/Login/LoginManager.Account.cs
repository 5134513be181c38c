public sealed partial class LoginManager
{
    /// <summary>
    /// 没有连着服务器
    /// </summary>
    public bool IsOffline()
    {
        return WsNetMgr.GetNetStatus() != NetConnectStatus.enConnectStatus_Connected;
    }

    /// <summary>
    /// 正式包 (不是换皮包) 的登录: 可以带入超过身上的钱, 不够时去银行
    /// </summary>
    public bool IsNormalLoginType()
    {
        return LoginState == LoginHuanpi.Normal || LoginState == LoginHuanpi.Normal_Live;
    }

    /// <summary>
    /// 在比赛场中: 本程序没有比赛场
    /// </summary>
    public bool IsInMatchScene()
    {
        return false;
    }

    /// <summary>
    /// 当前支付方式是公司转账: 本程序没有这种支付方式
    /// </summary>
    public bool CurPayWayIsCompanyTransfer()
    {
        return false;
    }
}
