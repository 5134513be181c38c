/*
 * Drives the bank screens inside a Harness loaded with bank.json. StandIn clicks and types into
 * scene objects by path, h.Shows checks shown text and input values, and h.RunUntil waits for a
 * condition. h.Got, asserted non-null for a set of fragments, and h.Server.Received check the JSON
 * the client sent. Each test builds its own Harness in a using block, and PlayerPrefs and
 * StandIn.Identifier are set directly where a test needs them. Sent messages are matched by
 * fragments, so the key order JsonUtility writes is part of what is asserted.
 */
using System;
using UnityEngine;
using Xunit;

// rule and bank account, deposit, withdraw (normal and Gartaro), history, bonus and record details
public class BankTests
{
    // logs in, opens the bank from the lobby's cashier entry, reads the rule and says Yes: the deposit page and the insert form show
    private static void OpenBank(Harness h)
    {
        h.LogIn();
        StandIn.Click("mCashierButton");
        // The request with ruleType 0 must go out before the announcement text shows, and only
        // after Yes does the page-1 lobby query follow.
        Assert.NotNull(h.Got("{\"cmd\":98,", "\"ruleType\":0"));
        Assert.True(h.RunUntil(() => h.Shows("m_AnnounceValueTextH  text=\"Deposits are credited")));
        StandIn.Click("m_AnnounceYesButtonH");
        Assert.NotNull(h.Got("{\"cmd\":60,", "\"page\":1,", "\"isLobby\":true"));
        // Both the insert form's current bank and the deposit page's destination must show the
        // same bank name before the helper returns.
        Assert.True(h.RunUntil(() => h.Shows("m_InsertBankNameH/mCurText  text=\"BCA\"") && h.Shows("m_DepositTransToBankNameH  text=\"BCA\"")));
    }

    /// <summary>
    /// Each character is a click on the mNumberRoot child of that name, followed by OK. For "50000"
    /// that is five digit clicks and one OK, and a missing button fails the Assert.
    /// </summary>
    private static void Keypad(string page, string digits)
    {
        foreach (char d in digits)
        {
            Assert.True(StandIn.Click(page + "/mInputNumPage/mNumberRoot/" + d));
        }
        Assert.True(StandIn.Click(page + "/mInputNumPage/mOkButton"));
    }

    /// <summary>
    /// bankItem names a row object under mListViewGo, so "0" is the first row of the server's list.
    /// The result of submitting is not checked here.
    /// </summary>
    private static void FillInsertForm(string bankItem, string name, string number)
    {
        // the blank drop-down list starts open (without rows): close it first, then open it
        if (StandIn.Find("m_InsertBankNameH/mListViewGo") != null)
        {
            StandIn.Click("m_InsertBankNameH/mDropDownBtn");
        }
        StandIn.Click("m_InsertBankNameH/mDropDownBtn");
        StandIn.Click("m_InsertBankNameH/mListViewGo/" + bankItem);
        StandIn.Type("m_InsertAccountNameH", name);
        StandIn.Type("m_InsertAccountNumberH", number);
        StandIn.Click("m_InsertBankSubmitH");
    }

    [Fact]
    public void RuleThenInsertFormWithTheServersBanksAddsTheAccount()
    {
        using (Harness h = new Harness("bank.json"))
        {
            OpenBank(h);
            // A request holding cmd alone also goes out while the bank opens, before the form is
            // filled.
            Assert.NotNull(h.Got("{\"cmd\":65}"));
            FillInsertForm("2", "Alice Smith", "1234567890123");
            // The bank name sent is the one at row "2", while the number and name go out exactly
            // as typed.
            Assert.NotNull(h.Got("{\"cmd\":68,", "\"bankName\":\"Mandiri\"", "\"accNumber\":\"1234567890123\"", "\"accName\":\"Alice Smith\""));
            Assert.True(h.RunUntil(() => h.Shows("mContentText  text=\"Your bank account has been added.\"")));
            StandIn.Click("UIMessageBoxPage/mOkButton");
            // Dismissing the confirmation closes the insert page, and the page queries again,
            // making two page queries counting the one from OpenBank.
            Assert.Null(StandIn.Find("m_InsertBankPageH"));
            Assert.True(h.RunUntil(() => h.Server.Received.FindAll(m => m.StartsWith("{\"cmd\":60,")).Count == 2));
        }
    }

