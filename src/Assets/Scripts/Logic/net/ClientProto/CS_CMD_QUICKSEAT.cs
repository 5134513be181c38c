/*
 * Quick-seat request: a command number and a body choosing the game, room type and table size.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_QUICKSEAT
    {
        public int cmd;
        public CS_CMD_QUICKSEAT_body body;
    }

    [Serializable]
    public class CS_CMD_QUICKSEAT_body
    {
        public string gameid;
        public int roomType;
        public int maxPlayer;
        /// <summary>
        /// This is an int here, although QuickSeatOpenThing carries isFast as a bool.
        /// </summary>
        public int isFast;
    }
}
