/*
 * Serializable payload with a turn index and an x, y board position.
 */
using System;

namespace Dragons5Proto
{
    [Serializable]
    public class CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON
    {
        public int dragonSeqIndex;
        public int posX;
        public int posY;
    }
}