    [Fact]
    public void InsertFormChecksNameNumberAndTheBanksNumberLength()
    {
        using (Harness h = new Harness("bank.json"))
        {
            OpenBank(h);
            FillInsertForm("0", "", "123");
            // Each refused fill shows one tip immediately, without RunUntil, and sends nothing.
            Assert.True(h.Shows("mTipsText  text=\"Account name  cannot be empty.\""));
            // the name field keeps letters and spaces only
            FillInsertForm("0", "Bob 99", "");
            // "Bob 99" is kept as "Bob ", so the number is what gets refused next.
            Assert.True(h.Shows("m_InsertAccountNameH  input=\"Bob \""));
            Assert.True(h.Shows("mTipsText  text=\"Account number  cannot be empty.\""));
            FillInsertForm("0", "Bob", "12-34");
            Assert.True(h.Shows("mTipsText  text=\"Account number  must be a number.\""));
            // Nine digits fail because the bank at row "1" takes ten, according to the server's
            // name-and-length data.
            FillInsertForm("1", "Bob", "123456789");
            Assert.True(h.Shows("mTipsText  text=\"The account number of BNI must have 10 digits.\""));
            h.Run(0.3f);
            // After 0.3 seconds of play, none of the four attempts has sent an insert request.
            Assert.Null(h.Server.Received.Find(m => m.StartsWith("{\"cmd\":68,")));
        }
    }

    [Fact]
    public void DepositSendsTheKeypadAmountAndThePickedDateThenShowsHistory()
    {
        using (Harness h = new Harness("bank.json"))
        {
            h.LogIn();
            StandIn.Click("mCashierButton");
            Assert.True(h.RunUntil(() => h.Shows("m_AnnounceValueTextH  text=\"Deposits")));
            StandIn.Click("m_AnnounceYesButtonH");
            // This test opens the bank by hand instead of using OpenBank, and it is ready once the
            // destination account number shows.
            Assert.True(h.RunUntil(() => h.Shows("m_DepositTransToAccountNumberH  text=\"8800112233\"")));
            // each amount box opens the keypad for itself
            StandIn.Click("m_DepositAmountH");
            Keypad("UIBankPageForVertical", "50000");
            // The field shows 50000 with a separator as "50,000", while the request carries the
            // bare number.
            Assert.True(h.Shows("m_DepositAmountH  text=\"50,000\""));
            StandIn.Type("mDepositDateH/m_DateField", "2026-01-20");
            StandIn.Click("m_DepositSubmitH");
            Assert.NotNull(h.Got("{\"cmd\":69,", "\"amount\":50000,", "\"date\":\"2026-01-20\""));
            Assert.True(h.RunUntil(() => h.Shows("mContentText  text=\"Your deposit has been submitted.\"")));
            // After the confirmation the page lists history rows from the server's data, and this
            // one is labelled Withdraw.
            Assert.True(h.RunUntil(() => h.Shows("m_HistoryItemContentH/m_HistoryItemTemplateH(Clone)[1]/depositWithdraw  text=\"Withdraw\"")));
            Assert.Single(h.Server.Received.FindAll(m => m.StartsWith("{\"cmd\":69,")));
        }
    }

