/*
 * Plays Big Two from big2.json. AtTheTable logs in, opens the game's quick seat and searches into
 * the table, SitAt clicks a chair's sit button and buys in with the page's starting amount, and
 * Seated sits at chair 0 and waits for the dealt hand. Places cardNormalS/1 to /13 hold the sorted
 * hand, and a raised card shows pos=(0, 34). Plays go to the server as subcmd 3 with their card
 * codes, and Plays counts them. Further deals and table states are pushed with Server.SendToAll.
 */
using UnityEngine;
using Xunit;

// Big Two (game 14): sit down, select and play cards, a chat at its seat
public class Game14Tests
{
    // the lobby's Big Two opens its quick seat, whose search enters the table
    private static Harness AtTheTable()
    {
        Harness h = new Harness("big2.json");
        h.LogIn("alice", "pw");
        h.Run(0.2f);
        StandIn.Click("mLoopView/14");
        // The lobby's game 14 item sends cmd 13 for that game and opens the quick seat page.
        Assert.NotNull(h.Got("{\"cmd\":13,", "\"gameid\":\"14\""));
        h.Run(0.1f);
        StandIn.Click("UIQuickSeatPage/mSearchBtn");
        // The table is ready once the game state holds and the Game14 root shows.
        Assert.True(h.RunUntil(() => h.State == "CStateGame" && h.Shows("UIGame14Root")));
        h.Run(0.1f);
        return h;
    }

    private static void SitAt(Harness h, int chair)
    {
        StandIn.Click("mPlayers/" + chair + "/sit");
        h.Run(0.1f);
        // No amount is typed, so the buy uses whatever amount the take-coin page starts with.
        StandIn.Click("UIGame42TakeCoinPage/mBuyBtn");
    }

    // seated at chair 0 with the hand dealt and the first turn
    private static Harness Seated()
    {
        Harness h = AtTheTable();
        SitAt(h, 0);
        Assert.True(h.RunUntil(() => h.Shows("mPlayButton")));
        h.Run(0.1f);
        return h;
    }

    private static int Plays(Harness h)
    {
        // Counts every received message holding subcmd 3, the play request.
        return h.Server.Received.FindAll(m => m.Contains("\"subcmd\":3,")).Count;
    }

    [Fact]
    public void TheTableShowsTheSeatsAndSittingDownBuysInAndDealsASortedHand()
    {
        using (Harness h = AtTheTable())
        {
            // Seats 1 and 2 are taken, so only free chairs such as 0 and 3 offer a sit button.
            Assert.True(h.Shows("mPlayers/1/playerName  text=\"bob\""));
            Assert.True(h.Shows("mPlayers/2/coin  text=\"45,000\""));
            Assert.True(h.Shows("mPlayers/0/sit  (button)"));
            Assert.False(h.Shows("mPlayers/1/sit  (button)"));
            // the server refuses chair 3
            SitAt(h, 3);
            // The sit request is cmd 87 with sitNum 3. After the refusal message, chair 3 still
            // offers its button.
            Assert.NotNull(h.Got("{\"cmd\":87,", "\"gameid\":\"14\"", "\"sitNum\":3"));
            Assert.True(h.RunUntil(() => h.Shows("This seat is kept for another player.")));
            Assert.True(h.Shows("mPlayers/3/sit  (button)"));
            // chair 0 with 20,000 of the 500,000
            StandIn.Click("mPlayers/0/sit");
            h.Run(0.1f);
            // The page shows the whole 500,000 balance. The 20,000 typed on the pad becomes
            // takeInJetton in the cmd 72 sit-down for room b1.
            Assert.True(h.Shows("mAllMoneyText  text=\"500,000\""));
            StandIn.Click("UIGame42TakeCoinPage/mShowInputBtn");
            foreach (char d in "20000")
            {
                StandIn.Click("UIGame42TakeCoinPage/mInputNumPage/mNumberRoot/" + d);
            }
            StandIn.Click("UIGame42TakeCoinPage/mInputNumPage/mOkButton");
            StandIn.Click("UIGame42TakeCoinPage/mBuyBtn");
            Assert.NotNull(h.Got("{\"cmd\":72,", "\"chair\":0,", "\"roomid\":\"b1\"", "\"takeInJetton\":20000"));
            // Once seated, chair 0 shows the 20,000 bought and the player's name, and chair 3
            // loses its sit button.
            Assert.True(h.RunUntil(() => h.Shows("mPlayers/0/coin  text=\"20,000\"")));
            Assert.True(h.Shows("mPlayers/0/playerName  text=\"alice\""));
            Assert.False(h.Shows("mPlayers/3/sit  (button)"));
            // 3 4 5 6 7 9 9 10 K K K A 2, dealt unsorted
            Assert.True(h.RunUntil(() => h.Shows("cardNormalS/1  sprite=card_3")));
            Assert.True(h.Shows("cardNormalS/6  sprite=card_9"));
            Assert.True(h.Shows("cardNormalS/12  sprite=card_1"));
            Assert.True(h.Shows("cardNormalS/13  sprite=card_50"));
            // a straight and a full house on offer, no flush
            Assert.True(h.Shows("gruopButtonS/0  (button)"));
            Assert.True(h.Shows("gruopButtonS/2  (button)"));
            Assert.False(h.Shows("gruopButtonS/1"));
            Assert.True(h.Shows("mPlayButton"));
        }
    }

