/*
 * Serializable state of one player for the seven-card table, nested as nowPlayer in the game
 * start, game status and card-comparison messages.
 */
using System;

namespace Poker7Proto
{
    /// <summary>
    /// 机台上的玩家: 手牌, 押注, 筹码; 比牌结果里还带各项赢分
    /// </summary>
    [Serializable]
    public class ChairStatus
    {
        public string playerid;
        public string playerNickName;
        public int[] holeCards;
        public long totalJetton;
        public long allPacketJetton;
        public int[] betLists;
        public int fullSet;
        public long winJetton;
        public long jpWin;
        public long murniWin;
        public long fullWin;
        public long shadowWin;
    }
}
