/*
 * Drives the whole program in-process through Harness against the stub server playing the
 * lobby.json script: each test logs in, clicks and types through StandIn, then checks either the
 * requests the server received (Got waits for one containing every given part) or the screen lines
 * StandIn lists. Screen checks match substrings of lines shaped like "path  text=\"...\"", so a
 * trailing space after a path keeps it from also matching that object's children. Each Harness
 * sits in a using block, so the server stops and the temporary data folder is deleted even when an
 * assertion throws.
 */
using UnityEngine;
using Xunit;

// the lobby, profile, quick seat, jackpot winners, broadcasts
public class LobbyTests
{
    /// <summary>
    /// Starts the program on lobby.json and logs in as alice/pw; LogIn itself asserts the home
    /// state is reached within ten seconds of game time, and the extra 0.2 s lets the lobby panels
    /// fill before the test looks. The caller owns and must dispose the returned Harness.
    /// </summary>
    private static Harness LoggedIn()
    {
        Harness h = new Harness("lobby.json");
        h.LogIn("alice", "pw");
        h.Run(0.2f);
        return h;
    }

    [Fact]
    public void LobbyShowsTheUnlockedGamesAndAskesForTheRoomListOfTheOneClicked()
    {
        using (Harness h = LoggedIn())
        {
            Assert.True(h.Shows("mLoopView/4/mNameText  text=\"Texas Poker\""));
            Assert.True(h.Shows("mLoopView/17/mNameText  text=\"Five Dragons\""));
            // No entry at index 19: only the games the script unlocks are listed.
            Assert.False(h.Shows("mLoopView/19"));
            Assert.True(h.Shows("mLoopView/5/mSelectedIcon"));
            Assert.True(h.Shows("mLoopView/5/mNoticeIcon"));
            Assert.True(h.Shows("mPlayerInfo/mNameText  text=\"alice\""));
            Assert.True(h.Shows("mPlayerInfo/mChipsText  text=\"1,234,567\""));
            // the first click brings Texas to the centre, the second opens it
            StandIn.Click("mLoopView/4");
            h.Run(0.5f);
            StandIn.Click("mLoopView/4");
            // The room type sits inside a body sent as an escaped JSON string, which is why its
            // quote is matched as a backslash and quote.
            Assert.NotNull(h.Got("\"cmd\":6,\"subcmd\":100,", "\"gameid\":\"4\"", "roomType\\\":2"));
        }
    }

