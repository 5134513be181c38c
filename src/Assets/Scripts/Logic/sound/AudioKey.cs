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
}
