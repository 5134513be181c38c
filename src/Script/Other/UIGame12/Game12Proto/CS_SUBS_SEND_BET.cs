using System;

namespace Game12Proto
{
    /// <summary>
    /// 下注 (子命令 1): 投注区与筹码
    /// </summary>
    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public int betIndex;
        public long betChip;
    }
}
