/*
 * Runs the card table screen of game "30". It hooks the plain buttons and their S-suffixed twins
 * to the same handlers, and sends start, hold, gamble, refresh and jokerpot requests to the server
 * as JSON through WsNetMgr, each with its own sub-command number. Server events come back through
 * HandleEvent. Those that carry a logicSeq go through CheckEvent first and are dropped when it
 * returns true. isDeal decides whether the deal button starts a round or sends the cards held in
 * myCard, and state controls whether the bet and hold buttons get listeners. InitRoootEvent
 * subscribes to the global events and starts jokerpot polling every ten seconds.
 */
using DG.Tweening;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 30游戏逻辑类.
/// </summary>
public partial class UIGame30Root : MonoBehaviour
{
    /// <summary>
    /// 启用的时候进行事件注册.
    /// </summary>
    private void OnEnable()
    {
        // Each action is wired to a plain button here and to its S-suffixed twin below, so both
        // layouts behave the same. A new action needs an entry in both lists, and in InitEvent
        // too, which builds the same wiring.
        lobby.onClick.AddListener(BackPage);
        cashier.onClick.AddListener(CashierClick);
        dealOrDrw.onClick.AddListener(OnDealOrDrawClick);
        btnGmable.onClick.AddListener(OnGambleClick);
        saveBtn.onClick.AddListener(SaveClick);
        openRule.onClick.AddListener(OpenRuleClick);
        openBtnMusic.onClick.AddListener(MusicClick);
        refreshCoin.onClick.AddListener(RefreshCoin);

        lobbyS.onClick.AddListener(BackPage);
        cashierS.onClick.AddListener(CashierClick);
        dealOrDrwS.onClick.AddListener(OnDealOrDrawClick);
        btnGmableS.onClick.AddListener(OnGambleClick);
        saveBtnS.onClick.AddListener(SaveClick);
        openRuleS.onClick.AddListener(OpenRuleClick);
        openBtnMusicS.onClick.AddListener(MusicClick);
        refreshCoinS.onClick.AddListener(RefreshCoin);

        // Every card in cardArry sends the same jokerpot query through the shared instance,
        // whichever card is clicked.
        for (int i = 0; i < cardArry.Length; i++)
        {
            int carID = i + 1;

            cardArry[i].GetComponent<Button>().onClick.AddListener(
            delegate
            {
                UIGame30Root.GetInstance().SendJokerpotScore();
            });
        }

        for (int i = 0; i < 5; i++)
        {
            // Copying i into carID gives each delegate its own index from 0 to 4. A captured i
            // would be the one loop variable, so every button would see its final value of 5 and
            // FiveCardSelect would get an index past the last card.
            int carID = i;

            clickCard[i].GetComponent<Button>().onClick.AddListener(
                delegate
                {
                    FiveCardSelect(carID);
                });
        }

        //test
        send.onClick.AddListener(SendCard);
        openBtn.onClick.AddListener(OpenTest);
        emptyBtn.onClick.AddListener(OpenTest);
        closeBtn.onClick.AddListener(CloseTest);
    }
    /// <summary>
    /// 测试相关.
    /// </summary>
    private void OpenTestPanel()
    {
        // Resets the test panel: sendCard is emptied, the hand-type banner is hidden, the five
        // pick slots get btnCirlImag[0] and the five result slots get btnCirlImag[1].
        testObj.SetActive(true);
        sendTxt.text = "Send : ";
        reciveTxt.text = "RECIVE : /n";
        cardTypeTxt.text = "CardType : /n";
        sendCard.Clear();
        winCardType.SetActive(false);
        for (int i = 0; i < 5; i++)
        {
            clickCard[i].sprite = btnCirlImag[0];
            reciveCard[i].sprite = btnCirlImag[1];
        }
    }
    private void OddsSelect(int a)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FivePoker_GAME_coinend));
        // a indexes betArry, so it must lie inside that array's bounds. The chosen bet is shown in
        // the TextNum label of both layouts.
        myOdds = betArry[a];
        changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
        changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
        // openOdd is set to true just before ChangeOddsClick runs, so that call sees the selector
        // as open when it handles the change.
        openOdd = true;
        ChangeOddsClick();
    }
    private static void KillOddsScroll(Tween a)
    {
        // The false argument kills the tween where it stands instead of jumping it to its end
        // values first.
        DG.Tweening.TweenExtensions.Kill(a, false);
    }
    private void OnDealOrDrawClick()
    {
        // The balance check only applies when starting a round. When isDeal is true the click
        // sends held cards and costs nothing more, so it skips the check. Example: myMoney 40 with
        // myOdds 50 shows the balance tip and sends nothing.
        if (!isDeal && myMoney < myOdds)
        {
           string noticeTitle = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5POKER_BALANCENT);
           ShowTips(noticeTitle);
            return;
        }
        animMask.SetActive(true);
        animMaskS.SetActive(true);
        // mLogicSeq goes up once per deal or draw request. GetLogicSeq exposes this counter, and
        // incoming replies carry a logicSeq that CheckEvent compares.
        mLogicSeq++;
        if (!isDeal)
        {
            Debug.Log("发送游戏开始");
            // If the bet selector is open, it is collapsed before the round starts by tweening its
            // height to 0 (width 143) over 0.2 seconds.
            if (openOdd)
            {
                (oddsScroll.transform as RectTransform).DOSizeDelta(new Vector2(143f, 0), .2f);
                openOdd = false;
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FivePoker_GAME_START));
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FivePoker_GAME_BET));

            //发送开始
            JokerPokerProto.CS_SUBS_GAME_START mCSsubsGameStart = new JokerPokerProto.CS_SUBS_GAME_START();
            mCSsubsGameStart.iBet = myOdds;
            string mJsonStartInfo = JsonUtility.ToJson(mCSsubsGameStart);
            // Sub-command 1 starts a round with the current bet as iBet.
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, "30", 1, mJsonStartInfo);
        }
        else
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FivePoker_CLICK));
            //发送hold
            JokerPokerProto.CS_SUBS_HOLD_CARD mCSsubsHoldCard = new JokerPokerProto.CS_SUBS_HOLD_CARD();
            // myCard holds the indexes of the cards the player chose to keep. ToArray copies them
            // into the message, and sub-command 2 below sends them.
            mCSsubsHoldCard.holdCardIndexList = myCard.ToArray();
            for (int a = 0; a < myCard.Count; a++)
            {
                Debug.Log("当前我Hold的牌为" + myCard[a]);
            }
            Debug.Log("一共Hold了" + myCard.Count);
            string mJsonHoldInfo = JsonUtility.ToJson(mCSsubsHoldCard);
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, "30", 2, mJsonHoldInfo);
        }
    }
    private void HoldEffect(bool ishold)
    {
        for (int i = 0; i < 5; i++)
        {
            // Shows or hides the "Button" child on each of the five cards in the fiveHold layout.
            // UnChangeOddsEffect does the same for the fiveHoldS layout.
            fiveHold[i].transform.Find("Button").gameObject.SetActive(ishold);
        }
    }
    private void HandleGameEvent(int eventid, object data)
    {
        GameBaseEvent mGameBaseEvent = (GameBaseEvent)data;
        bool isLogic = false;
        // The first pass only gates events. Ids 1, 2, 12, 13 and 18 carry a logicSeq, and a true
        // result from CheckEvent stops the event here. Ids without a case keep isLogic false and
        // pass straight through. Id 9 matches neither switch, so it does nothing.
        switch (mGameBaseEvent.eventId)
        {
            case 1:
                isLogic = CheckEvent(mGameBaseEvent.msgServerCardInfo.logicSeq);
                break;
            case 2:
                isLogic = CheckEvent(mGameBaseEvent.msgServerCardInfoEx.logicSeq);
                break;
            case 12:
                isLogic = CheckEvent(mGameBaseEvent.solidInfo.logicSeq);
                break;
            case 13:
                isLogic = CheckEvent(mGameBaseEvent.gambleSelect.logicSeq);
                break;
            case 9:
                break;
            case 18:
                isLogic = CheckEvent(mGameBaseEvent.refreshCoinInfo.logicSeq);
                break;
        }
        if (isLogic)
        {
            return;
        }
        // The second pass hands each payload to its handler. An id with no case here is ignored.
        switch (mGameBaseEvent.eventId)
        {
            case 1:
                HandleCardInfoEvent(mGameBaseEvent.msgServerCardInfo);
                break;
            case 2:
                HandleCardInfoEventEx(mGameBaseEvent.msgServerCardInfoEx);
                break;
            case 12:
                HandleGambleStartEvent(mGameBaseEvent.solidInfo);
                break;
            case 13:
                HandleGambleSelect(mGameBaseEvent.gambleSelect);
                break;
            case 14:
                HandleGambleEnterEvent();
                break;
            case 8:
                HandleTestCardEvent(mGameBaseEvent.testCardEvent);
                break;
            case 16:
                HandGMEvent(mGameBaseEvent.gmMessageEvent);
                break;
            case 17:
                HandleNoticeEvent();
                break;
            case 18:
                HandleRefreshCoinEvent(mGameBaseEvent.refreshCoinInfo);
                break;
            case 19:
                HandAddJokerpotScore(mGameBaseEvent.addJokerPotEvent);
                break;
        }
    }
    /// <summary>
    /// 发送进入Gamble的消息.
    /// </summary>
    private void SendGambleStart()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FivePoker_CLICK));
        JokerPokerProto.CS_SUBS_GAME_START mCSsubsGameStart = new JokerPokerProto.CS_SUBS_GAME_START();
        // The gamble request reuses the start-message shape and puts the current winnings, cast to
        // int, into iBet. Sub-command 14 tells the server to enter gamble.
        mCSsubsGameStart.iBet = (int)myWinCoin;
        Debug.Log("进入GAMBLE 发送的钱为:" + myWinCoin);
        string mJsonStartInfo = JsonUtility.ToJson(mCSsubsGameStart);
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, "30", 14, mJsonStartInfo);
    }
    /// <summary>
    /// 注册或移除倍率按钮事件.
    /// </summary>
    /// <param name="isOpen">是否注册.</param>
    private void SetOddsListener(bool isOpen)
    {
        // Listeners are added only when isOpen is true and the game is in GameState.HoldCard. Any
        // other call removes them, so betting is locked outside that state.
        if (isOpen && state == GameState.HoldCard)
        {
            changeOdds.onClick.AddListener(ChangeOddsClick);
            maxOdds.onClick.AddListener(MaxOddsClick);
        }
        else
        {
            changeOdds.onClick.RemoveListener(ChangeOddsClick);
            maxOdds.onClick.RemoveListener(MaxOddsClick);
        }
    }
    private void OnGambleSelectResult(JokerPokerProto.SC_SUBS_GAMBLE_SELECT _msg)
    {
        Debug.Log("接收Gamble选择的结果+++++++++++++");
        // The result only counts when a gamble view exists. In that case GambleAmount is stored in
        // myGambleCount before the message is passed on to the view.
        if (mGamble != null)
        {
            UIGame30Gamble gamble = mGamble.GetComponent<UIGame30Gamble>();
            myGambleCount = _msg.GambleAmount;
            gamble.SC_SUBS_GAMBLE_SELECT(_msg);
        }
    }
    /// <summary>
    /// 设置GM发牌结果.
    /// </summary>
    /// <param name="_msg">消息信息.</param>
    private void HandGMEvent(JokerPokerProto.SC_SUBS_GM_MESSAGE _msg)
    {
        Debug.Log("接收GM的结果+++++++++++++");
        string reciveStr = null;
        // Each key card is turned into a sprite index. The value 66 goes straight to smlCard[52].
        // Any other value v gives (v/16)*13 + (v%16 - 1). Example: v = 18 gives 1*13 + (2 - 1) =
        // 14. With a high part of 0 to 3 and a low part of 1 to 13, the result falls in 0 to 51.
        for (int i = 0; i < _msg.keyCardList.Length; i++)
        {
            reciveStr = reciveStr + " " + _msg.keyCardList[i];
            if (_msg.keyCardList[i] == 66)
            {
                reciveCard[i].sprite = smlCard[52];
            }
            else
            {
                reciveCard[i].sprite = smlCard[(_msg.keyCardList[i] / 16) * 13 + ((_msg.keyCardList[i] % 16) - 1)];
            }
        }
        // cardType indexes txtType directly, so it must be a valid index into that sprite array.
        winCardType.transform.Find("WIN").GetComponent<Image>().sprite = txtType[_msg.cardType];
        winCardType.SetActive(true);
        sendCard.Clear();
        reciveTxt.text = "RECIVE : /n" + reciveStr;
        cardTypeTxt.text = "CardType : /n" + _msg.cardType.ToString();
    }
    public static UIGame30Root GetInstance()
    {
        // Returns the static _instance shared by the class. The card button delegates use it to
        // reach SendJokerpotScore.
        return _instance;
    }
    private void HandleUpdateRoomData(int eventId, object data)
    {
        Debug.Log("==========HandleUpdateRoomDataEvent=========");
        // A room data update rebuilds the bet choice (getChoose) and the win panel (winPanel), in
        // that order.
        getChoose();
        winPanel();
    }
    /// <summary>
    /// 关闭测试面板.
    /// </summary>
    private void CloseTestPanel()
    {
        testObj.SetActive(false);
        winCardType.SetActive(false);
    }
    private void ShowHoldMarkS(bool isShow)
    {
        for (int i = 0; i < 5; i++)
        {
            // Shows or hides both the ImageC marker and the background Image on each S-layout
            // card, so the hold mark appears as one unit.
            fiveHoldS[i].transform.Find("ImageC").gameObject.SetActive(isShow);
            fiveHoldS[i].GetComponent<Image>().enabled = isShow;
        }
    }
    public int GetLogicSeq()
    {
        // Lets other code read the sequence number that OnDealOrDrawClick increments.
        return mLogicSeq;
    }
    private static void KillAnimMask(Tween a)
    {
        DG.Tweening.TweenExtensions.Kill(a, false);
    }
    /// <summary>
    /// 显示所有牌.
    /// </summary>
    private void AllCard()
    {
        for (int i = 0; i < cardArry.Length; i++)
        {
            // Card i gets smlCard[i], so smlCard needs at least as many sprites as cardArry has
            // entries.
            cardArry[i].GetComponent<Image>().sprite = smlCard[i];
        }
    }
    /// <summary>
    /// 注册事件.
    /// </summary>
    private void InitEvent()
    {
        lobby.onClick.AddListener(BackPage);
        cashier.onClick.AddListener(CashierClick);
        dealOrDrw.onClick.AddListener(OnDealOrDrawClick);
        btnGmable.onClick.AddListener(OnGambleClick);
        saveBtn.onClick.AddListener(SaveClick);
        openRule.onClick.AddListener(OpenRuleClick);
        openBtnMusic.onClick.AddListener(MusicClick);
        refreshCoin.onClick.AddListener(RefreshCoin);

        lobbyS.onClick.AddListener(BackPage);
        cashierS.onClick.AddListener(CashierClick);
        dealOrDrwS.onClick.AddListener(OnDealOrDrawClick);
        btnGmableS.onClick.AddListener(OnGambleClick);
        saveBtnS.onClick.AddListener(SaveClick);
        openRuleS.onClick.AddListener(OpenRuleClick);
        openBtnMusicS.onClick.AddListener(MusicClick);
        refreshCoinS.onClick.AddListener(RefreshCoin);

        for (int i = 0; i < cardArry.Length; i++)
        {
            int carID = i + 1;

            cardArry[i].GetComponent<Button>().onClick.AddListener(
            delegate
            {
                UIGame30Root.GetInstance().SendJokerpotScore();
            });
        }

        for (int i = 0; i < 5; i++)
        {
            int carID = i;

            clickCard[i].GetComponent<Button>().onClick.AddListener(
                delegate
                {
                    FiveCardSelect(carID);
                });
        }

        //test
        send.onClick.AddListener(SendCard);
        openBtn.onClick.AddListener(OpenTest);
        emptyBtn.onClick.AddListener(OpenTest);
        closeBtn.onClick.AddListener(CloseTest);
    }
    /// <summary>
    /// 切换背景音乐.
    /// </summary>
    private void SwitchBackOff()
    {
        // Nothing happens when there is no effect audio source.
        if (mEffectAudioSource == null) {
            return;
        }
        // With IsPlayBGEffectSound on, the state of the effect source decides the action: a
        // playing source stops the background effect sound if it has played, and an idle source
        // starts it if it has not. With the flag off, the sound is started whenever it has not
        // played yet.
        if (IsPlayBGEffectSound) {
            if (mEffectAudioSource.isPlaying) {
                if (LMMonoSingleton<SoundManager>.GetInstance().HasEffectBGSoundPlayed()) {
                    LMMonoSingleton<SoundManager>.GetInstance().StopEffectBGSound();
                }
            } else {
                if (!LMMonoSingleton<SoundManager>.GetInstance().HasEffectBGSoundPlayed()) {
                    LMMonoSingleton<SoundManager>.GetInstance().PlayEffectBGSound();
                }
            }
        } else {
            if (!LMMonoSingleton<SoundManager>.GetInstance().HasEffectBGSoundPlayed()) {
                LMMonoSingleton<SoundManager>.GetInstance().PlayEffectBGSound();
            }
        }
    }
    private void ShowQuitTipsDialog()
    {
        // Opens an OK/Cancel message box with the localized notice title and back-to-lobby text.
        // Confirming calls OnQuitConfirm. If the panel has no UIMessageBoxPage, nothing is shown.
        var tipsPage = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
        UIMessageBoxPage uiMsgBoxPage = tipsPage.GetComponent<UIMessageBoxPage>();

        if (uiMsgBoxPage != null)
        {
            uiMsgBoxPage.ShowMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BACKPAGE_BACK_MAKESURE), OnQuitConfirm);
        }
    }
    /// <summary>
    /// 注册或移除Hold点击事件.
    /// </summary>
    private void OpenTest(bool isOpen)
    {
        for (int i = 0; i < fiveHoldS.Length; i++)
        {
            // Listeners are added only when isOpen is true in GameState.HoldCard. Each card's
            // background and its Button both toggle the hold for index k. Copying i into k keeps
            // every closure on its own card.
            if (isOpen && state == GameState.HoldCard)
            {
                int k = i;
                fiveHoldS[i].onClick.AddListener(
                    delegate ()
                    {
                        HoldOrUnHold(k);
                    }
                    );
                fiveHoldBtnS[i].onClick.AddListener(
                    delegate ()
                    {
                        HoldOrUnHold(k);
                    }
                    );
            }
            else
            {
                // RemoveAllListeners is needed because the anonymous closures above cannot be
                // removed one by one. It also clears any other listener on these buttons.
                fiveHoldS[i].onClick.RemoveAllListeners();
                fiveHoldBtnS[i].onClick.RemoveAllListeners();
            }
        }
    }
    private void UnChangeOddsEffect(bool isEffect)
    {
        for (int i = 0; i < 5; i++)
        {
            fiveHoldS[i].transform.Find("Button").gameObject.SetActive(isEffect);
        }
    }
    private void UpdateRoomData(int eventId, object data)
    {
        Debug.Log("==========HandleUpdateRoomDataEvent=========");
        getChoose();
        winPanel();
    }
    private static void KillAnimMask1(Tween a)
    {
        DG.Tweening.TweenExtensions.Kill(a, false);
    }
    /// <summary>
    /// 向服务端发送获取本台奖池Score
    /// </summary>
    private void SendJokerpotScore()
    {
        Debug.Log("发送查询jokerpot的消息");
        JokerPokerProto.CS_SUBS_GAME_START mCSsubsGameStart = new JokerPokerProto.CS_SUBS_GAME_START();
        // iBet is 0 because this only asks for the jokerpot score. Sub-command 19 identifies the
        // query, and the answer comes back as event 19 in HandleEvent.
        mCSsubsGameStart.iBet = 0;
        string mJsonStartInfo = JsonUtility.ToJson(mCSsubsGameStart);
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, "30", 19, mJsonStartInfo);
    }
    /// <summary>
    /// 设置jokerpot牌型显示.
    /// </summary>
    /// <param name="win">奖励类型.</param>
    /// <param name="changeCoin">牌型分数.</param>
    /// <param name="jokerPot">jokerPot值.</param>
    /// <param name="jackerType">牌型类型.</param>
    private void HandleBigBouns(int win, long changeCoin, int jokerPot, int jackerType)
    {
        // Only win changes the sprite: 1 selects bounsRew[1], 2 selects bounsRew[0], and any other
        // value is just logged.
        switch (win)
        {
            case 1:
                BigBounsS.transform.Find("Image_Local").GetComponent<Image>().sprite = bounsRew[1];
                break;
            case 2:
                BigBounsS.transform.Find("Image_Local").GetComponent<Image>().sprite = bounsRew[0];
                break;
            default:
                Debug.Log($"当前奖励没有任何触发大奖 奖励类型为 {win}");
                break;
        }
    }
    private void OnApplicationJokerPot(int mLocalJockerpot,int mOnlineJockerpot)
    {
        // Both jokerpot values go to the display, then get stored in onlineStart and localStart as
        // the new baseline.
        JokerpotBounS.UpdateOnlineJokerpot(mOnlineJockerpot);
        JokerpotBounS.UpdateLocalJokerpot(mLocalJockerpot);
        localStart = mLocalJockerpot;
        onlineStart = mOnlineJockerpot;
    }
    /// <summary>
    /// Sets the tips by keyword.
    /// </summary>
    /// <param name="tipsKeyArr">Tips Key Array.</param>
    /// <param name="tipsText">Tips Text.</param>
    /// <param name="outString">String.</param>
    private void SetTipsByKeyWord(string[] tipsKeyArr, Text tipsText, string outString)
    {
        // With one key, the text is outString alone. With more, every key except the last is
        // joined with no separator, then ": " and outString follow. Example: ["Bet","Max","x"]
        // with "10" gives "BetMax: 10". An empty array also takes the first branch and gives ":
        // 10".
        if (tipsKeyArr.Length != 1)
        {
            tipsText.text = string.Empty;
            for (int i = 0; i < tipsKeyArr.Length - 1; i++)
            {
                tipsText.text += tipsKeyArr[i];
            }
            tipsText.text += ":" + " " + outString;
        }
        else
        {
            tipsText.text = outString;
        }
    }
    private void CashierClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
        Debug.Log("现金兑换");
        // The standard bank page opens when the app identifier differs from
        // LoginManager.NORMAL_APP_LIVE_ID or when running as a Windows player. Otherwise the
        // BankGartaro page opens. Both are opened with the "30" game tag.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
			GameObject go = MLPanelMgr.Show(MLPanelMgr.Bank, false);
			if (go != null) {
                // When LoginManager.IsBankRequireRule is set, the bank page gets an extra false
                // argument. Without the rule it uses the three-argument call.
                if (LoginManager.IsBankRequireRule) {
                    UIBankPageForVertical script =  go.GetComponent<UIBankPageForVertical>();
                    if(null != script)
                    {
                        script.OpenBankPage(true, false, "30", false);
                    }
                }else {
                    UIBankPageForVertical script =  go.GetComponent<UIBankPageForVertical>();
                    if(null != script)
                    {
                        script.OpenBankPage(true, false, "30");
                    }
                }
			}
        }
        else
        {
            GameObject go = MLPanelMgr.Show(MLPanelMgr.BankGartaro, false);
            if (go != null)
            {
                UIBankGartaroPage script = go.GetComponent<UIBankGartaroPage>();
                if (null != script)
                {
                    script.OpenBankPage(true, false, "30");
                }
            }
        }
    }
    private void MusicClick()
    {
        // musicD true means muted. musicImg[1] is the muted icon and musicImg[0] the unmuted one,
        // and both layouts are updated together. MusicBtn does the same toggle.
        musicD = !musicD;
        mEffectAudioSource.mute = musicD;
        if (musicD)
        {
            openBtnMusic.transform.Find("Image").GetComponent<Image>().sprite = musicImg[1];
            openBtnMusicS.transform.Find("Image").GetComponent<Image>().sprite = musicImg[1];
        }
        else
        {
            openBtnMusic.transform.Find("Image").GetComponent<Image>().sprite = musicImg[0];
            openBtnMusicS.transform.Find("Image").GetComponent<Image>().sprite = musicImg[0];
        }
    }
    public void UpdateMyScore(long upkefen )
    {
        // Any running count-jump tweens are killed and the list is cleared before the new balance
        // is set. The labels then show upkefen directly, formatted by MoneyUtil.
        if (mCountJumpTweenLst != null)
        {
            mCountJumpTweenLst.ForEach(KillCountJumpTween);
            mCountJumpTweenLst.Clear();
        }
        myMoney = upkefen;
        Debug.Log("gamble结束 我的钱为" + upkefen);
        textMoney.text = MoneyUtil.FormatMoney(myMoney);
        textMoneyS.text = MoneyUtil.FormatMoney(myMoney);
    }
    /// <summary>
    /// 声音播放开关.
    /// </summary>
    private void MusicBtn()
    {
        musicD = !musicD;
        mEffectAudioSource.mute = musicD;
        if (musicD)
        {
            openBtnMusic.transform.Find("Image").GetComponent<Image>().sprite = musicImg[1];
            openBtnMusicS.transform.Find("Image").GetComponent<Image>().sprite = musicImg[1];
        }
        else
        {
            openBtnMusic.transform.Find("Image").GetComponent<Image>().sprite = musicImg[0];
            openBtnMusicS.transform.Find("Image").GetComponent<Image>().sprite = musicImg[0];
        }
    }
    /// <summary>
    /// 刷新按钮.
    /// </summary>
    private void RefreshCoin()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FivePoker_CLICK));
        // The Loading panel opens before sub-command 18 is sent. The reply comes back as event 18,
        // which CheckEvent can drop if its logicSeq is rejected.
        MLPanelMgr.Show(MLPanelMgr.Loading, false);
        JokerPokerProto.CS_SUBS_GAME_START mCSsubsGameStart = new JokerPokerProto.CS_SUBS_GAME_START();
        mCSsubsGameStart.iBet = (int)myWinCoin;
        Debug.Log("发送刷新钱币的消息");
        string mJsonStartInfo = JsonUtility.ToJson(mCSsubsGameStart);
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, "30", 18, mJsonStartInfo);
    }
    /// <summary>
    /// 还原牌.
    /// </summary>
    private void ResetCard()
    {
        // Empties the held-card list and sets each of the five cards back to y = -26, keeping its
        // x. The hold marker and background image are also hidden, so the next deal starts with
        // nothing held.
        myCard.Clear();
        for (int i = 0; i < 5; i++)
        {
            fiveHold[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(fiveHold[i].GetComponent<RectTransform>().anchoredPosition.x, -26f);
            fiveHold[i].transform.Find("ImageC").gameObject.SetActive(false);
            fiveHold[i].GetComponent<Image>().enabled = false;
        }
    }
    private void PlayScore()
    {
        // A cardWinType of 0 means no winning hand, so nothing is drawn. Otherwise cardTypeOddsS
        // is indexed with cardWinType - 1: type 1 lights slot 0 and type 12 lights slot 11.
        if (cardWinType != 0)
        {
            winCardTypeS.transform.Find("WIN").GetComponent<Image>().sprite = txtType[cardWinType];
            // Type 12 hides the banner background and uses an 805 by 212 title. All other types
            // keep the background and use 1043 by 133.
            if (cardWinType == 12)
            {
                winCardTypeS.GetComponent<Image>().enabled = false;
                winCardTypeS.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta = new Vector2(805f, 212f);
            }
            else
            {
                winCardTypeS.GetComponent<Image>().enabled = true;
                winCardTypeS.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta = new Vector2(1043f, 133f);
            }
            // The pay-table row is highlighted (outlines and Image child) only while isDeal is
            // false.
            cardTypeOddsS[cardWinType - 1].transform.Find("name").GetComponent<Outline>().enabled = !isDeal;
            cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Outline>().enabled = !isDeal;
            cardTypeOddsS[cardWinType - 1].transform.Find("Image").gameObject.SetActive(!isDeal);
        }
    }
    private void ShowQuitTips()
    {
        var tipsPage = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
        UIMessageBoxPage uiMsgBoxPage = tipsPage.GetComponent<UIMessageBoxPage>();

        if (uiMsgBoxPage != null)
        {
            uiMsgBoxPage.ShowMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BACKPAGE_BACK_MAKESURE), OnQuitConfirm);
        }
    }
    /// <summary>
    /// 处理事件触发.
    /// </summary>
    /// <param name="eventid">事件id</param>
    /// <param name="data">参数信息</param>
    private void HandleEvent(int eventid, object data)
    {
        // Handler registered for global event 9. The payload must be a GameBaseEvent, and the cast
        // throws for any other type.
        GameBaseEvent mGameBaseEvent = (GameBaseEvent)data;
        bool isLogic = false;
        switch (mGameBaseEvent.eventId)
        {
            case 1:
                isLogic = CheckEvent(mGameBaseEvent.msgServerCardInfo.logicSeq);
                break;
            case 2:
                isLogic = CheckEvent(mGameBaseEvent.msgServerCardInfoEx.logicSeq);
                break;
            case 12:
                isLogic = CheckEvent(mGameBaseEvent.solidInfo.logicSeq);
                break;
            case 13:
                isLogic = CheckEvent(mGameBaseEvent.gambleSelect.logicSeq);
                break;
            case 9:
                break;
            case 18:
                isLogic = CheckEvent(mGameBaseEvent.refreshCoinInfo.logicSeq);
                break;
        }
        if (isLogic)
        {
            return;
        }
        switch (mGameBaseEvent.eventId)
        {
            case 1:
                HandleCardInfoEvent(mGameBaseEvent.msgServerCardInfo);
                break;
            case 2:
                HandleCardInfoEventEx(mGameBaseEvent.msgServerCardInfoEx);
                break;
            case 12:
                HandleGambleStartEvent(mGameBaseEvent.solidInfo);
                break;
            case 13:
                HandleGambleSelect(mGameBaseEvent.gambleSelect);
                break;
            case 14:
                HandleGambleEnterEvent();
                break;
            case 8:
                HandleTestCardEvent(mGameBaseEvent.testCardEvent);
                break;
            case 16:
                HandGMEvent(mGameBaseEvent.gmMessageEvent);
                break;
            case 17:
                HandleNoticeEvent();
                break;
            case 18:
                HandleRefreshCoinEvent(mGameBaseEvent.refreshCoinInfo);
                break;
            // Sub-command 19 requests the jokerpot score, and HandAddJokerpotScore applies the
            // answer.
            case 19: //请求更新jokerpot
                HandAddJokerpotScore(mGameBaseEvent.addJokerPotEvent);
                break;
        }
    }
    /// <summary>
    /// 启用的时候进行事件注册.
    /// </summary>
    public void InitRoootEvent()
    {
        // Setting IsPlayBGEffectSound before anything else fixes the branch that SwitchBackOff
        // takes. The background music then starts looping and the game-entry sound plays.
        IsPlayBGEffectSound = true;
        LMMonoSingleton<SoundManager>.GetInstance().PlayMusic(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FivePoker_BG), true);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FivePoker_GAME_IN));
        // Global event 6 rebuilds the room data, event 9 carries the game events filtered in
        // HandleEvent, and event 14 goes to HandleRoomEvent.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(6, UpdateRoomData);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, HandleEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, HandleRoomEvent);
        getChoose();
        winPanel();
        // InvokeRepeating finds SendJokerpotScore by its string name, first after 10 seconds and
        // then every 10 seconds. Renaming the method breaks the polling without any compile error.
        InvokeRepeating("SendJokerpotScore", 10f, 10f);
        // Card sprites are filled last, after the listeners and panels are ready.
        AllCard();
    }
}
