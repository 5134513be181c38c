/*
 * Its three fields match the arguments of UIGame12DataHistroyItem.SetData: the bets, the ball and
 * the game id.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 一条下注记录的明细 (子命令 15)
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_HISTORY_Detail
    {
        public string gameId;
        public int ball;
        public oneBet[] betLists;
    }
}
