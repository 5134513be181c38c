/*
 * Body Parse reads for SUBS_UPDATE_JACKPOT_POOL: four pool scores, Grand through Mini, with
 * logicSeq.
 */
using System;

namespace Dragons5Proto
{
    [Serializable]
    public class SC_SUBS_UPDATE_JACKPOT_POOL
    {
        public int logicSeq;
        public long GrandScore;
        public long MajorScore;
        public long MinorScore;
        public long MiniScore;
    }
}
