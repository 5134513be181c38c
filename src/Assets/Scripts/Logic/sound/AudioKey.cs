/// <summary>
/// 游戏音效 (LocManager.GetSoundPath 给出路径)
/// </summary>
public enum AudioKey
{
    SevenPoker_CLICK,
    // Joker Poker (30)
    FivePoker_BG,
    FivePoker_GAME_IN,
    FivePoker_GAME_OUT,
    FivePoker_GAME_START,
    FivePoker_GAME_BET,
    FivePoker_GAME_coinend,
    FivePoker_CLICK,
    // Seven Poker (6)
    SevenPoker_BG,
    SevenPoker_GAME_IN,
    SevenPoker_GAME_OUT,
    SevenPoker_CLOSE,
    SevenPoker_GAME_BET,
    SevenPoker_GAME_FOLD,
    SevenPoker_GAME_WIN,
    SevenPoker_GAME_WIN_BIG,
    SevenPoker_GAME_LOSE,
    SevenPoker_CHIPS_REDEEM,
    SevenPoker_CHIPS_TAKEOUT,
    SevenPoker_CHIPS_MOVETO_TABLE,
    SevenPoker_FUL_GOLD,
    SevenPoker_JIPPY_LOOP,
    SevenPoker_JIPPY_WIN,
    SevenPoker_CARDTYPE_ROYALFLUSH,
    SevenPoker_CARDTYPE_5OFKIND,
    SevenPoker_CARDTYPE_STRAIGHTFLUSH,
    SevenPoker_CARDTYPE_4OFKIND,
    // Five Dragons
    FIVEDRAGON_BG_LOBBY,
    FIVEDRAGON_BG_DRAGON,
    FIVEDRAGON_CLICK,
    FIVEDRAGON_CLICK_SPIN,
    FIVEDRAGON_FREEGAME_FIRE,
    FIVEDRAGON_GAMBLE_FLOCK,
    FIVEDRAGON_GAMBLE_TURN,
    FIVEDRAGON_WIN_REDBAG_FREEGAME,
}
