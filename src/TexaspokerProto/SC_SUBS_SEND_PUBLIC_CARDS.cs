using System;

namespace TexaspokerProto
{
    /// <summary>
    /// 子命令 2: 桌面的公共牌 (3, 4 或 5 张)
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_PUBLIC_CARDS
    {
        public int logicSeq;
        /// <summary>
        /// Holds the whole board so far, 3, 4 or 5 cards, not only the new ones.
        /// </summary>
        public int[] publicCardList;
    }
}
