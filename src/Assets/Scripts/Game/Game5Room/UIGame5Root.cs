/*
 * Runs the 2D table page. Start collects the seat objects by name, subscribes to GAME_MESSAGE,
 * ROOM_ENTER and CHAT, and lays out seats from LobbyManager's stored room-enter body.
 * OnGameMessage sends each message, by its runtime type, to one of four handlers. Each handler
 * first copies the message's logicSeq into LogicSeq, then finds seats by chair among the active
 * seat objects. The event listeners live until OnDestroy, while the back button listener follows
 * OnEnable and OnDisable.
 */
using System.Collections.Generic;
using ClientProto;
using DominoProto;
using Game5;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 多米诺 (游戏 5) 的 2D 牌桌: 进房应答的座位, 发牌, 下注, 比牌结果, 房间里的聊天, 返回页
/// </summary>
public class UIGame5Root : GameRoot<UIGame5Root>
{
    // 座位预制体里的名字: 自己的位置是 "PlayerInfo_0 (0)"
    private const string SeatName = "PlayerInfo_0 ({0})";
    /// <summary>
    /// All seven seat objects are collected whatever the room size, and UpdateRoom uses only the
    /// first mRoomCount of them.
    /// </summary>
    private const int MaxSeat = 7;

    [SerializeField]
    private Transform mPlayerRoot;
    /// <summary>
    /// Read by index with no clamping, so the index must lie inside the array set in the inspector.
    /// </summary>
    [SerializeField]
    private GameObject[] mFivePlayerPosition;
    [SerializeField]
    private GameObject[] mSevenPlayerPosition;
    [SerializeField]
    private Sprite[] mEmojAllSpriteLists;
    // 轮到自己时的下注条: 按钮在它下面 (同 3D 牌桌)
    [SerializeField]
    private GameObject mUserBar;
    [SerializeField]
    private Button mBackButton;

    // 点了哪个座位 (UIGame5Player 按名字写入)
    public int mCurSitNum = -1;

    /// <summary>
    /// Filled in Start in seat-name order, so index i is the seat named with i.
    /// </summary>
    private List<UIGame5Player> mGamePlayerList = new List<UIGame5Player>();
    /// <summary>
    /// The room's maxmember as of the last UpdateRoom.
    /// </summary>
    private int mRoomCount;
    /// <summary>
    /// minGold read from the room's fixRoomPrivate JSON during UpdateRoom.
    /// </summary>
    private long mMinGold;
    private DominoUserBar mUserBarScp;

    protected override void Awake()
    {
        base.Awake();
        // Built in Awake so it already exists when OnNoticeBet first uses it.
        mUserBarScp = new DominoUserBar(mUserBar);
    }

