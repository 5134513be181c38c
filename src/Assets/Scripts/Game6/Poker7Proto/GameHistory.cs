/*
 * Serializable record of one past hand on a table: the bet, the score, the card list, the key
 * cards and a time value.
 */
using System;

namespace Poker7Proto
{
    /// <summary>
    /// 机台历史里的一手牌
    /// </summary>
    [Serializable]
    public class GameHistory
    {
        public int roomId;
        public int uniqueId;
        public string tipe;
        public string name;
        public long bet;
        public long score;
        public int[] cardList;
        public int[] ShowKeyCard;
        public long time;
    }
}
