using System;

namespace TexaspokerProto
{
    /// <summary>
    /// 子命令 7: 一局开始 (局号, 庄家座位)
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        /// <summary>
        /// gameNum numbers the hand; bankerChair is a seat index, not a player id.
        /// </summary>
        public int gameNum;
        public int bankerChair;
    }
}
