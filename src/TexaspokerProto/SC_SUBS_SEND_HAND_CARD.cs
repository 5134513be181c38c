using System;

namespace TexaspokerProto
{
    /// <summary>
    /// 子命令 1: 发手牌 (自己的两张; 旁观时为空)
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_HAND_CARD
    {
        public int logicSeq;
        /// <summary>
        /// Holds the own two hole cards, and is empty when the client is only watching.
        /// </summary>
        public int[] cardList;
    }
}