    [Fact]
    public void WithdrawSendsTheAmountAndRefusesASecondSubmitWithinAMinute()
    {
        using (Harness h = new Harness("bank.json"))
        {
            OpenBank(h);
            // Tab objects count from 0 and the page sent is one more, so tab 1 asks for page 2.
            StandIn.Click("m_BankTapArrayH/1");
            Assert.NotNull(h.Got("{\"cmd\":60,", "\"page\":2,"));
            Assert.True(h.RunUntil(() => h.Shows("m_WithdrawBalanceH  text=\"250,000\"")));
            StandIn.Click("m_WithdrawAmountH");
            Keypad("UIBankPageForVertical", "200000");
            StandIn.Click("m_WithdrawSubmitH");
            // With no password nothing is sent, and the tip shows at once.
            Assert.True(h.Shows("mTipsText  text=\"Password cannot be empty.\""));
            StandIn.Type("m_WithdrawPasswordH", "1234");
            StandIn.Click("m_WithdrawSubmitH");
            // amount and password are matched as one fragment, which relies on
            // CS_CMD_DOING_WITHDRAW's field order.
            Assert.NotNull(h.Got("{\"cmd\":70,", "\"amount\":200000,\"password\":\"1234\""));
            Assert.True(h.RunUntil(() => h.Shows("mContentText  text=\"Your withdrawal has been submitted.\"")));
            StandIn.Click("UIMessageBoxPage/mOkButton");
            StandIn.Click("m_WithdrawSubmitH");
            // A second submit within a minute is refused locally with a message box and never
            // reaches the server.
            Assert.True(h.Shows("mContentText  text=\"The interval between two clicks of the button is one minute.\""));
            h.Run(0.3f);
            Assert.Single(h.Server.Received.FindAll(m => m.StartsWith("{\"cmd\":70,")));
        }
    }

    [Fact]
    public void WithdrawChecksTheBalanceAndTheMinuteBetweenSubmits()
    {
        using (Harness h = new Harness("bank.json"))
        {
            OpenBank(h);
            StandIn.Click("m_BankTapArrayH/1");
            Assert.True(h.RunUntil(() => h.Shows("m_WithdrawBalanceH  text=\"250,000\"")));
            StandIn.Click("m_WithdrawAmountH");
            Keypad("UIBankPageForVertical", "250001");
            StandIn.Type("m_WithdrawPasswordH", "9999");
            StandIn.Click("m_WithdrawSubmitH");
            // 250001 is one above the 250,000 balance, so the client refuses it.
            Assert.True(h.Shows("mTipsText  text=\"Withdraw amount > balance\""));
            // the refused submit above doesn't start the minute: the whole balance may go, and the server checks the password
            StandIn.Click("m_WithdrawAmountH");
            Keypad("UIBankPageForVertical", "250000");
            StandIn.Click("m_WithdrawSubmitH");
            Assert.NotNull(h.Got("{\"cmd\":70,", "\"amount\":250000,\"password\":\"9999\""));
            Assert.True(h.RunUntil(() => h.Shows("mContentText  text=\"Wrong withdraw password.\"")));
            StandIn.Click("UIMessageBoxPage/mOkButton");
            StandIn.Type("m_WithdrawPasswordH", "1234");
            StandIn.Click("m_WithdrawSubmitH");
            // A submit the server refused still starts the minute, so the retry with the right
            // password meets the one-minute message.
            Assert.True(h.Shows("mContentText  text=\"The interval between two clicks of the button is one minute.\""));
            StandIn.Click("UIMessageBoxPage/mOkButton");
            // Backdating the stored click time by 61 seconds puts the last submit just over a
            // minute ago, so this click goes through.
            PlayerPrefs.SetString("TIME_CLICL_WITHDRAW", SecondsSince1970(-61).ToString());
            StandIn.Click("m_WithdrawSubmitH");
            Assert.True(h.RunUntil(() => h.Shows("mContentText  text=\"Your withdrawal has been submitted.\"")));
            Assert.Equal(2, h.Server.Received.FindAll(m => m.StartsWith("{\"cmd\":70,")).Count);
        }
    }

