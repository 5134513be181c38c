/*
 * Jackpot win list: a command number plus a body with the gameid and an array of JackPotGroup,
 * each tagged by jackPotType and holding JackPotItem rows of date, name, long win and roomId;
 * GCRspQueryJackpotWinList wraps the whole reply as event data and is not marked serializable.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_QUERY_JACKPOT_WINLIST
    {
        public int cmd;
        public SC_CMD_QUERY_JACKPOT_WINLIST_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_JACKPOT_WINLIST_body
    {
        public string gameid;
        public JackPotGroup[] jackpotGroupList;
    }

    /// <summary>
    /// 一种中奖牌型的中奖名单 (环形, nextSaveIndex 是下一个写入位置)
    /// </summary>
    [Serializable]
    public class JackPotGroup
    {
        public int jackPotType;
        /// <summary>
        /// In a ring of 10 items with nextSaveIndex 3, the newest entry sits at index 2, and once
        /// the ring is full the oldest sits at 3; at index 0 the newest wraps to index 9.
        /// </summary>
        public int nextSaveIndex;
        public JackPotItem[] itemList;
    }

    [Serializable]
    public class JackPotItem
    {
        public string date;
        public string name;
        public long win;
        public string roomId;
    }

    /// <summary>
    /// 中奖名单事件的数据
    /// </summary>
    public class GCRspQueryJackpotWinList
    {
        public SC_CMD_QUERY_JACKPOT_WINLIST info;
    }
}
