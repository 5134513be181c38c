/*
 * SOLT lobby list: a command number plus a soltList of SoltUnitInfo entries; each privateData
 * string is decoded per game, so parsing Dragon5SoltInfo is a second step outside this message's
 * own shape.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_QUERY_SOLT_GAMELIST
    {
        public int cmd;
        public SC_CMD_QUERY_SOLT_GAMELIST_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_SOLT_GAMELIST_body
    {
        public SoltUnitInfo[] soltList;
    }

    /// <summary>
    /// 老虎机大厅一个游戏: 人数, 游戏自己的数据 (五龙: Dragon5SoltInfo 的 json)
    /// </summary>
    [Serializable]
    public class SoltUnitInfo
    {
        /// <summary>
        /// The field is spelled gameId here, unlike gameid in most bodies.
        /// </summary>
        public string gameId;
        public int playerCnt;
        public string privateData;
    }

    /// <summary>
    /// 五龙的奖池
    /// </summary>
    [Serializable]
    public class Dragon5SoltInfo
    {
        public long grandJackpot;
        public long majorJackPot;
    }
}
