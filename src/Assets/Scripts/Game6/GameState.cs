/*
 * Stages alternate betting and dealing for four rounds, with waitBet_n at 2n and sendCard_n at
 * 2n+1, before the compare stages 10 to 12.
 */
namespace Game6
{
    /// <summary>
    /// 七张扑克一局的阶段 (服务器按数值发来)
    /// </summary>
    public enum GameState
    {
        enGameState_None = 0,
        enGameState_noStart = 1,
        enGameState_waitBet_1 = 2,
        enGameState_sendCard_1 = 3,
        enGameState_waitBet_2 = 4,
        enGameState_sendCard_2 = 5,
        enGameState_waitBet_3 = 6,
        enGameState_sendCard_3 = 7,
        enGameState_waitBet_4 = 8,
        enGameState_sendCard_4 = 9,
        enGameState_waitCompareCard = 10,
        enGameState_CompareCard = 11,
        enGameState_CompareCard_2 = 12,
    }
}
