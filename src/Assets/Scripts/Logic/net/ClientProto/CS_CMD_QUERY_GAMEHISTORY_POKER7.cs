/*
 * Flat request with no body: the command number, gameid and an int roomid sit at the top level.
 */
using System;

namespace ClientProto
{
    /// <summary>
    /// 七张扑克机台的历史
    /// </summary>
    [Serializable]
    public class CS_CMD_QUERY_GAMEHISTORY_POKER7
    {
        public int cmd;
        public string gameid;
        public int roomid;
    }
}
