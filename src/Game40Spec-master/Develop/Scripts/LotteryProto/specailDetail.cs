/*
 * Serializable pair of a special-number string and its integer odds.
 */
using System;

namespace LotteryProto
{
    /// <summary>
    /// 特别号码与它的赔率 (万分之一)
    /// </summary>
    [Serializable]
    public class specailDetail
    {
        public string specalNum;
        public int odds;
    }
}