    [Fact]
    public void TappedCardsGoOutOnlyWhenTheyBeatTheTableAndTheResultShowsOnEachSeat()
    {
        using (Harness h = Seated())
        {
            // the first play must hold the 3 of diamonds
            StandIn.Click("cardNormalS/2");
            // Place 2 alone is refused with the message, and nothing is sent.
            h.Run(0.5f);
            StandIn.Click("mPlayButton");
            Assert.True(h.Shows("These cards cannot be played now."));
            // nor with an unrelated card beside it
            StandIn.Click("cardNormalS/1");
            h.Run(0.5f);
            // With places 1 and 2 raised, the play is still refused: no subcmd 3 has been sent.
            StandIn.Click("mPlayButton");
            h.Run(0.5f);
            Assert.Equal(0, Plays(h));
            // Tapping a raised card lowers it. Place 2 loses its pos, place 1 stays up, and the
            // lone card goes out as [3].
            StandIn.Click("cardNormalS/2");
            h.Run(0.5f);
            Assert.True(h.Shows("cardNormalS/1  sprite=card_3  pos=(0, 34)"));
            Assert.False(h.Shows("cardNormalS/2  sprite=card_36  pos="));
            StandIn.Click("mPlayButton");
            Assert.NotNull(h.Got("\"subcmd\":3,", "{\\\"cards\\\":[3]}"));
            // bob beats it with the 10 of clubs, cid passes, and it is my turn again
            Assert.True(h.RunUntil(() => h.Shows("mPlayers/1/fiveCard/child0  sprite=card_42")));
            Assert.True(h.Shows("mPlayers/2/pass"));
            // The played card leaves the hand and the rest shift left: place 1 now holds card_36,
            // and only 12 places remain.
            Assert.True(h.Shows("cardNormalS/1  sprite=card_36"));
            Assert.False(h.Shows("cardNormalS/13 "));
            // the 4 of clubs does not beat it; the suggestion, the 10 of hearts, does
            StandIn.Click("cardNormalS/1");
            h.Run(0.5f);
            StandIn.Click("mPlayButton");
            // A refused play sends nothing, so the count stays at 1.
            Assert.Equal(1, Plays(h));
            // Place 1 is lowered first, so the tips button raises only its suggestion at place 7,
            // which goes out as [26].
            StandIn.Click("cardNormalS/1");
            h.Run(0.5f);
            StandIn.Click("mTipsButton");
            Assert.True(h.Shows("cardNormalS/7  sprite=card_26  pos=(0, 34)"));
            StandIn.Click("mPlayButton");
            Assert.NotNull(h.Got("\"subcmd\":3,", "{\\\"cards\\\":[26]}"));
            // When the round ends, the seats show the settlement: seat 1 at 28,800 coins, +2,500
            // for seat 0 and -1,200 for seat 1, with seat 1's arrow sprite.
            Assert.True(h.RunUntil(() => h.Shows("mPlayers/1/coin  text=\"28,800\"")));
            Assert.True(h.Shows("mPlayers/0/myBet  text=\"2,500\""));
            Assert.True(h.Shows("mPlayers/1/myBet  text=\"-1,200\""));
            Assert.True(h.Shows("mPlayers/1/Arrow  sprite=Arrows1"));
            // the next deal fills all thirteen places again
            h.Server.SendToAll("{\"cmd\":6,\"subcmd\":1,\"body\":{\"gameid\":\"14\",\"privatedata\":\"{\\\"cards\\\":[2,18,34,50,5,6,8,24,40,11,12,60,13]}\"}}");
            // The deal's 13 codes are sorted again into places 1 to 13.
            Assert.True(h.RunUntil(() => h.Shows("cardNormalS/12  sprite=card_50")));
            Assert.True(h.Shows("cardNormalS/1  sprite=card_5"));
        }
    }

