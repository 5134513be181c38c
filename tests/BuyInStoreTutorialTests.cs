/*
 * Drives the take-coin page, the store and the tutorial by clicking named UI paths against a
 * harness loaded with bank.json. Each test checks both the text the UI shows and the messages the
 * server received. TryShowPage takes the balance, the minimum, the maximum, the game and room ids
 * and an open type, and the open type decides which request the buy button sends. The store test
 * uses StandInStore's static purchase state, so it resets that state before and after.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Valravik;
using Xunit;

// buy in, store, tutorial
public class BuyInStoreTutorialTests
{
    /// <summary>
    /// Opens the number pad, taps one button per character of digits, then confirms. Each digit tap
    /// must report success, so a digit whose button cannot be clicked fails the test here instead
    /// of leaving a shorter amount.
    /// </summary>
    private static void Keypad(string digits)
    {
        StandIn.Click("UIGame42TakeCoinPage/mShowInputBtn");
        foreach (char d in digits)
        {
            Assert.True(StandIn.Click("UIGame42TakeCoinPage/mInputNumPage/mNumberRoot/" + d));
        }
        Assert.True(StandIn.Click("UIGame42TakeCoinPage/mInputNumPage/mOkButton"));
    }

    [Fact]
    public void BuyInEntersTheRoomSitsDownOrAddsChipsWithThePickedAmount()
    {
        using (Harness h = new Harness("bank.json"))
        {
            h.LogIn();
            UIGame42TakeCoinPage.TryShowPage(100000, 2000, 50000, "42", "r1", UIGame42TakeCoinPage.OPENTYPE_ENTER_ROOM);
            // Opening with the enter-room type already sends a cmd 87 request for game 42 with
            // sitNum -1, before anything is bought.
            Assert.NotNull(h.Got("{\"cmd\":87,", "\"gameid\":\"42\"", "\"sitNum\":-1"));
            Assert.True(h.Shows("mMinMaxText  text=\"Min/Max: 2K/50K\""));
            Assert.True(h.Shows("mAllMoneyText  text=\"100,000\""));
            // With no amount typed, the take amount starts at the maximum, 50,000.
            Assert.True(h.Shows("mTakeMoneyText  text=\"50,000\""));
            h.Run(0.1f);
            Keypad("12000");
            Assert.True(h.Shows("mTakeMoneyText  text=\"12,000\""));
            // The enter-room type buys through cmd 10 with the typed 12,000 as takeInJetton, and
            // the page is closed afterwards.
            StandIn.Click("UIGame42TakeCoinPage/mBuyBtn");
            Assert.NotNull(h.Got("{\"cmd\":10,", "\"gameid\":\"42\"", "\"roomid\":\"r1\"", "\"takeInJetton\":12000"));
            h.Run(0.1f);
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.TakeCoin));

            // The sit-down type adds chair 3. Nothing is typed, so the 50,000 maximum goes into
            // the cmd 72 request.
            UIGame42TakeCoinPage.TryShowPage(100000, 2000, 50000, "42", "r1", UIGame42TakeCoinPage.OPENTYPE_SITDOWN, 3);
            h.Run(0.1f);
            StandIn.Click("UIGame42TakeCoinPage/mBuyBtn");
            Assert.NotNull(h.Got("{\"cmd\":72,", "\"chair\":3,", "\"roomid\":\"r1\"", "\"takeInJetton\":50000"));
            h.Run(0.1f);

            // The add-chips type, with false as its last argument, sends cmd 73, again with the
            // maximum.
            UIGame42TakeCoinPage.TryShowPage(100000, 2000, 50000, "42", "r1", UIGame42TakeCoinPage.OPENTYPE_ADDCHIPS, 3, false);
            h.Run(0.1f);
            StandIn.Click("UIGame42TakeCoinPage/mBuyBtn");
            Assert.NotNull(h.Got("{\"cmd\":73,", "\"gameid\":\"42\"", "\"takeInJetton\":50000"));
        }
    }

    [Fact]
    public void BuyInKeepsTheAmountBetweenMinAndMaxAndTooLittleMoneyOpensTheBank()
    {
        using (Harness h = new Harness("bank.json"))
        {
            h.LogIn();
            UIGame42TakeCoinPage.TryShowPage(100000, 2000, 50000, "42", "r1", UIGame42TakeCoinPage.OPENTYPE_ENTER_ROOM);
            h.Run(0.1f);
            // Typed amounts are clamped to the limits: 999,999 falls to the 50,000 maximum and 1
            // rises to the 2,000 minimum.
            Keypad("999999");
            Assert.True(h.Shows("mTakeMoneyText  text=\"50,000\""));
            Keypad("1");
            Assert.True(h.Shows("mTakeMoneyText  text=\"2,000\""));
            // Minus at the minimum stays at 2,000, while plus moves 2,000 to 2,250, so with these
            // limits one step is 250.
            StandIn.Click("UIGame42TakeCoinPage/mSubBtn");
            Assert.True(h.Shows("mTakeMoneyText  text=\"2,000\""));
            StandIn.Click("UIGame42TakeCoinPage/mAddBtn");
            Assert.True(h.Shows("mTakeMoneyText  text=\"2,250\""));
            // With a balance above the minimum, the button reads Take.
            Assert.True(h.Shows("mBuyBtnText  text=\"Take\""));
            StandIn.Click("UIGame42TakeCoinPage/mCloseBtn");
            h.Run(0.1f);

            // less money than the minimum: the button buys, and buying opens the bank from the room (deposit only)
            UIGame42TakeCoinPage.TryShowPage(500, 1000, 10000, "42", "r2", UIGame42TakeCoinPage.OPENTYPE_ENTER_ROOM);
            // A 500 balance under the 1,000 minimum still shows the minimum as the amount, and the
            // button reads Buy.
            Assert.True(h.Shows("mTakeMoneyText  text=\"1,000\""));
            Assert.True(h.Shows("mBuyBtnText  text=\"Buy\""));
            h.Run(0.1f);
            StandIn.Click("UIGame42TakeCoinPage/mBuyBtn");
            // Buy opens the bank and sends cmd 98. The bank's second tab is absent, and no cmd 10
            // room entry was sent.
            Assert.True(MLPanelMgr.IsOpen(MLPanelMgr.Bank));
            Assert.NotNull(h.Got("{\"cmd\":98,"));
            Assert.Null(StandIn.Find("m_BankTapArrayH/1"));
            Assert.Null(h.Server.Received.Find(m => m.StartsWith("{\"cmd\":10,")));
        }
    }

    [Fact]
    public void StoreListsPricesAndAnUnpaidPurchaseAddsNoChips()
    {
        using (Harness h = new Harness("bank.json"))
        {
            // StandInStore is static, so it is reset first to start with no recorded purchases.
            StandInStore.Reset();
            h.LogIn();
            StandIn.Click("mStoreButton");
            // The price text is waited for rather than checked at once. The 550k item lists 4.99
            // USD and 550,000 chips.
            Assert.True(h.RunUntil(() => h.Shows("chips_550k/m_ChipsMoneyText  text=\"4.99\"")));
            Assert.True(h.Shows("chips_550k/m_CurrencyCodeText  text=\"USD\""));
            Assert.True(h.Shows("chips_550k/m_ChipsValueText  text=\"550,000\""));
            // Without PayNextPurchase the purchase fails. It is recorded once as chips_100k, no
            // cmd 74 receipt reaches the server even after 0.3 s, and the coin stays at 100,000.
            StandIn.Click("chips_100k/m_BuyButton");
            Assert.True(h.RunUntil(() => h.Shows("mContentText  text=\"The purchase did not go through; no chips were added.\"")));
            Assert.Equal(new[] { "chips_100k" }, StandInStore.Purchases);
            h.Run(0.3f);
            Assert.Null(h.Server.Received.Find(m => m.StartsWith("{\"cmd\":74,")));
            Assert.Equal(100000, LoginManager.GetInstance().GetAccountBaseInfo().coin);

            // paid (the test's own call): the receipt goes to the server, whose answer adds the chips
            StandIn.Click("UIMessageBoxPage/mOkButton");
            // The failed purchase's message box is closed first. PayNextPurchase has to come
            // before the click for this purchase to go through.
            StandInStore.PayNextPurchase();
            StandIn.Click("chips_100k/m_BuyButton");
            Assert.NotNull(h.Got("{\"cmd\":74,", "\"productId\":\"chips_100k\"", "TransactionID"));
            // The server's answer raises the coin from 100,000 to 200,000, the 100,000 that
            // chips_100k holds.
            Assert.True(h.RunUntil(() => LoginManager.GetInstance().GetAccountBaseInfo().coin == 200000));
            // Reset again so that this test's purchases do not carry into other tests.
            StandInStore.Reset();
        }
    }

    [Fact]
    public void TutorialPlaysTheVideoAddressAndBackCloses()
    {
        using (Harness h = new Harness("bank.json"))
        {
            h.LogIn();
            StandIn.Click("mTutorialButton");
            // Play opens the tutorial's video address, which StandIn records. Back then closes the
            // panel and removes its page object.
            StandIn.Click("UITutorialPage/mPlayButton");
            Assert.Contains("https://video.example/tutorial", StandIn.OpenedUrls);
            StandIn.Click("UITutorialPage/mBackButton");
            h.Run(0.1f);
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.Tutorial));
            Assert.Null(StandIn.Find("UITutorialPage"));
        }
    }
}
