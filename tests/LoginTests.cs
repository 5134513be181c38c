/*
 * Each test builds a Harness from a named JSON file, acts through StandIn clicks and typing or
 * through Harness helpers such as LogIn and TypeLogin, then checks requests with Got, on-screen
 * texts with Shows, panels with MLPanelMgr.IsOpen and account data with LoginManager. Got takes
 * fragments that one received message must hold. The comma after each cmd number keeps, for
 * example, cmd 1 from also matching cmd 10 or 12. Waits use RunUntil when a server reply is
 * needed. A fixed Run is used where only client-side work or a quiet period is expected.
 */
using UnityEngine;
using Xunit;

// log in, register, adverts/announcements/push, language, first-login name and avatar
public class LoginTests
{
    [Fact]
    public void LogInReachesHomeAndAsksForAnUnfinishedRoom()
    {
        using (Harness h = new Harness("login.json"))
        {
            h.LogIn("alice", "secret");
            // The login request must carry account, password, version and app id together in one
            // message.
            Assert.NotNull(h.Got("\"cmd\":1,", "\"account\":\"alice\"", "\"password\":\"secret\"", "\"version\":220", "\"appId\":\"com.psnwer.nsp\""));
            // After login a cmd 46 request for game 4 must follow, without any further action from
            // the test.
            Assert.NotNull(h.Got("\"cmd\":46,", "\"gameid\":\"4\""));
            // The account info kept by LoginManager after login is expected to report 100000 coin.
            Assert.Equal(100000, LoginManager.GetInstance().GetAccountBaseInfo().coin);
        }
    }

    [Fact]
    public void AnUnfinishedRoomIsEnteredAgain()
    {
        using (Harness h = new Harness("resume.json"))
        {
            h.LogIn();
            // With resume.json, login must be followed by a cmd 10 request naming game 5 and room
            // r7.
            Assert.NotNull(h.Got("\"cmd\":10,", "\"gameid\":\"5\"", "\"roomid\":\"r7\""));
        }
    }

    [Fact]
    public void LoginFailuresShowTheirMessages()
    {
        using (Harness h = new Harness("login.json"))
        {
            // An empty account is refused within a fixed 0.2 s run, with no reply awaited.
            h.TypeLogin("", "x");
            h.Run(0.2f);
            Assert.True(h.Shows("Please enter your account."));
            // Each message box is closed with its OK button before the next attempt, so Shows
            // finds only the new message.
            StandIn.Click("UIMessageBoxPage/mOkButton");
            h.TypeLogin("bad", "x");
            Assert.True(h.RunUntil(() => h.Shows("Wrong account or password.")));
            StandIn.Click("UIMessageBoxPage/mOkButton");
            h.TypeLogin("old", "x");
            Assert.True(h.RunUntil(() => h.Shows("Your version is too old")));
            StandIn.Click("UIMessageBoxPage/mOkButton");
            // Closing the version-too-old box is expected to open the update address.
            Assert.Contains("http://127.0.0.1:9/update", StandIn.OpenedUrls);
            // None of the three failures may leave the login state.
            Assert.Equal("CStateLogin", h.State);
        }
    }

    [Fact]
    public void RememberedCredentialsFillThePageOnTheNextStart()
    {
        using (Harness h = new Harness("login.json"))
        {
            h.WaitLoginScreen();
            // The remember toggle is switched before logging in, so the credentials of this login
            // are the ones expected after Restart.
            StandIn.Click("UILoginPage/mRememberToggle");
            h.LogIn("carol", "pw1");
            h.Restart();
            h.WaitLoginScreen();
            Assert.True(h.Shows("mAccountInput  input=\"carol\""));
            Assert.True(h.Shows("mPasswordInput  input=\"pw1\""));
        }
    }

