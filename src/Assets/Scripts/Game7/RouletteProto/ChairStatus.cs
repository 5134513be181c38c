/*
 * Serializable player state nested in roomGameStatus; unconfirmed and confirmed bets are kept as
 * separate oneBet arrays.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 自己: 名字, 金币, 未确认和已确认的注
    /// </summary>
    [Serializable]
    public class ChairStatus
    {
        public string playerid;
        public string playerNickName;
        public long jetton;
        public oneBet[] notSureBetList;
        public oneBet[] confirmBetLists;
    }
}
