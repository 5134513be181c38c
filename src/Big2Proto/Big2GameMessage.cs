using System;

namespace Big2Proto
{
    /// <summary>
    /// 大老二的游戏消息 (WsNetMgr 的解析结果, 以事件 9 交给牌桌): 子命令, 逻辑序号和那条消息
    /// </summary>
    [Serializable]
    public class Big2GameMessage
    {
        /// <summary>
        /// Field names are the wire names; keep them matching the server.
        /// </summary>
        public int subcmd;
        public int logicSeq;
        public SC_SUBS_GAME_START gameStart;
        public SC_SUBS_TURN turn;
        public SC_SUBS_PLAY_CARD playCard;
        public SC_SUBS_GAME_RESULT result;
    }
}
