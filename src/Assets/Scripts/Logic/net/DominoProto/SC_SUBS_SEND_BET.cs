using System;

namespace DominoProto
{
    /// <summary>
    /// 某座位的下注 (过牌, 跟注, 加注, 全下, 弃牌)
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int logicSeq;
        public int iCharId;
        public int betType;
        public long betJetton;
        public long leftJetton;
        public long potJetton;
    }
}