    [Fact]
    public void ASwipedStraightIsGroupedAndPlayedAndTheCardTypeButtonsPickTheirGroups()
    {
        using (Harness h = Seated())
        {
            // A swipe over places 1 to 5 raises all five and sets the group button to GROUP.
            Assert.True(StandIn.Swipe("cardNormalS/1", "cardNormalS/2", "cardNormalS/3", "cardNormalS/4", "cardNormalS/5"));
            h.Run(0.5f);
            Assert.True(h.Shows("cardNormalS/5  sprite=card_7  pos=(0, 34)"));
            Assert.True(h.Shows("groupBtnS/Text  text=\"GROUP\""));
            // Grouping moves the five cards out of the hand. 13 − 5 = 8 places remain, so place 9
            // no longer shows and a 9 moves to place 1.
            StandIn.Click("groupBtnS");
            h.Run(0.1f);
            Assert.True(h.Shows("groupCardS/1/Image5  sprite=card_3"));
            Assert.True(h.Shows("cardNormalS/1  sprite=card_9"));
            Assert.False(h.Shows("cardNormalS/9 "));
            // the full house button picks 9 9 K K K, which holds no 3 of diamonds
            StandIn.Click("gruopButtonS/2");
            // The full house button raises its five cards, and the play is refused with nothing
            // sent.
            Assert.True(h.Shows("cardNormalS/4  sprite=card_45  pos=(0, 34)"));
            StandIn.Click("mPlayButton");
            Assert.True(h.Shows("These cards cannot be played now."));
            Assert.Equal(0, Plays(h));
            // down again, and the grouped straight goes out
            StandIn.Swipe("cardNormalS/1", "cardNormalS/2", "cardNormalS/4", "cardNormalS/5", "cardNormalS/6");
            h.Run(0.5f);
            // Clicking the group selects it whole and the button reads UNGROUP. Its five cards
            // then go out in one subcmd 3.
            StandIn.Click("groupCardS/1");
            Assert.True(h.Shows("groupBtnS/Text  text=\"UNGROUP\""));
            StandIn.Click("mPlayButton");
            Assert.NotNull(h.Got("\"subcmd\":3,", "{\\\"cards\\\":[3,36,21,54,7]}"));
            // next deal: a straight flush up to the ace beats the one up to the king
            h.Server.SendToAll("{\"cmd\":6,\"subcmd\":1,\"body\":{\"gameid\":\"14\",\"privatedata\":\"{\\\"cards\\\":[10,11,12,13,1,35,36,21,54,39,24,57,50]}\"}}");
            // The subcmd 2 push sets the play to beat: chair 0, lastType 8 and five last cards.
            h.Server.SendToAll("{\"cmd\":6,\"subcmd\":2,\"body\":{\"gameid\":\"14\",\"privatedata\":\"{\\\"chair\\\":0,\\\"lastType\\\":8,\\\"lastCards\\\":[57,58,59,60,61]}\"}}");
            Assert.True(h.RunUntil(() => h.Shows("cardNormalS/12  sprite=card_1")));
            h.Run(0.5f);
            // Places 8 to 12 make the straight flush that beats it, and the play is sent.
            StandIn.Swipe("cardNormalS/8", "cardNormalS/9", "cardNormalS/10", "cardNormalS/11", "cardNormalS/12");
            h.Run(0.5f);
            StandIn.Click("mPlayButton");
            Assert.NotNull(h.Got("\"subcmd\":3,", "{\\\"cards\\\":[1,13,12,11,10]}"));
        }
    }

