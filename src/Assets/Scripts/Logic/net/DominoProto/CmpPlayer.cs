/*
 * One player's comparison entry: CharId, nickname, card ints, card type, and long winJetton and
 * allPacketJetton.
 */
using System;

namespace DominoProto
{
    [Serializable]
    public class CmpPlayer
    {
        public int CharId;
        public string nickName;
        public int[] cardList;
        public int cardType;
        public long winJetton;
        public long allPacketJetton;
    }
}
