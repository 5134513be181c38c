/// <summary>
/// 老虎机游戏状态
/// </summary>
public enum GameStates
{
    /// <summary>
    /// Values run 0 to 5 in declaration order, starting with enGameState_Init.
    /// </summary>
    enGameState_Init,
    enGameState_In_CommonGame,
    enGameState_In_SmallGame,
    enGameState_In_TURNOVER_DRAGON,
    enGameState_In_GAMBLE,
    enGameState_In_Select_Dragons,
}
