using System;

namespace TexaspokerProto
{
    /// <summary>
    /// 子命令 3: 一个座位下注了 (下注类型 TPBetState, 这次的注码, 剩下的筹码)
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int logicSeq;
        public int chair;
        public string nickName;
        public int betType;
        /// <summary>
        /// betJetton is only this action's chips; leftJetton is the seat's stack afterwards.
        /// </summary>
        public long betJetton;
        public long leftJetton;
    }
}
