/*
 * Revert-game request with only a command number and no body.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_REVERT_GAME
    {
        public int cmd;
    }
}
