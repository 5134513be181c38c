/*
 * Serializable bet-record row. Its historyUniqueId has the same name as the field that
 * CS_SUBS_QUERY_HISTORY_DETAIL sends to ask for a record's details.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 下注记录的一行
    /// </summary>
    [Serializable]
    public class oneHistory
    {
        public int historyUniqueId;
        public string gameId;
        public int roomType;
        public int periode;
        public string type;
        public long amount;
        public long finalJetton;
    }
}
