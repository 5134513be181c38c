/*
 * Lobby user-bank close message that holds only a command number.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_LOBBY_USERBANK_CLOSE
    {
        public int cmd;
    }
}
