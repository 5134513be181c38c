using System;

namespace JokerPokerProto
{
    /// <summary>
    /// Gamble 选大小 (Child_CMD.CMD_Game_SC_GAMBLE_SELECT); gambleBetType 为 GambleBetType
    /// </summary>
    [Serializable]
    public class CS_SUBS_GAMBLE_SELECT
    {
        public bool IsBig;
        public int gambleBetType;
    }
}
