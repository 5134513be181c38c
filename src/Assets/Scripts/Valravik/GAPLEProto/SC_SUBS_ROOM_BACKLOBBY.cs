/*
 * Leave-table reply that GapleGameMessage.Parse puts in its backLobby field, with logicSeq copied
 * over.
 */
using System;

namespace GAPLEProto
{
    /// <summary>
    /// 离开牌桌的应答: 离开的玩家, 带回的筹码, 原因
    /// </summary>
    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public int logicSeq;
        public bool result;
        public string levelPlayerId;
        public long jetton;
        public string reason;
    }
}
