/*
 * Serializable bet rejection holding a sequence number and an error message text.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 下注被拒 (子命令 16)
    /// </summary>
    [Serializable]
    public class SC_SUBS_BET_ERROR
    {
        public int logicSeq;
        public string errorMsg;
    }
}
