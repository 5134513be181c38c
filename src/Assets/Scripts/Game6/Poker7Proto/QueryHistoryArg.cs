using System;
using System.Collections.Generic;

namespace Poker7Proto
{
    /// <summary>
    /// 机台历史的应答: 每手牌一个 GameHistory 的 json
    /// </summary>
    [Serializable]
    public class QueryHistoryArg
    {
        public List<string> history;
    }
}
