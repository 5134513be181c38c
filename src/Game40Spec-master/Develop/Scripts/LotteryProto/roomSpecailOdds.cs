/*
 * Holds, for one bet type, its special-number odds entries as serializable data.
 */
using System;

namespace LotteryProto
{
    /// <summary>
    /// 一种投注类型里特别号码的赔率
    /// </summary>
    [Serializable]
    public class roomSpecailOdds
    {
        public int betType;
        public specailDetail[] detail;
    }
}
