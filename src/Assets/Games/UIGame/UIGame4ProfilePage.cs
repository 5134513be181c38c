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
    /// 座位上的别人 (空座位没有人: 不开)
    /// </summary>
    public void onClickPlayer(ClientProto.RoomMember member)
    {
        if (member == null)
        {
            MLPanelMgr.Close(PageKey);
            return;
        }
        Show(member.icon, member.name, member.jetton);
    }
}
