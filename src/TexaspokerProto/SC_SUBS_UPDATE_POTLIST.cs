using System;

namespace TexaspokerProto
{
    /// <summary>
    /// 子命令 12: 一轮下注结束后的底池 (主池和边池)
    /// </summary>
    [Serializable]
    public class SC_SUBS_UPDATE_POTLIST
    {
        public int logicSeq;
        /// <summary>
        /// Holds chip amounts for the main pot and any side pots after a betting round.
        /// </summary>
        public long[] potList;
    }
}
