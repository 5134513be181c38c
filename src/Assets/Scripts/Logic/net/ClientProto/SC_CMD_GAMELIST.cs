/*
 * Game list: a command number plus a body whose gamelist array holds GameDefineInfo entries, each
 * a gameid and a name string.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_GAMELIST
    {
        public int cmd;
        public SC_CMD_GAMELIST_body body;
    }

    [Serializable]
    public class SC_CMD_GAMELIST_body
    {
        public GameDefineInfo[] gamelist;
    }

    [Serializable]
    public class GameDefineInfo
    {
        public string gameid;
        public string name;
    }
}
