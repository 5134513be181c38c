using System;

namespace LotteryProto
{
    /// <summary>
    /// 下注应答 (子命令 1); 不成功时 errmsg
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int logicSeq;
        public bool result;
        public string errmsg;
    }
}
