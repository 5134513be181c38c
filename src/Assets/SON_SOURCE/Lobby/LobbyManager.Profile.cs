/*
 * Handles changes to the player's icon and name. Both commands send JSON requests, and both
 * replies go to a single handler that tells them apart by the reply's proto index. On success, the
 * handler writes the new value into the cached account from LoginManager, shows a localized tip,
 * and sends USERINFO_CHANGE.
 */
using UnityEngine;

public partial class LobbyManager
{
    private void RegisterProfileCmd()
    {
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_CHANGE_ICON, RspChangeUserInfo);
        // Shares its handler with CMD_CHANGE_ICON, because both replies parse as
        // SC_CMD_CHANGE_USERINFO.
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_CHANGE_NAME, RspChangeUserInfo);
    }

    /// <summary>
    /// 改头像
    /// </summary>
    public void SendCmd_ChangeIcon(string icon)
    {
        ClientProto.CS_CMD_CHANGE_ICON req = new ClientProto.CS_CMD_CHANGE_ICON();
        req.cmd = (int)ProtoIndexes.CMD_CHANGE_ICON;
        req.body = new ClientProto.CS_CMD_CHANGE_ICON_body();
        req.body.icon = icon;
        WsNetMgr.Send(JsonUtility.ToJson(req));
    }

    /// <summary>
    /// 改名字 (首次登录时起名也用它)
    /// </summary>
    public void SendCmd_CanngeAccname(string name)
    {
        ClientProto.CS_CMD_CHANGE_NAME req = new ClientProto.CS_CMD_CHANGE_NAME();
        req.cmd = (int)ProtoIndexes.CMD_CHANGE_NAME;
        req.body = new ClientProto.CS_CMD_CHANGE_NAME_body();
        req.body.name = name;
        WsNetMgr.Send(JsonUtility.ToJson(req));
    }

    private void RspChangeUserInfo(ShadowInfo info)
    {
        ClientProto.SC_CMD_CHANGE_USERINFO res = info.Parse<ClientProto.SC_CMD_CHANGE_USERINFO>();
        // On failure the cached account stays unchanged and no USERINFO_CHANGE event is sent.
        if (!res.body.result)
        {
            GameManager.ShowMessage(res.body.errmsg, GameManager.MessageType.enType_Box);
            return;
        }
        ClientProto.AccountBaseInfo account = LoginManager.GetInstance().GetAccountBaseInfo();
        if (account != null)
        {
            // Any proto other than CMD_CHANGE_ICON is treated as a name change.
            if (info.mProto == ProtoIndexes.CMD_CHANGE_ICON)
            {
                account.icon = res.body.icon;
            }
            else
            {
                account.name = res.body.name;
            }
        }
        GameManager.ShowMessage(LocManager.GetInstance().GetString(LocKey.KEY_PROFILE_CHANGE_OK), GameManager.MessageType.enType_Tip);
        // Runs even when no account is cached, in which case listeners receive null.
        GlobalEventNotify.GetInstance().Notify(EventKey.USERINFO_CHANGE, account);
    }
}
