using System;

namespace Poker7Proto
{
    /// <summary>
    /// 换入 (子命令 1) 或换出 (子命令 2) 筹码
    /// </summary>
    [Serializable]
    public class CS_SUBS_CALL_IN
    {
        public long nowCoin;
        public int callCoinCount;
    }
}
