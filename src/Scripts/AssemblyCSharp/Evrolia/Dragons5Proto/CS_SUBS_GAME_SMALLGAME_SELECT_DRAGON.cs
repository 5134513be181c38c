/*
 * Serializable payload carrying the chosen wild's name as a string.
 */
using System;

namespace Dragons5Proto
{
    [Serializable]
    public class CS_SUBS_GAME_SMALLGAME_SELECT_DRAGON
    {
        public string SelectWildName;
    }
}
