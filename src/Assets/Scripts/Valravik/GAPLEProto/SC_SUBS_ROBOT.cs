/*
 * Robot-play toggle for one seat, read by GapleGameMessage.Parse.
 */
using System;

namespace GAPLEProto
{
    /// <summary>
    /// 一个座位由机器人代打, 或取消代打
    /// </summary>
    [Serializable]
    public class SC_SUBS_ROBOT
    {
        public int logicSeq;
        public int chair;
        public bool isRobot;
    }
}
