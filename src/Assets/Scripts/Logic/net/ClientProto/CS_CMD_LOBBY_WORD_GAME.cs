/*
 * A command number plus a body with a single gameId string; the field is spelled gameId here,
 * unlike gameid in most other bodies.
 */
using System;

namespace ClientProto
{
    /// <summary>
    /// 桌子列表打开时取该游戏的提示语
    /// </summary>
    [Serializable]
    public class CS_CMD_LOBBY_WORD_GAME
    {
        public int cmd;
        public CS_CMD_LOBBY_WORD_GAME_body body;
    }

    [Serializable]
    public class CS_CMD_LOBBY_WORD_GAME_body
    {
        public string gameId;
    }
}
