using System;

namespace ClientProto
{
    /// <summary>
    /// 离开数字游戏大厅的结果: 还在某张桌子上时不能离开 (那张桌子的游戏, 房间, 类型, 限红)
    /// </summary>
    [Serializable]
    public class SC_SUBS_LEAVE_NUMBERGAME_LOBBY
    {
        public int cmd;
        public bool isOk;
        public string inGameId;
        public int inRoomId;
        public int roomType;
        public long blindMin;
        public long blindMax;
    }
}
