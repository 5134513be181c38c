using System;

namespace ClientProto
{
    /// <summary>
    /// 离开房间回大厅 (cmd 32); 应答为 SC_CMD_RESULT
    /// </summary>
    [Serializable]
    public class CS_CMD_ROOM_BACKLOBBY
    {
        public int cmd;
    }
}
