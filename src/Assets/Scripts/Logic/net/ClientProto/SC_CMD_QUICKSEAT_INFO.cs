/*
 * Quick-seat options: a command number plus a body with the gameid and an openThings array, one
 * QuickSeatOpenThing per offered kind of table.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_QUICKSEAT_INFO
    {
        public int cmd;
        public SC_CMD_QUICKSEAT_INFO_body body;
    }

    [Serializable]
    public class SC_CMD_QUICKSEAT_INFO_body
    {
        public string gameid;
        public QuickSeatOpenThing[] openThings;
    }

    /// <summary>
    /// 开放的一种桌子: 房间档次, 人数, 快速
    /// </summary>
    [Serializable]
    public class QuickSeatOpenThing
    {
        public int roomType;
        public int maxPlayer;
        /// <summary>
        /// This is a bool here, while the CS_CMD_QUICKSEAT request sends isFast as an int.
        /// </summary>
        public bool isFast;
    }
}
