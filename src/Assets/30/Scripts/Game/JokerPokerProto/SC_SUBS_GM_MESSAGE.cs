using System;

namespace JokerPokerProto
{
    /// <summary>
    /// GM 发牌结果 (子命令 16, 测试牌 8)
    /// </summary>
    [Serializable]
    public class SC_SUBS_GM_MESSAGE
    {
        public int[] keyCardList;
        public int cardType;
    }
}
