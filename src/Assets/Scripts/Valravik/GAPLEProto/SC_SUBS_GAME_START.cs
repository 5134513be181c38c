using System;

namespace GAPLEProto
{
    /// <summary>
    /// 开局发牌: 局号, 庄家座位, 各座位状态 (自己的座位带手牌)
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public int gameNum;
        public int dChair;
        public ChairStatus[] chairs;
    }
}
