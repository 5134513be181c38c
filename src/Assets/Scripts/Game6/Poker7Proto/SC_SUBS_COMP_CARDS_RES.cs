/*
 * Serializable card-comparison result: card list, key cards, two hand types and the player's
 * status; it is also nested as SC_SUBS_GAME_STATUS.gameResult.
 */
using System;

namespace Poker7Proto
{
    [Serializable]
    public class SC_SUBS_COMP_CARDS_RES
    {
        public int logicSeq;
        public int[] cardList;
        public int[] ShowKeyCard;
        public int cardType;
        public int jPCardType;
        public ChairStatus nowPlayer;
    }
}
