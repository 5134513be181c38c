/*
 * One player's entry in a compare-cards result; its hole cards default to an empty array, not
 * null.
 */
using System;

namespace GAPLEProto
{
    /// <summary>
    /// 比牌结果里的一个玩家
    /// </summary>
    [Serializable]
    public class CmpPlayer
    {
        public int CharId;
        public string playerid;
        public string nickName;
        public long finalJetton;
        public long allPacketJetton;
        public int[] holeCards = new int[0];
    }
}
