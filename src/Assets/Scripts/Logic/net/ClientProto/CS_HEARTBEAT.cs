/*
 * Flat heartbeat: a command number, logicSeq, and isInRoom as an int rather than a bool.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_HEARTBEAT
    {
        public int cmd;
        public int logicSeq;
        public int isInRoom;
    }
}
