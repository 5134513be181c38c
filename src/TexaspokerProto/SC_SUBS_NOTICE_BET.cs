using System;

namespace TexaspokerProto
{
    /// <summary>
    /// 子命令 4: 轮到一个座位下注 (能否看牌, 跟注要多少, 最少加注, 剩下和总的下注时间 秒)
    /// </summary>
    [Serializable]
    public class SC_SUBS_NOTICE_BET
    {
        public int logicSeq;
        public int chair;
        public bool bShowCheck;
        /// <summary>
        /// callValue is what this seat must add to call; minRaise is the smallest raise allowed.
        /// </summary>
        public long callValue;
        public long minRaise;
        public int leftTime;
        public int totalTime;
    }
}
