/*
 * Runs the big-or-small gamble round of game "30". Server messages (SC_SUBS_GAMBLE_SELECT_START,
 * SetGambleScene, SC_SUBS_GAMBLE_SELECT) load the stake, the balance and the card history into two
 * mirrored sets of widgets. Button clicks send CS_SUBS_GAMBLE_SELECT or GAMBLE_GO_ON messages back
 * through WsNetMgr. The stake myWinCoin and the balance myMoney come from the server's figures;
 * the half and double toggles only change what the texts show and which betType goes with the next
 * pick. RefrenceBet, called from both setup paths, reads the server's button codes to decide which
 * toggles are wired, so a setup message must arrive before they respond.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MonoBehaviour panel whose handlers are attached in OnEnable and RefrenceBet and detached in
/// OnDisable; most visual updates are written twice, once to the plain-named widgets and once to
/// their S-suffixed twins.
/// </summary>
public class UIGame30Gamble : MonoBehaviour
{
    [SerializeField] private Button btnSmall;
    [SerializeField] private Button btnBig;
    [SerializeField] private Button btnBack;
    [SerializeField] private Button btnHalfBet;
    [SerializeField] private Button btnDoubleBet;
    [SerializeField] private Button btnBackLobby;

    /// <summary>
    /// Card faces for the history strip, indexed by the same suit-and-rank formula as the big card
    /// but one lower, with index 52 kept for card value 66.
    /// </summary>
    [SerializeField] private Sprite[] imgCard;
    /// <summary>
    /// Toggle backgrounds: index 0 is the idle sprite and index 1 the selected sprite for the half
    /// and double buttons.
    /// </summary>
    [SerializeField] private Sprite[] circle;
    [SerializeField] private Image[] imgHisCard;

    [SerializeField] private Image imgHead;
    [SerializeField] private Text txtName;
    [SerializeField] private Text txtCoin;
    [SerializeField] private Text txtGambleAmount;
    [SerializeField] private Text txtCumulative;

    [SerializeField] private GameObject myCard;
    [SerializeField] private GameObject myWin;
    [SerializeField] private GameObject myLoss;
    [SerializeField] private GameObject mask;
    [SerializeField] private GameObject viewmode;
    [SerializeField] private Transform betPos;

    /// <summary>
    /// Sent as gambleBetType with each big/small pick; reset to Normal by every setup message and
    /// after any winning result.
    /// </summary>
    private GambleBetType betType = GambleBetType.enGambleBetType_Normal;
    [SerializeField] private GameObject horizontalRoot;
    [SerializeField] private GameObject verticalRoot;

    /// <summary>
    /// halfState and doubleState are kept exclusive: each toggle handler clears the other flag and
    /// its visuals before returning.
    /// </summary>
    private bool halfState = false;
    private bool doubleState = false;


    /// <summary>
    /// Current stake as last reported by the server; the half and double previews are computed from
    /// it and it is sent as iBet when leaving.
    /// </summary>
    private long myWinCoin = 0;
    /// <summary>
    /// Balance shown outside the stake, set to the server's chip total minus the stake, so previews
    /// add or subtract from this base.
    /// </summary>
    private long myMoney = 0;
    private bool isBig = false;
    /// <summary>
    /// True when the server allowed neither double-bet code; big and small are then refused until
    /// the half toggle is on.
    /// </summary>
    private bool isHalfBtn = false;

    /// <summary>
    /// Winnings reported by the last result; a positive value makes the back button animate the
    /// payout before leaving.
    /// </summary>
    private long gambolWin = 0;
    private long allJetton = 0;
    /// <summary>
    /// Handle of the delayed-leave coroutine, kept so ClickMineCardAni can stop the running
    /// instance and restart it with a shorter delay.
    /// </summary>
    private IEnumerator sendBack;
    /// <summary>
    /// Set only by the animated leave path, it lets a mask click skip the payout count-up.
    /// </summary>
    private bool isSend = false;


    //横屏
    [SerializeField] private Button btnSmallS;
    [SerializeField] private Button btnBigS;
    [SerializeField] private Button btnBackS;
    [SerializeField] private Button btnHalfBetS;
    [SerializeField] private Button btnDoubleBetS;
    [SerializeField] private Button btnBackLobbyS;

    [SerializeField] private Image imgHeadS;
    [SerializeField] private Image[] imgHisCardS;

    [SerializeField] private Text txtNameS;
    [SerializeField] private Text txtCoinS;
    [SerializeField] private Text txtGambleAmountS;
    [SerializeField] private Text txtCumulativeS;

    [SerializeField] private GameObject myCardS;
    [SerializeField] private GameObject myWinS;
    [SerializeField] private GameObject myLossS;
    [SerializeField] private GameObject maskS;
    [SerializeField] private GameObject viewmodeS;
    [SerializeField] private Transform betPosS;

    /// <summary>
    /// 选择小
    /// </summary>
    void ClickBtnSmall()
    {
        // Blocks the pick while only half bets are allowed and the half toggle is still off;
        // ClickBtnHalfBet re-enables these buttons once it is on.
        if (isHalfBtn && !halfState)
        {
            Debug.Log("必须只能下半注");
            return;
        }

        JokerPokerProto.CS_SUBS_GAMBLE_SELECT select = new JokerPokerProto.CS_SUBS_GAMBLE_SELECT();
        isBig = false;
        select.IsBig = this.isBig;
        select.gambleBetType = (int)betType;
        string data = JsonUtility.ToJson(select);
        Debug.Log("发送小的 当前type为" + betType);
        // The mask blocks further input until SC_SUBS_GAMBLE_SELECT hides it on arrival of the
        // result.
        mask.SetActive(true);
        // The stake is not sent here; only the side and betType go, so the server applies the
        // multiplier to its own stake.
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, "30",
            (int) JokerPokerProto.Child_CMD.CMD_Game_SC_GAMBLE_SELECT, data);
    }

    /// <summary>
    /// 选择大
    /// </summary>
    void ClickBtnBig()
    {
        // Same half-only guard as ClickBtnSmall.
        if (isHalfBtn && !halfState)
        {
            Debug.Log("必须只能下半注");
            return;
        }

        JokerPokerProto.CS_SUBS_GAMBLE_SELECT select = new JokerPokerProto.CS_SUBS_GAMBLE_SELECT();
        isBig = true;
        select.IsBig = this.isBig;
        select.gambleBetType = (int)betType;
        string data = JsonUtility.ToJson(select);
        Debug.Log("发送大的 当前type为" + betType);
        mask.SetActive(true);
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, "30",
            (int) JokerPokerProto.Child_CMD.CMD_Game_SC_GAMBLE_SELECT, data);
    }
    
    /// <summary>
    /// 获取奖励
    /// </summary>
    void ClickMyWin()
    {
        // Hides the win badges and flips the card back with child "1" active again, ready for the
        // next pick.
        myWin.SetActive(false);
        myWinS.SetActive(false);
        ShowCard(true, 0);
    }

    /// <summary>
    /// 双倍下注
    /// </summary>
    void ClickBtnDoubleBet()
    {
        // Turning double on previews a stake of twice myWinCoin and lowers the shown balance by
        // myWinCoin, e.g. stake 100 and balance 500 show 200 and 400; turning it off restores 100
        // and 500.
        if (!doubleState)
        {
            betType = GambleBetType.enGambleBetType_Double;
            doubleState = true;
            SetDoubleState(true);
            SetDoubleStateS(true);
            SetGambleAmount(myWinCoin*2);
            // SetGambleAmount already wrote this text with the same formatter, so this line
            // rewrites an equal value.
            txtGambleAmountS.text = NumData.NumToTenThousand(myWinCoin*2);

            txtCoin.text = NumData.NumToTenThousand(myMoney - myWinCoin);
            txtCoinS.text = NumData.NumToTenThousand(myMoney - myWinCoin);
        }
        else
        {
            betType = GambleBetType.enGambleBetType_Normal;
            doubleState = false;
            SetDoubleState(false);
            SetDoubleStateS(false);
            SetGambleAmount(myWinCoin);
            txtGambleAmountS.text = NumData.NumToTenThousand(myWinCoin);
            txtCoin.text = NumData.NumToTenThousand(myMoney);
            txtCoinS.text = NumData.NumToTenThousand(myMoney);
        }

        // Choosing double always cancels half, so both flags are never on together.
        halfState = false;
        SetHalfState(false);
        SetHalfStateS(false);
    }

    /// <summary>
    /// 半一下注
    /// </summary>
    void ClickBtnHalfBet()
    {
        // Turning half on previews a stake of myWinCoin / 2 and returns the remainder to the shown
        // balance; for an odd stake of 101 the stake shows 50 and the balance grows by 51, because
        // of integer division.
        if (!halfState)
        {
            betType = GambleBetType.enGambleBetType_Half;
            SetHalfState(true);
            SetHalfStateS(true);
            halfState = true;
            // In half-only mode this is what unlocks big and small, which RefrenceBet or a result
            // message disabled.
            if (isHalfBtn)
            {
                (btnSmall.GetComponent<Button>()).enabled = true;
                (btnSmallS.GetComponent<Button>()).enabled = true;
                (btnBig.GetComponent<Button>()).enabled = true;
                (btnBigS.GetComponent<Button>()).enabled = true;
            }
            SetGambleAmount(myWinCoin / 2);
            txtGambleAmountS.text = NumData.NumToTenThousand(myWinCoin / 2);
            txtCoin.text = NumData.NumToTenThousand(myMoney + (myWinCoin - myWinCoin / 2));
            txtCoinS.text = NumData.NumToTenThousand(myMoney + (myWinCoin - myWinCoin / 2));
        }
        else
        {
            betType = GambleBetType.enGambleBetType_Normal;
            halfState = false;
            SetHalfState(false);
            SetHalfStateS(false);
            SetGambleAmount(myWinCoin);
            txtGambleAmountS.text = NumData.NumToTenThousand(myWinCoin);
            txtCoin.text = NumData.NumToTenThousand(myMoney);
            txtCoinS.text = NumData.NumToTenThousand(myMoney);
        }

        // Choosing half always cancels double, mirroring the reset in ClickBtnDoubleBet.
        doubleState = false;
        SetDoubleState(false);
        SetDoubleStateS(false);
    }

    /// <summary>
    /// 返回按钮
    /// </summary>
    void ClickBackBtn()
    {
        // Both masks go up so no pick can be sent while the leave is pending.
        mask.SetActive(true);
        maskS.SetActive(true);
        // With winnings, the stake text counts down to 0 and the balance counts up to allJetton;
        // the leave waits for the animation time returned by JumpingNumber plus one second.
        if (gambolWin > 0) //这个用来后面收回结算的金币
        {
            isSend = true;
            UIGame30Root.GetInstance().JumpingNumber(0, txtGambleAmount, true, false, 0, -1);
            UIGame30Root.GetInstance().JumpingNumber(0, txtGambleAmountS, true, false, 0, -1);

            UIGame30Root.GetInstance().JumpingNumber(allJetton, txtCoin, true, false, 0, -1);
            float time = UIGame30Root.GetInstance().JumpingNumber(allJetton, txtCoinS, true, false, 0, -1);

            // The coroutine is stored before it starts so ClickMineCardAni can stop exactly this
            // instance.
            sendBack = GambBackLobby(time + 1);
        }
        else
        {
            sendBack = GambBackLobby(0.1f);
        }
        StartCoroutine(sendBack);
    }

    /// <summary>
    /// 延时返回大厅
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    IEnumerator GambBackLobby(float time)
    {
        // The delay lets the count-up finish; if the coroutine is stopped before this line
        // resumes, nothing is sent.
        yield return new WaitForSeconds(time);
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundPath(AudioKey.FivePoker_CLICK));
        JokerPokerProto.CS_SUBS_GAME_START start = new JokerPokerProto.CS_SUBS_GAME_START();
        // The long stake is narrowed to int for the message field.
        start.iBet = (int)myWinCoin;
        Debug.Log("退出GAMBLE  " + myWinCoin);
        string data = JsonUtility.ToJson(start);
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, "30",
            (int) JokerPokerProto.Child_CMD.CMD_Game_SC_GAMBLE_GO_ON, data);
    }

    /// <summary>
    /// Sends the same GAMBLE_GO_ON message as GambBackLobby without delay or sound;
    /// SC_SUBS_GAMBLE_SELECT calls it by name through Invoke when the server says the round cannot
    /// go on.
    /// </summary>
    void CloseGamble()
    {
        JokerPokerProto.CS_SUBS_GAME_START start = new JokerPokerProto.CS_SUBS_GAME_START();
        start.iBet = (int)myWinCoin;
        Debug.Log("进入GAMBLE 发送的钱为:" + myWinCoin);
        string str = JsonUtility.ToJson(start);
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, "30",
            (int)JokerPokerProto.Child_CMD.CMD_Game_SC_GAMBLE_GO_ON, str);
    }

    /// <summary>
    /// 退出
    /// </summary>
    private void OnDisable()
    {
        // Removes every listener added in OnEnable plus the half and double listeners added in
        // RefrenceBet, so re-enabling does not leave stale handlers behind.
        btnSmall.onClick.RemoveListener(ClickBtnSmall);
        btnBig.onClick.RemoveListener(ClickBtnBig);
        btnBack.onClick.RemoveListener(ClickBackBtn);
        btnHalfBet.onClick.RemoveListener(ClickBtnHalfBet);
        btnDoubleBet.onClick.RemoveListener(ClickBtnDoubleBet);
        myWin.GetComponent<Button>().onClick.RemoveListener(ClickMyWin);
        myWinS.GetComponent<Button>().onClick.RemoveListener(ClickMyWin);

        btnSmallS.onClick.RemoveListener(ClickBtnSmall);
        btnBigS.onClick.RemoveListener(ClickBtnBig);
        btnBackS.onClick.RemoveListener(ClickBackBtn);
        btnHalfBetS.onClick.RemoveListener(ClickBtnHalfBet);
        btnDoubleBetS.onClick.RemoveListener(ClickBtnDoubleBet);

        btnBackLobby.onClick.RemoveListener(ClickBtnBackLobby);
        btnBackLobbyS.onClick.RemoveListener(ClickBtnBackLobby);

        mask.GetComponent<Button>().onClick.RemoveListener(ClickMineCardAni);
        maskS.GetComponent<Button>().onClick.RemoveListener(ClickMineCardAni);
    }

    /// <summary>
    /// 注册
    /// </summary>
    private void OnEnable()
    {
        // Half and double are not wired here; RefrenceBet attaches them once the server has said
        // which are allowed.
        btnSmall.onClick.AddListener(ClickBtnSmall);
        btnBig.onClick.AddListener(ClickBtnBig);
        myWin.GetComponent<Button>().onClick.AddListener(ClickMyWin);
        btnBack.onClick.AddListener(ClickBackBtn);

        btnBackS.onClick.AddListener(ClickBackBtn);

        // The mask doubles as a button: clicking it during the payout count-up skips the wait
        // through ClickMineCardAni.
        mask.GetComponent<Button>().onClick.AddListener(ClickMineCardAni);
        maskS.GetComponent<Button>().onClick.AddListener(ClickMineCardAni);
        myWinS.GetComponent<Button>().onClick.AddListener(ClickMyWin);

        btnSmallS.onClick.AddListener(ClickBtnSmall);
        btnBigS.onClick.AddListener(ClickBtnBig);

        btnBackLobby.onClick.AddListener(ClickBtnBackLobby);
        btnBackLobbyS.onClick.AddListener(ClickBtnBackLobby);

        // Spectators get the view-mode overlay and a lobby button, and lose back, half and double;
        // big and small stay visible but are disabled.
        if (UIGame30Root.GetInstance() != null)
        {
            // Players get the opposite set; big and small are not re-enabled here, as RefrenceBet
            // and the result handler control them.
            if (UIGame30Root.GetInstance().playerState == UIGame30Root.JokerPokerState.meAudience)
            {
                viewmode.gameObject.SetActive(true);
                btnBackLobby.gameObject.SetActive(true);
                viewmodeS.gameObject.SetActive(true);
                btnBackLobbyS.gameObject.SetActive(true);

                btnBack.gameObject.SetActive(false);
                btnHalfBet.gameObject.SetActive(false);
                btnDoubleBet.gameObject.SetActive(false);
                btnBackS.gameObject.SetActive(false);
                btnHalfBetS.gameObject.SetActive(false);
                btnDoubleBetS.gameObject.SetActive(false);

                btnSmall.GetComponent<Button>().enabled = false;
                btnBig.GetComponent<Button>().enabled = false;

                btnSmallS.GetComponent<Button>().enabled = false;
                btnBigS.GetComponent<Button>().enabled = false;
            }
            else
            {
                viewmode.gameObject.SetActive(false);
                btnBackLobby.gameObject.SetActive(false);
                viewmodeS.gameObject.SetActive(false);
                btnBackLobbyS.gameObject.SetActive(false);

                btnBack.gameObject.SetActive(true);
                btnHalfBet.gameObject.SetActive(true);
                btnDoubleBet.gameObject.SetActive(true);
                btnBackS.gameObject.SetActive(true);
                btnHalfBetS.gameObject.SetActive(true);
                btnDoubleBetS.gameObject.SetActive(true);
            }
        }
    }

    void Awake()
    {

    }

    void Start()
    {

    }

    void OnDestroy()
    {
        
    }

    /// <summary>
    /// Restyles the portrait half toggle; the button must have children named "TextHalf" and
    /// "TextBet", which Transform.Find looks up by name.
    /// </summary>
    void SetHalfState(bool set)
    {
        if (set)
        {
            btnHalfBet.GetComponent<Image>().sprite = circle[1];
            btnHalfBet.transform.Find("TextHalf").GetComponent<Text>().color = new Color(1f, 0.98f, 0f, 1f);
            btnHalfBet.transform.Find("TextBet").GetComponent<Text>().color = new Color(1f, 0.98f, 0f, 1f);
        }
        else
        {
            btnHalfBet.GetComponent<Image>().sprite = circle[0];
            btnHalfBet.transform.Find("TextHalf").GetComponent<Text>().color = new Color(0.49f, 0.49f, 0.49f, 1f);
            btnHalfBet.transform.Find("TextBet").GetComponent<Text>().color = new Color(0.49f, 0.49f, 0.49f, 1f);
        }
    }

    /// <summary>
    /// Same styling as SetHalfState for the double toggle, whose label child is "TextDou".
    /// </summary>
    void SetDoubleState(bool set)
    {
        if (set)
        {
            btnDoubleBet.GetComponent<Image>().sprite = circle[1];
            btnDoubleBet.transform.Find("TextDou").GetComponent<Text>().color = new Color(1f, 0.98f, 0f, 1f);
            btnDoubleBet.transform.Find("TextBet").GetComponent<Text>().color = new Color(1f, 0.98f, 0f, 1f);
        }
        else
        {
            btnDoubleBet.GetComponent<Image>().sprite = circle[0];
            btnDoubleBet.transform.Find("TextDou").GetComponent<Text>().color = new Color(0.49f, 0.49f, 0.49f, 1f);
            btnDoubleBet.transform.Find("TextBet").GetComponent<Text>().color = new Color(0.49f, 0.49f, 0.49f, 1f);
        }
    }

    #region 横屏相关
    /// <summary>
    /// Twin of SetHalfState for the S widgets; it shares the same circle sprites.
    /// </summary>
    private void SetHalfStateS(bool set)
    {
        if (set)
        {
            btnHalfBetS.GetComponent<Image>().sprite = circle[1];
            btnHalfBetS.transform.Find("TextHalf").GetComponent<Text>().color = new Color(1f, 0.98f, 0f, 1f);
            btnHalfBetS.transform.Find("TextBet").GetComponent<Text>().color = new Color(1f, 0.98f, 0f, 1f);
        }
        else
        {
            btnHalfBetS.GetComponent<Image>().sprite = circle[0];
            btnHalfBetS.transform.Find("TextHalf").GetComponent<Text>().color = new Color(0.49f, 0.49f, 0.49f, 1f);
            btnHalfBetS.transform.Find("TextBet").GetComponent<Text>().color = new Color(0.49f, 0.49f, 0.49f, 1f);
        }
    }

    /// <summary>
    /// Twin of SetDoubleState for the S widgets.
    /// </summary>
    private void SetDoubleStateS(bool set)
    {
        if (set)
        {
            btnDoubleBetS.GetComponent<Image>().sprite = circle[1];
            btnDoubleBetS.transform.Find("TextDou").GetComponent<Text>().color = new Color(1f, 0.98f, 0f, 1f);
            btnDoubleBetS.transform.Find("TextBet").GetComponent<Text>().color = new Color(1f, 0.98f, 0f, 1f);
        }
        else
        {
            btnDoubleBetS.GetComponent<Image>().sprite = circle[0];
            btnDoubleBetS.transform.Find("TextDou").GetComponent<Text>().color = new Color(0.49f, 0.49f, 0.49f, 1f);
            btnDoubleBetS.transform.Find("TextBet").GetComponent<Text>().color = new Color(0.49f, 0.49f, 0.49f, 1f);
        }
    }
    #endregion

    /// <summary>
    /// 退出房间
    /// </summary>
    void ClickBtnBackLobby()
    {
        // A short tip is shown only when the tips panel and its UITipsPage exist; the confirmation
        // box is shown whether or not it does.
        GameObject window = MLPanelMgr.Show(MLPanelMgr.Tips, false);
        if (window != null)
        {
            UITipsPage page = window.GetComponent<UITipsPage>();
            if (page != null)
            {
                string str = LocManager.GetInstance().GetString(LocKey.KEY_GAME5POKER_BACKTITLE);
                page.ShowTips(str, 1f);
            }
        }
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundPath(AudioKey.FivePoker_GAME_OUT));

        // The back page is closed before the confirmation box opens.
        MLPanelMgr.Close(MLPanelMgr.BackPage);
        ShowBackLobbyBox();
    }

    /// <summary>
    /// 返回大厅确认框
    /// </summary>
    void ShowBackLobbyBox()
    {
        // Opens an OK/Cancel box whose answer is handled by OnBackLobbyResult.
        GameObject box = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
        UIMessageBoxPage page = box.GetComponent<UIMessageBoxPage>();
        if (page != null)
        {
            page.ShowMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL,
                LocManager.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE),
                LocManager.GetInstance().GetString(LocKey.KEY_BACKPAGE_BACK_MAKESURE),
                new MessageBoxCallback(OnBackLobbyResult));
        }
    }

    void OnBackLobbyResult(MessageBoxResult result)
    {
        // The box is closed on either answer; only OK leaves the game.
        MLPanelMgr.Close(MLPanelMgr.MessageBox);
        if (result == MessageBoxResult.enMessageBoxResult_OK)
        {
            // Leaving shows the loading panel, marks the 5Joker function as current, leaves room
            // "30" in GameManager, and then asks the server to go back to the lobby.
            MLPanelMgr.Show(MLPanelMgr.Loading, false);
            GameManager.GetInstance().SetCurFunc(GameFunc.enFunc_5Joker);
            GameManager.GetInstance().LeaveGame("30");
            string data = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY() { cmd = (int)ProtoIndexes.CMD_ROOM_BACKLOBBY });
            WsNetMgr.Send(data, false);
        }
    }


    /// <summary>
    /// Scratch list for button codes from one result message; it is cleared after each use so codes
    /// do not pile up across rounds.
    /// </summary>
    private List<int> myBtnState = new List<int>();
    /// <summary>
    /// 游戏开始
    /// </summary>
    public void SC_SUBS_GAMBLE_SELECT_START(JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START gambleSelectStart,
        UIGame30Root.Game30UserInfo rooInfo, UIGame30Root.JokerPokerState state)
    {
        // Starts each round in Normal mode with the stake from the server and a balance of chips
        // minus stake, e.g. 1000 chips and a 200 stake show 800.
        betType = GambleBetType.enGambleBetType_Normal;
        myWinCoin = gambleSelectStart.GambleAmount;
        myMoney = rooInfo.ChipsCount - gambleSelectStart.GambleAmount;

        txtName.text = rooInfo.NickName;
        txtCoin.text = NumData.NumToTenThousand(rooInfo.ChipsCount - gambleSelectStart.GambleAmount);
        // Face is parsed as an int head-icon id; a non-numeric string makes int.Parse throw.
        imgHead.sprite = HeadIconUtil.GetHeadIcon(int.Parse(rooInfo.Face));
        SetGambleAmount(gambleSelectStart.GambleAmount);

        // The cumulative win starts at 0 for a fresh round, while SetGambleScene restores it from
        // GambleWin.
        txtCumulative.text = "0";
        
        txtNameS.text = rooInfo.NickName;
        txtCoinS.text = NumData.NumToTenThousand(rooInfo.ChipsCount - gambleSelectStart.GambleAmount);
        imgHeadS.sprite = HeadIconUtil.GetHeadIcon(int.Parse(rooInfo.Face));
        txtGambleAmountS.text = NumData.NumToTenThousand(gambleSelectStart.GambleAmount);
        txtCumulativeS.text = "0";

        SetHisArray(gambleSelectStart.cardHistory);
        SetHisArrayS(gambleSelectStart.cardHistory);
        
        Debug.Log(rooInfo.rightButton.Count + " : 222222222222222");
        // Wires half and double for this round from the player's rightButton codes.
        RefrenceBet(rooInfo.rightButton);
        // Spectators do not see the player's balance, so the parent of each coin text is hidden.
        if (state == UIGame30Root.JokerPokerState.meAudience)
        {
            txtCoin.transform.parent.gameObject.SetActive(false);
            txtCoinS.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 恢复押注场景
    /// </summary>
    public void SetGambleScene(string json, UIGame30Root.Game30UserInfo rooInfo)
    {
        // Rebuilds the same state as SC_SUBS_GAMBLE_SELECT_START from a Gamble_Scene JSON, e.g.
        // after reconnecting mid-round.
        JokerPokerProto.Gamble_Scene scene = JsonUtility.FromJson<JokerPokerProto.Gamble_Scene>(json);
        myWinCoin = scene.GambleAmount;
        myMoney = rooInfo.ChipsCount - scene.GambleAmount;
        betType = GambleBetType.enGambleBetType_Normal;

        txtName.text = rooInfo.NickName;
        imgHead.sprite = HeadIconUtil.GetHeadIcon(int.Parse(rooInfo.Face));
        SetGambleAmount(scene.GambleAmount);
        txtCumulative.text = MoneyUtil.FormatMoney(scene.GambleWin);
        txtCoin.text = NumData.NumToTenThousand(myMoney);

        txtNameS.text = rooInfo.NickName;
        imgHeadS.sprite = HeadIconUtil.GetHeadIcon(int.Parse(rooInfo.Face));
        // This overwrites the landscape amount that SetGambleAmount just wrote, using
        // MoneyUtil.FormatMoney instead of NumToTenThousand.
        txtGambleAmountS.text = MoneyUtil.FormatMoney(scene.GambleAmount);
        txtCumulativeS.text = MoneyUtil.FormatMoney(scene.GambleWin);
        txtCoinS.text = NumData.NumToTenThousand(myMoney);

        // gambleButton arrives as an array and is copied into a List so RefrenceBet can use
        // Contains.
        List<int> buttons = new List<int>();
        for (int i = 0; i < scene.gambleButton.Length; i++)
        {
            buttons.Add(scene.gambleButton[i]);
        }
        RefrenceBet(buttons);
        SetHisArray(scene.cardColorHistory);
        SetHisArrayS(scene.cardColorHistory);
    }

    /// <summary>
    /// 押注结果返回
    /// </summary>
    /// <param name="gambleSelect"></param>
    public void SC_SUBS_GAMBLE_SELECT(JokerPokerProto.SC_SUBS_GAMBLE_SELECT gambleSelect)
    {
        // cardValue packs a group in the upper part and a rank in the lower four bits: 33 gives 33
        // / 16 = 2 and 33 % 16 = 1, so sprite index 2 * 13 + 1 = 27.
        int cardValue = gambleSelect.cardValue;
        mask.SetActive(false);
        // Value 66 is handled before the formula and gets the fixed sprite index 53.
        if (cardValue == 66)
        {
            Debug.Log("是大王牌");
            myCard.transform.Find("0").GetComponent<Image>().sprite =
            UIGame30Root.GetInstance().bigCard[53];
            myCardS.transform.Find("0").GetComponent<Image>().sprite =
                UIGame30Root.GetInstance().bigCard[53];
        }
        else
        {
            myCard.transform.Find("0").GetComponent<Image>().sprite =
                 UIGame30Root.GetInstance().bigCard[(cardValue / 16) * 13 + cardValue % 16];
            myCardS.transform.Find("0").GetComponent<Image>().sprite =
                UIGame30Root.GetInstance().bigCard[(cardValue / 16) * 13 + cardValue % 16];
        }
        // The balance is recomputed from the server's packet total rather than from local
        // previews, which keeps the shown coins in line with the server.
        myMoney = gambleSelect.allPacketJetton - gambleSelect.GambleAmount;
        Debug.Log("当前我的钱为" + myMoney + "我带进来的钱为" + myWinCoin + "我赢得钱为" + gambleSelect.curWin + "当前我选择的类型为" + (int)betType);

        // Flips the card to its face and then shows a win or loss badge depending on curWin.
        ShowCard(false, gambleSelect.curWin);

        // A set bPlayNext lowers the mask so the next pick can be made; otherwise the mask stays
        // up until CloseGamble runs.
        mask.SetActive(!gambleSelect.bPlayNext);
        maskS.SetActive(!gambleSelect.bPlayNext);
        SetHisArray(gambleSelect.cardHistory);
        SetHisArrayS(gambleSelect.cardHistory);
        // The stake and winnings are updated after ShowCard and the history, so the preview
        // handlers use the new stake from the next click on.
        myWinCoin = gambleSelect.GambleAmount;
        gambolWin = gambleSelect.gambolWin;
        allJetton = gambleSelect.allPacketJetton;
        UIGame30Root.GetInstance().SetTotal(gambleSelect.allPacketJetton);
        // Only a win resets the toggles and refreshes the texts; after a loss the old texts stay
        // until the panel closes.
        if (gambleSelect.curWin > 0)
        {
            betType = GambleBetType.enGambleBetType_Normal;
            halfState = false;
            doubleState = false;
            SetDoubleState(false);
            SetHalfState(false);
            SetDoubleStateS(false);
            SetHalfStateS(false);
            txtCumulative.text = NumData.NumToTenThousand(gambleSelect.curWin);
            txtCumulativeS.text = NumData.NumToTenThousand(gambleSelect.curWin);

            SetGambleAmount(gambleSelect.GambleAmount);
            txtGambleAmountS.text = NumData.NumToTenThousand(gambleSelect.GambleAmount);
            txtCoin.text = NumData.NumToTenThousand(myMoney);
            txtCoinS.text = NumData.NumToTenThousand(myMoney);

            // The codes decide the next round's options: double allowed, double not allowed, or
            // neither, in which case only half bets are accepted.
            if (gambleSelect.gambleButton != null && gambleSelect.gambleButton.Length > 0)
            {
                for (int i = 0; i < gambleSelect.gambleButton.Length; i++)
                {
                    myBtnState.Add(gambleSelect.gambleButton[i]);
                }
                if (myBtnState.Contains((int)GambleStatus.GST_DOUBLECANBET))
                {
                    Debug.Log("能下双倍赌注");
                }
                else if (myBtnState.Contains((int)GambleStatus.GST_DOUBLENOTBET))
                {
                    (btnDoubleBet.GetComponent<Button>()).enabled = false;
                    (btnDoubleBetS.GetComponent<Button>()).enabled = false;
                    Debug.Log("不能下双倍赌注111111111");
                }
                else
                {
                    // Big and small are locked until ClickBtnHalfBet unlocks them, which forces a
                    // half bet for the next pick.
                    isHalfBtn = true;
                    (btnDoubleBet.GetComponent<Button>()).enabled = false;
                    (btnDoubleBetS.GetComponent<Button>()).enabled = false;

                    (btnSmall.GetComponent<Button>()).enabled = false;
                    (btnSmallS.GetComponent<Button>()).enabled = false;
                    (btnBig.GetComponent<Button>()).enabled = false;
                    (btnBigS.GetComponent<Button>()).enabled = false;
                    Debug.Log("只能下半倍押注");
                }
                myBtnState.Clear();
            }
        }

        if (!gambleSelect.bPlayNext) 
        {
            // When the round cannot continue, the GO_ON message is sent two seconds later so the
            // result stays visible.
            Invoke("CloseGamble", 2f);
        }
    }

    /// <summary>
    /// Hides every history slot and then fills them newest first: slot 0 shows the last element of
    /// his.
    /// </summary>
    void SetHisArray(int[] his)
    {
        for (int i = 0; i < imgHisCard.Length; i++)
        {
            imgHisCard[i].gameObject.SetActive(false);
        }

        // An empty history leaves every slot hidden.
        if (his.Length == 0)
        {
            return;
        }

        // The history is cut to the number of slots, so a longer history drops its oldest entries.
        for (int i = 0; i < his.Length && i < imgHisCard.Length; i++)
        {
            imgHisCard[i].gameObject.SetActive(true);
            if (his[his.Length - 1 - i] == 66)
            {
                Debug.Log("是大王牌");
                imgHisCard[i].sprite = imgCard[52];
            }
            else
            {
                // Same formula as the big card minus one, since imgCard has no entry at the
                // position bigCard uses for rank 0; e.g. 33 maps to 26.
                imgHisCard[i].sprite = imgCard[((his[his.Length - 1 - i]) / 16) * 13 + his[his.Length - 1 - i] % 16 - 1];
            }
        }
    }

    /// <summary>
    /// Twin of SetHisArray for the S history slots.
    /// </summary>
    void SetHisArrayS(int[] his)
    {
        for (int i = 0; i < imgHisCardS.Length; i++)
        {
            imgHisCardS[i].gameObject.SetActive(false);
        }

        if (his.Length == 0)
        {
            return;
        }

        for (int i = 0; i < his.Length && i < imgHisCard.Length; i++)
        {
            imgHisCardS[i].gameObject.SetActive(true);
            if (his[his.Length - 1 - i] == 66)
            {
                Debug.Log("是大王牌");
                imgHisCardS[i].sprite = imgCard[52];
            }
            else
            {
                imgHisCardS[i].sprite = imgCard[((his[his.Length - 1 - i]) / 16) * 13 + his[his.Length - 1 - i] % 16 - 1];
            }
        }
    }

    /// <summary>
    /// Two-step flip: turn edge-on to 90 degrees in 0.1 s, switch child "1" while the card is
    /// invisible, then turn back to 0 in another 0.1 s.
    /// </summary>
    void ShowCard(bool isFront, long win)
    {
        myCard.transform.DOLocalRotate(new Vector3(0, 90f, 0), 0.1f).OnComplete(() =>
        {
            myCard.transform.Find("1").gameObject.SetActive(isFront);
            myCard.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f).OnComplete(() =>
            {
                // Badges appear only after a reveal, once the portrait flip has finished; a win of
                // zero or less counts as a loss, and both layouts' badges are set from this one
                // chain.
                if (!isFront)
                        {
                            if (win <= 0)
                            {
                                myLoss.SetActive(true);
                                myLossS.SetActive(true);
                            }
                            else
                            {
                                myWin.SetActive(true);
                                myWinS.SetActive(true);
                            }
                        }
             });
        });

        // The S card runs the same flip without its own badge step, as the portrait chain above
        // already sets the S badges.
        myCardS.transform.DOLocalRotate(new Vector3(0, 90f, 0), 0.1f).OnComplete(() =>
        {
            myCardS.transform.Find("1").gameObject.SetActive(isFront);
            myCardS.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f).OnComplete(() =>
            {
            });
        });
    }

    /// <summary>
    /// 领取动画
    /// </summary>
    void ClickMineCardAni()
    {
        // Only acts during the animated leave from ClickBackBtn: it stops the pending coroutine,
        // jumps the texts to their final values and leaves after 0.3 s.
        if (isSend)
        {
            if (sendBack != null)
            {
                StopCoroutine(sendBack);
            }
            txtCumulative.text = 0 + "";
            txtCumulativeS.text = 0 + "";
            // The final balance is written as a raw number here, not through NumToTenThousand like
            // the rest of the panel.
            txtCoin.text = allJetton + "";
            txtCoinS.text = allJetton + "";
            StartCoroutine(GambBackLobby(0.3f));
        }
        
    }

    /// <summary>
    /// 设置押注的文标
    /// </summary>
    /// <param name="gambleCoin"></param>
    void SetGambleAmount(long gambleCoin)
    {
        // Positions depend on the length of the formatted text; with int arithmetic a 4-character
        // amount gives (4 * 25 + 90) / 4 - 18 = 29 for the portrait text and 39 for the S text.
        int length = (NumData.NumToTenThousand(gambleCoin).Length);
        Debug.Log("当前长度为：" + length);
        txtGambleAmount.text = NumData.NumToTenThousand(gambleCoin);
        txtGambleAmountS.text = NumData.NumToTenThousand(gambleCoin);
        txtGambleAmount.GetComponent<RectTransform>().anchoredPosition = new Vector2((length * 25 + 90) / 4 - 18,
            6);
        txtGambleAmountS.GetComponent<RectTransform>().anchoredPosition = new Vector2((length * 25 + 90) / 4 - 8, 10);

        // The bet icon moves left as the text grows: 4 characters put betPos at -(100 / 4) - 40 =
        // -65 and betPosS at -(100 / 2) - 95 = -145.
        betPos.GetComponent<RectTransform>().anchoredPosition = new Vector2(-((length * 25) / 4) - 40, 0);
        betPosS.GetComponent<RectTransform>().anchoredPosition = new Vector2(-((length * 25) / 2) - 95, 0);
    }


    /// <summary>
    /// Applies the server's button codes: "double can bet" wires both toggles, "double not bet"
    /// wires only half and disables double, and any other set turns on half-only mode.
    /// </summary>
    void RefrenceBet(List<int> buttons)
    {
        // A null list changes nothing, leaving the previous wiring and isHalfBtn as they were.
        if (buttons != null)
        {
            if (buttons.Contains((int)GambleStatus.GST_DOUBLECANBET))
            {
                Debug.Log("能下双倍赌注");
                isHalfBtn = false;
                (btnHalfBet.onClick).AddListener(ClickBtnHalfBet);
                (btnHalfBetS.onClick).AddListener(ClickBtnHalfBet);
                (btnDoubleBet.onClick).AddListener(ClickBtnDoubleBet);
                (btnDoubleBetS.onClick).AddListener(ClickBtnDoubleBet);
            }
            else if (buttons.Contains((int)GambleStatus.GST_DOUBLENOTBET))
            {
                (btnDoubleBet.GetComponent<Button>()).enabled = false;
                (btnDoubleBetS.GetComponent<Button>()).enabled = false;

                (btnHalfBet.onClick).AddListener(ClickBtnHalfBet);
                (btnHalfBetS.onClick).AddListener(ClickBtnHalfBet);
                // With double disallowed, half stays optional, so big and small are not locked.
                isHalfBtn = false;
                Debug.Log("不能下双倍赌注111111111");
            }
            else
            {
                // Half-only mode: double, big and small are disabled, and only the half toggle is
                // wired.
                isHalfBtn = true;
                (btnDoubleBet.GetComponent<Button>()).enabled = false;
                (btnDoubleBetS.GetComponent<Button>()).enabled = false;

                (btnSmall.GetComponent<Button>()).enabled = false;
                (btnSmallS.GetComponent<Button>()).enabled = false;
                (btnBig.GetComponent<Button>()).enabled = false;
                (btnBigS.GetComponent<Button>()).enabled = false;

                (btnHalfBet.onClick).AddListener(ClickBtnHalfBet);
                (btnHalfBetS.onClick).AddListener(ClickBtnHalfBet);
            }
        }
    }



    /// <summary>
    /// Checked every frame, so rotating the screen switches layouts at once; a root is hidden by
    /// scaling its height to 0 rather than deactivating it, which keeps its objects active.
    /// </summary>
    void Update()
    {
        // A screen wider than tall shows horizontalRoot; a square or taller screen shows
        // verticalRoot.
        if (Screen.width > Screen.height)
        {
            horizontalRoot.transform.localScale = new Vector3(1, 1, 1);
            verticalRoot.transform.localScale = new Vector3(1, 0, 1);
        }
        else
        {
            horizontalRoot.transform.localScale = new Vector3(1, 0, 1);
            verticalRoot.transform.localScale = new Vector3(1, 1, 1);
        }
    }






}
