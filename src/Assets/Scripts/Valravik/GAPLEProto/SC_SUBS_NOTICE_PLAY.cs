/*
 * Tells which seat must play; GapleGameMessage.Parse reads it from JSON and copies its logicSeq
 * onto the message.
 */
using System;

namespace GAPLEProto
{
    /// <summary>
    /// 轮到一个座位出牌: 是否第一张, 牌链左右两端的点数, 剩余与总的毫秒
    /// </summary>
    [Serializable]
    public class SC_SUBS_NOTICE_PLAY
    {
        public int logicSeq;
        public int chair;
        public bool isFirst;
        public int leftPoint;
        public int rightPoint;
        public int time;
        public int totalTime;
    }
}
