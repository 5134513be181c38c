/*
 * Serializable message body carrying a bet and an auto flag for starting a game.
 */
using System;

namespace SuperDragonProto
{
    [Serializable]
    public class CS_SUBS_GAME_START
    {
        public int iBet;
        public bool bIsAuto;
    }
}
