/*
 * Runs a wallet panel in which every widget exists twice, an H copy and a V copy, and the code
 * keeps the two copies in step by writing to both or by mirroring one input into the other.
 * OpenBankPage records the calling context, registers three global event handlers and sends a
 * bank-rule request. handBankRuleEvent then either shows an announcement or asks for bank list
 * page 1, and each later query result comes back through handQueryBankEvent, which hands the first
 * non-null part to one show method. Clicking tab N queries page N+1. The submit handlers check
 * input locally, throttle repeat clicks with timestamps kept in PlayerPrefs, and call
 * LobbyManager; handAccountInsertEvent reports the outcome and refreshes the panel. OnEnable and
 * OnDisable add and remove the back-button and tab listeners and, for in-game opens, switch
 * portrait auto-rotation on and then off again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using SpringGUI;

/// <summary>
/// 大厅界面的钱包界面
/// </summary>
public class UIBankPageForVertical : MonoBehaviour
{
    #region BankMainPage
    /// <summary>
    /// The back buttons get closeBankPage in OnEnable and lose it in OnDisable, so they respond
    /// only while the panel is enabled.
    /// </summary>
    [SerializeField] private Button m_BackButtonH;
    [SerializeField] private Button m_BackButtonV;

    /// <summary>
    /// clickBankData runs int.Parse on each tab GameObject's name and uses the result as an index
    /// into both arrays, so each name must be a valid in-range index such as "0", "1" or "2".
    /// OnEnable indexes the V array with the H array's length, so the V array must have at least as
    /// many entries as the H array.
    /// </summary>
    [SerializeField] private Button[] m_BankTapArrayH;
    [SerializeField] private Button[] m_BankTapArrayV;

    /// <summary>
    /// checkInsertBank shows this page when the server reports that no bank is on record, and Close
    /// hides it after a successful insert.
    /// </summary>
    [SerializeField] private GameObject m_InsertBankPageH;
    [SerializeField] private GameObject m_InsertBankPageV;

    //查看存款奖金
    [SerializeField] private GameObject mDepositBonusPageH;
    [SerializeField] private GameObject mDepositBonusPageV;

    //充值
    [SerializeField] private GameObject m_DepositPageH;
    [SerializeField] private GameObject m_DepositPageV;

    //提现
    [SerializeField] private GameObject m_WithdrawPageH;
    [SerializeField] private GameObject m_WithdrawPageV;

    //历史记录
    [SerializeField] private GameObject m_HistoryPageH;
    [SerializeField] private GameObject m_HistoryPageV;

    /// <summary>
    /// One keypad page serves both the deposit and the withdraw amount. Each open method reassigns
    /// onInputOk before opening, so a confirmed number goes only to the field that opened the
    /// keypad most recently.
    /// </summary>
    [SerializeField] private UITakeCoinInputNumPage mInputNumPage;
    #endregion

    /// <summary>
    /// Returns the input as yyyy-MM-dd only when it both parses with DateTime.TryParse under the
    /// current culture and contains a d/m/yyyy-style slash group. In every other case it returns
    /// null.
    /// </summary>
    public string formatDepositDate(string a)
    {
        DateTime result;
        // Parsing comes first, so a string that matches the pattern but is not a real date, such
        // as 99/99/2020, returns null.
        if (DateTime.TryParse(a, out result) == true)
        {
            //match format ##/##/####
            string pattern3 = @"(\d{1,2})/(\d{1,2})/(\d{4})";
            System.Text.RegularExpressions.Regex regex3 = new System.Text.RegularExpressions.Regex(pattern3);

            // The pattern has no anchors, so it can match anywhere in the string. A dash-separated
            // value such as 2020-12-25 parses, but it has no slash group and returns null.
            if (regex3.IsMatch(a))
            {
                return result.ToString("yyyy-MM-dd");
            }

            return null;
        }

        return null;
    }
    /// <summary>
    /// Wires the listeners that last the component's lifetime. The deposit and withdraw amount
    /// fields are plain Text, so the click that opens the keypad comes from a Button on each Text's
    /// parent, and that parent must have a Button or GetComponent returns null here. The keypad is
    /// initialised once, and the name-field character filter is attached here and detached in
    /// OnDestroy.
    /// </summary>
    private void Start()
    {
        m_HistoryRefreshBtnH.onClick.AddListener(onHistoryRefresh);
        m_HistoryRefreshBtnV.onClick.AddListener(onHistoryRefresh);

        ((m_DepositAmountH.transform.parent.GetComponent<Button>())).onClick.AddListener(openDepositAmountInput);
        ((m_DepositAmountV.transform.parent.GetComponent<Button>())).onClick.AddListener(openDepositAmountInput);
        ((m_WithdrawAmountH.transform.parent.GetComponent<Button>())).onClick.AddListener(openWithdrawAmountInput);
        ((m_WithdrawAmountV.transform.parent.GetComponent<Button>())).onClick.AddListener(openWithdrawAmountInput);

        m_DepositSubmitH.onClick.AddListener(onDepositSubmit);
        m_DepositSubmitV.onClick.AddListener(onDepositSubmit);

        m_InsertBankSubmitH.onClick.AddListener(onInsertBankSubmit);
        m_InsertBankSubmitV.onClick.AddListener(onInsertBankSubmit);

        m_WithdrawSubmitH.onClick.AddListener(onWithdrawSubmit);
        m_WithdrawSubmitV.onClick.AddListener(onWithdrawSubmit);

        mInputNumPage.Init();


        // The dropdown callback is assigned with = and not added, so it replaces any handler
        // already set on the dropdown.
        m_InsertBankNameH.onValueChange = onBankNameChangedH;
        m_InsertBankNameV.onValueChange = onBankNameChangedV;

        // Each H account-number change is written into the V field and each V change into the H
        // field, so either copy can be typed in and the submit code can read only the H copy.
        m_InsertAccountNumberH.onValueChanged.AddListener(onAccountNumberChangedH);
        m_InsertAccountNumberV.onValueChanged.AddListener(onAccountNumberChangedV);

        // Each typed character in the account name first passes through NameCheckValida. The name
        // is copied to the other copy only on end-edit, not on every keystroke.
        m_InsertAccountNameH.onValidateInput += NameCheckValida;
        m_InsertAccountNameV.onValidateInput += NameCheckValida;

        m_InsertAccountNameH.onEndEdit.AddListener(onAccountNameEndEditH);
        m_InsertAccountNameV.onEndEdit.AddListener(onAccountNameEndEditV);


        // The password is mirrored on each change, like the account number, because
        // onWithdrawSubmit reads only the H field.
        m_WithdrawPasswordH.onValueChanged.AddListener(onPasswordChangedH);
        m_WithdrawPasswordV.onValueChanged.AddListener(onPasswordChangedV);

    }
    /// <summary>
    /// isLobby and tbcode are set by OpenBankPage and passed to every QueryBankList call made from
    /// this panel.
    /// </summary>
    bool isLobby = true;
    string tbcode = string.Empty;

    /// <summary>
    /// Entry point for showing the panel. It stores the context, adjusts the tabs for in-game use,
    /// registers the event handlers, decides whether UIWhirlScp runs, and finally sends the
    /// bank-rule request that starts the query chain.
    /// </summary>
    public void OpenBankPage(bool fromGameIn, bool isLobby = true, string tbcode = "", bool _mustV = false)
    {
        // The UIWhirlScp flag set here is assigned again further down from IsVerticalMode and,
        // when _mustV is true, set to true, so that later assignment decides its final state.
        if (LoginManager.IsSkin11) {
            this.GetComponent<UIWhirlScp>().enabled = false;
        }
        this.m_bIsFromGameIn = fromGameIn;
        this.isLobby = isLobby;
        this.tbcode = tbcode;

        // An in-game open hides tabs 1 and 2, the background Image of tab 1's parent, and the
        // withdraw submit buttons. Nothing else in this class turns them back on.
        if (fromGameIn)
        {
            m_BankTapArrayH[1].gameObject.SetActive(false);
            m_BankTapArrayV[1].gameObject.SetActive(false);
            m_BankTapArrayH[2].gameObject.SetActive(false);
            m_BankTapArrayV[2].gameObject.SetActive(false);
            m_BankTapArrayH[1].transform.parent.GetComponent<Image>().enabled = false;
            m_BankTapArrayV[1].transform.parent.GetComponent<Image>().enabled = false;

            m_WithdrawSubmitH.gameObject.SetActive(false);
            m_WithdrawSubmitV.gameObject.SetActive(false);
        }

        // The handlers are registered on each call and removed only in OnDestroy.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(20, handQueryBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(21, handAccountInsertEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(28, handBankRuleEvent);
        // Vertical mode turns UIWhirlScp on. A forced vertical open (_mustV) turns it on in either
        // mode.
        transform.GetComponent<UIWhirlScp>().enabled = LoginManager.IsVerticalMode;
        _mustVertical = _mustV;
        if (_mustV)
        {
            transform.GetComponent<UIWhirlScp>().enabled = true;
        }

        // Rule type 0 is sent as a CS_CMD_BANK_RULE command. The reply is handled by
        // handBankRuleEvent, which shows the panel roots.
        ClientProto.CS_CMD_BANK_RULE request = new ClientProto.CS_CMD_BANK_RULE();
        request.cmd = (int)ProtoIndexes.CMD_BANK_RULE;
        request.body = new ClientProto.CS_CMD_BANK_RULE_body();
        request.body.ruleType = 0;

        WsNetMgr.Send(JsonUtility.ToJson(request), false);
    }


    /// <summary>
    /// Read by handBankRuleEvent to force the V root active whatever the current mode.
    /// </summary>
    bool _mustVertical = false;
    /// <summary>
    /// Set by OnEnable only when it actually changed the auto-rotation flags, so OnDisable restores
    /// them only in that case.
    /// </summary>
    bool _havenChangeAutoRotate = false;
    /// <summary>
    /// OnEnable reads this flag, so it affects rotation only if OpenBankPage set it before the
    /// object was enabled.
    /// </summary>
    bool m_bIsFromGameIn = false;

    //Bonus页显示的信息
    void showQueryBonus(ClientProto.SC_CMD_QUERY_BANK_BONUS data)
    {

        // Old rows are removed first so that a repeated query does not add to the previous list.
        destroyDepositBonusData();
        GameObject itemObj = null;
        // Each bonus entry creates two rows, one under each layout's content. Both templates need
        // children named date, amount and bonus.
        for (int i = 0; i < data.body.bonus.Length; i++)
        {
            itemObj = GameObject.Instantiate(m_BonusItemTemplateH);
            itemObj.SetActive(true);
            itemObj.transform.SetParent(m_BonusItemContentH.transform);
            // SetParent keeps the world transform by default, so scale and position are reset to
            // fit the new parent.
            itemObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            itemObj.transform.localPosition = Vector3.zero;

            itemObj.transform.Find("date").GetComponent<Text>().text = data.body.bonus[i].time;
            itemObj.transform.Find("amount").GetComponent<Text>().text = data.body.bonus[i].amount.ToString();
            itemObj.transform.Find("bonus").GetComponent<Text>().text = data.body.bonus[i].bonus.ToString();

            itemObj = GameObject.Instantiate(m_BonusItemTemplateV);
            itemObj.SetActive(true);
            itemObj.transform.SetParent(m_BonusItemContentV.transform);
            itemObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            itemObj.transform.localPosition = Vector3.zero;

            itemObj.transform.Find("date").GetComponent<Text>().text = data.body.bonus[i].time;
            itemObj.transform.Find("amount").GetComponent<Text>().text = data.body.bonus[i].amount.ToString();
            itemObj.transform.Find("bonus").GetComponent<Text>().text = data.body.bonus[i].bonus.ToString();
        }
    }
    //Depoist页显示的信息

    void showDepositData(ClientProto.SC_CMD_QUERY_BANK_DEPOSIT data)
    {
        // Clears every deposit field, then fills the user's bank, the target bank, the date and
        // the amount, then shows only the deposit page.
        destroyDepositData();

        //Your Bank
        m_DepositYourBankNameH.text = data.body.yourBank.bankName;
        m_DepositYourBankNameV.text = data.body.yourBank.bankName;

        m_DepositYourAccountNumberH.text = data.body.yourBank.accNumber;
        m_DepositYourAccountNumberV.text = data.body.yourBank.accNumber;

        m_DepositYourAccountNameH.text = data.body.yourBank.accName;
        m_DepositYourAccountNameV.text = data.body.yourBank.accName;

        //Transfrer To Bank
        m_DepositTransToBankNameH.text = data.body.transToBan.bankName;
        m_DepositTransToBankNameV.text = data.body.transToBan.bankName;

        m_DepositTransToAccountNumberH.text = data.body.transToBan.accNumber;
        m_DepositTransToAccountNumberV.text = data.body.transToBan.accNumber;

        m_DepositTransToAccountNameH.text = data.body.transToBan.accName;
        m_DepositTransToAccountNameV.text = data.body.transToBan.accName;

        // DateTime.Parse throws FormatException if the server date cannot be read under the
        // current culture, and the rest of the page is not filled in that case.
        mDepositDateH.SetDate(DateTime.Parse(data.body.date));
        mDepositDateV.SetDate(DateTime.Parse(data.body.date));

        m_DepositAmountH.text = data.body.depositAmount.ToString();
        m_DepositAmountV.text = data.body.depositAmount.ToString();

        // Visibility switches last, after the data is in place, so the deposit page never appears
        // half-filled.
        m_WithdrawPageH.gameObject.SetActive(false);
        m_WithdrawPageV.gameObject.SetActive(false);
        m_DepositPageH.gameObject.SetActive(true);
        m_DepositPageV.gameObject.SetActive(true);

        m_HistoryPageH.gameObject.SetActive(false);
        m_HistoryPageV.gameObject.SetActive(false);
    }

    //Withdraw页显示的信息
    void showWithdrawData(ClientProto.SC_CMD_QUERY_BANK_WITHDRAW data)
    {
        // Beyond filling the page, the reply is cached here because onWithdrawSubmit compares the
        // requested amount against the cached balance.
        destroyWithdrawData();

        mQueryWithdrawCache = data;

        m_WithdrawBankNameH.text = data.body.bank.bankName;
        m_WithdrawBankNameV.text = data.body.bank.bankName;
        m_WithdrawAccountNumberH.text = data.body.bank.accNumber;
        m_WithdrawAccountNumberV.text = data.body.bank.accNumber;
        m_WithdrawAccountNameH.text = data.body.bank.accName;
        m_WithdrawAccountNameV.text = data.body.bank.accName;

        m_WithdrawBalanceH.text = MoneyUtil.FormatMoney(data.body.balance);
        m_WithdrawBalanceV.text = MoneyUtil.FormatMoney(data.body.balance);

        // Password and amount are blanked again after filling so that values typed for an earlier
        // withdrawal are not resubmitted.
        m_WithdrawPasswordH.text = string.Empty;
        m_WithdrawPasswordV.text = string.Empty;
        m_WithdrawAmountH.text = string.Empty;
        m_WithdrawAmountV.text = string.Empty;

        m_WithdrawPageH.gameObject.SetActive(true);
        m_WithdrawPageV.gameObject.SetActive(true);

        m_DepositPageH.gameObject.SetActive(false);
        m_DepositPageV.gameObject.SetActive(false);
        m_HistoryPageH.gameObject.SetActive(false);
        m_HistoryPageV.gameObject.SetActive(false);
    }

    //History
    void showHistoryData(ClientProto.SC_CMD_QUERY_BANK_STATUS data)
    {
        // Old history rows are destroyed before new ones are made. Each transaction creates an H
        // row and a V row.
        destoryHistoryData();

        GameObject itemObj = null;
        for (int i = 0; i < data.body.trans.Length; i++)
        {
            itemObj = GameObject.Instantiate(m_HistoryItemTemplateH);
            itemObj.SetActive(true);
            itemObj.transform.SetParent(m_HistoryItemContentH.transform);
            itemObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            itemObj.transform.localPosition = Vector3.zero;


            // The time, ket, nominal and status strings are shown exactly as received, with no
            // formatting.
            itemObj.transform.Find("time").GetComponent<Text>().text = data.body.trans[i].time;
            itemObj.transform.Find("depositWithdraw").GetComponent<Text>().text = data.body.trans[i].ket;
            itemObj.transform.Find("amount").GetComponent<Text>().text = data.body.trans[i].nominal;
            itemObj.transform.Find("status").GetComponent<Text>().text = data.body.trans[i].status;


            itemObj = GameObject.Instantiate(m_HistoryItemTemplateV);
            itemObj.SetActive(true);
            itemObj.transform.SetParent(m_HistoryItemContentV.transform);
            // V rows are scaled to 0.65 and have their rotation reset, while H rows keep scale 1,
            // so the two templates are not laid out the same way.
            itemObj.transform.localScale = new Vector3(0.65f, 0.65f, 1.0f);
            itemObj.transform.localPosition = Vector3.zero;
            itemObj.transform.localRotation = Quaternion.Euler(Vector3.zero);

            itemObj.transform.Find("time").GetComponent<Text>().text = data.body.trans[i].time;
            itemObj.transform.Find("depositWithdraw").GetComponent<Text>().text = data.body.trans[i].ket;
            itemObj.transform.Find("amount").GetComponent<Text>().text = data.body.trans[i].nominal;
            itemObj.transform.Find("status").GetComponent<Text>().text = data.body.trans[i].status;
        }


        m_WithdrawPageH.gameObject.SetActive(false);
        m_WithdrawPageV.gameObject.SetActive(false);
        m_DepositPageH.gameObject.SetActive(false);
        m_DepositPageV.gameObject.SetActive(false);

        m_HistoryPageH.gameObject.SetActive(true);
        m_HistoryPageV.gameObject.SetActive(true);
    }


    #region Querybank
    /// <summary>
    /// Closes the Wait panel first and then casts the payload to QueryGroupResult. Only the first
    /// non-null part in the order bonus, deposit, withdraw, status, bank, bank-name list is
    /// handled; any others in the same result are ignored.
    /// </summary>
    void handQueryBankEvent(int _eventid, object _data)
    {
        MLPanelMgr.Close(MLPanelMgr.Wait);

        QueryGroupResult result = (QueryGroupResult)_data;
        // The presence flags of five of the parts are written at error log level.
        Debug.LogError("handQueryBankEvent" + (result.queryBankBonus != null) + ":" + (result.queryBankDeposit != null) + ":" + (result.queryBankWithdraw != null) + ":" + (result.queryBankStatus != null) + ":" + (result.queryBank != null));
        if (result.queryBankBonus != null)
        {
            showQueryBonus(result.queryBankBonus);
        }
        else if (result.queryBankDeposit != null)
        {
            showDepositData(result.queryBankDeposit);
        }
        else if (result.queryBankWithdraw != null)
        {
            showWithdrawData(result.queryBankWithdraw);
        }
        else if (result.queryBankStatus != null)
        {
            showHistoryData(result.queryBankStatus);
        }
        else if (result.queryBank != null)
        {
            // A plain bank query leads to checkInsertBank, which may ask for the bank-name list.
            // That reply returns through this same handler in the last branch.
            checkInsertBank(result.queryBank);
        }
        else if (result.queryBankNameLength != null)
        {
            showBankNameList(result.queryBankNameLength);
        }
    }
    /// <summary>
    /// The loop counts down over the H content's children and destroys the child at the same index
    /// under the V content as well, so the two lists are expected to hold the same number of rows.
    /// </summary>
    void destroyDepositBonusData()
    {
        for (int i = m_BonusItemContentH.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(m_BonusItemContentH.transform.GetChild(i).gameObject);
            GameObject.Destroy(m_BonusItemContentV.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// Resets the deposit page to blank texts and today's date. showDepositData calls it before
    /// filling so that fields missing from a reply do not keep old values.
    /// </summary>
    void destroyDepositData()
    {
        m_DepositYourBankNameH.text = string.Empty;
        m_DepositYourBankNameV.text = string.Empty;

        m_DepositYourAccountNumberH.text = string.Empty;
        m_DepositYourAccountNumberV.text = string.Empty;

        m_DepositYourAccountNameH.text = string.Empty;
        m_DepositYourAccountNameV.text = string.Empty;

        //Transfrer To Bank
        m_DepositTransToBankNameH.text = string.Empty;
        m_DepositTransToBankNameV.text = string.Empty;

        m_DepositTransToAccountNumberH.text = string.Empty;
        m_DepositTransToAccountNumberV.text = string.Empty;

        m_DepositTransToAccountNameH.text = string.Empty;
        m_DepositTransToAccountNameV.text = string.Empty;

        mDepositDateH.SetDate(DateTime.Today);
        mDepositDateV.SetDate(DateTime.Today);

        m_DepositAmountH.text = string.Empty;
        m_DepositAmountV.text = string.Empty;
    }
    /// <summary>
    /// Blanks every withdraw text, including password and amount, on both copies.
    /// </summary>
    void destroyWithdrawData()
    {
        m_WithdrawBankNameH.text = string.Empty;
        m_WithdrawBankNameV.text = string.Empty;
        m_WithdrawAccountNumberH.text = string.Empty;
        m_WithdrawAccountNumberV.text = string.Empty;
        m_WithdrawAccountNameH.text = string.Empty;
        m_WithdrawAccountNameV.text = string.Empty;

        m_WithdrawBalanceH.text = string.Empty;
        m_WithdrawBalanceV.text = string.Empty;

        m_WithdrawPasswordH.text = string.Empty;
        m_WithdrawPasswordV.text = string.Empty;
        m_WithdrawAmountH.text = string.Empty;
        m_WithdrawAmountV.text = string.Empty;
    }
    /// <summary>
    /// Same reverse-index removal as the bonus list, applied to history rows under both contents.
    /// </summary>
    void destoryHistoryData()
    {
        for (int i = m_HistoryItemContentH.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(m_HistoryItemContentH.transform.GetChild(i).gameObject);
            GameObject.Destroy(m_HistoryItemContentV.transform.GetChild(i).gameObject);
        }
    }
    #endregion
    #region Insertbankevent
    /// <summary>
    /// Handles insert-bank, deposit and withdraw results; the first non-null of the three decides
    /// the branch. A failure shows the server's errmsg in a box. A success fills message, which
    /// leads to a notice box further down.
    /// </summary>
    void handAccountInsertEvent(int _eventid, object _data)
    {
        MLPanelMgr.Close(MLPanelMgr.Wait);

        InsertGroupResult result = (InsertGroupResult)_data;
        string message = string.Empty;
        Debug.LogError("insertBack:" + result.insertBank + ":" + result.doingDeposit + ":" + result.doingWithdraw);
        // Only a successful bank insert sets this, and it makes the notice's OK button call Close,
        // which hides the insert page and queries again, in place of Close1.
        bool isshowpay = false;
        if (result.insertBank != null)
        {
            Debug.LogError("inserBansk:" + result.insertBank.body.result);
            if (result.insertBank.body.result == true)
            {
                isshowpay = true;
                message = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BANK_INSERT_BANK_OK);
            }
            else
            {
                message = string.Empty;

                GameManager.ShowMessage(result.insertBank.body.errmsg, GameManager.MessageType.enType_Box);
            }
        }
        else if (result.doingDeposit != null)
        {
            if (result.doingDeposit.body.result == true)
            {
                message = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BANK_DOING_DEPOSIT_OK);

                // Simulates a click on tab 2 in both layouts to show the updated data. Each call
                // sends QueryBankList(3, ...), so two identical queries go out.
                clickBankData(m_BankTapArrayH[2].gameObject, null);
                clickBankData(m_BankTapArrayV[2].gameObject, null);
            }
            else
            {
                message = string.Empty;
                GameManager.ShowMessage(result.doingDeposit.body.errmsg, GameManager.MessageType.enType_Box);
            }

        }
        else if (result.doingWithdraw != null)
        {
            if (result.doingWithdraw.body.result == true)
            {
                message = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BANK_DOING_WITHDRAW_OK);

                clickBankData(m_BankTapArrayH[2].gameObject, null);
                clickBankData(m_BankTapArrayV[2].gameObject, null);
            }
            else
            {
                message = string.Empty;
                GameManager.ShowMessage(result.doingWithdraw.body.errmsg, GameManager.MessageType.enType_Box);
            }
        }

        // message stays empty on every failure path, so a notice box appears only after a success.
        if (!string.IsNullOrEmpty(message))
        {

            GameObject tips = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);


            if (tips != null)
            {
                UIMessageBoxPage tipboxpage = tips.GetComponent<UIMessageBoxPage>();
                if (tipboxpage != null)
                {
                    if (isshowpay)
                        tipboxpage.ShowMessageBox(MessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE), message, Close);
                    else
                        tipboxpage.ShowMessageBox(MessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE), message, Close1);
                }
            }
        }
    }
    /// <summary>
    /// Just dismisses the message box.
    /// </summary>
    void Close1(MessageBoxResult ev)
    {
        MLPanelMgr.Close(MLPanelMgr.MessageBox);
    }
    /// <summary>
    /// Runs after the successful-insert notice: it hides both insert pages, closes the box and
    /// queries page 1 so that the newly added bank appears.
    /// </summary>
    void Close(MessageBoxResult ev)
    {

        UnityEngine.Debug.LogError("inserBanskcallBack:");
        m_InsertBankPageH.gameObject.SetActive(false);
        m_InsertBankPageV.gameObject.SetActive(false);
        MLPanelMgr.Close(MLPanelMgr.MessageBox);
        //Request bank info
        LobbyManager.GetInstance().QueryBankList(1, isLobby,tbcode);
    }
    /// <summary>
    /// Shows content in an OK message box with the localized notice title. Close1 dismisses it.
    /// </summary>
    void showNoticeBox(string content)
    {
        string title = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE);
        GameObject tips = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
        if (tips != null)
        {
            UIMessageBoxPage tipboxpage = tips.GetComponent<UIMessageBoxPage>();
            if (tipboxpage != null)
            {
                tipboxpage.ShowMessageBox(MessageBoxType.enMessageBoxType_OK, title, content, Close1);
            }
        }
    }
    #endregion

    /// <summary>
    /// Fills both bank-name dropdowns from the server list. A failed result, or a missing bank
    /// array, shows an error and leaves the dropdowns and the stored list unchanged.
    /// </summary>
    void showBankNameList(ClientProto.SC_CMD_QUERY_BANK_NAME_LENGTH a)
    {
        if (!a.body.result)
        {
            MLPanelMgr.Close(MLPanelMgr.Wait);

            GameManager.ShowMessage(a.body.errmsg, GameManager.MessageType.enType_Box);
            return;
        }

        MLPanelMgr.Close(MLPanelMgr.Wait);
        if (a.body.bank == null)
        {
            MLPanelMgr.Close(MLPanelMgr.Wait);
            GameManager.ShowMessage("Something Error", GameManager.MessageType.enType_Box);
            return;
        }
        // Kept so that onInsertBankSubmit can look up the required account-number length for the
        // chosen bank.
        this._bankNameAndLengthInfo = a.body.bank;

        // CService is called on both dropdowns before any items are added.
        m_InsertBankNameH.CService();
        m_InsertBankNameV.CService();

        for (int i = 0; i < this._bankNameAndLengthInfo.Length; ++i)
        {
            // Entries with an empty name are left out of the dropdowns but stay in the stored
            // array, so array indexes do not match dropdown positions.
            if (string.IsNullOrEmpty(this._bankNameAndLengthInfo[i].bankName)) continue;
            m_InsertBankNameH.AddItem(this._bankNameAndLengthInfo[i].bankName);
            m_InsertBankNameV.AddItem(this._bankNameAndLengthInfo[i].bankName);
        }
    }

    /// <summary>
    /// The H root is always activated on success. The V root follows _mustVertical when that is
    /// set, and IsVerticalMode otherwise.
    /// </summary>
    void handBankRuleEvent(int _eventid, object _data)
    {
        BankRuleResult result = (BankRuleResult)_data;
        if (result.bankRule.body.result)
        {
            m_BankRootH.SetActive(true);
            if (_mustVertical)
            {
                m_BankRootV.SetActive(_mustVertical);
            }
            else
            {
                m_BankRootV.SetActive(LoginManager.IsVerticalMode);
            }

            // With no rule text the panel queries page 1 straight away. Otherwise the announcement
            // is shown, and closing it makes the same query.
            if (string.IsNullOrEmpty(result.bankRule.body.content))
            {
                LobbyManager.GetInstance().QueryBankList(1, isLobby, tbcode);
            }
            else
            {
                showAnnouncePage(result.bankRule.body.content);
            }
        }
        else
        {
            GameManager.ShowMessage(result.bankRule.body.errmsg, GameManager.MessageType.enType_Box);
        }
    }

    /// <summary>
    /// Null until showBankNameList succeeds. onInsertBankSubmit walks this array once a bank name
    /// is showing.
    /// </summary>
    private ClientProto.bankNameLengthInfo[] _bankNameAndLengthInfo;

    private string mDepositValueCache = string.Empty;
    private string mWithdrawValueCache = string.Empty;
    /// <summary>
    /// The dropdown mirror writes the label text of the other copy directly, and onInsertBankSubmit
    /// reads the chosen bank from the H copy's label.
    /// </summary>
    void onBankNameChangedH(string a)
    {
        m_InsertBankNameV.mCurText.text = a;
    }
    void onBankNameChangedV(string a)
    {
        m_InsertBankNameH.mCurText.text = a;
    }
    void onAccountNumberChangedH(string a)
    {
        m_InsertAccountNumberV.text = a;
    }
    void onAccountNumberChangedV(string a)
    {
        m_InsertAccountNumberH.text = a;
    }
    /// <summary>
    /// The account name is mirrored only on end-edit. Submitting while the V field still has focus
    /// therefore reads whatever the H copy held at the last end-edit.
    /// </summary>
    void onAccountNameEndEditH(string a)
    {
        m_InsertAccountNameV.text = a;
    }
    void onAccountNameEndEditV(string a)
    {
        m_InsertAccountNameH.text = a;
    }
    void onPasswordChangedH(string a)
    {
        m_WithdrawPasswordV.text = a;
    }
    void onPasswordChangedV(string a)
    {
        m_WithdrawPasswordH.text = a;
    }
    /// <summary>
    /// Routes the keypad result to the deposit amount and then shows the keypad.
    /// </summary>
    void openDepositAmountInput()
    {
        mInputNumPage.onInputOk = onDepositAmountInput;
        mInputNumPage.OpenPage();
        mInputNumPage.gameObject.SetActive(true);
    }
    /// <summary>
    /// FormatMoney's output is parsed back by getInputAmount, which removes only commas; for
    /// example "1,000" becomes 1000.
    /// </summary>
    void onDepositAmountInput(long a)
    {
        m_DepositAmountH.text = MoneyUtil.FormatMoney(a);
        m_DepositAmountV.text = MoneyUtil.FormatMoney(a);
    }
    void openWithdrawAmountInput()
    {
        mInputNumPage.onInputOk = onWithdrawAmountInput;
        mInputNumPage.OpenPage();
        mInputNumPage.gameObject.SetActive(true);
    }
    /// <summary>
    /// Reads only the H amount, which onDepositAmountInput keeps equal to the V amount.
    /// </summary>
    void onDepositSubmit()
    {
        string errorMsg = null;

        // Checks run in order and the first failure sets the message. A blank amount is reported
        // before an amount that parses to a negative value.
        if (!hasString(this.m_DepositAmountH.text))
        {
            errorMsg = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BANK_DEPOSIT_DEPOSITAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_CHECK_STRING_NOT_NULL);
        }
        else if (this.getInputAmount(this.m_DepositAmountH.text) < 0)
        {
            errorMsg = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BANK_DEPOSIT_DEPOSITAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_CHECK_STRING_MUST_NUMBER);
        }

        if (errorMsg == null)
        {
            // The deposit is sent only if the last deposit click stored under this key was more
            // than the interval ago. The date goes out as yyyy-MM-dd from the H picker.
            if (ChecInterval("TIME_CLICL_DEPOSIT"))
            {
                LobbyManager.GetInstance().DoingDeposit(getInputAmount(this.m_DepositAmountH.text), mDepositDateH.GetDate().ToString("yyyy-MM-dd"));
            }
        }
        else
        {
            //show error String
            GameObject popUpBoxPage = MLPanelMgr.Show(MLPanelMgr.Tips, false);
            if (popUpBoxPage != null)
            {
                UITipsPage tipsPage = popUpBoxPage.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    tipsPage.ShowTips(errorMsg, 1.0f);
                }
            }
        }
    }
    /// <summary>
    /// Checks the amount, then the password, then the cached balance, then the click interval, and
    /// only after all of them sends the withdrawal with the H password.
    /// </summary>
    void onWithdrawSubmit()
    {
        string errorMsg = null;

        if (!hasString(this.m_WithdrawAmountH.text))
        {
            errorMsg = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_CHECK_STRING_NOT_NULL);
        }
        else if (this.getInputAmount(this.m_WithdrawAmountH.text) < 0)
        {
            errorMsg = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_CHECK_STRING_MUST_NUMBER);
        }
        else if (!hasString(this.m_WithdrawPasswordH.text))
        {
            errorMsg = LMMonoSingleton<LocManager>.GetInstance().GetString(LocManager.Locs.LOGIN_PASSWORD) + LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_CHECK_STRING_NOT_NULL);
        }

        if (errorMsg == null)
        {
            long check = getInputAmount(this.m_WithdrawAmountH.text);
            // Needs mQueryWithdrawCache from an earlier showWithdrawData call. For example, with a
            // balance of 500, an amount of 600 sets the "amount > balance" message instead of
            // sending.
            if (check > mQueryWithdrawCache.body.balance)      //超出余额
            {
                errorMsg = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + " > " + LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BANK_WITHDRAW_BALANCE);
            }
            else if (ChecInterval("TIME_CLICL_WITHDRAW"))
            {
                LobbyManager.GetInstance().DoingWithdraw(check, this.m_WithdrawPasswordH.text);
            }
        }

        // Checked again, not as an else branch, because the balance test can set the message after
        // the first checks passed.
        if (errorMsg != null)
        {
            //show error String
            GameObject popUpBoxPage = MLPanelMgr.Show(MLPanelMgr.Tips, false);
            if (popUpBoxPage != null)
            {
                UITipsPage tipsPage = popUpBoxPage.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    tipsPage.ShowTips(errorMsg, 1.0f);
                }
            }
        }
    }
    /// <summary>
    /// Checks the account name (present, letters and spaces), then the account number (present,
    /// digits only), then the number's length for the chosen bank. Only when every check passes is
    /// the insert sent.
    /// </summary>
    void onInsertBankSubmit()
    {
        string errorMsg = null;

        if (!hasString(this.m_InsertAccountNameH.text))
        {
            errorMsg = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BANK_NEW_ACCOUNT_NAME) + " " + LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_CHECK_STRING_NOT_NULL);
        }
        else if (!this.beLetter(this.m_InsertAccountNameH.text))
        {
            errorMsg = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BANK_NEW_ACCOUNT_NAME) + " " + LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_CHECK_STRING_MUST_CHARACTER);
        }
        else if (!hasString(this.m_InsertAccountNumberH.text))
        {
            errorMsg = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BANK_NEW_ACCOUNT_NUMBER) + " " + LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_CHECK_STRING_NOT_NULL);
        }
        else if (!this.beNumber(this.m_InsertAccountNumberH.text))
        {
            errorMsg = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BANK_NEW_ACCOUNT_NUMBER) + " " + LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_CHECK_STRING_MUST_NUMBER);
        }
        else
        {
            string banknameOnBoard = m_InsertBankNameH.mCurText.text;
            // An empty bank label, or a label not found in the stored list, ends the method with
            // no tip and no request.
            if (string.IsNullOrEmpty(banknameOnBoard)) return;


            int index = -1;
            for (int i = 0; i < this._bankNameAndLengthInfo.Length; i++)
            {
                // String.CompareTo is culture-aware, and a result of 0 counts as a match; the
                // first matching entry is used.
                if (this._bankNameAndLengthInfo[i].bankName.CompareTo(banknameOnBoard) == 0)
                {
                    index = i;
                    break;
                }
            }

            if (index == -1) return;

            // With accNumberLength 10, "1234567890" passes, while "123456789" fails and the
            // message has {BANKNAME} and {LENGTH} replaced by the bank name and 10.
            int length = this._bankNameAndLengthInfo[index].accNumberLength;

            if (!Checkstringlength(this.m_InsertAccountNumberH.text, length))
            {
                errorMsg = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BANK_INSERT_BANK_ACCNUMBER_LENGTH);
                errorMsg = errorMsg.Replace("{BANKNAME}", banknameOnBoard);
                errorMsg = errorMsg.Replace("{LENGTH}", length.ToString());
            }


        }

        if (errorMsg == null)
        {
            ClientProto.bankInfo localInfo = new ClientProto.bankInfo();
            localInfo.bankName = m_InsertBankNameH.mCurText.text;
            // The account number is trimmed before sending and the account name is sent as typed.
            // The length check above is done on the untrimmed number.
            localInfo.accNumber = m_InsertAccountNumberH.text.Trim();
            localInfo.accName = m_InsertAccountNameH.text;

            LobbyManager.GetInstance().InsertBank(localInfo);
        }
        else
        {
            //show error String
            GameObject popUpBoxPage = MLPanelMgr.Show(MLPanelMgr.Tips, false);
            if (popUpBoxPage != null)
            {
                UITipsPage tipsPage = popUpBoxPage.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    tipsPage.ShowTips(errorMsg, 1.0f);
                }
            }
        }
    }

    /// <summary>
    /// True only for an exact length match. Longer or shorter input fails alike.
    /// </summary>
    bool Checkstringlength(string input, int length)
    {
        if (input.Length == length)
            return true;
        else
            return false;
    }

    void onWithdrawAmountInput(long a)
    {
        m_WithdrawAmountH.text = MoneyUtil.FormatMoney(a);
        m_WithdrawAmountV.text = MoneyUtil.FormatMoney(a);
    }
    /// <summary>
    /// Refresh re-clicks tab 2 in both layouts, which sends two page-3 queries.
    /// </summary>
    void onHistoryRefresh()
    {
        clickBankData(m_BankTapArrayH[2].gameObject, null);
        clickBankData(m_BankTapArrayV[2].gameObject, null);
    }
    /// <summary>
    /// Shows both bonus pages and clears their lists, so rows appear only after a bonus query reply
    /// is received.
    /// </summary>
    void showDepositBonusPage()
    {
        mDepositBonusPageH.gameObject.SetActive(true);
        mDepositBonusPageV.gameObject.SetActive(true);
        destroyDepositBonusData();
    }
    void hideDepositBonusPage()
    {
        mDepositBonusPageH.gameObject.SetActive(false);
        mDepositBonusPageV.gameObject.SetActive(false);
    }
    /// <summary>
    ///如果没有银行信息，显示insert bank界面
    /// </summary>
    void checkInsertBank(ClientProto.SC_CMD_QUERY_BANK a)
    {
        // A failed query closes Wait and shows the error. A successful one opens the insert page
        // only when isShowInsertBank is true, and then asks for the bank-name list that fills its
        // dropdowns.
        if (a.body.result)
        {
            if (a.body.isShowInsertBank == true)
            {
                m_InsertBankPageH.gameObject.SetActive(true);
                m_InsertBankPageV.gameObject.SetActive(true);

                LobbyManager.GetInstance().QueryBankNameAndLength();
            }
        }
        else
        {
            MLPanelMgr.Close(MLPanelMgr.Wait);
            GameManager.ShowMessage(a.body.errmsg, GameManager.MessageType.enType_Box);
        }
    }
    /// <summary>
    /// Listeners are added each time the announcement opens. closeAnnouncePage removes them all, so
    /// opening, closing and opening again does not stack handlers.
    /// </summary>
    void showAnnouncePage(string a)
    {
        m_AnnouncePageH.SetActive(true);
        m_AnnouncePageV.SetActive(true);

        m_AnnounceValueTextH.text = a;
        m_AnnounceValueTextV.text = a;

        m_AnnounceYesButtonH.onClick.AddListener(onAnnounceYesH);
        m_AnnounceYesButtonV.onClick.AddListener(onAnnounceYesV);
        m_AnnounceCloseButtonH.onClick.AddListener(onAnnounceCloseH);
        m_AnnounceCloseButtonV.onClick.AddListener(onAnnounceCloseV);

        m_AccounceScrollRectH.onValueChanged.AddListener(onAnnounceScrollH);
        m_AccounceScrollRectV.onValueChanged.AddListener(onAnnounceScrollV);

    }
    /// <summary>
    /// Both Yes and Close in both layouts end up in closeAnnouncePage(true), so every way out of
    /// the announcement queries page 1.
    /// </summary>
    void onAnnounceYesH()
    {
        closeAnnouncePage(true);
    }
    void onAnnounceYesV()
    {
        closeAnnouncePage(true);
    }
    void onAnnounceCloseH()
    {
        closeAnnouncePage(true);
    }
    void onAnnounceCloseV()
    {
        closeAnnouncePage(true);
    }
    /// <summary>
    /// The scroll mirror copies the normalized position to the other layout's scroll view.
    /// </summary>
    void onAnnounceScrollH(Vector2 a)
    {
        m_AccounceScrollRectV.normalizedPosition = a;
    }
    void onAnnounceScrollV(Vector2 a)
    {
        m_AccounceScrollRectH.normalizedPosition = a;
    }


    /// <summary>
    /// Hides and blanks the announcement and strips the listeners that showAnnouncePage added. When
    /// a is true it also queries page 1.
    /// </summary>
    void closeAnnouncePage(bool a)
    {
        m_AnnouncePageH.SetActive(false);
        m_AnnouncePageV.SetActive(false);

        m_AnnounceValueTextH.text = string.Empty;
        m_AnnounceValueTextV.text = string.Empty;

        // RemoveAllListeners removes only listeners added at runtime, not ones set in the
        // Inspector.
        m_AnnounceYesButtonH.onClick.RemoveAllListeners();
        m_AnnounceYesButtonV.onClick.RemoveAllListeners();
        m_AnnounceCloseButtonH.onClick.RemoveAllListeners();
        m_AnnounceCloseButtonV.onClick.RemoveAllListeners();
        m_AccounceScrollRectH.onValueChanged.RemoveAllListeners();
        m_AccounceScrollRectV.onValueChanged.RemoveAllListeners();

        if (a)
        {
            LobbyManager.GetInstance().QueryBankList(1, isLobby, tbcode);
        }
    }





    //Announce
    #region CAnnounce
    [SerializeField] private GameObject m_AnnouncePageH;
    [SerializeField] private GameObject m_AnnouncePageV;

    [SerializeField] private Text m_AnnounceValueTextH;
    [SerializeField] private Text m_AnnounceValueTextV;

    [SerializeField] private Button m_AnnounceYesButtonH;
    [SerializeField] private Button m_AnnounceYesButtonV;
    [SerializeField] private Button m_AnnounceCloseButtonH;
    [SerializeField] private Button m_AnnounceCloseButtonV;

    [SerializeField] private ScrollRect m_AccounceScrollRectH;
    [SerializeField] private ScrollRect m_AccounceScrollRectV;
    #endregion
    //CanvesGroup ModelPage
    #region CanvasGroup ModelPage
    [SerializeField] private GameObject m_BankRootH;
    /// <summary>
    /// handBankRuleEvent sets these roots active once the bank rule reply succeeds.
    /// </summary>
    [SerializeField] private GameObject m_BankRootV;
    #endregion
    //DepositBonusPge
    #region DepositBonusPage
    [SerializeField] private Button m_DepositBonusBtnH;
    [SerializeField] private Button m_DepositBonusBtnV;
    // 关闭
    [SerializeField] private Button m_BonusCloseH;
    [SerializeField] private Button m_BonusCloseV;

    [SerializeField] private GameObject m_BonusItemTemplateH;
    [SerializeField] private GameObject m_BonusItemTemplateV;
    [SerializeField] private GameObject m_BonusItemContentH;
    [SerializeField] private GameObject m_BonusItemContentV;
    #endregion

    //DepositPage
    #region DepositPage
    [SerializeField] private Button m_DepositSubmitH;
    [SerializeField] private Button m_DepositSubmitV;
    //Deposit Your Bank
    [SerializeField] private Text m_DepositYourBankNameH;
    [SerializeField] private Text m_DepositYourBankNameV;
    [SerializeField] private Text m_DepositYourAccountNumberH;
    [SerializeField] private Text m_DepositYourAccountNumberV;
    [SerializeField] private Text m_DepositYourAccountNameH;
    [SerializeField] private Text m_DepositYourAccountNameV;

    //Deposit Transfer To Bank
    [SerializeField] private Text m_DepositTransToBankNameH;
    [SerializeField] private Text m_DepositTransToBankNameV;
    [SerializeField] private Text m_DepositTransToAccountNumberH;
    [SerializeField] private Text m_DepositTransToAccountNumberV;
    [SerializeField] private Text m_DepositTransToAccountNameH;
    [SerializeField] private Text m_DepositTransToAccountNameV;


    //Deposit DateImte
    [SerializeField] private DatePicker mDepositDateH;
    [SerializeField] private DatePicker mDepositDateV;
    //Deposit Amount
    [SerializeField] private Text m_DepositAmountH;
    [SerializeField] private Text m_DepositAmountV;
    #endregion
    //InsertBankPage
    #region InsertBankPage
    [SerializeField] private Button m_InsertBankSubmitH;
    [SerializeField] private Button m_InsertBankSubmitV;

    [SerializeField] private UIDropDown m_InsertBankNameH;
    [SerializeField] private UIDropDown m_InsertBankNameV;
    [SerializeField] private InputField m_InsertAccountNumberH;
    [SerializeField] private InputField m_InsertAccountNumberV;
    [SerializeField] private InputField m_InsertAccountNameH;
    [SerializeField] private InputField m_InsertAccountNameV;
    #endregion

    //WithdawPage
    #region WithdrawPage
    [SerializeField] private Button m_WithdrawSubmitH;
    [SerializeField] private Button m_WithdrawSubmitV;
    //Withdraw Bank Info
    [SerializeField] private Text m_WithdrawBankNameH;
    [SerializeField] private Text m_WithdrawBankNameV;
    [SerializeField] private Text m_WithdrawAccountNumberH;
    [SerializeField] private Text m_WithdrawAccountNumberV;
    [SerializeField] private Text m_WithdrawAccountNameH;
    [SerializeField] private Text m_WithdrawAccountNameV;

    // 金币数
    [SerializeField] private Text m_WithdrawBalanceH;
    [SerializeField] private Text m_WithdrawBalanceV;
    //Withrdaw Account Password
    [SerializeField] private InputField m_WithdrawPasswordH;
    [SerializeField] private InputField m_WithdrawPasswordV;
    //Withdraw Amount
    [SerializeField] private Text m_WithdrawAmountH;
    [SerializeField] private Text m_WithdrawAmountV;
    /// <summary>
    /// Set only by showWithdrawData and read by onWithdrawSubmit's balance check.
    /// </summary>
    private ClientProto.SC_CMD_QUERY_BANK_WITHDRAW mQueryWithdrawCache;
    #endregion

    //HistroyPage
    #region HistroyPage
    [SerializeField] private GameObject m_HistoryItemTemplateH;
    [SerializeField] private GameObject m_HistoryItemTemplateV;
    [SerializeField] private GameObject m_HistoryItemContentH;
    [SerializeField] private GameObject m_HistoryItemContentV;

    [SerializeField] private Button m_HistoryRefreshBtnH;
    [SerializeField] private Button m_HistoryRefreshBtnV;
    #endregion


    /// <summary>
    /// Throttles an action per PlayerPrefs key. It stores the current seconds since 1970 when
    /// enough time has passed and returns true. Otherwise it shows a wait box and returns false.
    /// </summary>
    bool ChecInterval(string name)
    {
        // A missing key reads as "0", which is 1970 itself, so the first click always passes. A
        // stored value that is not a number makes long.Parse throw.
        long tmp = long.Parse(PlayerPrefs.GetString(name, "0"));
        // Both the stored time and the current time are measured from a 1970 base built with
        // DateTime.Now.Kind, so the difference compares like with like.
        DateTime date1 = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind).AddSeconds(tmp);
        // The test is strictly greater than m_LIntervalsTime. With 1000 stored, a click at 1060 is
        // blocked and one at 1061 passes and stores 1061.
        if (Convert.ToInt64((DateTime.Now - date1).TotalSeconds) > m_LIntervalsTime)
        {
            DateTime date = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind);
            long m_New = Convert.ToInt64((DateTime.Now - date).TotalSeconds);
            PlayerPrefs.SetString(name, m_New.ToString());
            return true;
        }
        else
        {

            // The English wait text is fixed here and is not localized, unlike the other messages.
            string _strM_LBtContent = "The interval between two clicks of the button is one minute.";
            GameObject _Prompt = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);

            if (_Prompt)
            {
                UIMessageBoxPage _TipsPage = _Prompt.GetComponent<UIMessageBoxPage>();
                _TipsPage.ShowMessageBox(MessageBoxType.enMessageBoxType_OK, "Please wait", _strM_LBtContent, nd_CloseUI);
            }
            return false;
        }


    }

    /// <summary>
    /// Static close handler for the throttle box; it only closes the message box panel.
    /// </summary>
    static void nd_CloseUI(MessageBoxResult _Event)
    {
        MLPanelMgr.Close(MLPanelMgr.MessageBox);
    }

    /// <summary>
    /// Minimum gap in seconds between two throttled clicks on the same key.
    /// </summary>
    long m_LIntervalsTime = 60;
    /// <summary>
    /// Removes the character filter and the three global handlers. The event ids here must match
    /// those passed to AddEventListener in OpenBankPage.
    /// </summary>
    void OnDestroy()
    {
        m_InsertAccountNameH.onValidateInput -= NameCheckValida;
        m_InsertAccountNameV.onValidateInput -= NameCheckValida;
        m_BackButtonH = null;
        m_BackButtonV = null;


        m_BankTapArrayH = null;
        m_BankTapArrayV = null;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(20, handQueryBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(21, handAccountInsertEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(28, handBankRuleEvent);
    }
    /// <summary>
    /// 判断字符串是否为字母
    /// </summary>
    /// <returns></returns>
    private bool beLetter(string letter)
    {
        // Accepts letters, with any whitespace character between groups, and also accepts an empty
        // string. "Ann Lee" and "Ann  Lee" match; "Ann-Lee" and "Ann2" do not.
        string pattern = "^[a-zA-Z]*(\\s[a-zA-Z]*)*$";
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern);
        return regex.IsMatch(letter);
    }
    private bool beNumber(string number)
    {
        // Requires at least one ASCII digit and nothing else, so "" and "12 34" fail.
        string pattern = "^[0-9]+$";
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern);
        return regex.IsMatch(number);
    }
    /// <summary>
    /// Returning '\0' makes the InputField drop the typed character, so only A–Z, a–z and the space
    /// character can be entered into the account name.
    /// </summary>
    private char NameCheckValida(string text, int charIndex, char addChar)
    {
        if (('a' <= addChar && addChar <= 'z') || ('A' <= addChar && addChar <= 'Z') || (addChar == ' '))
        {

        }
        else
        {
            addChar = '\0';
        }
        return addChar;
    }
    /// <summary>
    /// False for null, for "" and for whitespace-only strings such as "   ".
    /// </summary>
    private bool hasString(string str)
    {
        if (str == null)
        {
            return false;
        }

        if (str.Trim().Length < 1)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// Strips spaces at both ends and every comma before parsing, so " 1,250 " gives 1250. When
    /// parsing fails, TryParse sets amount to 0, so text that is not a number gives 0. Only input
    /// that parses to a negative value, such as "-5", gives a negative result.
    /// </summary>
    private long getInputAmount(string text)
    {
        string input = text.Trim().Replace(",", string.Empty);

        long amount = -1;
        if (long.TryParse(input, out amount))
        {
            return amount;
        }

        return amount;
    }


    void OnEnable()
    {

        // For an in-game open where portrait is fully locked, every orientation is unlocked while
        // the panel is visible, and the change is recorded for OnDisable.
        if (m_bIsFromGameIn)
        {
            if (Screen.autorotateToPortrait == false && Screen.autorotateToPortraitUpsideDown == false)
            {
                _havenChangeAutoRotate = true;

                Screen.orientation = ScreenOrientation.AutoRotation;
                Screen.autorotateToPortrait = true;
                Screen.autorotateToLandscapeLeft = true;
                Screen.autorotateToLandscapeRight = true;
                Screen.autorotateToPortraitUpsideDown = true;
            }
        }

        // Writes the name of every ancestor transform at error log level.
        Transform parentT = transform.parent;
        while (parentT != null)
        {
            Debug.LogError("parent:" + parentT.name);
            parentT = parentT.parent;
        }

        // Listeners are added here and removed in OnDisable, so enabling the panel again after a
        // disable does not double them.
        m_BackButtonH.onClick.AddListener(closeBankPage);
        m_BackButtonV.onClick.AddListener(closeBankPage);
        Debug.LogError("addClick");
        for (int i = 0; i < m_BankTapArrayH.Length; i++)
        {
            EventTriggerListener.Get(m_BankTapArrayH[i].gameObject).onClick += clickBankData;
            EventTriggerListener.Get(m_BankTapArrayV[i].gameObject).onClick += clickBankData;
        }
    }
    /// <summary>
    /// Restores a landscape-only setup, but only when OnEnable was the one that unlocked portrait.
    /// </summary>
    void OnDisable()
    {

        if (m_bIsFromGameIn && _havenChangeAutoRotate)
        {
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortraitUpsideDown = false;
        }
        Debug.LogError("removeClick");
        m_BackButtonH.onClick.RemoveListener(closeBankPage);
        m_BackButtonV.onClick.RemoveListener(closeBankPage);
        for (int i = 0; i < m_BankTapArrayH.Length; i++)
        {
            EventTriggerListener.Get(m_BankTapArrayH[i].gameObject).onClick -= clickBankData;
            EventTriggerListener.Get(m_BankTapArrayV[i].gameObject).onClick -= clickBankData;
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// 关闭钱包界面
    /// </summary>
    void closeBankPage()
    {
        // Plays the close sound, closes the Bank panel and shows again the page key that
        // MLPanelMgr reports as active, then tells LobbyManager that the bank page has closed.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.CloseClick);

        MLPanelMgr.Close(MLPanelMgr.Bank);

        MLPanelMgr.Show(MLPanelMgr.GetCurActivePageKey(), false);

        LobbyManager.GetInstance().OnBankPageClose();
    }

    /// <summary>
    /// 钱包界面tap数据的点击事件
    /// </summary>
    /// <param name="tapData"></param>
    void clickBankData(GameObject tapData, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // The tab index comes from the clicked object's name, so tab "0" asks for page 1 and tab
        // "2" asks for page 3.
        int pageIndex = int.Parse(tapData.name);

        // Every tab under the same parent has its highlight Image hidden and its Text turned
        // black, first for the H group and then for the V group. Each child needs both an Image
        // child and a Text child.
        Transform tran = m_BankTapArrayH[pageIndex].transform.parent;
        for (int i = 0; i < tran.childCount; i++)
        {
            GameObject tapImage = tran.GetChild(i).Find("Image").gameObject;
            if (tapImage != null)
            {
                tapImage.SetActive(false);
            }

            GameObject tapText = tran.GetChild(i).Find("Text").gameObject;
            if (tapText != null)
            {
                Text tapTextCon = tapText.GetComponent<Text>();
                if (tapTextCon != null)
                {
                    tapTextCon.color = Color.black;
                }
            }
        }

        tran = m_BankTapArrayV[pageIndex].transform.parent;
        for (int i = 0; i < tran.childCount; i++)
        {
            GameObject tapImage = tran.GetChild(i).Find("Image").gameObject;
            if (tapImage != null)
            {
                tapImage.SetActive(false);
            }

            GameObject tapText = tran.GetChild(i).Find("Text").gameObject;
            if (tapText != null)
            {
                Text tapTextCon = tapText.GetComponent<Text>();
                if (tapTextCon != null)
                {
                    tapTextCon.color = Color.black;
                }
            }
        }

        // The highlight is turned on for the chosen index in both layouts, whichever layout was
        // clicked.
        GameObject tapImageH = m_BankTapArrayH[pageIndex].transform.Find("Image").gameObject;
        if (tapImageH != null)
        {
            tapImageH.SetActive(true);
        }

        GameObject tapImageV = m_BankTapArrayV[pageIndex].transform.Find("Image").gameObject;
        if (tapImageV != null)
        {
            tapImageV.SetActive(true);
        }


        // Only the clicked tab's text turns white. The other layout's tab of the same index stays
        // black unless clickBankData is also called for it, as the refresh paths do.
        GameObject tapTextObj = tapData.transform.Find("Text").gameObject;
        if (tapTextObj != null)
        {
            Text tapTextCon = tapTextObj.GetComponent<Text>();
            if (tapTextCon != null)
            {
                tapTextCon.color = Color.white;
            }
        }

        // Asks for the page that matches the tab, using the context saved by OpenBankPage. The
        // reply returns through handQueryBankEvent.
        LobbyManager.GetInstance().QueryBankList(1 + pageIndex, isLobby, tbcode);
    }

}
