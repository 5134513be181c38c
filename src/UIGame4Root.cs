/*
 * Drives the poker table view of one game room. OnGameMessage receives decoded game messages,
 * drops any whose logic sequence has already been seen, and routes each kind to a handler that
 * updates seats, public cards, pots, history text or the result display. Seats are laid out
 * through GetPlayerByChair and mGamePlayerList, which is rebuilt so that its index equals the
 * server chair id. Most handlers index that list with GetSelfChair or with chair ids from
 * messages, so they rely on InitRoomPlayers or RecalculatePlayerPositions having run first. Update
 * polls input, the jackpot query timer, the check-card countdown and a frame counter. OnDestroy
 * unregisters the global event listeners and drops the UI references.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;
using Spine.Unity;
using DG.Tweening;
using Unity.Linq;

public partial class UIGame4Root : MonoBehaviour
{

    /// <summary>
    /// 收到 摊牌结果 消息 
    /// </summary>
    /// <param name="res"></param>
    public void ShowCompareHoleCards(TexaspokerProto.SC_SUBS_COMP_CARDS_RES res)
    {
        //先把所有人的牌背面翻过来
        TexaspokerProto.CmpPlayer[] all = res.AllPlayerCmpRes;
        // mGamePlayerList is chair-indexed, so the server's CharId is used directly as the list
        // index below.
        int localViewId = LMMonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
        // Every seat is turned over first. Only the other players then get their revealed hole
        // cards, so the local player's cards stay as they already were.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].TurnCards();
        }
        for (int i = 0; i < all.Length; i++)
        {
            if (localViewId != all[i].CharId)
            {
                //更新卡牌
                mGamePlayerList[all[i].CharId].SetCards(all[i].holeCards, all[i].directOver);
            }
        }
    }

    /// <summary>
    /// 初始化房间人数 初始其他人的信息
    /// </summary>
    private void InitRoomPlayers()
    {
        // Builds mGamePlayerList as a rotation of the open seats that starts at the offset for the
        // local chair, so that list index equals chair id. Example with mMaxPlayer 6 and offset 2:
        // the list holds the seats for sort orders 2,3,4,5,0,1, so chair 0 maps to the third open
        // seat.
        int dizhu_pos = LMMonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
        int playerAfterDizhu_pos = GetSeatOffset(dizhu_pos);
        // Seat visibility is refreshed before seats are read, because GetPlayerByChair counts only
        // the seats flagged open in the mMaxPlayer row.
        RefreshSeatVisibility();
        mGamePlayerList.Clear();
        for (int i = playerAfterDizhu_pos; i < mMaxPlayer; ++i)
        {
            mGamePlayerList.Add(GetPlayerByChair(i));
        }
        for (int i = 0; i < playerAfterDizhu_pos; ++i)
        {
            mGamePlayerList.Add(GetPlayerByChair(i));
        }
        //先清空信息
        for (int i = 0; i < mGamePlayerList.Count; ++i)
        {
            // Every seat is reset with null info before members are applied, so seats without a
            // member end up empty.
            mGamePlayerList[i].SetPlayerInfo(null, i, mRoomID);
        }
        //初始化数字信息
        for (int i = 0; i < mTableNum.Length; i++)
        {
            mTableNum[i].gameObject.SetActive(false);
        }
        // For each chair, finds its seat object's index in mGame4PlayerArray and labels that
        // seat's number text with the 1-based chair, e.g. chair 0 shows "1". A list entry that
        // matches no array element leaves its label hidden.
        for (int i = 0; i < mGamePlayerList.Count; ++i)
        {
            int seat = -1;
            for (int j = 0; j < mGame4PlayerArray.Length; ++j)
            {
                if (mGamePlayerList[i] == mGame4PlayerArray[j])
                {
                    seat = j;
                    break;
                }
            }
            if (seat >= 0)
            {
                mTableNum[seat].gameObject.SetActive(true);
                mTableNum[seat].text = (i + 1).ToString();
            }
        }
        ClientProto.SC_CMD_ROOM_ENTER_body rodata = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        ClientProto.RoomMember[] memberlist = rodata.memberlist;
        // Each member's chair indexes the list directly, so it must be below the list count, which
        // is mMaxPlayer.
        for (int i = 0; i < memberlist.Length; i++)
        {
            mGamePlayerList[memberlist[i].chair].SetPlayerInfo(memberlist[i], memberlist[i].chair, mRoomID);
        }
    }

    /// <summary>
    /// 获取有没有进行操作
    /// </summary>
    /// <returns></returns>
    public int GetPreSelectIndex()
    {
        // Returns the stored pre-selection index unchanged; GetPreSelectIndexValue returns the
        // same field.
        return mPreSelectIndex;
    }

    /// <summary>
    /// ESC 退出游戏
    /// </summary>
    private void ShowEscapeMessageBox()
    {
        // The box is kept in mEscapeMessageBox, so Update opens no second box while this field
        // holds it. OnEscapeMessageBox receives the OK or cancel choice.
        mEscapeMessageBox = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);

        UIMessageBoxPage messagePage = mEscapeMessageBox.GetComponent<UIMessageBoxPage>();
        if (messagePage != null)
        {
            messagePage.ShowMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL,
                    LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE),
                    LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_ESCAPE_TABLE),
                    OnEscapeMessageBox);
        }
    }

    /// <summary>
    /// 计算倒计时功能
    /// </summary>
    private void UpdateCountdown()
    {
        // Finds the highest per-turn chip total among the other playing seats, then compares the
        // local seat's figures with it to pick the bar state. A negative chair means not seated
        // and skips everything.
        int localViewId = LMMonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
        if (localViewId < 0)
        {
            return;
        }
        long lastOperationTime = 0;
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].IsInPlaying())
            {
                // List index equals chair id, so i != localViewId leaves out the local seat.
                if (i != localViewId && mGamePlayerList[i].GetTurnAllChip() > lastOperationTime)
                {
                    lastOperationTime = mGamePlayerList[i].GetTurnAllChip();
                }
            }
        }
        // Example where the other seats' top turn total is 200: local bet 50 and turn 150 give 200
        // <= 200, state 2. Bet 120 and turn 100 give 220, and 100 < 200, state 1. Bet 50 and turn
        // 250 give state 0. With no bet chip the bar is hidden.
        if (mGamePlayerList[localViewId].GetPlayerBetChip() > 0)
        {
            if (mUserBar != null)
            {
                if (mGamePlayerList[localViewId].GetPlayerBetChip() + mGamePlayerList[localViewId].GetTurnAllChip() <= lastOperationTime)
                {
                    mUserBar.ShowState(2);//超时
                }
                else if (mGamePlayerList[localViewId].GetTurnAllChip() < lastOperationTime)
                {
                    mUserBar.ShowState(1);//后手
                }
                else
                {
                    mUserBar.ShowState(0);//先手
                }
            }
        }
        else
        {
            if (mUserBar != null)
            {
                mUserBar.Hide();
            }
        }
    }

    private bool IsSpectator()
    {
        // Returns true when the current account id is not among the room members, and also when
        // the account or the room data is missing.
        bool canonLine = true;
        ClientProto.AccountBaseInfo account = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        ClientProto.SC_CMD_ROOM_ENTER_body roomData = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if(account!=null&&roomData!=null)
        {
            string id = account.id;
            for (int i = 0; i < roomData.memberlist.Length; i++)
            {
                ClientProto.RoomMember member = roomData.memberlist[i];
                if (member.id == id)
                {
                    canonLine = false;
                    break;
                }
            }
        }
        return canonLine;
    }

    public void OnChatMessage(ClientProto.SC_CMD_CHAT chat)
    {
        //刷新聊天窗口

        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            // Only active seats whose id matches the sender are updated. Content type 3 is passed
            // to ShowTalk as true and every other type as false.
            if (mGamePlayerList[i].gameObject.activeSelf && mGamePlayerList[i].GetID() == chat.body.playerId)
            {
                mGamePlayerList[i].ShowTalk(chat.body.content.type == 3 ? true : false, chat.body.content.tent, mEmojAllSpriteLists);
            }
        }

        //刷新另一个UIPage上的内容
        if (this.gameObject.name.ToLower().EndsWith("h") && mAnotherGame4Root != null)
        {
            // Only a root whose object name ends in "h", compared without case, forwards the chat
            // to the other root, which then updates its own seats. A root whose name does not end
            // in "h" does not forward further.
            mAnotherGame4Root.OnChatMessage(chat);
        }
    }

    /// <summary>
    /// 根据场次类型获取相应的文本
    /// </summary>
    /// <param name="type">类型</param>
    /// <returns></returns>
    string GetRoomTypeText(RoomType type)
    {
        // Any RoomType not listed below returns an empty string.
        string result = string.Empty;
        switch (type)
        {
            case RoomType.enRoomType_Smallest:
                result = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_ROOMLIST_TAP_SAMLLEST);
                break;
            case RoomType.enRoomType_Small:
                result = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_ROOMLIST_TAP_SAMLL);
                break;
            case RoomType.enRoomType_Medium:
                result = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_ROOMLIST_TAP_MEDIUM);
                break;
            case RoomType.enRoomType_Large:
                result = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_ROOMLIST_TAP_LARGE);
                break;
            case RoomType.enRoomType_VIP:
                result = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_ROOMLIST_TAP_VIP);
                break;
        }
        return result;
    }

    /// <summary>
    /// 断线重连 重新计算您和其他玩家之间的位置关系
    /// </summary>
    private void RecalculatePlayerPositions()
    {
        // Rebuilds the seat mapping with the same steps as InitRoomPlayers, restoring the
        // chair-indexed list, seat numbers and member info after a reconnect.
        int dizhu_pos = LMMonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
        int playerAfterDizhu_pos = GetSeatOffset(dizhu_pos);
        RefreshSeatVisibility();
        mGamePlayerList.Clear();
        for (int i = playerAfterDizhu_pos; i < mMaxPlayer; ++i)
        {
            mGamePlayerList.Add(GetPlayerByChair(i));
        }
        for (int i = 0; i < playerAfterDizhu_pos; ++i)
        {
            mGamePlayerList.Add(GetPlayerByChair(i));
        }
        //先清空信息
        for (int i = 0; i < mGamePlayerList.Count; ++i)
        {
            mGamePlayerList[i].SetPlayerInfo(null, i, mRoomID);
        }
        //初始化数字信息
        for (int i = 0; i < mTableNum.Length; i++)
        {
            mTableNum[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mGamePlayerList.Count; ++i)
        {
            int seat = -1;
            for (int j = 0; j < mGame4PlayerArray.Length; ++j)
            {
                if (mGamePlayerList[i] == mGame4PlayerArray[j])
                {
                    seat = j;
                    break;
                }
            }
            if (seat >= 0)
            {
                mTableNum[seat].gameObject.SetActive(true);
                mTableNum[seat].text = (i + 1).ToString();
            }
        }
        ClientProto.SC_CMD_ROOM_ENTER_body rodata = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        ClientProto.RoomMember[] memberlist = rodata.memberlist;
        for (int i = 0; i < memberlist.Length; i++)
        {
            mGamePlayerList[memberlist[i].chair].SetPlayerInfo(memberlist[i], memberlist[i].chair, mRoomID);
        }

    }

    void Update()
    {
        // Escape opens a box only while mEscapeMessageBox is null.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (mEscapeMessageBox == null)
            {
                ShowEscapeMessageBox();
            }
        }

        // Queries the jackpot pool at most once every 10 seconds of Time.time, except on an object
        // whose name ends in "v".
        if (Time.time > mNextQueryJeackPotTime && !this.gameObject.name.ToLower().EndsWith("v"))
        {
            mNextQueryJeackPotTime = Time.time + 10;
            LMMonoSingleton<LobbyManager>.GetInstance().QueryJackpotPool();
        }

        //显示剩余多少秒可以进行看牌
        if (mCheckCardEndTime > 0)
        {
            // mCheckCardCD is in milliseconds and is divided by 1000 to get seconds. The text
            // shows only inside that final window. Example: with a CD of 5000 and 2.3 s left,
            // Mathf.Ceil shows "3". With 7 s left, or once the end time has passed, the text is
            // cleared.
            if (mCheckCardEndTime > Time.realtimeSinceStartup && (mCheckCardEndTime - Time.realtimeSinceStartup <= mCheckCardCD / 1000f))
            {
                string content = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_CHECK_CARD_TIME);
                mCheckCardTimeText.text = content.Replace(CHECK_CARD_KEY_TIME, Mathf.Ceil(mCheckCardEndTime - Time.realtimeSinceStartup).ToString());
            }
            else
            {
                mCheckCardTimeText.text = string.Empty;
            }
        }

        //帧计数 到达最大帧后重置
        if (mCurFrame >= 0 && mCurFrame < mMaxFrame)
        {
            // Counts frames up from 0. On reaching mMaxFrame it sets -1, and a negative value
            // stops the counting until something sets it to 0 or more again.
            mCurFrame++;
            if (mCurFrame == mMaxFrame)
            {
                mCurFrame = -1;
            }
        }
    }

    /// <summary>
    /// 更新底池筹码
    /// </summary>
    /// <param name="res"></param>
    private void UpdatePotChips(TexaspokerProto.SC_SUBS_UPDATE_POTLIST res)
    {
        // Sums every pot into one total, e.g. pots of 300 and 120 show 420.
        long totalJetton = 0;
        for (int i = 0; i < res.potList.Length; i++)
        {
            totalJetton += res.potList[i];
        }
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            // Per-turn chips are cleared on every listed seat on each pot update, before
            // MoveChipsToPot runs.
            mGamePlayerList[i].ClearTurnAllChip();
        }
        mGame4ChipsText.text = MoneyUtil.FormatMoney(totalJetton);
        MoveChipsToPot();
        mAllGameChip = totalJetton;
        if (!mGame4ChipsRoot.activeSelf)
        {
            // When the pot root is hidden, any running ShowPotRoot coroutine is stopped before a
            // new one starts, so only the latest one runs.
            if (mPotCoroutine != null)
            {
                StopCoroutine(mPotCoroutine);
            }
            mPotCoroutine = StartCoroutine(ShowPotRoot(0.6f));
        }
    }

    public void CheckPlayResult()
    {
        // ClearHandResult runs only after ProcessCompCardsRes has set mIsStartPlayResult.
        if (mIsStartPlayResult)
        {
            ClearHandResult();
        }
    }

    public void ShowTips(string content)
    {
        // Shows a tip panel with the text, passing 1.0 to ShowTips. Nothing happens if the panel
        // or its UITipsPage is missing.
        GameObject newTips = MLPanelMgr.Show(MLPanelMgr.Tips, false);
        if (newTips != null)
        {
            UITipsPage msgBox = newTips.GetComponent<UITipsPage>();
            if (msgBox != null)
            {
                msgBox.ShowTips(content, 1.0f);
            }
        }
    }

    private void ReleaseResources()
    {
        // Performs the same teardown as OnDestroy. GetInstanceWithoutCreate is used so that
        // teardown does not create a notifier. OnSeatsRefresh is removed for both ids it is bound
        // to.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(6, OnRoomDataChange);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(9, OnGameMessage);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(10, OnChat);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(12, OnJackpotPool);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(13, ShowBuyJackpotTips);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(14, OnRoomEnter);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(4, OnSeatsRefresh);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(16, OnSeatsRefresh);
        }

        mTypeText = null;
        mChipsText = null;
        mBackButton = null;
        mChatButton = null;
        mJackpotButton = null;
        mBackAnimator = null;
        mChatAnimator = null;
        mJackpotAnimator = null;
        mHisdtoryAnimator = null;

        mTablePokerArray = null;
        mTablePokerObjArray = null;
        mTableChipsRootObj = null;
        mTableChipsText = null;

        mGame4PlayerArray = null;
        mGame4CutdownRoot = null;
        mGame4ChipsRoot = null;

        mTurnBar = null;
        mUserBar = null;
        mHistoryButton = null;

        mBroadcast = null;
        mGame4BuyJackpot = null;
    }

    private void AddSitDownHistory(string playerName)
    {
        // Puts the player name into the localized sit-down template and appends the result to the
        // move history.
        string temp = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_MOVEHISTORY_SITDOWN);
        temp = temp.Replace(MOVEHIS_KEY_NAME, playerName);
        AddMoveHistory(temp);
    }

    /// <summary>
    /// 处理公共牌
    /// </summary>
    private void ProcessSendPublicCard(TexaspokerProto.SC_SUBS_SEND_PUBLIC_CARDS res)
    {
        UnityEngine.Debug.Log("==================ProcessSendPublicCard====================");

        // mPublicPokerList is refilled from the full message, so it mirrors the latest board
        // instead of adding to the old one.
        mPublicPokerList.Clear();
        HideCountdown();

        int[] data = res.publicCardList;
        int len = data.Length;

        int localViewId = LMMonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
        // Best-hand text is shown only for a seated local player who holds at least two hole
        // cards. PlayerGuCang is passed 4 when the board has three cards and 2 otherwise.
        if (localViewId >= 0 && mSendHandCard != null && mSendHandCard.cardList != null && mSendHandCard.cardList.Length > 1)
        {
            //开最大牌型
            float pkTime = len == 3 ? 4 : 2;
            string str = Game4CardUtil.GetBestHandText(mSendHandCard.cardList, res.publicCardList);
            mGamePlayerList[localViewId].PlayerGuCang(str, pkTime);
        }

        if (len > 5)
        {
            // A board longer than five cards is logged as a pipe-joined list.
            string info = string.Empty;
            for (int i = 0; i < data.Length; i++)
            {
                info = info + data[i] + "|";
            }
            UnityEngine.Debug.LogError(info);
        }

        // Every board card's sprite is set here. Which cards animate depends on the count below.
        for (int i = 0; i < len; i++)
        {
            mTablePokerArray[i].sprite = Game4CardUtil.GetCardSprite(data[i]);
            mPublicPokerList.Add(data[i]);
        }

        // With three cards, each one opens through OpenTableCard with a delay equal to its index:
        // 0, 1 and 2.
        if (len == 3)
        {
            for (int i = 0; i < len; i++)
            {
                OpenTableCard(i, i);
            }
        }
        else if (len == 4)
        {
            // With four cards, the pending open coroutines for the first three are stopped and
            // their animators jump to normalized time 1.11, past the end of "fanpai", so they show
            // face up. The fourth card then flips from 0, with the sound and the dealer animation
            // at speed 1.61.
            for (int i = 0; i < 3; ++i)
            {
                if (mOpenOpenCardCoroutine[i] != null)
                {
                    StopCoroutine(mOpenOpenCardCoroutine[i]);
                    mOpenOpenCardCoroutine[i] = null;
                }
                mTablePokerObjArray[i].SetActive(true);
                Animator ani = mTablePokerObjArray[i].GetComponent<Animator>();
                if (ani != null)
                {
                    ani.Play("fanpai", 0, 1.11f);
                }
            }

            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("Texas_turnriver_flip");
            Spine.AnimationState mAnimationState = mGrilAni.AnimationState;
            if (mAnimationState != null)
            {
                mAnimationState.TimeScale = 1.61f; //控制播放速度
                mAnimationState.SetAnimation(0, mGrilFaPaiAniName, false);
            }
            mNowIsFaPaiAni = true;

            mTablePokerObjArray[3].SetActive(true);
            Animator ani2 = mTablePokerObjArray[3].GetComponent<Animator>();
            if (ani2 != null)
            {
                ani2.Play("fanpai", 0, 0);
            }
        }
        else if (len == 5)
        {
            // With five cards, the steps are the same as for four: the first four jump to their
            // end state and the fifth one flips.
            for (int i = 0; i < 4; ++i)
            {
                if (mOpenOpenCardCoroutine[i] != null)
                {
                    StopCoroutine(mOpenOpenCardCoroutine[i]);
                    mOpenOpenCardCoroutine[i] = null;
                }
                mTablePokerObjArray[i].SetActive(true);
                Animator ani = mTablePokerObjArray[i].GetComponent<Animator>();
                if (ani != null)
                {
                    ani.Play("fanpai", 0, 1.11f);
                }
            }

            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("Texas_turnriver_flip");
            Spine.AnimationState mAnimationState = mGrilAni.AnimationState;
            if (mAnimationState != null)
            {
                mAnimationState.TimeScale = 1.61f; //控制播放速度
                mAnimationState.SetAnimation(0, mGrilFaPaiAniName, false);
            }
            mNowIsFaPaiAni = true;

            mTablePokerObjArray[4].SetActive(true);
            Animator ani2 = mTablePokerObjArray[4].GetComponent<Animator>();
            if (ani2 != null)
            {
                ani2.Play("fanpai", 0, 0);
            }
        }
    }

    static void DoNothing()
    {
    }

    /// <summary>
    /// 处理比牌结果
    /// </summary>
    /// <param name="res"></param>
    private void ProcessCompCardsRes(TexaspokerProto.SC_SUBS_COMP_CARDS_RES res)
    {
        UnityEngine.Debug.LogError("====ProcessCompCardsRes==" + res.GameResult.Length);
        // Marks the result phase so CheckPlayResult can clear it later. It then closes the profile
        // panel, ends the game flag and stops every countdown and bar before recording history.
        mIsStartPlayResult = true;
        if (res == null)
            UnityEngine.Debug.LogError("1.后台数据错误！！！");

        MLPanelMgr.Close(MLPanelMgr.Game4Profile);

        mIsGameStart = false;

        HideCountdown();
        ResetAllPlayers();

        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].StopCountDown();
        }
        if (mUserBar != null)
        {
            mUserBar.Hide();
        }
        if (mTurnBar != null)
        {
            mTurnBar.Hide();
        }

        int loc = LMMonoSingleton<LobbyManager>.GetInstance().GetSelfChair();

        // record game result
        TexaspokerProto.PotCmpRes[] PotResult = res.GameResult;
        if (PotResult == null)
            UnityEngine.Debug.LogError("2.后台数据错误！！！");

        // The history template is chosen per pot. winNoticeType 0 uses 163. Otherwise a single pot
        // uses 170, the last of several pots uses 274 and earlier pots use 273. Example with three
        // pots of nonzero type: pots 0 and 1 use 273 and pot 2 uses 274.
        int showType = 0;
        for (int i = 0; i < PotResult.Length; i++)
        {
            for (int j = 0; j < PotResult[i].CmpPlayerList.Length; j++)
            {
                if (PotResult[i].winNoticeType == 0)
                    showType = 163;
                else
                {
                    if (PotResult.Length < 2)
                        showType = 170;
                    else if (i == PotResult.Length - 1)
                        showType = 274;
                    else
                        showType = 273;
                }
                AddResultHistory(PotResult[i].CmpPlayerList[j].nickName, showType, PotResult[i].CmpPlayerList[j].winJetton, PotResult[i].CmpPlayerList[j].feeJetton, PotResult[i].CmpPlayerList[j].cardType, PotResult[i].CmpPlayerList[j].cardList);
            }
        }

        if (res.AllPlayerCmpRes != null)
        {
            // Only the local chair's entry updates the stored coin total, using its
            // allPacketJetton.
            for (int i = 0; i < res.AllPlayerCmpRes.Length; i++)
            {
                if (res.AllPlayerCmpRes[i].CharId == loc)
                {
                    //更新总下注
                    LMMonoSingleton<LoginManager>.GetInstance().SetTwoCoin(res.AllPlayerCmpRes[i].allPacketJetton);
                    break;
                }
            }
        }

        // The result display receives the whole message together with this root.
        mGameResultControl.ShowResult(res, this);
    }

    void OnDestroy()
    {
        // GetInstanceWithoutCreate avoids creating a notifier during teardown. OnSeatsRefresh is
        // removed for both ids it is bound to.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(6, OnRoomDataChange);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(9, OnGameMessage);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(10, OnChat);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(12, OnJackpotPool);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(13, ShowBuyJackpotTips);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(14, OnRoomEnter);

            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(4, OnSeatsRefresh);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(16, OnSeatsRefresh);
        }

        mTypeText = null;
        mChipsText = null;
        mBackButton = null;
        mChatButton = null;
        mJackpotButton = null;
        mBackAnimator = null;
        mChatAnimator = null;
        mJackpotAnimator = null;
        mHisdtoryAnimator = null;

        mTablePokerArray = null;
        mTablePokerObjArray = null;
        mTableChipsRootObj = null;
        mTableChipsText = null;

        mGame4PlayerArray = null;
        mGame4CutdownRoot = null;
        mGame4ChipsRoot = null;

        mTurnBar = null;
        mUserBar = null;
        mHistoryButton = null;

        mBroadcast = null;
        mGame4BuyJackpot = null;
    }

    public void JumpToValue(long targetValue)
    {
        // The direction is +1 when the target is above mCurJumpValue and -1 otherwise, including
        // when they are equal. Any running JumpValueRoutine is stopped before the new one starts.
        mToJumpValue = targetValue;
        long changeValue = mToJumpValue - mCurJumpValue;
        if (changeValue > 0)
        {
            mJumpSpeed = 1;
        }
        else
        {
            mJumpSpeed = -1;
        }
        if (mJumpCor != null)
        {
            StopCoroutine(mJumpCor);
        }
        mJumpCor = StartCoroutine(JumpValueRoutine());
    }

    public int GetSmallBlind() { return mSmallBlind; }

    private void AddSitDownHistoryRecord(string playerName)
    {
        string temp = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_MOVEHISTORY_SITDOWN);
        temp = temp.Replace(MOVEHIS_KEY_NAME, playerName);
        AddMoveHistory(temp);
    }

    /// <summary>
    /// 根据座位号获取对应的玩家头像
    /// </summary>
    /// <param name="chairId"></param>
    /// <returns></returns>
    public UIGame4Player GetPlayerByChair(int chairId)
    {
        // Returns the chairId-th seat in array order, counting only seats whose mSetOpenSet flag
        // in the mMaxPlayer row is 1. Example: with flags 1,0,1,1, chair 1 returns array index 2.
        // A chair past the last open seat logs an error and returns null.
        int SortOrder = 0;
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            if (mSetOpenSet[mMaxPlayer, i] == 1)
            {
                if (chairId == SortOrder)
                {
                    return mGame4PlayerArray[i];
                }
                SortOrder++;
            }
        }
        UnityEngine.Debug.LogError("收到比实际大的iChairId:" + chairId + " MaxPlayer:" + mMaxPlayer);
        return null;
    }

    //根据房间人数显示座位
    private void RefreshSeatVisibility()
    {
        // Shows each seat whose flag in the mMaxPlayer row is nonzero and hides each seat flagged
        // 0.
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            if (mSetOpenSet[mMaxPlayer, i] == 0)
            {
                mGame4PlayerArray[i].gameObject.SetActive(false);
            }
            else
            {
                mGame4PlayerArray[i].gameObject.SetActive(true);
            }
        }
    }

    //翻开桌面卡
    private void OpenTableCard(int index, float delay)
    {
        // Restarts the open coroutine for this card slot so that a slot never runs two at once.
        // The handle is kept so that ProcessSendPublicCard can stop it.
        if (mOpenOpenCardCoroutine[index] != null)
        {
            StopCoroutine(mOpenOpenCardCoroutine[index]);
        }
        mOpenOpenCardCoroutine[index] = StartCoroutine(OpenTableCardRoutine(index, delay));
    }
    private Tween CreateJumpTween(Text target, float targetY, float unused)
    {
        // Tweens only Y toward targetY over mJumpTime, keeping the X value read when the tween is
        // created. Each tweener is added to mJumpTweenerLst.
        Tweener tweener = DOTween.To(() => target.rectTransform.anchoredPosition, x => target.rectTransform.anchoredPosition = x, new Vector2(target.rectTransform.anchoredPosition.x, targetY), mJumpTime);
        mJumpTweenerLst.Add(tweener);
        return tweener;
    }

    private System.Collections.IEnumerator PlayHandCardRoutine(int[] cards, float delay)
    {
        // Forwards to HandCardRoutine, which forwards to DealHandCardRoutine, so all three return
        // the same enumerator.
        return HandCardRoutine(cards, delay);
    }

    public void SetResultFinalJetton(TexaspokerProto.CmpPlayer[] players, bool applyToLocal)
    {
        UnityEngine.Debug.LogError("SetResultFinalJetton");
        // Players are matched by id. The local seat's chips change only when applyToLocal is true,
        // every other matched seat is always updated, and ids with no seat are skipped.
        int localViewId = LMMonoSingleton<LobbyManager>.GetInstance().GetSelfChair();
        if (players != null)
        {
            UIGame4Player player = null;
            for (int i = 0; i < players.Length; ++i)
            {
                player = GetPlayerByID(players[i].playerid);
                if (player != null)
                {
                    UnityEngine.Debug.LogError("SetFinaleJetton:" + players[i].playerid + ":" + players[i].totalJetton);
                    if (localViewId == player.GetChairID())
                    {
                        if (applyToLocal)
                        {
                            player.SetPlayerChip(players[i].totalJetton);
                        }
                    }
                    else
                    {
                        player.SetPlayerChip(players[i].totalJetton);
                    }
                }
            }
        }
    }

    private void PlayStandAnimation()
    {
        // Plays the stand animation once and resets mNowIsFaPaiAni and grilAniDoMost, only when
        // the AnimationState exists.
        Spine.AnimationState mAnimationState = mGrilAni.AnimationState;
        if (mAnimationState != null)
        {
            mAnimationState.SetAnimation(0, mGrilStandAniName, false);// 播放站立动画
            mNowIsFaPaiAni = false;
            grilAniDoMost = 0;
        }
    }

    private void ShowBuyJackpotTips(int eventId, object data)
    {
        // The event id and data are ignored; the same localized tip is always shown.
        ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_BUY_JACKPOT_TIPS_3));
    }

    private void ResetAllPlayers()
    {
        // Clears turn chips on every seat object, hidden ones included, whereas other loops cover
        // only mGamePlayerList.
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            mGame4PlayerArray[i].ClearTurnAllChip();
        }
    }

    private void UpdateSeatVisibility()
    {
        // Uses the same rule as RefreshSeatVisibility: a flag of 0 in the mMaxPlayer row hides the
        // seat, and any other value shows it.
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            if (mSetOpenSet[mMaxPlayer, i] == 0)
            {
                mGame4PlayerArray[i].gameObject.SetActive(false);
            }
            else
            {
                mGame4PlayerArray[i].gameObject.SetActive(true);
            }
        }
    }

    void Awake()
    {
        _instance = this;
        // Overwrites the first assignment, so _instance ends up as the first UIGame4Root that
        // GetComponentInChildren finds under the parent, which may be this one or a sibling. The
        // object needs a parent transform.
        _instance = gameObject.transform.parent.GetComponentInChildren<UIGame4Root>();
    }

    private void AddResultHistory(string playerName, int showType, long winMoney, long fee, int cardType, int[] cardList)
    {
        // showType is cast straight to a LocKey, so the number the caller passes selects the
        // template.
        string info = LMMonoSingleton<LocManager>.GetInstance().GetString((LocKey)showType);
        info = info.Replace(MOVEHIS_KEY_NAME, playerName);
        info = info.Replace(MOVEHIS_KEY_MONEY, MoneyUtil.FormatMoney(winMoney));
        info = info.Replace(MOVEHIS_KEY_FEE, MoneyUtil.FormatMoney(fee));
        int temp = 153;
        // Card types 11 and 12 are folded to 2 and 3 before the key offset from 153 is applied.
        // For example, type 5 uses key 157 and type 11 uses key 154.
        if (cardType == 11)
        {
            cardType = 2;
        }
        else if (cardType == 12)
        {
            cardType = 3;
        }
        temp += (cardType - 1);
        // A type below 1 logs an error and blanks the card-type placeholder, and the card list is
        // then skipped.
        if ((cardType - 1) < 0)
        {
            UnityEngine.Debug.LogError("Wrong!!! no cardType:" + cardType);
            info = info.Replace(MOVEHIS_KEY_CARDTYPE, string.Empty);
        }
        else
        {
            info = info.Replace(MOVEHIS_KEY_CARDTYPE, LMMonoSingleton<LocManager>.GetInstance().GetString((LocKey)temp));
            string cards = string.Empty;
            for (int i = 0; i < cardList.Length; ++i)
            {
                // Each card's range picks a suit marker from CARD_TYPE_SHOW, and its value modulo
                // 16 gives the rank. For example, 29 gives marker 1 and rank 13, shown as "K", and
                // 33 gives marker 2 and rank 1, shown as "A". A value outside every range gets no
                // marker.
                if (cardList[i] >= 1 && cardList[i] <= 13)
                {
                    cards += UIGame4ChatPage.CARD_TYPE_SHOW[0];
                }
                else if (cardList[i] >= 17 && cardList[i] <= 29)
                {
                    cards += UIGame4ChatPage.CARD_TYPE_SHOW[1];
                }
                else if (cardList[i] >= 33 && cardList[i] <= 45)
                {
                    cards += UIGame4ChatPage.CARD_TYPE_SHOW[2];
                }
                else if (cardList[i] >= 49 && cardList[i] <= 61)
                {
                    cards += UIGame4ChatPage.CARD_TYPE_SHOW[3];
                }
                int k = cardList[i] % 16;
                if (k == 1)
                {
                    cards += "A";
                }
                else if (k == 11)
                {
                    cards += "J";
                }
                else if (k == 12)
                {
                    cards += "Q";
                }
                else if (k == 13)
                {
                    cards += "K";
                }
                else
                {
                    cards += k;
                }
            }

            info = info.Replace(MOVEHIS_KEY_CARD, cards);
        }

        AddMoveHistory(info);
    }

    private System.Collections.IEnumerator HandCardRoutine(int[] cards, float delay)
    {
        return DealHandCardRoutine(cards, delay);
    }

    private void AddGameStartHistory(int gameNum)
    {
        // Inserts the game number into the game-start template and appends it to the move history.
        string temp = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_MOVEHISTORY_GAME_START);
        temp = temp.Replace(MOVEHIS_KEY_GAMENUM, gameNum.ToString());
        AddMoveHistory(temp);
    }

    /// <summary>
    /// 获取有没有进行操作
    /// </summary>
    /// <returns></returns>
    public int GetPreSelectIndexValue()
    {
        // Returns the same field as GetPreSelectIndex.
        return mPreSelectIndex;
    }

    private void AddStandUpHistory(string playerName)
    {
        // Puts the player name into the stand-up template and appends it to the move history.
        string temp = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_MOVEHISTORY_STANDUP);
        temp = temp.Replace(MOVEHIS_KEY_NAME, playerName);
        AddMoveHistory(temp);
    }

    /// <summary>
    /// 所有处理游戏消息 analysis game massage in here
    /// </summary>
    /// <param name="eventId"></param>
    /// <param name="data"></param>
    private void OnGameMessage(int eventId, object data)
    {
        // data must be a Game4Message, because the cast throws on any other type.
        Game4Message msg = (Game4Message)data;
        bool exception = false;
        //屏蔽已经收到的消息seq
        switch (msg.subcmd)
        {
            // Only these subcommands are checked against the logic sequence. Any other subcommand,
            // including 8, 9 and 10, goes straight to dispatch.
            case 14:
                exception = IsOldLogicSeq(msg.standUp.logicSeq);
                break;
            case 7:
                exception = IsOldLogicSeq(msg.gameStart.logicSeq);
                break;
            case 1:
                exception = IsOldLogicSeq(msg.sendHandCard.logicSeq);
                break;
            case 2:
                exception = IsOldLogicSeq(msg.publicCards.logicSeq);
                break;
            case 3:
                exception = IsOldLogicSeq(msg.sendBet.logicSeq);
                break;
            case 4:
                exception = IsOldLogicSeq(msg.noticeBet.logicSeq);
                break;
            case 5:
                exception = IsOldLogicSeq(msg.compCardsRes.logicSeq);
                break;
            case 12:
                exception = IsOldLogicSeq(msg.potList.logicSeq);
                break;
            default:
                break;
        }
        if (exception)
        {
            // A message whose sequence has already been seen is dropped before any handler runs.
            return;
        }

        //解析游戏消息
        switch (msg.subcmd)
        {
            case 14:
                OnStandUp(msg.standUp);
                break;
            case 7:
                OnGameStart(msg.gameStart);
                break;
            case 1:
                OnSendHandCard(msg.sendHandCard);
                break;
            case 2:
                {
                    ProcessSendPublicCard(msg.publicCards);
                    break;
                }
            case 3:
                OnSendBet(msg.sendBet);
                break;
            case 4:
                {
                    OnNoticeBet(msg.noticeBet);
                    break;
                }
            case 5:
                {
                    ProcessCompCardsRes(msg.compCardsRes);
                    break;
                }
            // Subcommands 8, 9 and 10, and any unlisted value, are accepted and ignored.
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
            case 12:
                UpdatePotChips(msg.potList);
                break;
        }
    }

    private void OpenChatPage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.UIOpen);

        if (mChatAnimator != null)
        {
            mChatAnimator.Play("ui_quan", 0, 0f);
        }

        // Every UIGame4ChatPage under the panel receives moveHistory and mChatPageIsChat.
        GameObject PopPageRoot = MLPanelMgr.Show(MLPanelMgr.Game4Chat, false);
        if (PopPageRoot != null)
        {
            UIGame4ChatPage[] chatPageArray = PopPageRoot.GetComponentsInChildren<UIGame4ChatPage>();

            if (chatPageArray != null)
            {
                foreach (var item in chatPageArray)
                {
                    item.changeChatSetShow(moveHistory, mChatPageIsChat);
                }
            }
        }

    }

    public void RefreshChat(ClientProto.SC_CMD_CHAT chat)
    {
        //刷新聊天窗口

        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            // Updates seats the same way OnChatMessage does, and forwards to the other root
            // through OnChatMessage.
            if (mGamePlayerList[i].gameObject.activeSelf && mGamePlayerList[i].GetID() == chat.body.playerId)
            {
                mGamePlayerList[i].ShowTalk(chat.body.content.type == 3 ? true : false, chat.body.content.tent, mEmojAllSpriteLists);
            }
        }

        //刷新另一个UIPage上的内容
        if (this.gameObject.name.ToLower().EndsWith("h") && mAnotherGame4Root != null)
        {
            mAnotherGame4Root.OnChatMessage(chat);
        }
    }

    /// <summary>
    /// 更新最终比牌结果
    /// </summary>
    /// <param name="potResult">玩家手牌结果</param>
    /// <param name="addColor">是否添加金额颜色</param>
    public void UpdateFinalResult(TexaspokerProto.PotCmpRes potResult, bool addColor)
    {
        // Passes the pot result on to ShowPotResult with a fixed 4.0 and the color flag.
        ShowPotResult(potResult, 4.0f, addColor);
    }

}
