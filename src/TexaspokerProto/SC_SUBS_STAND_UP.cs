/*
 * Marked Serializable with public fields so a serializer can fill it from a message.
 */
using System;

namespace TexaspokerProto
{
    /// <summary>
    /// 子命令 14: 一个玩家离开了座位
    /// </summary>
    [Serializable]
    public class SC_SUBS_STAND_UP
    {
        public int logicSeq;
        public int chair;
        public string nickName;
    }
}
