/// <summary>
/// 点座位头像看玩家: 头像, 名字, 筹码
/// </summary>
public class UIGame4ProfilePage : UIPlayerProfilePage
{
    protected override string PageKey
    {
        get { return MLPanelMgr.Game4Profile; }
    }

    /// <summary>
    /// 自己
    /// </summary>
    public void onClickPlayerInfo()
    {
        ClientProto.AccountBaseInfo account = LoginManager.GetInstance().GetAccountBaseInfo();
        Show(account.icon, account.name, account.coin);
    }

    /// <summary>
    /// 座位上的别人
    /// </summary>
    public void onClickPlayer(ClientProto.RoomMember member)
    {
        Show(member.icon, member.name, member.jetton);
    }
}
