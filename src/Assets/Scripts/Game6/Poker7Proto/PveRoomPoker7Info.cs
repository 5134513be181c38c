/*
 * Serializable table description: blind and chip settings, a nested SC_SUBS_GAME_STATUS snapshot,
 * four long amounts named royal, k5, str and k4, and two int history arrays.
 */
using System;

namespace Poker7Proto
{
    /// <summary>
    /// 一台七张扑克机台: 进房时的 fixRoomPrivate, 也是机台列表的一行
    /// </summary>
    [Serializable]
    public class PveRoomPoker7Info
    {
        public int blind;
        public int coinToCash;
        public int callInCoin;
        public SC_SUBS_GAME_STATUS gameStatus;
        public int roomId;
        public string nowName;
        public long royal;
        public long k5;
        public long str;
        public long k4;
        public int[] hisToday;
        public int[] hisYesterday;
    }
}
