using System;

namespace ClientProto
{
    /// <summary>
    /// 离开房间回大厅
    /// </summary>
    [Serializable]
    public class CS_CMD_ROOM_BACKLOBBY
    {
        public int cmd;
    }
}
