/*
 * One seat's record: chair id, set flag, name, icon, an int betState, hand card ints, and a long
 * winJetton and feeJetton.
 */
using System;

namespace DominoProto
{
    /// <summary>
    /// 一个座位的一局 (进房时的手牌, 上一局的记录)
    /// </summary>
    [Serializable]
    public class hisMemberInfo
    {
        public int iChairId;
        public bool bIsSet;
        public string name;
        public string icon;
        public int betState;
        public int[] handCards;
        public long winJetton;
        public long feeJetton;
    }
}
