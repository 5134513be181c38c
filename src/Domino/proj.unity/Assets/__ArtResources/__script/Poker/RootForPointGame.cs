/*
 * Drives the client-side table view for a betting card round. It turns server bet, add-chip, chat
 * and card-compare messages into UI changes, animates the pot counter and the stacked all-in chip
 * images, and keeps a bounded move-history list for the chat page. Shared fields tie the steps
 * together: pla stores its pot tween in mTablePotChange, and pkl kills that tween when the table
 * is reset. A compare-cards result (pjf) stops the deal animations, updates the player's own coin
 * and starts the bqcf coroutine, which plays the PK effect and then hands the result to
 * mGameResultControl; pju later stops that playback and resets the table. CheckNeedRevert checks
 * incoming logic sequence numbers and asks for a scene revert when one jumps too far.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using DominoProto;
using ClientProto;
using PointGame;
using FixRoomTexasInfo = DominoProto.FixRoomTexasInfo;

public partial class RootForPointGame : MonoBehaviour
{
    /// <summary>
    /// Builds the action hint for a bet notice. The three checks run in order and each later match
    /// overwrites the earlier text, so all-in wins over call and call wins over check. For example,
    /// bShowCheck true with callValue 200 gives the call text formatted with 200. If none match,
    /// the result is an empty string.
    /// </summary>
    private string bqcb(DominoProto.SC_SUBS_NOTICE_BET notice) 
    {
        bool isCheck = notice.bShowCheck;
        bool isBet = notice.bShowBet;
        long call = notice.callValue;
        long allin = notice.iAllInVal;
        string strValue = string.Empty;
        if (isCheck)
        {
            strValue = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5_TIPS_NOTE_2);
        }
        if (call > 0)
        {
            strValue = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5_TIPS_NOTE_1), call);
        }
        if (allin > 0)
        {
            strValue = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5_TIPS_NOTE_0), allin);
        }
        return strValue;
    }
    /// <summary>
    /// Returns the first seat whose GameObject is active and whose string id equals playerId, or
    /// null if no seat matches. Inactive seats are skipped even when their id matches.
    /// </summary>
    private UIPointPlayer pjk(string playerId)
    {
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].gameObject.activeSelf && mGamePlayerList[i].GetStringID() == playerId)
            {
                return mGamePlayerList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Maps a numeric bet type to a move-history template, fills in the name and money
    /// placeholders, and appends the line through bqdg. Only codes 1, 2, 3, 4, 5, 7 and 8 are
    /// mapped. Any other code logs an error and records nothing.
    /// </summary>
    private void bqda(string playerName, int betType, long money)
    {
        LocKey key;
        if (betType == 1)
        {
            key = LocKey.KEY_GAME5_MOVEHISTORY_FORD;
        }
        else if (betType == 2)
        {
            key = LocKey.KEY_GAME5_MOVEHISTORY_CHECK;
        }
        else if (betType == 3)
        {
            key = LocKey.KEY_GAME5_MOVEHISTORY_ALLIN;
        }
        else if (betType == 4)
        {
            key = LocKey.KEY_GAME5_MOVEHISTORY_CALL;
        }
        else if (betType == 8)
        {
            key = LocKey.KEY_GAME5_MOVEHISTORY_RAISE;
        }
        else if (betType == 5)
        {
            key = LocKey.KEY_GAME5_MOVEHISTORY_BET;
        }
        else if (betType == 7)
        {
            key = LocKey.KEY_GAME5_MOVEHISTORY_BLIND;
        }
        else
        {
            Debug.LogError("Wrong!!! no BetType:" + betType);
            return;
        }
        string text = LMMonoSingleton<LocManager>.GetInstance().GetString(key);
        text = text.Replace(MOVEHIS_KEY_NAME, playerName);
        text = text.Replace(MOVEHIS_KEY_MONEY, money.ToString());
        bqdg(text);
    }
    /// <summary>
    /// Eight rows of seven flags, where row n has exactly n ones. For example, row 5 sets columns
    /// 0, 1, 3, 4 and 6.
    /// </summary>
    public static int[,] mSetOpenSet = new int[,]
    {
        {0,0,0,0,0,0,0},
        {1,0,0,0,0,0,0},
        {1,0,0,1,0,0,0},
        {1,0,0,1,1,0,0},
        {1,0,0,1,1,1,0},
        {1,1,0,1,1,0,1},
        {1,1,1,1,1,1,0},
        {1,1,1,1,1,1,1}
    };
    public void pin(int index)
    {
        this.mPreSelectIndex = index;
    }

    private static void plh()
    {
        Debug.Log("-----------D切换位置动画播放完毕-----------");
    }

    /// <summary>
    /// Resets the table between rounds. It clears the public card list and returns every all-in
    /// chip root to the first chip sprite with all eight stack images hidden. It then kills the pot
    /// tween, clears each player's round state, hides the user bar and calls pld(false).
    /// </summary>
    void pkl()
    {
        mPublicPokerList.Clear();
        for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
        {
            mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
            mGame5AllinChipsRoot[i].transform.Find("Chips").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
            mGame5AllinChipsRoot[i].SetActive(false);
        }
        if (mTablePotChange != null)
        {
            // Kill(true) completes the tween first, which writes its final value and runs its
            // OnComplete. The jackpot text is overwritten with zeros after that call so the final
            // tween value does not stay on screen. The text is only reset when a tween exists.
            mTablePotChange.Kill(true);
            mTableJackPotText.text = "000000000";
        }
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].OnClearPlayGameState();
        }
        if (mUserBar != null)
        {
            mUserBar.SetActive(false);
        }
        this.pld(false);
    }
    /// <summary>
    /// Sets a new target for the jumping counter and restarts the pkq coroutine. A difference of
    /// zero counts as -1, so the step is +1 only when the target is above the current value. The
    /// previous coroutine is stopped first so that only one instance ever moves the value.
    /// </summary>
    public void bqdp(long value)
    {
        this.mToJumpValue = value;
        long chaZhi = this.mToJumpValue - this.mCurJumpValue;
        this.mJumpSpeed = chaZhi > 0 ? 1 : -1;
        if (this.mJumpCor != null)
        {
            this.StopCoroutine(this.mJumpCor);
        }
        this.mJumpCor = this.StartCoroutine(this.pkq());
    }
    /// <summary>
    /// Appends a line to moveHistory. Slot 0 is always reset to the UnDone state string so the chat
    /// page knows there is new content. Once the list holds 191 or more entries, new text
    /// overwrites the slot at curHistoryStrHeadIndex, and the head moves forward, wrapping from 191
    /// back to 1. Slot 190 is then rewritten with the head as a string. For example, with head 5
    /// the text goes to slot 5, the head becomes 6 and slot 190 becomes "6".
    /// </summary>
    void bqdg(string text)
    {
        if (this.moveHistory.Count >= 191)
        {
            this.moveHistory[this.curHistoryStrHeadIndex] = text;
            this.curHistoryStrHeadIndex = ++this.curHistoryStrHeadIndex > 190 ? 1 : this.curHistoryStrHeadIndex;
            if (this.moveHistory.Count == 190)
            {
                this.moveHistory.Add(this.curHistoryStrHeadIndex.ToString());
            }
            else
            {
                this.moveHistory[190] = this.curHistoryStrHeadIndex.ToString();
            }
            this.moveHistory[0] = UIPointChatPage.HistoryState.UnDone.ToString();
        }
        else
        {
            this.moveHistory.Add(text);
            this.moveHistory[0] = UIPointChatPage.HistoryState.UnDone.ToString();
        }
    }

    /// <summary>
    /// True only for a non-negative chair equal to mZhuangJiaChair. A negative chair returns false
    /// even if mZhuangJiaChair is also negative.
    /// </summary>
    public bool bqbj(int chair)
    {
        if (chair < 0)
        {
            return false;
        }
        if (chair == this.mZhuangJiaChair)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Message-box callback that closes the box whatever result was chosen.
    /// </summary>
    void pkj(MessageBoxResult message)
    {
        MLPanelMgr.Close(MLPanelMgr.MessageBox);
    }

    void pid()
    {
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            mGame4PlayerArray[i].OnHideFalg();
        }
    }
    void pic()
    {
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            mGame4PlayerArray[i].StopShuffleAnimation();
        }
    }


    
    /// <summary>
    /// Handles the card-compare result that ends a round. It flags result playback as started (pju
    /// checks this flag) and the game as no longer running. It stops the shuffle animations, hides
    /// the flags and the user and turn bars, and sets the own coin total from the entry whose
    /// CharId matches this client's chair.
    /// </summary>
    void pjf(DominoProto.SC_SUBS_COMP_CARDS_RES result)
    {
        Debug.LogError("====ProcessCompCardsRes==" + result.GameResult.Length);
        this.mIsStartPlayResult = true;
        if (result == null)
        {
            Debug.LogError("1.后台数据错误！！！");
        }
        this.mIsGameStart = false;
        pic();
        pid();
        if (mUserBar != null)
        {
            mUserBar.SetActive(false);
        }
        if (mTurnBar != null)
        {
            mTurnBar.SetActive(false);
        }
        int charId = LMMonoSingleton<LobbyManager>.GetInstance().GetMyChairID();
        DominoProto.PotCmpRes[] arr = result.GameResult;
        if (arr == null)
        {
            Debug.LogError("2.后台数据错误！！！");
        }
        if (result.AllPlayerCmpRes != null)
        {
            for (int i = 0; i < result.AllPlayerCmpRes.Length; i++)
            {
                if (result.AllPlayerCmpRes[i].CharId == charId)
                {
                    LMMonoSingleton<LoginManager>.GetInstance().SetTwoCoin(result.AllPlayerCmpRes[i].allPacketJetton);
                }
            }
        }


        //开始开牌亮牌动画
        if (mTablePKGo != null)
        {
            // The PK effect and the result playback only start when mTablePKGo exists. The
            // coroutine handle is kept in pkCoroutine, and bqcf clears it when it finishes.
            pji();
            this.pkCoroutine = StartCoroutine(this.bqcf(result));

        }
    }
    /// <summary>
    /// Reports whether any seat with the given chair id holds a player, meaning its string id is
    /// non-empty. It returns false for negative chairs or a null player list.
    /// </summary>
    public bool bqao(int chair)
    {
        if (chair < 0)
        {
            return false;
        }
        if (mGamePlayerList == null)
        {
            return false;
        }
        for (int i = 0; i < this.mGamePlayerList.Count; i++)
        {
            if (this.mGamePlayerList[i].PlayerChairID == chair && !string.IsNullOrEmpty(this.mGamePlayerList[i].GetStringID()))
            {
                return true;
            }
        }
        return false;
    }

    void bqeg(Button button, bool interactable)
    {
        button.interactable = interactable;
    }
    /// <summary>
    /// Resolves a head index string to a texture. An empty or unparsable string falls back to index
    /// 0 because TryParse leaves the output at 0. An index at or beyond the array length, or a
    /// missing array, gives null.
    /// </summary>
    internal Texture GetHeadTexture(string headIndex)
    {
        int index = 0;
        if (!string.IsNullOrEmpty(headIndex))
        {
            int.TryParse(headIndex, out index);
        }
        if (m_HeadTextureAry == null)
        {
            return null;
        }
        if (m_HeadTextureAry.Length <= index)
        {
            return null;
        }
        return m_HeadTextureAry[index];
    }

    /// <summary>
    /// Opens the history page with a click sound and button animation. The busy panel is shown as
    /// well.
    /// </summary>
    void bqdz()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.DominoClick);
        if (mHisdtoryAnimator != null)
        {
            mHisdtoryAnimator.Play("ui_quan", 0, 0);
        }
        print("history page open start time : " + Time.realtimeSinceStartup);
        Debug.Log("openhistory:" + Time.realtimeSinceStartup);
        // The QUERY_HISTORY request goes to the server only on the first open, because the counter
        // is never reset here. Later opens reuse what the page already has.
        if (mOpenHistoryPageTimes == 0)
        {
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, mGameID, (int)enRobotCommand.QUERY_HISTORY, "{}");
        }
        mOpenHistoryPageTimes++;
        GameObject obj = MLPanelMgr.Show(MLPanelMgr.PointHistory, false);
        MLPanelMgr.Show(MLPanelMgr.Busy, false);
        if (obj != null)
        {
            var uiPointHistoryPage = obj.GetComponent<UIPointHistoryPage>();
            if (uiPointHistoryPage != null)
            {
                uiPointHistoryPage.InitPage();
            }
        }
    }
    /// <summary>
    /// Plays the compare sequence. It shows the PK object, waits 0.5 s, and then does the
    /// scale-and-pjh(0) step only when the first pot result carries a win notice. After that it
    /// hides the crop clocks, hands the whole result to mGameResultControl and passes each player's
    /// nickname, cards and card type to pkf.
    /// </summary>
    IEnumerator bqcf(DominoProto.SC_SUBS_COMP_CARDS_RES result)
    {
        this.mTablePKGo.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        if (result.GameResult.Length > 0 && result.GameResult[0].winNoticeType != DominoProto.GameWinNoticeType.WinNoticeNone)
        {
            // The tweener field is cleared in OnComplete, so a non-null value means the elastic
            // scale toward mPkGoTf[1] is still running. The wait that follows covers the tween
            // time plus mPkWaitTime.
            this.mPkGoTweener = this.mTablePKGo.transform.DOScale(mPkGoTf[1].localScale, mPkTweenTime).SetEase(Ease.OutElastic).OnComplete(() => this.mPkGoTweener = null);
            yield return new WaitForSeconds(mPkTweenTime + mPkWaitTime);
            pjh(0);
        }
        m_3DController.HideAllCropClock();
        this.pkCoroutine = null;
        this.mGameResultControl.SetResultData(result, this);
        for (int i = 0; i < result.AllPlayerCmpRes.Length; i++)
        {
            this.pkf(result.AllPlayerCmpRes[i].nickName, result.AllPlayerCmpRes[i].cardList, result.AllPlayerCmpRes[i].cardType);
        }
    }
    private static void bqej()
    {
    }
    /// <summary>
    /// Any index outside 0..6 falls back to seat point 0. For example, 7 or -1 both return
    /// mPlayerSevenPtn[0].
    /// </summary>
    public GameObject GetSevenSeatPoint(int index)
    {
        index = index >= 0 && index <= 6 ? index : 0;
        return mPlayerSevenPtn[index];
    }
    /// <summary>
    /// Accepts a sequence number equal to mLogicSeq or up to two ahead of it, and stores it. For
    /// example, with mLogicSeq 10, a seq of 12 is accepted and stored, while 13 or 9 triggers a
    /// revert. A revert sets mLogicSeq to -1, pushes the heartbeat time 2 s ahead and requests a
    /// scene revert, returning true.
    /// </summary>
    private bool CheckNeedRevert(int seq)
    {
        Debug.LogError("ISEQ:" + seq + ":" + this.mLogicSeq);
        if (this.mLogicSeq != seq && this.mLogicSeq != seq - 1 && this.mLogicSeq != seq - 2)
        {
            Debug.LogError("ProcessNeedRevertGame:" + seq + ":" + this.mLogicSeq);
            this.mLogicSeq = -1;
            WsNetMgr.SetLastSendHeartBeatTime(Time.realtimeSinceStartup + 2.0f);
            WsNetMgr.SendSceneRevert();
            return true;
        }
        this.mLogicSeq = seq;
        return false;
    }
    private static void plj()
    {
    }
    private void bqdu(int code, object data)
    {

    }
    void bqdv()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.DominoClick);
        if (mBackAnimator != null)
        {
            mBackAnimator.Play("ui_quan", 0, 0);
        }
        GameObject obj = MLPanelMgr.Show(MLPanelMgr.PointBack, false);
        if (obj != null)
        {
            var uiPointBackPage = obj.GetComponent<UIPointBackPage>();
            if (uiPointBackPage != null)
            {
                uiPointBackPage.InitPage();
            }
        }
    }
    /// <summary>
    /// Registers this component as _instance and locks the screen to landscape. Both landscape
    /// rotations stay allowed and portrait is disabled.
    /// </summary>
    private void bqap()
    {
        _instance = this;

        Screen.orientation = ScreenOrientation.Landscape;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = false;
    }
    /// <summary>
    /// Stops result playback and resets the table, but only once a compare result has started
    /// playing (set in pjf). Otherwise it does nothing.
    /// </summary>
    public void pju()
    {
        if (this.mIsStartPlayResult)
        {
            this.mGameResultControl.Stop();
            pkl();
            m_3DController.UpdateLabel(false);
            m_3DController.ChangeCardForm(true);
        }
    }

    /// <summary>
    /// Returns the card face sprite at index, falling back to entry 0 when that slot is null.
    /// </summary>
    public Sprite bqaj(int index)
    {
        return cardFornt[index] ?? cardFornt[0];
    }

    /// <summary>
    /// Opens the take-coin page. It passes the account coin, the room's min and max gold parsed
    /// from the fixRoomPrivate JSON, the game and room ids, and the current score of the player at
    /// this client's chair. It returns early when the client has no seat, which is signalled by a
    /// negative chair.
    /// </summary>
    void pky()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.DominoClick);
        long money = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
        SC_CMD_ROOM_ENTER_body room_enter = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        FixRoomTexasInfo info = JsonUtility.FromJson<FixRoomTexasInfo>(room_enter.roomInfo.fixRoomPrivate);
        int chair = LMMonoSingleton<LobbyManager>.GetInstance().GetMyChairID();
        if (chair < 0)
        {
            return;
        }
        // The chair id is used directly as an index into mGamePlayerList, so seat order in the
        // list is expected to match chair ids.
        long bankMoney = mGamePlayerList[chair].GetMyTruesScore();
        GameObject tmp = MLPanelMgr.Show(MLPanelMgr.TakeCoin, false);
        if (tmp != null)
        {
            var script = tmp.GetComponent<Valravik.UIGame42TakeCoinPage>();
            if (script != null)
            {
                script.OpenTakeCoinPage(money, info.minGold, info.maxGold, room_enter.gameid, this.mRoomID, 2, -1, false, bankMoney);
            }
        }
    }

    /// <summary>
    /// Applies an add-chips notice. It logs the move, refreshes the ready state of that chair,
    /// updates the seat score and the table's last price. For this client's own chair it also syncs
    /// the coin total.
    /// </summary>
    void piy(DominoProto.SC_SUBS_ADD_CHIPS addChips)
    {
        int chair = addChips.iCharId;
        int myChair = LMMonoSingleton<LobbyManager>.GetInstance().GetMyChairID();
        this.pjz(mGamePlayerList[chair].GetPlayerName(), addChips.addToJetton);
        this.pld(false);
        this.m_3DController.ReadStateOfSelf(chair);
        if (myChair == chair)
        {
            DominoProto.FixRoomTexasInfo info = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody().roomInfo.fixRoomPrivate);
            // When the new stack reaches the room's maxGold, the add-chips button is disabled and
            // any open take-coin page is closed, since no more can be added.
            if (info.maxGold <= addChips.addToJetton)
            {
                bqeg(this.mAddChipsButton, false);
                MLPanelMgr.Close(MLPanelMgr.TakeCoin);
            }
            LMMonoSingleton<LoginManager>.GetInstance().SetTwoCoin(addChips.allPacketJetton);
        }
        mGamePlayerList[chair].UpdatePlayerScore(addChips.addToJetton, false);
        this.m_3DController.SetPlayer2TableLastPrice(chair, addChips.allPacketJetton);
    }

    void pkm(int code, object data)
    {
        this.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_BUY_JACKPOT_TIPS_3));
    }
    /// <summary>
    /// Starts a deal animation. delay / 250 gives the count of cards to reveal, and the hidden
    /// count is the cards dealt minus that number.
    /// </summary>
    private void piw(int[] cards, int delay, bool isFirstDeal)
    {
        var liangpai = delay / 250;
        List<int> playcanplay = new List<int>();
        // Collects the chair ids of active, unfolded players starting after mZhuangJiaChair, then
        // wraps around to include that chair last. For example, with five seats and the chair at
        // 2, the order is 3, 4, 0, 1, 2.
        for (int i = this.mZhuangJiaChair + 1; i < this.mGamePlayerList.Count; i++)
        {
            if (this.mGamePlayerList[i].IsGamePlayerActive() && !mGamePlayerList[i].PlayerFold)
            {
                playcanplay.Add(this.mGamePlayerList[i].PlayerChairID);
            }
        }
        for (int i = 0; i < this.mZhuangJiaChair + 1; i++)
        {
            if (this.mGamePlayerList[i].IsGamePlayerActive() && !mGamePlayerList[i].PlayerFold)
            {
                playcanplay.Add(this.mGamePlayerList[i].PlayerChairID);
            }
        }
        int countall = 0;
        int start = 0;
        int count = 3;
        // A later deal gives one card per player starting at card slot 3. The first deal gives
        // three cards per player starting at slot 0. For example, with 4 players the first deal
        // covers 12 cards.
        if (isFirstDeal == false)
        {
            countall = playcanplay.Count;
            start = 3;
            count = 1;
            mCountAllTime = this.mCountTableTime;
            mCountSubTime = 0f;
        }
        else
        {
            countall = playcanplay.Count * 3;
            start = 0;
            count = 3;
            mCountAllTime = 0f;
            mCountSubTime = 0f;
        }
        // For example, delay 1000 gives 4 revealed cards and an end time of 1.0 + 0.5 +
        // mCountTableTime seconds after now. The first deal sets -1 instead, so no check-card end
        // time is set.
        this.mCheckCardEndTime = liangpai/4f+ 0.5f + this.mCountTableTime + Time.realtimeSinceStartup;
        if (isFirstDeal == true) this.mCheckCardEndTime = -1f;
        int hide = countall - liangpai;
        this.m_3DController.DealCards(playcanplay.ToArray(), cards, start, count,hide, isFirstDeal);        
    }
    /// <summary>
    /// Tweens a chip label from its current number to the target over duration seconds and keeps
    /// the stacked chip images in step. The tween is stored in mTablePotChange so that pkl can kill
    /// it.
    /// </summary>
    public void pla(long target, Text label, bool showChips, bool hideChipsOnEnd, Action onComplete=null, float duration=0.5f)
    {
        long curChips = 0;
        // The label is parsed only when it does not show the all-in text. Thousands separators are
        // removed before parsing, and the all-in text counts as zero.
        if (label.text != LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5_USER_GOLD_ALLIN))
        {
            curChips = long.Parse(label.text.Replace(",", string.Empty));
        }
        this.mTablePotChange = DOTween.To(phh, curChips, (float)target, duration).OnComplete(phi);
        // Per-frame tween callback. It writes the value with N0 grouping and, when showChips is
        // set, shows one chip image per full 1000 on every active root. For example, 3500 gives n
        // = 3: the base image plus Chips (1) and (2). Zero hides the base image, and 8 or more
        // shows all eight.
        void phh(float value)
        {
            mCurChipsCount = (int)value;
            String chipCount = string.Format("{0:N0}", mCurChipsCount);
            label.text = chipCount;
            if (showChips && mGame5AllinChipsRoot != null)
            {
                int n = (int)Mathf.Floor(mCurChipsCount / 1000);
                for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
                {
                    mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
                    mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
                    if (mGame5AllinChipsRoot[i].activeSelf)
                    {
                        if (n == 0)
                        {
                            mGame5AllinChipsRoot[i].transform.Find("Chips").gameObject.SetActive(false);
                        }
                        else
                        {
                            mGame5AllinChipsRoot[i].transform.Find("Chips").gameObject.SetActive(true);
                            switch (n)
                            {
                                case 1:
                                    break;
                                case 2:
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(true);
                                    break;
                                case 3:
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(true);
                                    break;
                                case 4:
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(true);
                                    break;
                                case 5:
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(true);
                                    break;
                                case 6:
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(true);
                                    break;
                                case 7:
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(true);
                                    break;
                                default:
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(true);
                                    mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(true);
                                    break;
                            }
                        }
                    }
                }
            }
        }
        // On completion, hides every chip image when hideChipsOnEnd is set, then runs the optional
        // callback.
        void phi()
        {
            if (hideChipsOnEnd && mGame5AllinChipsRoot != null)
            {
                for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
                {
                    mGame5AllinChipsRoot[i].transform.Find("Chips").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
                }
            }
            if (onComplete != null)
            {
                onComplete();
            }
        }
    }

    public void pit(bool isChat)
    {
        this.mChatPageIsChat = isChat;
    }

    /// <summary>
    /// Works on the first inactive all-in root. If every root is active, it returns null in both
    /// modes.
    /// </summary>
    public Text plb(bool activate = false)
    {
        for (int i = 0; i < this.mGame5AllinChipsRoot.Length; i++)
        {
            if (!this.mGame5AllinChipsRoot[i].activeSelf)
            {
                // Without activation, returns the text of the root before the first inactive one,
                // which is the last active root. When root 0 is the first inactive, it returns
                // root 0's text. For example, with roots 0 and 1 active, it returns text[1].
                if (!activate)
                {
                    if (i == 0)
                        i++;
                    return mGame5AllinChipsText[i-1];
                }
                else
                {
                    // With activation, it turns that root on with all stack images hidden and its
                    // y scale at zero, then returns its text.
                    mCurChipsCount++;
                    this.mGame5AllinChipsRoot[i].SetActive(true);
                    this.mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
                    this.mGame5AllinChipsRoot[i].transform.Find("Chips").gameObject.SetActive(false);
                    this.mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
                    this.mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
                    this.mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
                    this.mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
                    this.mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
                    this.mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
                    this.mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
                    this.mGame5AllinChipsRoot[i].GetComponent<RectTransform>().localScale = new Vector3(1, 0, 1);
                    return mGame5AllinChipsText[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Closes the take-coin page, but only when this client holds a seat.
    /// </summary>
    void pif()
    {
        int chair = LMMonoSingleton<LobbyManager>.GetInstance().GetMyChairID();
        if (chair >= 0)
        {
            MLPanelMgr.Close(MLPanelMgr.TakeCoin);
        }
    }
    /// <summary>
    /// Shows the chat message on every active seat whose id matches the sender. Content type 3 is
    /// passed as true, together with the emoji sprite lists.
    /// </summary>
    public void bqbr(SC_CMD_CHAT chat)
    {
        for (int i = 0; i < this.mGamePlayerList.Count; i++)
        {
            if (this.mGamePlayerList[i].gameObject.activeSelf && this.mGamePlayerList[i].GetStringID() == chat.body.playerId)
            {
                this.mGamePlayerList[i].OnShowTalk(chat.body.content.type == 3 ? true : false, chat.body.content.tent, this.mEmojAllSpriteLists);
            }
        }
    }
    /// <summary>
    /// Any index outside 0..4 falls back to seat point 0.
    /// </summary>
    public GameObject GetFiveSeatPoint(int index)
    {
        index = index >= 0 && index <= 4 ? index : 0;
        return mPlayerFivePtn[index];
    }
}