    private void OnEnable()
    {
        // Added on enable and removed on disable, so repeated show and hide never stacks handlers.
        mBackButton.onClick.AddListener(OnBackClick);
    }

    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnBackClick);
    }

    private void Start()
    {
        for (int i = 0; i < MaxSeat; i++)
        {
            // Every name from "(0)" to "(6)" must exist under mPlayerRoot. Otherwise Find returns
            // null and GetComponent throws.
            mGamePlayerList.Add(mPlayerRoot.Find(string.Format(SeatName, i)).GetComponent<UIGame5Player>());
        }
        // These are removed only in OnDestroy, not in OnDisable, so a hidden but living page still
        // receives the events.
        GlobalEventNotify.GetInstance().AddEventListener(EventKey.GAME_MESSAGE, OnGameMessage);
        GlobalEventNotify.GetInstance().AddEventListener(EventKey.ROOM_ENTER, OnRoomEnter);
        GlobalEventNotify.GetInstance().AddEventListener(EventKey.CHAT, OnChat);
        mUserBar.SetActive(false);
        // Covers a page opened fresh by RspRoomEnter, which sends ROOM_ENTER only to a page that
        // was already open.
        UpdateRoom();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Uses the getter that does not create an instance, and skips removal when it returns
        // null.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(EventKey.GAME_MESSAGE, OnGameMessage);
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(EventKey.ROOM_ENTER, OnRoomEnter);
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(EventKey.CHAT, OnChat);
        }
    }

    public int GetCurrentRoomTotalCount()
    {
        return mRoomCount;
    }

    public GameObject GetFivePlayerPosition(int index)
    {
        return mFivePlayerPosition[index];
    }

    public GameObject GetSevenPlayerPosition(int index)
    {
        return mSevenPlayerPosition[index];
    }

    public long GetHistoryMinGold()
    {
        return mMinGold;
    }

    public void ShowTips(string tips)
    {
        GameManager.ShowMessage(tips, GameManager.MessageType.enType_Tip);
    }

    private void OnRoomEnter(int eventId, object data)
    {
        UpdateRoom();
    }

    /// <summary>
    /// 按进房应答摆座位: 自己坐下时从自己的座位数起, 没坐下时空座位可以坐
    /// </summary>
    private void UpdateRoom()
    {
        SC_CMD_ROOM_ENTER_body body = LobbyManager.GetInstance().GetRoomEnterBody();
        mRoomCount = body.roomInfo.maxmember;
        // fixRoomPrivate is a JSON string parsed as DominoProto.FixRoomTexasInfo.
        mMinGold = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(body.roomInfo.fixRoomPrivate).minGold;
        int myChair = LobbyManager.GetInstance().GetMyChairID();
        // A negative chair means the player has not sat down, so every seat shows in watch mode.
        PointGame.PlayerMode mode = myChair < 0 ? PointGame.PlayerMode.enPlayerMode_Watch : PointGame.PlayerMode.enPlayerMode_Game;
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            // Seats with an index of mRoomCount or more get false. In a 5-seat room, seats 5 and 6
            // get false and are skipped below.
            mGamePlayerList[i].SetMode(mode, i < mRoomCount);
            if (i < mRoomCount)
            {
                // Rotates chairs so seat 0 is the player's own. With myChair 3 in a 5-seat room,
                // seats 0 to 4 show chairs 3, 4, 0, 1, 2. A watcher (-1) counts from 0, so seat i
                // shows chair i.
                int chair = (Mathf.Max(myChair, 0) + i) % mRoomCount;
                mGamePlayerList[i].SetPosition();
                mGamePlayerList[i].SetRoomMember(LobbyManager.GetMember(body, chair), chair, body.roomid);
            }
        }
    }

    // 房间里的聊天: 说话人座位上的气泡
    private void OnChat(int eventId, object data)
    {
        SC_CMD_CHAT chat = (SC_CMD_CHAT)data;
        foreach (UIGame5Player player in mGamePlayerList)
        {
            // Only active seats are checked, and every active seat whose user matches gets the
            // bubble.
            if (player.gameObject.activeSelf && player.GetUserID() == chat.body.playerId)
            {
                // An emoji-type chat passes true, and the content is then looked up among
                // mEmojAllSpriteLists.
                player.TalkByParam(chat.body.content.type == LobbyManager.CHAT_TYPE_EMOJ, chat.body.content.tent, mEmojAllSpriteLists);
            }
        }
    }

    private UIGame5Player GetPlayer(int chair)
    {
        foreach (UIGame5Player player in mGamePlayerList)
        {
            // Returns the first active seat holding that chair, or null if there is none. Every
            // caller checks for null.
            if (player.gameObject.activeSelf && player.ChairID == chair)
            {
                return player;
            }
        }
        return null;
    }

    private void OnGameMessage(int eventId, object data)
    {
        // Data that is not a GameEventData is ignored, as are message types not listed below.
        GameEventData msg = data as GameEventData;
        if (msg == null)
        {
            return;
        }
        if (msg.data is SC_SUBS_SEND_HAND_CARD)
        {
            OnSendHandCard((SC_SUBS_SEND_HAND_CARD)msg.data);
        }
        else if (msg.data is SC_SUBS_NOTICE_BET)
        {
            OnNoticeBet((SC_SUBS_NOTICE_BET)msg.data);
        }
        else if (msg.data is SC_SUBS_SEND_BET)
        {
            OnSendBet((SC_SUBS_SEND_BET)msg.data);
        }
        else if (msg.data is SC_SUBS_COMP_CARDS_RES)
        {
            OnCompCardsRes((SC_SUBS_COMP_CARDS_RES)msg.data);
        }
    }

    /// <summary>
    /// 发牌: 自己的牌正面, 别人的牌背面; 上一局的下注收起
    /// </summary>
    private void OnSendHandCard(SC_SUBS_SEND_HAND_CARD msg)
    {
        LogicSeq = msg.logicSeq;
        int myChair = LobbyManager.GetInstance().GetMyChairID();
        foreach (int chair in msg.chairs)
        {
            UIGame5Player player = GetPlayer(chair);
            if (player != null)
            {
                player.SetPlayerPlay(true);
                // Resets the seat's jetton state to the enum's default value before the new hand.
                player.SetMyJettonState(default(UIGame5PlayerChip.JettonState));
                player.SetStartTurnChip();
                // Only the player's own chair gets the real cards. Other chairs get hidden cards
                // of the same count.
                player.SetPokerData(chair == myChair ? msg.cards : UIGame5PlayerPoker.HiddenCards(msg.cards.Length), false);
            }
        }
    }

    /// <summary>
    /// 轮到某座位: 座位上的计时; 轮到自己时显示下注条, 只有通知允许的按钮
    /// </summary>
    private void OnNoticeBet(SC_SUBS_NOTICE_BET notice)
    {
        LogicSeq = notice.logicSeq;
        // The timer runs only on the active seat whose chair is on turn. Every other seat,
        // including inactive ones, has its timer stopped.
        foreach (UIGame5Player player in mGamePlayerList)
        {
            if (player.gameObject.activeSelf && player.ChairID == notice.iCharId)
            {
                player.FireHoseReal();
            }
            else
            {
                player.StopHoseListener();
            }
        }
        mUserBarScp.Show(notice, notice.iCharId == LobbyManager.GetInstance().GetMyChairID());
    }

    /// <summary>
    /// 某座位下注: 座位上的本轮下注和剩下的筹码, 弃牌
    /// </summary>
    private void OnSendBet(SC_SUBS_SEND_BET bet)
    {
        LogicSeq = bet.logicSeq;
        UIGame5Player player = GetPlayer(bet.iCharId);
        if (player != null)
        {
            player.StopHoseListener();
            player.UpdateTurnChipData((TPBetState)bet.betType, bet.betJetton);
            // The first value is the seat's stack before this bet. For example, a bet of 200 with
            // 800 left gives 1000, 200, 800.
            player.SetTurnChipData(bet.leftJetton + bet.betJetton, bet.betJetton, bet.leftJetton);
            if (bet.betType == (int)TPBetState.enTPBetState_FOLD)
            {
                player.ShowFold();
            }
        }
        if (bet.iCharId == LobbyManager.GetInstance().GetMyChairID())
        {
            // Once the player's own bet is seen, the bet bar is hidden.
            mUserBar.SetActive(false);
        }
    }

    /// <summary>
    /// 比牌: 下注结束, 每个彩池的输赢, 每个座位的牌和牌型
    /// </summary>
    private void OnCompCardsRes(SC_SUBS_COMP_CARDS_RES res)
    {
        LogicSeq = res.logicSeq;
        // The bet bar and every seat timer stop before any results are shown.
        mUserBar.SetActive(false);
        foreach (UIGame5Player player in mGamePlayerList)
        {
            player.StopHoseListener();
        }
        // A seat that takes part in several pots gets one DOMeld call per pot.
        foreach (PotCmpRes pot in res.GameResult)
        {
            foreach (CmpPlayer cmp in pot.CmpPlayerList)
            {
                UIGame5Player player = GetPlayer(cmp.CharId);
                if (player != null)
                {
                    player.DOMeld(pot);
                }
            }
        }
        int myChair = LobbyManager.GetInstance().GetMyChairID();
        foreach (CmpPlayer cmp in res.AllPlayerCmpRes)
        {
            UIGame5Player player = GetPlayer(cmp.CharId);
            if (player != null)
            {
                player.SetCmpResult(cmp, cmp.cardList);
            }
            // The player's own coin total is updated from the result even if no active seat shows
            // that chair.
            if (cmp.CharId == myChair)
            {
                LoginManager.GetInstance().SetTwoCoin(cmp.allPacketJetton);
            }
        }
    }

    // 返回页 (同 3D 牌桌): 回大厅 (cmd 32) 或继续玩
    private void OnBackClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.DominoClick);
        // The back page is shown and its InitPage run again on every click.
        MLPanelMgr.Show(MLPanelMgr.PointBack, false).GetComponent<PointGame.UIPointBackPage>().InitPage();
    }
}
