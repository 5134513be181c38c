/*
 * Body Parse reads for SUBS_SET_AUTO_TIMES: the auto count and logicSeq.
 */
using System;

namespace Dragons5Proto
{
    [Serializable]
    public class SC_SUBS_SET_AUTO_TIMES
    {
        public int logicSeq;
        public int autoTimes;
    }
}
