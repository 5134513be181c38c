using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_LOBBY_WORD_GAME
    {
        public int cmd;
        public SC_CMD_LOBBY_WORD_GAME_body body;
    }

    [Serializable]
    public class SC_CMD_LOBBY_WORD_GAME_body
    {
        public string word;
    }
}
