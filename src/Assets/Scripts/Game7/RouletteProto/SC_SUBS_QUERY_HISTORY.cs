using System;

namespace RouletteProto
{
    /// <summary>
    /// 开球统计 (子命令 13)
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_HISTORY
    {
        public historyBallLists bigBallList;
    }
}
