/*
 * Flat request: a command number, a gameid string and an int sitNum, with no body.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_OPEN_INPUT_MONEY
    {
        public int cmd;
        public string gameid;
        public int sitNum;
    }
}
