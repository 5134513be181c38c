/*
 * Sit-down reply read by GapleGameMessage.Parse; it nests the seat's ChairStatus and the member's
 * room data.
 */
using System;

namespace GAPLEProto
{
    /// <summary>
    /// 一个玩家坐下 (坐下请求的应答, 发给桌上所有人): 座位状态和玩家信息
    /// </summary>
    [Serializable]
    public class SC_SUBS_SITDOWN
    {
        public int logicSeq;
        public bool result;
        public string errmsg;
        public ChairStatus chair;
        public ClientProto.RoomMember member;
    }
}
