using System;

namespace RouletteProto
{
    /// <summary>
    /// 查一条下注记录的明细 (子命令 15)
    /// </summary>
    [Serializable]
    public class CS_SUBS_QUERY_HISTORY_DETAIL
    {
        public int historyUniqueId;
    }
}