    [Fact]
    public void ProfileChangesAvatarNameAndPassword()
    {
        using (Harness h = LoggedIn())
        {
            StandIn.Click("mPlayerInfo/mHeadButton");
            // Click returns false when no such object exists, so this also asserts that a head
            // item at index 3 was built.
            Assert.True(StandIn.Click("UIProfilePage/mRootObject/mHeadItemPrefab(Clone)[3]/mHeadItemButton"));
            Assert.NotNull(h.Got("\"cmd\":11,", "\"icon\":\"3\""));
            Assert.True(h.RunUntil(() => h.Shows("mPlayerInfo/mHeadImage  sprite=head_3")));
            StandIn.Click("UIProfilePage/mEditButton");
            // Typing the name alone sends the change; no submit click is needed for it, unlike the
            // password below.
            StandIn.Type("UIProfilePage/mNameInputField", "bobby");
            Assert.NotNull(h.Got("\"cmd\":12,", "\"name\":\"bobby\""));
            Assert.True(h.RunUntil(() => h.Shows("mPlayerInfo/mNameText  text=\"bobby\"")));
            Assert.True(h.Shows("Your profile has been updated."));
            StandIn.Type("UIProfilePage/mOldPasswordInputField", "pw");
            StandIn.Type("UIProfilePage/mNewPasswordInputField", "n1");
            StandIn.Type("UIProfilePage/mConfirmPasswordInputField", "n1");
            StandIn.Click("UIProfilePage/mSubmitButton");
            Assert.NotNull(h.Got("\"cmd\":16,", "\"newPassword\":\"n1\""));
            Assert.True(h.RunUntil(() => h.Shows("Your password has been changed.")));
            StandIn.Click("UIProfilePage/mBackButton");
            // The close is only seen after a frame has run.
            h.Run(0.1f);
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.Profile));
        }
    }

    [Fact]
    public void ProfileChecksShowTheirMessages()
    {
        using (Harness h = LoggedIn())
        {
            StandIn.Click("mPlayerInfo/mHeadButton");
            StandIn.Click("UIProfilePage/mSubmitButton");
            Assert.True(h.Shows("Please enter your old password."));
            StandIn.Type("UIProfilePage/mOldPasswordInputField", "pw");
            StandIn.Type("UIProfilePage/mNewPasswordInputField", "n1");
            StandIn.Type("UIProfilePage/mConfirmPasswordInputField", "n2");
            StandIn.Click("UIProfilePage/mSubmitButton");
            Assert.True(h.Shows("The new passwords are different."));
            StandIn.Type("UIProfilePage/mNameInputField", "");
            Assert.True(h.RunUntil(() => h.Shows("The name cannot be empty.")));
            // None of the failed checks may reach the server: no password-change request was ever
            // received.
            Assert.Null(h.Server.Received.Find(m => m.StartsWith("{\"cmd\":16,")));
        }
    }

    [Fact]
    public void QuickSeatShowsTheServersOptionsAndEntersTheRoomFound()
    {
        using (Harness h = LoggedIn())
        {
            StandIn.Click("mTexasQuickSeatButton");
            Assert.NotNull(h.Got("\"cmd\":13,", "\"gameid\":\"4\""));
            // The option buttons shown before the server answers are replaced once its options
            // arrive, so waiting for index 0 to go away waits for that reply.
            Assert.True(h.RunUntil(() => !h.Shows("mPlayerLimitTapBar/0 ")));
            Assert.True(h.Shows("mPlayerLimitTapBar/2 "));
            Assert.True(h.Shows("mPlayerLimitTapBar/3 "));
            // a table of nine: the eighth player button
            Assert.True(h.Shows("mPlayerLimitTapBar/7 "));
            // Harness resets the quick seat page's static tab indexes before each start, so this
            // choice starts from index 0 in every test.
            StandIn.Click("UIQuickSeatPage/mPlayerLimitTapBar/3");
            Assert.True(h.Shows("mSpeedLimitTapBar/1 "));
            Assert.False(h.Shows("mSpeedLimitTapBar/0 "));
            StandIn.Click("UIQuickSeatPage/mSearchBtn");
            // Player tab 3 and the one speed option left turn into maxPlayer 5 and isFast 1 in the
            // search request.
            Assert.NotNull(h.Got("\"cmd\":14,", "\"gameid\":\"4\",\"roomType\":2,\"maxPlayer\":5,\"isFast\":1"));
            Assert.True(h.RunUntil(() => h.State == "CStateGame"));
            // The room id comes from the script's reply to the search, and entering it moves the
            // program into the game state.
            Assert.Equal("q1", LobbyManager.GetInstance().GetRoomEnterBody().roomid);
            h.Run(0.1f);
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.QuickSeat));
            Assert.False(h.Shows("UIQuickSeatPage"));
        }
    }

    [Fact]
    public void QuickSeatForDominoOffersTheTablesOfTheChosenStake()
    {
        using (Harness h = LoggedIn())
        {
            StandIn.Click("mDominoQuickSeatButton");
            Assert.NotNull(h.Got("\"cmd\":13,", "\"gameid\":\"5\""));
            Assert.True(h.RunUntil(() => !h.Shows("mPlayerLimitTapBar/0 ")));
            // Choosing stake tab 1 narrows the player options to one button, which the search then
            // sends as maxPlayer 2.
            StandIn.Click("UIQuickSeatPage/mTableLimitTapBar/1");
            Assert.True(h.Shows("mPlayerLimitTapBar/0 "));
            Assert.False(h.Shows("mPlayerLimitTapBar/2 "));
            StandIn.Click("UIQuickSeatPage/mSearchBtn");
            Assert.NotNull(h.Got("\"cmd\":14,", "\"gameid\":\"5\",\"roomType\":3,\"maxPlayer\":2"));
        }
    }

    [Fact]
    public void JackpotWinnersOfEachGameAndWinType()
    {
        using (Harness h = LoggedIn())
        {
            StandIn.Click("mJackpotButton");
            Assert.NotNull(h.Got("\"cmd\":15,", "\"gameid\":\"4\""));
            // newest first: the list is a ring whose next write is nextSaveIndex
            Assert.True(h.RunUntil(() => h.Shows("mContent/0/name  text=\"bob\"")));
            Assert.True(h.Shows("mContent/1/name  text=\"ann\""));
            Assert.True(h.Shows("mContent/0/prize  text=\"Royal Flush\""));
            StandIn.Click("UIJackpotPage/mTapBar/1");
            Assert.True(h.Shows("mContent/0/name  text=\"cid\""));
            // The second win type has a single winner, so no second row is built.
            Assert.False(h.Shows("mContent/1/name"));
            StandIn.Click("UIJackpotPage/mDuominoButton");
            Assert.NotNull(h.Got("\"cmd\":15,", "\"gameid\":\"5\""));
            Assert.True(h.RunUntil(() => h.Shows("mContent/0/name  text=\"dora\"")));
            Assert.True(h.Shows("mContent/0/prize  text=\"Six God\""));
            // shown again: the Texas winners, with Texas's win types
            StandIn.Click("mJackpotButton");
            Assert.True(h.RunUntil(() => h.Shows("mContent/0/name  text=\"bob\"")));
            Assert.True(h.Shows("mContent/0/prize  text=\"Royal Flush\""));
        }
    }

    [Fact]
    public void BroadcastsForEveryoneScrollInTheLobby()
    {
        using (Harness h = LoggedIn())
        {
            // The message's leading digit is not shown: the one starting with 0 scrolls without
            // it, while the one starting with 4 is still absent a second later.
            h.Server.SendToAll("{\"cmd\":17,\"body\":{\"msg\":\"4For Texas players only\"}}");
            h.Server.SendToAll("{\"cmd\":17,\"body\":{\"msg\":\"0Big win at the Texas table!\"}}");
            Assert.True(h.RunUntil(() => h.Shows("m_ValueTextH  text=\"Big win at the Texas table!\"")));
            h.Run(1f);
            Assert.False(h.Shows("For Texas players only"));
        }
    }

    [Fact]
    public void SakongCompareCardsResultIsRelayedAsAGameEvent()
    {
        using (Harness h = LoggedIn())
        {
            GameEventData got = null;
            // The listener is added before the server sends, so the event cannot be missed.
            GlobalEventNotify.GetInstance().AddEventListener(EventKey.GAME_MESSAGE, (id, data) => got = (GameEventData)data);
            // privatedata is JSON inside a JSON string; its logicSeq of 12 must end up in
            // LobbyManager, and the relayed event's type is 6.
            h.Server.SendToAll("{\"cmd\":6,\"subcmd\":5,\"body\":{\"gameid\":\"8\",\"privatedata\":\"{\\\"logicSeq\\\":12}\"}}");
            Assert.True(h.RunUntil(() => got != null));
            Assert.Equal(6, got.eventType);
            Assert.Equal(12, LobbyManager.GetInstance().GetLogicSeq());
        }
    }
}
