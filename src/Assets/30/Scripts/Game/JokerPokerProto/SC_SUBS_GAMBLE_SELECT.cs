/*
 * Serializable gamble result payload. JsonUtility fills it by field name, so each field name must
 * match its key in the server's JSON.
 */
using System;

namespace JokerPokerProto
{
    /// <summary>
    /// Gamble 开牌 (子命令 13)
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAMBLE_SELECT
    {
        public int logicSeq;
        public int cardValue;
        public long allPacketJetton;
        public long GambleAmount;
        public long curWin;
        public long gambolWin;
        public bool bPlayNext;
        public int[] cardHistory;
        public int[] gambleButton;
    }
}
