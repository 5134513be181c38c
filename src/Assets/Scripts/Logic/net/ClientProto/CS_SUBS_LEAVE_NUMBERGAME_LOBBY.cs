using System;

namespace ClientProto
{
    /// <summary>
    /// 离开数字游戏 (轮盘) 的大厅
    /// </summary>
    [Serializable]
    public class CS_SUBS_LEAVE_NUMBERGAME_LOBBY
    {
        public int cmd;
    }
}