    // the clock the page's minute check reads
    private static long SecondsSince1970(int offset)
    {
        // Seconds are counted from the 1970 epoch in DateTime.Now's own Kind, so this is local
        // wall-clock time, not UTC. An offset of -61 gives a moment 61 seconds earlier.
        return Convert.ToInt64((DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind)).TotalSeconds) + offset;
    }

    [Fact]
    public void GartaroBankWithdrawsAndRefusesASecondSubmitWithinAMinute()
    {
        using (Harness h = new Harness("bank.json"))
        {
            h.LogIn();
            // With this Identifier set after login, the cashier button opens UIBankGartaroPage and
            // goes straight to the page-2 query.
            StandIn.Identifier = LoginManager.NORMAL_APP_LIVE_ID;
            StandIn.Click("mCashierButton");
            Assert.NotNull(h.Got("{\"cmd\":60,", "\"page\":2,"));
            Assert.True(h.RunUntil(() => h.Shows("UIBankGartaroPage/mWithdrawBalance  text=\"250,000\"")));
            StandIn.Click("UIBankGartaroPage/mWithdrawAmount");
            Keypad("UIBankGartaroPage", "300000");
            StandIn.Click("mWithdrawSubmit");
            // Here the password is checked first: 300000 is over the balance, yet the
            // empty-password tip is what shows.
            Assert.True(h.Shows("mTipsText  text=\"Password cannot be empty.\""));
            StandIn.Type("mWithdrawPassword", "1234");
            StandIn.Click("mWithdrawSubmit");
            Assert.True(h.Shows("mTipsText  text=\"Withdraw amount > balance\""));
            Assert.Null(h.Server.Received.Find(m => m.StartsWith("{\"cmd\":70,")));
            StandIn.Click("UIBankGartaroPage/mWithdrawAmount");
            Keypad("UIBankGartaroPage", "1000");
            StandIn.Click("mWithdrawSubmit");
            Assert.NotNull(h.Got("{\"cmd\":70,", "\"amount\":1000,\"password\":\"1234\""));
            Assert.True(h.RunUntil(() => h.Shows("mContentText  text=\"Your withdrawal has been submitted.\"")));
            StandIn.Click("UIMessageBoxPage/mOkButton");
            StandIn.Click("mWithdrawSubmit");
            Assert.True(h.Shows("mContentText  text=\"The interval between two clicks of the button is one minute.\""));
            StandIn.Click("UIBankGartaroPage/mBackButton");
            // Back sends the cmd-only close message, and only one withdraw request has gone out.
            Assert.NotNull(h.Got("{\"cmd\":71}"));
            Assert.Single(h.Server.Received.FindAll(m => m.StartsWith("{\"cmd\":70,")));
        }
    }

    [Fact]
    public void HistoryAndBonusTabsListTheirRowsAndARecordRowAsksForItsDetails()
    {
        using (Harness h = new Harness("bank.json"))
        {
            OpenBank(h);
            StandIn.Click("m_BankTapArrayH/2");
            // Tab 2 asks for page 3 under the same tab-plus-one numbering.
            Assert.NotNull(h.Got("{\"cmd\":60,", "\"page\":3,"));
            Assert.True(h.RunUntil(() => h.Shows("m_HistoryItemContentH/m_HistoryItemTemplateH(Clone)[1]/time  text=\"2026-01-13 18:05:00\"")));
            StandIn.Click("m_BankTapArrayH/3");
            // The bonus tab is checked only by what it shows; no request is asserted for it.
            Assert.True(h.RunUntil(() => h.Shows("m_BonusItemContentH/m_BonusItemTemplateH(Clone)/bonus  text=\"2500\"")));

            // The record panel is opened through MLPanelMgr and OpenRecordPage, not by a click,
            // with Lobby as the source.
            MLPanelMgr.Show(MLPanelMgr.BankRecord, false).GetComponent<UIBankRecordPage>().OpenRecordPage(UIBankRecordPageWlClick.RecordSource.Lobby);
            Assert.True(h.RunUntil(() => h.Shows("mRecordItemContent/1/status  text=\"Pending\"")));
            StandIn.Click("mRecordItemContent/0/detail");
            // Row 0's detail asks for that row's date and page 1, and the date header then repeats
            // it.
            Assert.NotNull(h.Got("{\"cmd\":67,", "\"date\":\"2026-01-14\",", "\"page\":1"));
            Assert.True(h.RunUntil(() => h.Shows("mDetailItemContent/1/time  text=\"2026-01-14 10:45:00\"")));
            Assert.True(h.Shows("mDetailDateText  text=\"2026-01-14\""));
            StandIn.Click("m_BackButtonH");
            Assert.NotNull(h.Got("{\"cmd\":71}"));
            // Going back from here sends the close message and leaves the Bank panel closed too.
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.Bank));
        }
    }
}
