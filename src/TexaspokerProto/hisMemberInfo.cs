/*
 * Serializable snapshot of one seat in a hand's history: occupant, icon, hole cards, winnings,
 * fee, bet state and two flags.
 */
using System;

namespace TexaspokerProto
{
    /// <summary>
    /// 一局记录里的一个座位
    /// </summary>
    [Serializable]
    public class hisMemberInfo
    {
        public int iChairId;
        public string name;
        public string icon;
        public int[] handCards;
        public long winJetton;
        public long feeJetton;
        public int betState;
        public bool bIsSet;
        public bool bIsPlay;
    }
}
