/*
 * Seat state from the server, nested in game-start and sit-down messages. Its array fields default
 * to empty rather than null, and the seat's action uses Valravik's TPBetState.
 */
using System;

namespace GAPLEProto
{
    /// <summary>
    /// 一个座位的状态
    /// </summary>
    [Serializable]
    public class ChairStatus
    {
        public int charId;
        public bool bIsSet;
        public string playerid;
        public string playerNickName;
        public long totalJetton;
        public long allPacketJetton;
        public int cardCount;
        public bool isPlaying;
        public int[] holeCards = new int[0];
        public int[] notHaveDice = new int[0];
        public Valravik.TPBetState playerAction;
        public bool willLobby;
        public bool willStandUp;
    }
}
