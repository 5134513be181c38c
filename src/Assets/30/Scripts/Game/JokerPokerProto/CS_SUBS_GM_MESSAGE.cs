using System;

namespace JokerPokerProto
{
    /// <summary>
    /// 测试面板发给 GM 的牌 (子命令 16)
    /// </summary>
    [Serializable]
    public class CS_SUBS_GM_MESSAGE
    {
        public int[] keyCardList;
    }
}
