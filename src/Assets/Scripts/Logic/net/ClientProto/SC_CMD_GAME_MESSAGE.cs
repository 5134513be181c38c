/*
 * Server side of the game message envelope: cmd and subcmd select the message, and gameid appears
 * both at the top level and inside the body with privatedata.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_GAME_MESSAGE
    {
        public int cmd;
        public int subcmd;
        // 桌子记下的最后一条游戏消息 (lastSubMessage) 外层也带着游戏号
        public string gameid;
        public SC_CMD_GAME_MESSAGE_body body;
    }

    [Serializable]
    public class SC_CMD_GAME_MESSAGE_body
    {
        public string gameid;
        public string privatedata;
    }
}