    [Fact]
    public void RegisterSendsTheFormAndFillsTheLoginPage()
    {
        using (Harness h = new Harness("login.json"))
        {
            h.WaitLoginScreen();
            StandIn.Click("UILoginPage/mRegisterButton");
            // The verification code is read from the page's own text and typed back, so the form
            // passes its code check.
            string code = h.TextOf("UIRegisterPage/mCodeText");
            StandIn.Type("UIRegisterPage/mUserNameInputField", "dave01");
            StandIn.Type("UIRegisterPage/mPasswordInputField", "pw2");
            StandIn.Type("UIRegisterPage/mConfirmPasswordInputField", "pw2");
            StandIn.Type("UIRegisterPage/mEmailInputField", "d@example.com");
            StandIn.Type("UIRegisterPage/mPhoneInputField", "555");
            StandIn.Type("UIRegisterPage/mEnterTheCodeShowInputField", code);
            StandIn.Click("UIRegisterPage/mCreateButton");
            // The register request is cmd 2, and it carries the account and email typed above.
            Assert.NotNull(h.Got("\"cmd\":2,", "\"account\":\"dave01\"", "\"email\":\"d@example.com\""));
            Assert.True(h.RunUntil(() => h.Shows("Registration successful.")));
            // The short run lets the success message close the register panel and fill the login
            // page's account input.
            h.Run(0.1f);
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.Register));
            Assert.True(h.Shows("mAccountInput  input=\"dave01\""));
        }
    }

    [Fact]
    public void RegisterChecksTheForm()
    {
        using (Harness h = new Harness("login.json"))
        {
            h.WaitLoginScreen();
            StandIn.Click("UILoginPage/mRegisterButton");
            // An empty form is refused at its first field, the account.
            StandIn.Click("UIRegisterPage/mCreateButton");
            Assert.True(h.Shows("Please enter your account."));
            StandIn.Type("UIRegisterPage/mUserNameInputField", "erin01");
            StandIn.Type("UIRegisterPage/mPasswordInputField", "a");
            StandIn.Type("UIRegisterPage/mConfirmPasswordInputField", "b");
            StandIn.Type("UIRegisterPage/mEmailInputField", "e@example.com");
            StandIn.Type("UIRegisterPage/mPhoneInputField", "1");
            // The passwords differ and the code is wrong, yet only the password message appears,
            // so the password check runs before the code check.
            StandIn.Type("UIRegisterPage/mEnterTheCodeShowInputField", "0");
            StandIn.Click("UIRegisterPage/mCreateButton");
            Assert.True(h.Shows("The two passwords are different."));
            // With the passwords now matching, the wrong code "0" is the only fault left.
            StandIn.Type("UIRegisterPage/mConfirmPasswordInputField", "a");
            StandIn.Click("UIRegisterPage/mCreateButton");
            Assert.True(h.Shows("The verification code is wrong."));
            // After the quiet period no message may start with cmd 2, so all three refusals stay
            // on the client.
            h.Run(0.5f);
            Assert.Null(h.Server.Received.Find(m => m.StartsWith("{\"cmd\":2,")));
        }
    }

    [Fact]
    public void AdvertAnnouncementAndPushNotice()
    {
        using (Harness h = new Harness("login.json"))
        {
            // The advert panel opens on start, before any login.
            Assert.True(h.RunUntil(() => MLPanelMgr.IsOpen(MLPanelMgr.UrlAds)));
            StandIn.Click("UIUrlAds/mCloseBtn");
            // The account "announce" leads to an announcement, and its Yes button must lead on to
            // the home state.
            h.TypeLogin("announce", "pw");
            Assert.True(h.RunUntil(() => h.Shows("House rules: play fair.")));
            StandIn.Click("UIAnnouncementPage/mYesButton");
            Assert.True(h.RunUntil(() => h.State == "CStateHome"));
            // A push delivered through Firebase Messaging after login is expected in the tips
            // text.
            Firebase.Messaging.FirebaseMessaging.Deliver("server", "Notice", "Tournament at eight");
            Assert.True(h.Shows("mTipsText  text=\"Tournament at eight\""));
        }
    }

    [Fact]
    public void LanguageChoiceIsKeptSentAndRefreshesTexts()
    {
        using (Harness h = new Harness("login.json"))
        {
            h.WaitLoginScreen();
            // the list starts open on a blank page: the first click closes it, the second opens it
            StandIn.Click("mLanguageDropDown/mDropDownBtn");
            StandIn.Click("mLanguageDropDown/mDropDownBtn");
            // Rows 1 and 2 of the list hold TH and IN.
            Assert.True(h.Shows("mListViewGo/1/Text  text=\"TH\""));
            Assert.True(h.Shows("mListViewGo/2/Text  text=\"IN\""));
            StandIn.Click("mListViewGo/2");
            // Picking IN sends cmd 102 and retitles the page to "Masuk" before any login.
            Assert.NotNull(h.Got("\"cmd\":102,", "\"language\":\"IN\""));
            Assert.True(h.Shows("mTitleText  text=\"Masuk\""));
            h.LogIn();
            // The chosen language is carried on into the later login request.
            Assert.NotNull(h.Got("\"cmd\":1,", "\"language\":\"IN\""));
        }
    }

    [Fact]
    public void FirstLoginAsksForANameAndAnAvatar()
    {
        using (Harness h = new Harness("login.json"))
        {
            // The account "newbie" opens the name input panel right after login.
            h.LogIn("newbie", "pw");
            Assert.True(MLPanelMgr.IsOpen(MLPanelMgr.InputName));
            StandIn.Type("UIInputNamePage/mNameInputField", "ab");
            StandIn.Click("UIInputNamePage/mSubmitButton");
            // A two-character name is refused because the minimum is three characters.
            Assert.True(h.Shows("The name needs at least 3 characters."));
            Transform heads = StandIn.Find("UIInputNamePage/mRootObject").transform;
            // The avatar list holds one item per HeadIconCount.
            Assert.Equal(HeadIconUtil.HeadIconCount, heads.childCount);
            // Clicking the clone at index 3 sends cmd 11 with icon "3" at once, before the name is
            // submitted.
            Assert.True(StandIn.Click("UIInputNamePage/mRootObject/mHeadItemPrefab(Clone)[3]/mHeadItemButton"));
            Assert.NotNull(h.Got("\"cmd\":11,", "\"icon\":\"3\""));
            StandIn.Type("UIInputNamePage/mNameInputField", "Newbie");
            StandIn.Click("UIInputNamePage/mSubmitButton");
            // "Newbie" is typed but "newbie" is expected in cmd 12, so the name is sent
            // lower-cased.
            Assert.NotNull(h.Got("\"cmd\":12,", "\"name\":\"newbie\""));
            Assert.True(h.RunUntil(() => !MLPanelMgr.IsOpen(MLPanelMgr.InputName)));
            // Once the panel has closed, a bare cmd 92 request is expected.
            Assert.NotNull(h.Got("{\"cmd\":92}"));
            // The stored name and icon match what was sent in cmd 12 and cmd 11.
            Assert.Equal("newbie", LoginManager.GetInstance().GetAccountBaseInfo().name);
            Assert.Equal("3", LoginManager.GetInstance().GetAccountBaseInfo().icon);
        }
    }
}