    [Fact]
    public void AChatFromTheServerShowsAtTheSendersSeatAndNowhereForOneNotSeated()
    {
        using (Harness h = AtTheTable())
        {
            // Type 1 content is text and shows in the talk bubble of seat 1, the seat of player id
            // 20002.
            h.Server.SendToAll("{\"cmd\":110,\"body\":{\"playerId\":\"20002\",\"content\":{\"type\":1,\"tent\":\"Hi all\"}}}");
            Assert.True(h.RunUntil(() => h.Shows("mPlayers/1/mTalk/mTalkText  text=\"Hi all\"")));
            // Type 3 content names an emoji, so seat 2 shows an image and no text.
            h.Server.SendToAll("{\"cmd\":110,\"body\":{\"playerId\":\"20003\",\"content\":{\"type\":3,\"tent\":\"emoj_wink\"}}}");
            Assert.True(h.RunUntil(() => h.Shows("mPlayers/2/mTalk/mEmojImage")));
            Assert.False(h.Shows("mPlayers/2/mTalk/mTalkText"));
            // alice (me) is not seated yet
            h.Server.SendToAll("{\"cmd\":110,\"body\":{\"playerId\":\"10001\",\"content\":{\"type\":1,\"tent\":\"Hello\"}}}");
            h.Run(0.5f);
            Assert.False(h.Shows("Hello"));
            Assert.False(h.Shows("mPlayers/0/mTalk"));
        }
    }

    [Fact]
    public void TheLoginsFixedRoomReopensARunningTableWithTheHandThePlaysAndTheTurn()
    {
        using (Harness h = new Harness("big2.json"))
        {
            h.LogIn("alice", "pw");
            // Cmd 46 with isInRoom true makes the client send cmd 10 for the same game and room,
            // and the running table is rebuilt from the room's state.
            h.Server.SendToAll("{\"cmd\":46,\"body\":{\"isInRoom\":true,\"gameid\":\"14\",\"roomid\":\"b1\"}}");
            Assert.NotNull(h.Got("{\"cmd\":10,", "\"gameid\":\"14\",\"roomid\":\"b1\""));
            // The restored hand fills all 13 places. The player sits at chair 0, seat 1 shows its
            // last play, seat 2 its pass, and chair 3 has no sit button.
            Assert.True(h.RunUntil(() => h.Shows("cardNormalS/13  sprite=card_50")));
            Assert.True(h.Shows("mPlayers/0/playerName  text=\"alice\""));
            Assert.True(h.Shows("mPlayers/1/fiveCard/child0  sprite=card_19"));
            Assert.True(h.Shows("mPlayers/2/pass"));
            Assert.False(h.Shows("mPlayers/3/sit  (button)"));
            // the 3 of hearts to beat: the suggestion is the 4 of clubs
            StandIn.Click("mTipsButton");
            // The suggestion is raised at place 2.
            Assert.True(h.Shows("cardNormalS/2  sprite=card_36  pos=(0, 34)"));
        }
    }
}
