/*
 * Drives the Joker Poker machine screen, keeping a portrait and a landscape copy of each control
 * in step. Entering the room reads the enter reply into the table data, the seated player and
 * whether we play or watch, then reopens an unfinished Gamble. A hand runs in two steps: the deal
 * locks bet changes and lets cards be held, and the hold result shows the final hand, jumps the
 * balance and offers Gamble when something was won. Gamble start and end pass control to and from
 * the Gamble page, and myMoney carries the balance across. Number tweens are tracked so OnDestroy
 * can kill them.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 30游戏逻辑类的另一半: 界面, 机台的状态, 进房, 服务器消息的处理, 按钮.
/// </summary>
public partial class UIGame30Root
{
    /// <summary>
    /// 机台上的局面: 主游戏 (押注, 留牌) 或 Gamble.
    /// </summary>
    public enum GameState
    {
        HoldCard,
        Gamble,
    }

    /// <summary>
    /// 自己在机台上是玩家还是观众.
    /// </summary>
    public enum JokerPokerState
    {
        mePlayer,
        meAudience,
    }

    /// <summary>
    /// 机台上的玩家.
    /// </summary>
    public class Game30UserInfo
    {
        public string NickName = string.Empty;
        public string Face = "0";
        public long ChipsCount;
        /// <summary>
        /// Filled from SC_SUBS_HOLD_CARD.gambleButton (an empty list when that is null) and handed
        /// to the Gamble page together with the rest of this record.
        /// </summary>
        public List<int> rightButton = new List<int>();
    }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy only while it still points at this object, so a newer
    /// root that has already registered is not wiped out.
    /// </summary>
    private static UIGame30Root _instance;

    //竖屏
    [SerializeField] private Button lobby;
    [SerializeField] private Button cashier;
    [SerializeField] private Button dealOrDrw;
    [SerializeField] private Button btnGmable;
    [SerializeField] private Button saveBtn;
    [SerializeField] private Button openRule;
    [SerializeField] private Button openBtnMusic;
    [SerializeField] private Button refreshCoin;
    [SerializeField] private Button changeOdds;
    [SerializeField] private Button maxOdds;
    [SerializeField] private Text textMoney;
    [SerializeField] private GameObject[] fiveHold;
    [SerializeField] private Image[] fiveCard;
    [SerializeField] private GameObject winCardType;
    [SerializeField] private GameObject animMask;

    //横屏
    [SerializeField] private Button lobbyS;
    [SerializeField] private Button cashierS;
    [SerializeField] private Button dealOrDrwS;
    [SerializeField] private Button btnGmableS;
    [SerializeField] private Button saveBtnS;
    [SerializeField] private Button openRuleS;
    [SerializeField] private Button openBtnMusicS;
    [SerializeField] private Button refreshCoinS;
    [SerializeField] private Button changeOddsS;
    [SerializeField] private Text textMoneyS;
    [SerializeField] private Button[] fiveHoldS;
    [SerializeField] private Button[] fiveHoldBtnS;
    [SerializeField] private Image[] fiveCardS;
    [SerializeField] private GameObject winCardTypeS;
    [SerializeField] private GameObject animMaskS;
    [SerializeField] private GameObject[] cardTypeOddsS;
    [SerializeField] private GameObject BigBounsS;
    [SerializeField] private UIGame30Jokerpot JokerpotBounS;

    [SerializeField] private GameObject oddsScroll;
    [SerializeField] private GameObject rulePanel;
    [SerializeField] private GameObject mGamble;
    [SerializeField] private AudioSource mEffectAudioSource;

    [SerializeField] private Sprite[] smlCard;
    public Sprite[] bigCard;
    [SerializeField] private Sprite[] txtType;
    [SerializeField] private Sprite[] bounsRew;
    [SerializeField] private Sprite[] musicImg;

    //test
    [SerializeField] private GameObject testObj;
    [SerializeField] private Button send;
    [SerializeField] private Button openBtn;
    [SerializeField] private Button emptyBtn;
    [SerializeField] private Button closeBtn;
    [SerializeField] private Text sendTxt;
    [SerializeField] private Text reciveTxt;
    [SerializeField] private Text cardTypeTxt;
    [SerializeField] private GameObject[] cardArry;
    [SerializeField] private Image[] clickCard;
    [SerializeField] private Image[] reciveCard;
    [SerializeField] private Sprite[] btnCirlImag;

    /// <summary>
    /// Switched to Gamble when a Gamble starts or is restored, and back to HoldCard when the Gamble
    /// page closes.
    /// </summary>
    private GameState state = GameState.HoldCard;
    public JokerPokerState playerState = JokerPokerState.mePlayer;

    private Game30UserInfo mUserInfo = new Game30UserInfo();
    private JokerPokerProto.TableInfo mTableInfo = new JokerPokerProto.TableInfo();
    private int[] betArry = new int[0];
    /// <summary>
    /// Current bet per hand; getChoose resets it to the first entry of betList whenever it is not
    /// in that list.
    /// </summary>
    private int myOdds;
    /// <summary>
    /// Tracks whether the bet list is expanded, so ChangeOddsClick knows whether to grow or shrink
    /// it.
    /// </summary>
    private bool openOdd;
    /// <summary>
    /// True from the deal until the hold result arrives, i.e. while cards can be held.
    /// </summary>
    private bool isDeal;
    /// <summary>
    /// Balance shown after the last hold result or Gamble; SetTotal overwrites it, and
    /// HandleGambleEnterEvent displays it.
    /// </summary>
    private long myMoney;
    /// <summary>
    /// Win of the current hand; zeroed on a new deal, on Save and when the Gamble ends.
    /// </summary>
    private long myWinCoin;
    private long myGambleCount;
    /// <summary>
    /// Card type of the last hold result; 0 means no winning hand.
    /// </summary>
    private int cardWinType;
    private int mLogicSeq;
    // 最后收到的逻辑序号
    private int mLastLogicSeq;
    // 留下的牌的位置
    private List<int> myCard = new List<int>();
    // 测试面板选的牌
    private List<int> sendCard = new List<int>();
    /// <summary>
    /// Every number tween started by JumpingNumber, kept so OnDestroy can kill any still running.
    /// </summary>
    private List<Tween> mCountJumpTweenLst = new List<Tween>();
    private bool musicD;
    private bool IsPlayBGEffectSound;
    private int localStart;
    private int onlineStart;

    private void Awake()
    {
        _instance = this;
    }

    private void Start()
    {
        // Everything that can still be showing from the scene is reset first, so the Gamble
        // restore at the end decides on its own what to open.
        CloseTestPanel();
        rulePanel.SetActive(false);
        mGamble.SetActive(false);
        HideAnimMask();
        ShowGambleBtn(false);
        HoldEffect(false);
        UnChangeOddsEffect(false);
        // Must run before RestoreGamble, which reads mTableInfo.gambleScene loaded here.
        InitRoomInfo();
        InitRoootEvent();
        // Bet changes are enabled here; RestoreGamble turns them off again if a Gamble is still
        // pending.
        SetOddsListener(true);
        RestoreGamble();
    }

    private void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
        // Removes this root's handlers from the global notifier, so a destroyed screen gets no
        // more events.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(6, UpdateRoomData);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, HandleEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(14, HandleRoomEvent);
        // Kills running count tweens so none keeps writing into texts of a destroyed screen.
        mCountJumpTweenLst.ForEach(KillCountJumpTween);
    }

    /// <summary>
    /// 进房应答: 机台的数据, 机台上的玩家, 自己是玩家还是观众.
    /// </summary>
    private void InitRoomInfo()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        // With no enter reply, table data, role and score all keep their current values.
        if (body == null)
        {
            return;
        }
        // The table data is JSON in fixRoomPrivate; if it is missing, the earlier mTableInfo
        // stays.
        if (body.roomInfo != null && !string.IsNullOrEmpty(body.roomInfo.fixRoomPrivate))
        {
            mTableInfo = JsonUtility.FromJson<JokerPokerProto.TableInfo>(body.roomInfo.fixRoomPrivate);
        }
        // We count as audience unless the seated member turns out to be our own account.
        playerState = JokerPokerState.meAudience;
        if (body.memberlist != null)
        {
            foreach (ClientProto.RoomMember member in body.memberlist)
            {
                // Members with a negative chair are not seated and are skipped.
                if (member.chair < 0)
                {
                    continue;
                }
                mUserInfo.NickName = member.name;
                mUserInfo.Face = member.icon;
                mUserInfo.ChipsCount = member.coin;
                if (member.id == LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
                {
                    playerState = JokerPokerState.mePlayer;
                }
                // Only the first seated member is used; if none is seated, mUserInfo keeps its
                // earlier values.
                break;
            }
        }
        // Shows the seated player's coins, or the old ChipsCount when no seat was found.
        UpdateMyScore(mUserInfo.ChipsCount);
    }

    /// <summary>
    /// 回到房间时 Gamble 还没结束: 打开 Gamble 页接着押.
    /// </summary>
    private void RestoreGamble()
    {
        // An empty gambleScene means no Gamble is running, so the machine stays in HoldCard.
        if (string.IsNullOrEmpty(mTableInfo.gambleScene))
        {
            return;
        }
        state = GameState.Gamble;
        // Bet changes are locked for as long as the Gamble page is open.
        SetOddsListener(false);
        mGamble.SetActive(true);
        mGamble.GetComponent<UIGame30Gamble>().SetGambleScene(mTableInfo.gambleScene, mUserInfo);
    }

    /// <summary>
    /// 可选的押注: 押注列表上的按钮, 当前押注.
    /// </summary>
    private void getChoose()
    {
        // A null betList is treated as empty, and then nothing on the list is rebuilt.
        betArry = mTableInfo.betList ?? new int[0];
        if (betArry.Length == 0)
        {
            return;
        }
        // Example: betList {100, 500, 1000} with myOdds 0 (its start value) gives myOdds 100; with
        // myOdds 500 it is kept.
        if (System.Array.IndexOf(betArry, myOdds) < 0)
        {
            myOdds = betArry[0];
        }
        for (int i = 0; i < betArry.Length; i++)
        {
            // The for loop variable is shared by all iterations, so each button's delegate needs
            // its own copy of the index.
            int a = i;
            // oddsScroll needs at least as many children as there are bets; GetChild throws when
            // the index is out of range.
            Transform item = oddsScroll.transform.GetChild(i);
            item.GetComponentInChildren<Text>().text = betArry[i].ToString();
            Button btn = item.GetComponent<Button>();
            // Clears earlier handlers, because this runs again on every room re-enter and would
            // otherwise stack handlers.
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(delegate { OddsSelect(a); });
        }
        changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
        changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
    }

    /// <summary>
    /// 赔率表: 各牌型的名字和押当前注时赢的钱; 熄掉中奖的牌型.
    /// </summary>
    private void winPanel()
    {
        // Rows are filled only up to the shorter of the row array and oddsList; extra rows are
        // left as they were.
        int[] odds = mTableInfo.oddsList ?? new int[0];
        for (int i = 0; i < cardTypeOddsS.Length && i < odds.Length; i++)
        {
            // Card types are numbered from 1, so row i shows the name of type i + 1.
            cardTypeOddsS[i].transform.Find("name").GetComponent<UGUIGame30LocText>().SetLocId(i + 1);
            // Multiplied as long so large odds times large bets don't overflow int: odds 250 at
            // bet 1000 shows 250000.
            cardTypeOddsS[i].transform.Find("num").GetComponent<Text>().text = MoneyUtil.FormatMoney((long)odds[i] * myOdds);
            cardTypeOddsS[i].transform.Find("Image").gameObject.SetActive(false);
        }
        winCardTypeS.SetActive(false);
    }

    /// <summary>
    /// 打开或收起押注列表; 收起时按新的押注刷新赔率表.
    /// </summary>
    private void ChangeOddsClick()
    {
        RectTransform rect = oddsScroll.transform as RectTransform;
        if (openOdd)
        {
            // Collapsing shrinks the list's height to 0; the width stays at 143.
            rect.DOSizeDelta(new Vector2(143f, 0), .2f);
            openOdd = false;
            // The payout table is rebuilt on close so it shows the bet just chosen.
            winPanel();
        }
        else
        {
            // Each bet row is 60 high, so three bets open the list to 180.
            rect.DOSizeDelta(new Vector2(143f, 60f * betArry.Length), .2f);
            openOdd = true;
        }
    }

    private void MaxOddsClick()
    {
        if (betArry.Length > 0)
        {
            // The max button picks the last entry in betList.
            OddsSelect(betArry.Length - 1);
        }
    }

    /// <summary>
    /// 丢掉过时的消息: 逻辑序号比最后收到的小.
    /// </summary>
    private bool CheckEvent(int logicSeq)
    {
        // Equal numbers pass. With last 5: message 4 is dropped; 5 passes; 7 passes and becomes
        // the new last.
        if (logicSeq < mLastLogicSeq)
        {
            Debug.Log("过时的消息 " + logicSeq + " < " + mLastLogicSeq);
            return true;
        }
        mLastLogicSeq = logicSeq;
        return false;
    }

    /// <summary>
    /// 发牌: 熄掉上局的牌型, 显示五张新牌和扣注后的钱; 可以点牌留牌.
    /// </summary>
    private void HandleCardInfoEvent(JokerPokerProto.SC_SUBS_GAME_START msg)
    {
        // Marks that a hand is in progress until HandleCardInfoEventEx clears it.
        isDeal = true;
        PlayScore();
        // The previous hand's type and win are cleared before the new cards are shown.
        cardWinType = 0;
        myWinCoin = 0;
        winCardTypeS.SetActive(false);
        ShowGambleBtn(false);
        ResetCard();
        ShowHoldMarkS(false);
        ShowCards(msg.cardList);
        UpdateMyScore(msg.allJetton);
        // The bet can't be changed between deal and hold result.
        SetOddsListener(false);
        OpenTest(true);
        HoldEffect(true);
        UnChangeOddsEffect(true);
        HideAnimMask();
    }

    /// <summary>
    /// 换牌结果: 五张牌, 中的牌型在赔率表上亮起, 钱跳到赢后的数; 赢了可以 Gamble.
    /// </summary>
    private void HandleCardInfoEventEx(JokerPokerProto.SC_SUBS_HOLD_CARD msg)
    {
        // The hand is finished: holding, the test panel and the no-bet-change effect are turned
        // off.
        isDeal = false;
        OpenTest(false);
        HoldEffect(false);
        UnChangeOddsEffect(false);
        ShowCards(msg.cardList);
        cardWinType = msg.cardType;
        myWinCoin = msg.winCoin;
        PlayScore();
        // Type 0 means no win, so the winning-type marker stays hidden.
        winCardTypeS.SetActive(cardWinType != 0);
        // A null gambleButton becomes an empty list, which the Gamble page reads later.
        mUserInfo.rightButton = new List<int>(msg.gambleButton ?? new int[0]);
        // Gamble is offered only when this hand won coins.
        ShowGambleBtn(myWinCoin > 0);
        myMoney = msg.allJetton;
        // fromNum -1 makes the tween start at the number the text shows now, so the balance counts
        // up from the post-bet value.
        JumpingNumber(myMoney, textMoney, true, true, 0, -1);
        JumpingNumber(myMoney, textMoneyS, true, true, 0, -1);
        // Bet changes are allowed again until the next deal.
        SetOddsListener(true);
        HideAnimMask();
    }

    private void ShowCards(int[] cards)
    {
        for (int i = 0; cards != null && i < cards.Length && i < fiveCard.Length; i++)
        {
            // Cards are suit * 16 + rank, mapped to 13 sprites per suit: card 35 is suit 2, rank
            // 3, index 29. Card 66 uses sprite 53.
            Sprite face = cards[i] == 66 ? bigCard[53] : bigCard[(cards[i] / 16) * 13 + cards[i] % 16];
            fiveCard[i].sprite = face;
            fiveCardS[i].sprite = face;
        }
    }

    /// <summary>
    /// 点牌: 留下这张牌, 再点放回.
    /// </summary>
    private void HoldOrUnHold(int index)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FivePoker_CLICK));
        // Tapping a held card releases it; tapping a free one holds it. Indexes in myCard are card
        // positions.
        bool hold = !myCard.Contains(index);
        if (hold)
        {
            myCard.Add(index);
        }
        else
        {
            myCard.Remove(index);
        }
        // The portrait and landscape hold markers are set together so both layouts agree.
        fiveHold[index].transform.Find("ImageC").gameObject.SetActive(hold);
        fiveHold[index].GetComponent<Image>().enabled = hold;
        fiveHoldS[index].transform.Find("ImageC").gameObject.SetActive(hold);
        fiveHoldS[index].GetComponent<Image>().enabled = hold;
    }

    /// <summary>
    /// 数字从 fromNum (小于 0 时从文本现在显示的数) 跳到 num; 返回跳完的时间.
    /// </summary>
    public float JumpingNumber(long num, Text txt, bool withPoint, bool playSound, int delay, int fromNum)
    {
        long from = fromNum;
        // The shown text is read without commas: "12,500" starts the tween at 12500; text that
        // won't parse starts it at 0.
        if (fromNum < 0 && !long.TryParse(txt.text.Replace(",", string.Empty), out from))
        {
            from = 0;
        }
        if (playSound)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FivePoker_GAME_coinend));
        }
        Tween tween = txt.DoNumber(from, num, withPoint).SetDelay(delay);
        // Stored so OnDestroy can kill it if it is still running.
        mCountJumpTweenLst.Add(tween);
        // Callers get the time until the number stops, delay included: delay 1 with a 0.5 tween
        // returns 1.5.
        return delay + tween.Duration();
    }

    /// <summary>
    /// Gamble 后的总钱数 (回到机台时显示).
    /// </summary>
    public void SetTotal(long total)
    {
        // Only stored here; it is shown when the Gamble ends and HandleGambleEnterEvent calls
        // UpdateMyScore.
        myMoney = total;
    }

    private static void KillCountJumpTween(Tween a)
    {
        DG.Tweening.TweenExtensions.Kill(a, false);
    }

    /// <summary>
    /// 进入 Gamble: 打开 Gamble 页.
    /// </summary>
    private void HandleGambleStartEvent(JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START msg)
    {
        state = GameState.Gamble;
        SetOddsListener(false);
        ShowGambleBtn(false);
        // The Gamble page starts from the balance after the hold result.
        mUserInfo.ChipsCount = myMoney;
        mGamble.SetActive(true);
        mGamble.GetComponent<UIGame30Gamble>().SC_SUBS_GAMBLE_SELECT_START(msg, mUserInfo, playerState);
    }

    private void HandleGambleSelect(JokerPokerProto.SC_SUBS_GAMBLE_SELECT msg)
    {
        OnGambleSelectResult(msg);
    }

    /// <summary>
    /// Gamble 结束, 回到机台: 关掉 Gamble 页, 显示 Gamble 后的钱.
    /// </summary>
    private void HandleGambleEnterEvent()
    {
        mGamble.SetActive(false);
        state = GameState.HoldCard;
        // The win was staked in the Gamble, so nothing is left to save or gamble.
        myWinCoin = 0;
        UpdateMyScore(myMoney);
        SetOddsListener(true);
    }

    private void HandleRefreshCoinEvent(JokerPokerProto.SC_SUBS_REFRESH_BALANCE msg)
    {
        // The balance answer ends the loading panel.
        MLPanelMgr.Close(MLPanelMgr.Loading);
        UpdateMyScore(msg.allJetton);
    }

    private void HandAddJokerpotScore(JokerPokerProto.SC_SUBS_UPDATE_JOKERPOT msg)
    {
        OnApplicationJokerPot(msg.localJokerpot, msg.onlineJokerpot);
    }

    /// <summary>
    /// 服务器不接受押注: 钱不够.
    /// </summary>
    private void HandleNoticeEvent()
    {
        // The mask is hidden so the machine can be used again after a refused bet.
        HideAnimMask();
        ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5POKER_BALANCENT));
    }

    /// <summary>
    /// 服务器发来的测试牌: 在测试面板上显示.
    /// </summary>
    private void HandleTestCardEvent(JokerPokerProto.SC_SUBS_GM_MESSAGE msg)
    {
        OpenTestPanel();
        HandGMEvent(msg);
    }

    /// <summary>
    /// 断线重连后又进了这个房间: 按新的进房应答刷新.
    /// </summary>
    private void HandleRoomEvent(int eventId, object data)
    {
        // The room data is read again first, because the bet list, payout table and Gamble restore
        // all depend on mTableInfo.
        InitRoomInfo();
        getChoose();
        winPanel();
        RestoreGamble();
    }

    private void OnGambleClick()
    {
        // The button is hidden at once so a second tap can't send another start.
        SendGambleStart();
        ShowGambleBtn(false);
    }

    /// <summary>
    /// 收下赢的钱, 不 Gamble.
    /// </summary>
    private void SaveClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FivePoker_CLICK));
        // Only the local win is cleared and the Gamble button hidden; no message is sent here.
        myWinCoin = 0;
        ShowGambleBtn(false);
    }

    private void OpenRuleClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
        rulePanel.SetActive(!rulePanel.activeSelf);
    }

    private void BackPage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FivePoker_GAME_OUT));
        ShowQuitTips();
    }

    private void OnQuitConfirm(MessageBoxResult result)
    {
        // The box is closed whatever was chosen; only OK leaves the room.
        MLPanelMgr.Close(MLPanelMgr.MessageBox);
        if (result == MessageBoxResult.enMessageBoxResult_OK)
        {
            // Loading stays up while we leave; the function flag and LeaveGame are set before the
            // back-to-lobby request is sent.
            MLPanelMgr.Show(MLPanelMgr.Loading, false);
            GameManager.GetInstance().SetCurFunc(GameFunc.enFunc_5Joker);
            GameManager.GetInstance().LeaveGame("30");
            string data = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY() { cmd = (int)ProtoIndexes.CMD_ROOM_BACKLOBBY });
            WsNetMgr.Send(data, false);
        }
    }

    private void ShowTips(string msg)
    {
        GameManager.ShowMessage(msg, GameManager.MessageType.enType_Tip);
    }

    private void ShowGambleBtn(bool show)
    {
        btnGmable.gameObject.SetActive(show);
        btnGmableS.gameObject.SetActive(show);
    }

    private void HideAnimMask()
    {
        animMask.SetActive(false);
        animMaskS.SetActive(false);
    }

    private void OpenTest()
    {
        OpenTestPanel();
    }

    private void CloseTest()
    {
        CloseTestPanel();
    }

    /// <summary>
    /// 测试面板: 清掉这个牌位选的牌.
    /// </summary>
    private void FiveCardSelect(int index)
    {
        // Removes the card at that list position, if there is one; the later selections move up by
        // one place.
        if (index < sendCard.Count)
        {
            sendCard.RemoveAt(index);
        }
        clickCard[index].sprite = btnCirlImag[0];
        sendTxt.text = "Send : " + string.Join(" ", sendCard);
    }

    /// <summary>
    /// 测试面板: 把选的牌发给 GM (结果为子命令 16).
    /// </summary>
    private void SendCard()
    {
        JokerPokerProto.CS_SUBS_GM_MESSAGE gm = new JokerPokerProto.CS_SUBS_GM_MESSAGE();
        gm.keyCardList = sendCard.ToArray();
        sendTxt.text = "Send : " + string.Join(" ", sendCard);
        // Sent as sub-command 16 of game "30"; the reply comes back through HandleTestCardEvent.
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, "30", 16, JsonUtility.ToJson(gm));
    }
}
