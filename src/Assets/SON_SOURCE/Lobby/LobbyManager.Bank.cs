/*
 * Bank and store traffic with the server. Each public method fills one ClientProto request,
 * serializes it with JsonUtility and sends it through WsNetMgr. The handlers registered in
 * RegisterBankCmd parse the replies and pass them on through GlobalEventNotify. Requests sent
 * through SendBankRequest raise the Wait panel, and only RspQueryBank and RspInsertBank close it,
 * so those requests rely on a reply arriving under one of the protocols those two handlers are
 * registered for. Several protocols share one handler, which switches on info.mProto and fills
 * just the matching field of a group result before raising a single event key.
 */
using UnityEngine;

public partial class LobbyManager
{
    private void RegisterBankCmd()
    {
        // Six query protocols share RspQueryBank and three write protocols share RspInsertBank. A
        // protocol added to either group also needs a case in its handler, because the default
        // branch parses anything it doesn't match as that group's last type.
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_BANK_RULE, RspBankRule);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_QUERY_BANK, RspQueryBank);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_QUERY_BANK_DEPOSIT, RspQueryBank);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_QUERY_BANK_WITHDRAW, RspQueryBank);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_QUERY_BANK_STATUS, RspQueryBank);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_QUERY_BANK_BONUS, RspQueryBank);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_QUERY_BANK_NAME_LENGTH, RspQueryBank);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_INSERT_BANK, RspInsertBank);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_DOING_DEPOSIT, RspInsertBank);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_DOING_WITHDRAW, RspInsertBank);
        // Both detail protocols parse as SC_CMD_QUERY_BANK_RECORD_DETAIL and raise
        // BANK_RECORD_DETAIL, so the two replies must share that shape.
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_QUERY_BANK_RECORD_DETAIL, RspRecordDetail);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_QUERY_NUMBERGAME_RECORD_DETAIL, RspRecordDetail);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_STORE_PURCHASE, RspStorePurchase);
    }

    /// <summary>
    /// 银行分页: 1 存款, 2 取款, 3 记录, 4 奖金; 第 1 页另答是否已绑卡. isLobby 为 false 时 tbcode 是所在房间
    /// </summary>
    public void QueryBankList(int page, bool isLobby, string tbcode)
    {
        ClientProto.CS_CMD_QUERY_BANK req = new ClientProto.CS_CMD_QUERY_BANK();
        req.cmd = (int)ProtoIndexes.CMD_QUERY_BANK;
        req.body = new ClientProto.CS_CMD_QUERY_BANK_body();
        // The fields are sent as given: page is not range-checked, and tbcode goes out even when
        // isLobby is true.
        req.body.page = page;
        req.body.isLobby = isLobby;
        req.body.tbcode = tbcode;
        // Going through SendBankRequest keeps the Wait panel up until RspQueryBank runs.
        SendBankRequest(JsonUtility.ToJson(req));
    }

    /// <summary>
    /// 可绑定的银行与各自的卡号长度
    /// </summary>
    public void QueryBankNameAndLength()
    {
        ClientProto.CS_CMD_QUERY_BANK_NAME_LENGTH req = new ClientProto.CS_CMD_QUERY_BANK_NAME_LENGTH();
        req.cmd = (int)ProtoIndexes.CMD_QUERY_BANK_NAME_LENGTH;
        SendBankRequest(JsonUtility.ToJson(req));
    }

    /// <summary>
    /// 绑定银行卡
    /// </summary>
    public void InsertBank(ClientProto.bankInfo info)
    {
        ClientProto.CS_CMD_INSERT_BANK req = new ClientProto.CS_CMD_INSERT_BANK();
        req.cmd = (int)ProtoIndexes.CMD_INSERT_BANK;
        req.body = new ClientProto.CS_CMD_INSERT_BANK_body();
        // Only these three bankInfo fields are copied, and no check is made on them here; the
        // reply returns to RspInsertBank.
        req.body.bankName = info.bankName;
        req.body.accNumber = info.accNumber;
        req.body.accName = info.accName;
        SendBankRequest(JsonUtility.ToJson(req));
    }

    /// <summary>
    /// 存款: 转账金额与转账日期 (yyyy-MM-dd)
    /// </summary>
    public void DoingDeposit(long amount, string date)
    {
        ClientProto.CS_CMD_DOING_DEPOSIT req = new ClientProto.CS_CMD_DOING_DEPOSIT();
        req.cmd = (int)ProtoIndexes.CMD_DOING_DEPOSIT;
        req.body = new ClientProto.CS_CMD_DOING_DEPOSIT_body();
        req.body.amount = amount;
        req.body.date = date;
        SendBankRequest(JsonUtility.ToJson(req));
    }

    /// <summary>
    /// 取款到绑定的银行卡, 取款密码由服务器核对
    /// </summary>
    public void DoingWithdraw(long amount, string password)
    {
        ClientProto.CS_CMD_DOING_WITHDRAW req = new ClientProto.CS_CMD_DOING_WITHDRAW();
        req.cmd = (int)ProtoIndexes.CMD_DOING_WITHDRAW;
        req.body = new ClientProto.CS_CMD_DOING_WITHDRAW_body();
        req.body.amount = amount;
        // The reply comes back under CMD_DOING_WITHDRAW and reaches RspInsertBank's default
        // branch, which also closes Wait.
        req.body.password = password;
        SendBankRequest(JsonUtility.ToJson(req));
    }

    /// <summary>
    /// 某天的存取明细; cmd 是大厅 (67) 或数字游戏 (88) 的明细协议
    /// </summary>
    public void QueryRecordDetail(int cmd, string date, int page)
    {
        ClientProto.CS_CMD_QUERY_BANK_RECORD_DETAIL req = new ClientProto.CS_CMD_QUERY_BANK_RECORD_DETAIL();
        // cmd comes from the caller instead of ProtoIndexes, so one body type serves both detail
        // protocols that are registered to RspRecordDetail.
        req.cmd = cmd;
        req.body = new ClientProto.CS_CMD_QUERY_BANK_RECORD_DETAIL_body();
        req.body.date = date;
        req.body.page = page;
        // This request is sent without SendBankRequest, so no Wait panel opens, which matches
        // RspRecordDetail closing none.
        WsNetMgr.Send(JsonUtility.ToJson(req));
    }

    /// <summary>
    /// 关闭银行页时告诉服务器
    /// </summary>
    public void OnBankPageClose()
    {
        ClientProto.CS_LOBBY_USERBANK_CLOSE req = new ClientProto.CS_LOBBY_USERBANK_CLOSE();
        req.cmd = (int)ProtoIndexes.CS_LOBBY_USERBANK_CLOSE;
        // This is sent directly, and RegisterBankCmd adds no listener for this protocol.
        WsNetMgr.Send(JsonUtility.ToJson(req));
    }

    /// <summary>
    /// 在座位上补充筹码
    /// </summary>
    public void SendAddChips(string gameId, long takeInJetton)
    {
        ClientProto.CS_CMD_ADD_CHIPS req = new ClientProto.CS_CMD_ADD_CHIPS();
        req.cmd = (int)ProtoIndexes.CMD_ADD_CHIPS;
        req.body = new ClientProto.CS_CMD_ADD_CHIPS_body();
        req.body.gameid = gameId;
        req.body.takeInJetton = takeInJetton;
        // No Wait panel is shown, and RegisterBankCmd registers no listener for CMD_ADD_CHIPS.
        WsNetMgr.Send(JsonUtility.ToJson(req));
    }

    /// <summary>
    /// 商店付款后把收据交给服务器验证, 服务器验证后加筹码
    /// </summary>
    public void SendStorePurchase(string productId, string receipt)
    {
        ClientProto.CS_CMD_STORE_PURCHASE req = new ClientProto.CS_CMD_STORE_PURCHASE();
        req.cmd = (int)ProtoIndexes.CMD_STORE_PURCHASE;
        req.body = new ClientProto.CS_CMD_STORE_PURCHASE_body();
        req.body.productId = productId;
        req.body.receipt = receipt;
        WsNetMgr.Send(JsonUtility.ToJson(req));
    }

    // 银行请求等应答时锁住界面, 收到应答时解锁
    private void SendBankRequest(string msg)
    {
        // Every caller of this helper relies on RspQueryBank or RspInsertBank to close Wait again.
        MLPanelMgr.Show(MLPanelMgr.Wait, false);
        WsNetMgr.Send(msg);
    }

    private void RspBankRule(ShadowInfo info)
    {
        // The rule reply is passed on without touching Wait, since no rule request in this class
        // goes through SendBankRequest.
        BankRuleResult result = new BankRuleResult();
        result.bankRule = info.Parse<ClientProto.SC_CMD_BANK_RULE>();
        GlobalEventNotify.GetInstance().Notify(EventKey.BANK_RULE, result);
    }

    private void RspQueryBank(ShadowInfo info)
    {
        // Wait closes before parsing, so it comes down whichever registered proto arrived.
        MLPanelMgr.Close(MLPanelMgr.Wait);
        // A fresh result is made for each reply and only the field matching info.mProto is set.
        // BANK_QUERY listeners must therefore read the field for the reply they expect.
        QueryGroupResult result = new QueryGroupResult();
        switch (info.mProto)
        {
            case ProtoIndexes.CMD_QUERY_BANK:
                result.queryBank = info.Parse<ClientProto.SC_CMD_QUERY_BANK>();
                break;
            case ProtoIndexes.CMD_QUERY_BANK_DEPOSIT:
                result.queryBankDeposit = info.Parse<ClientProto.SC_CMD_QUERY_BANK_DEPOSIT>();
                break;
            case ProtoIndexes.CMD_QUERY_BANK_WITHDRAW:
                result.queryBankWithdraw = info.Parse<ClientProto.SC_CMD_QUERY_BANK_WITHDRAW>();
                break;
            case ProtoIndexes.CMD_QUERY_BANK_STATUS:
                result.queryBankStatus = info.Parse<ClientProto.SC_CMD_QUERY_BANK_STATUS>();
                break;
            case ProtoIndexes.CMD_QUERY_BANK_BONUS:
                result.queryBankBonus = info.Parse<ClientProto.SC_CMD_QUERY_BANK_BONUS>();
                break;
            default:
                // Of this handler's six registrations, only CMD_QUERY_BANK_NAME_LENGTH is left to
                // reach this branch.
                result.queryBankNameLength = info.Parse<ClientProto.SC_CMD_QUERY_BANK_NAME_LENGTH>();
                break;
        }
        GlobalEventNotify.GetInstance().Notify(EventKey.BANK_QUERY, result);
    }

    private void RspInsertBank(ShadowInfo info)
    {
        MLPanelMgr.Close(MLPanelMgr.Wait);
        InsertGroupResult result = new InsertGroupResult();
        switch (info.mProto)
        {
            case ProtoIndexes.CMD_INSERT_BANK:
                result.insertBank = info.Parse<ClientProto.SC_CMD_INSERT_BANK>();
                break;
            case ProtoIndexes.CMD_DOING_DEPOSIT:
                result.doingDeposit = info.Parse<ClientProto.SC_CMD_DOING_DEPOSIT>();
                break;
            default:
                // Only CMD_DOING_WITHDRAW, the third registration, lands here.
                result.doingWithdraw = info.Parse<ClientProto.SC_CMD_DOING_WITHDRAW>();
                break;
        }
        GlobalEventNotify.GetInstance().Notify(EventKey.BANK_INSERT, result);
    }

    private void RspRecordDetail(ShadowInfo info)
    {
        // The reply is parsed and passed on unchanged; there is no Wait to close, because
        // QueryRecordDetail never opens it.
        GlobalEventNotify.GetInstance().Notify(EventKey.BANK_RECORD_DETAIL, info.Parse<ClientProto.SC_CMD_QUERY_BANK_RECORD_DETAIL>());
    }

    private void RspStorePurchase(ShadowInfo info)
    {
        ClientProto.SC_CMD_STORE_PURCHASE res = info.Parse<ClientProto.SC_CMD_STORE_PURCHASE>();
        // On failure the server's errmsg is shown in a box, and coin and user info are left
        // untouched.
        if (!res.body.result)
        {
            GameManager.ShowMessage(res.body.errmsg, GameManager.MessageType.enType_Box);
            return;
        }
        // The server's coin figure goes to SetTwoCoin first, so the account info read afterwards
        // for USERINFO_CHANGE follows that call. The success tip comes last.
        LoginManager.GetInstance().SetTwoCoin(res.body.coin);
        GlobalEventNotify.GetInstance().Notify(EventKey.USERINFO_CHANGE, LoginManager.GetInstance().GetAccountBaseInfo());
        GameManager.ShowMessage(LocManager.GetInstance().GetString(LocKey.KEY_STORE_PURCHASE_OK), GameManager.MessageType.enType_Tip);
    }
}
