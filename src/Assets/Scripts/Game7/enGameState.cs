namespace Game7
{
    /// <summary>
    /// 一局的阶段: 未开始, 下注, 等待开球, 开球中, 结算
    /// </summary>
    public enum enGameState
    {
        enGameState_noStart,
        enGameState_bet,
        enGameState_waitDealing,
        enGameState_dealing,
        enGameState_result,
    }
}
