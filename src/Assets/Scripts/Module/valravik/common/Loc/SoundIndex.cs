namespace Valravik
{
    /// <summary>
    /// 加扎普的音效编号 (GapleSound 表的行)
    /// </summary>
    public enum SoundIndex
    {
        CLICK = 0,
        UICLOSE = 1,
        START_COUNTDOWN = 2,
        PLAYER_LAST5S = 3,
        GAME_TURN = 4,
        POKER_PLAY = 5,
    }
}
