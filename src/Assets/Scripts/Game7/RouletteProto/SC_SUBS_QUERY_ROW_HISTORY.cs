using System;

namespace RouletteProto
{
    /// <summary>
    /// 下注记录 (子命令 14)
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_ROW_HISTORY
    {
        public oneHistory[] his;
    }
}
