/*
 * Stand-up message that GapleGameMessage.Parse puts in its standUp field.
 */
using System;

namespace GAPLEProto
{
    /// <summary>
    /// 一个座位站起; 正在这一局中时只标记下局站起
    /// </summary>
    [Serializable]
    public class SC_SUBS_STANDUP
    {
        public int logicSeq;
        public int chair;
        public string playerid;
        public bool willStandUp;
    }
}
