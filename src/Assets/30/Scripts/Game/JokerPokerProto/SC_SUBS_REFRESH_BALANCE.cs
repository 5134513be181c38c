/*
 * Serializable coin balance refresh, carrying its logic sequence number.
 */
using System;

namespace JokerPokerProto
{
    /// <summary>
    /// 刷新钱币 (子命令 18)
    /// </summary>
    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public int logicSeq;
        public long allJetton;
    }
}
