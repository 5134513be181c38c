/*
 * Serializable JSON body with a single integer, logicSeq.
 */
using System;

namespace SAKONGProto
{
    [Serializable]
    public class SC_SUBS_COMP_CARDS_RES
    {
        public int logicSeq;
    }
}
