/*
 * A command number plus a one-field body that names the game by its gameid string.
 */
using System;

namespace ClientProto
{
    /// <summary>
    /// 查询一个游戏的彩金池
    /// </summary>
    [Serializable]
    public class CS_CMD_QUERY_JACKPOT_POOL
    {
        public int cmd;
        public CS_CMD_QUERY_JACKPOT_POOL_body body;
    }

    [Serializable]
    public class CS_CMD_QUERY_JACKPOT_POOL_body
    {
        public string gameid;
    }
}
