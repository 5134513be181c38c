using System;

namespace TexaspokerProto
{
    /// <summary>
    /// 子命令 3: 自己下注 (TPBetState, 注码)
    /// </summary>
    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        /// <summary>
        /// betType holds a TPBetState value as an int; betJetton is this bet's chips.
        /// </summary>
        public int betType;
        public long betJetton;
    }
}
