/*
 * Add-chips notice: logicSeq, iCharId, a long addToJetton and a long allPacketJetton.
 */
using System;

namespace DominoProto
{
    [Serializable]
    public class SC_SUBS_ADD_CHIPS
    {
        public int logicSeq;
        public int iCharId;
        public long addToJetton;
        public long allPacketJetton;
    }
}
