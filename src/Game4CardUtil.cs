/*
 * Finds the best Texas hold'em hand category among hole and community cards and returns its
 * localized name. Ranks and suits are counted once; if a suit has five or more cards, only those
 * cards are checked for a straight flush or royal flush, and then four of a kind, full house,
 * flush, straight, three of a kind, two pair and one pair are tested in that order. The category
 * number is turned into a text key by offset. Card sprites are loaded by card value.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 德州的牌: 牌值 = 花色 * 16 + 点数 (花色 0 方块 1 红桃 2 梅花 3 黑桃, 点数 1 为 A, 11 J, 12 Q, 13 K)
/// </summary>
public static class Game4CardUtil
{
    // 牌型 1 高牌 ... 10 皇家同花顺, 文本 key 从 KEY_GAME4_CARDTYPE_HIGH_CARD 起
    private const int CARDTYPE_HIGH_CARD = 1;
    private const int CARDTYPE_ONE_PAIR = 2;
    private const int CARDTYPE_TWO_PAIR = 3;
    private const int CARDTYPE_3KIND = 4;
    private const int CARDTYPE_STRAIGHT = 5;
    private const int CARDTYPE_FLUSH = 6;
    private const int CARDTYPE_FULL_HOUSE = 7;
    private const int CARDTYPE_4KIND = 8;
    private const int CARDTYPE_STRAIGHT_FLUSH = 9;
    private const int CARDTYPE_ROYAL_FLUSH = 10;

    public static Sprite GetCardSprite(int card)
    {
        // E.g. ace of spades is 3 * 16 + 1 = 49, loaded from "Poker/card_49".
        return Resources.Load<Sprite>("Poker/card_" + card);
    }

    /// <summary>
    /// 手牌和公共牌能组成的最大牌型的名字
    /// </summary>
    public static string GetBestHandText(int[] holeCards, int[] publicCards)
    {
        List<int> cards = new List<int>(holeCards);
        cards.AddRange(publicCards);
        int cardType = GetBestCardType(cards);
        // Depends on the category keys being consecutive in this order: e.g. full house (7) maps
        // to the high card key + 6.
        return LocManager.GetInstance().GetString((LocKey)((int)LocKey.KEY_GAME4_CARDTYPE_HIGH_CARD + cardType - 1));
    }

    private static int GetBestCardType(List<int> cards)
    {
        // Size 14 so ranks 1 to 13 index directly; index 0 stays unused.
        int[] rankCount = new int[14];
        int[] suitCount = new int[4];
        foreach (int card in cards)
        {
            rankCount[card % 16]++;
            suitCount[card / 16 % 4]++;
        }
        int flushSuit = -1;
        // If two suits both reach five, which takes at least ten cards, the later suit is kept.
        for (int s = 0; s < 4; s++)
        {
            if (suitCount[s] >= 5)
            {
                flushSuit = s;
            }
        }
        if (flushSuit >= 0)
        {
            List<int> flushCards = cards.FindAll(card => card / 16 % 4 == flushSuit);
            // A top of 14 means 10, J, Q, K and A of one suit.
            int top = StraightTop(flushCards);
            if (top == 14)
            {
                return CARDTYPE_ROYAL_FLUSH;
            }
            if (top > 0)
            {
                return CARDTYPE_STRAIGHT_FLUSH;
            }
        }
        int pairs = 0, trips = 0, quads = 0;
        for (int r = 1; r <= 13; r++)
        {
            if (rankCount[r] == 4) quads++;
            else if (rankCount[r] == 3) trips++;
            else if (rankCount[r] == 2) pairs++;
        }
        if (quads > 0) return CARDTYPE_4KIND;
        // Two sets of three, or three of a kind plus a pair, count as a full house.
        if (trips > 1 || (trips > 0 && pairs > 0)) return CARDTYPE_FULL_HOUSE;
        if (flushSuit >= 0) return CARDTYPE_FLUSH;
        // Checked over all cards regardless of suit, after the flush test.
        if (StraightTop(cards) > 0) return CARDTYPE_STRAIGHT;
        if (trips > 0) return CARDTYPE_3KIND;
        if (pairs > 1) return CARDTYPE_TWO_PAIR;
        if (pairs > 0) return CARDTYPE_ONE_PAIR;
        return CARDTYPE_HIGH_CARD;
    }

    // 五张连续的最高点 (A 可在 5 下或 K 上, 为 14), 没有顺子为 0
    private static int StraightTop(List<int> cards)
    {
        // Size 15 so an ace can also count as 14, above the king.
        bool[] has = new bool[15];
        foreach (int card in cards)
        {
            int rank = card % 16;
            has[rank] = true;
            if (rank == 1)
            {
                has[14] = true;
            }
        }
        // Scans from the highest top down and returns the first run found; A-2-3-4-5 has top 5.
        for (int top = 14; top >= 5; top--)
        {
            if (has[top] && has[top - 1] && has[top - 2] && has[top - 3] && has[top - 4])
            {
                return top;
            }
        }
        return 0;
    }
}
