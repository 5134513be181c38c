using System;

namespace Game12Proto
{
    /// <summary>
    /// 下注应答 (子命令 1): 投注区, 这一注, 该区共下的注; 不成功时 errmsg
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int logicSeq;
        public bool result;
        public string errmsg;
        public int betIndex;
        public long betChip;
        public long totalChip;
    }
}
