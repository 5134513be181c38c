/*
 * Runs the game 12 room. Start sets up the table chips, reads the chip values from the room-enter
 * JSON, selects the first one, sets the table's starting position and registers three response
 * listeners that OnDestroy removes. Each tap on a bet area sends one bet at once; chips are drawn
 * only when the server's successful answer arrives. Game start clears the table before
 * repositioning it, and stop bet repositions it again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game12
{
    /// <summary>
    /// 游戏 12 的房间: 点桌布上的投注区以选中的筹码下注 (子命令 1), 应答后该区显示筹码;
    /// 开始下注 (子命令 8) 桌布放平, 停止下注 (子命令 9) 桌布倾斜; 返回键离开房间
    /// </summary>
    public class UIGame12Root : GameRoot<UIGame12Root>
    {
        public const string GameId = "12";
        private const int SUBS_SEND_BET = 1;
        private const int SUBS_GAME_START = 8;
        private const int SUBS_GAME_STOP_BET = 9;

        [SerializeField]
        private UIGame12TableChips mTableChips;

        [SerializeField]
        private Button mBackButton;

        /// <summary>服务器给的筹码面额, 从小到大</summary>
        public long[] m_ServerCreditChip;

        /// <summary>下注用的筹码</summary>
        public long mSelectedChip;

        private void Start()
        {
            // The chip view is initialized before its first reposition a few steps later.
            mTableChips.Init();
            ClientProto.SC_CMD_ROOM_ENTER_body room = LobbyManager.GetInstance().GetRoomEnterBody();
            Game12Proto.TableInfo table = JsonUtility.FromJson<Game12Proto.TableInfo>(room.roomInfo.fixRoomPrivate);
            m_ServerCreditChip = table.creditChip;
            // An empty chip list leaves the selected chip at 0.
            mSelectedChip = m_ServerCreditChip.Length > 0 ? m_ServerCreditChip[0] : 0;
            mTableChips.Pos_ByH(false, false);
            mBackButton.onClick.AddListener(OnBackClick);
            WsNetMgr.RegisterLogicTypeResponseListener(GameId, SUBS_SEND_BET, OnSendBet);
            WsNetMgr.RegisterLogicTypeResponseListener(GameId, SUBS_GAME_START, OnGameStart);
            WsNetMgr.RegisterLogicTypeResponseListener(GameId, SUBS_GAME_STOP_BET, OnGameStopBet);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            WsNetMgr.UnRegisterLogicTypeResponseListener(GameId, SUBS_SEND_BET, OnSendBet);
            WsNetMgr.UnRegisterLogicTypeResponseListener(GameId, SUBS_GAME_START, OnGameStart);
            WsNetMgr.UnRegisterLogicTypeResponseListener(GameId, SUBS_GAME_STOP_BET, OnGameStopBet);
        }

        /// <summary>
        /// 选中投注区: 以选中的筹码下注
        /// </summary>
        public void SetSelBetIndex(int index)
        {
            Game12Proto.CS_SUBS_SEND_BET bet = new Game12Proto.CS_SUBS_SEND_BET();
            bet.betIndex = index;
            bet.betChip = mSelectedChip;
            // Nothing is drawn locally; the chip appears only when OnSendBet receives the server's
            // answer.
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GameId, SUBS_SEND_BET, JsonUtility.ToJson(bet));
        }

        private void OnSendBet(ShadowInfo info)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = info.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Game12Proto.SC_SUBS_SEND_BET res = JsonUtility.FromJson<Game12Proto.SC_SUBS_SEND_BET>(msg.body.privatedata);
            // LogicSeq is stored before the result check, so failed answers update it too.
            LogicSeq = res.logicSeq;
            if (!res.result)
            {
                GameManager.ShowMessage(res.errmsg, GameManager.MessageType.enType_Tip);
                return;
            }
            // The earlier total is derived from the answer: e.g. total 1500 after a bet of 500
            // means 1000 was on that area before.
            mTableChips.AddChip_V(res.betIndex, res.betChip, res.totalChip, res.totalChip - res.betChip);
        }

        private void OnGameStart(ShadowInfo info)
        {
            // Chips from the last round are cleared before the table is repositioned for betting.
            mTableChips.ClearTables();
            mTableChips.Pos_ByH(false, true);
        }

        private void OnGameStopBet(ShadowInfo info)
        {
            mTableChips.Pos_ByH(true, true);
        }

        private void OnBackClick()
        {
            LobbyManager.GetInstance().LeaveNumberGame(GameId);
        }
    }
}
