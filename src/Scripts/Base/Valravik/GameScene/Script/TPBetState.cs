namespace Valravik
{
    /// <summary>
    /// 座位上玩家这一轮的动作 (走法记录用)
    /// </summary>
    public enum TPBetState
    {
        enTPBetState_WAIT = 0,
        enTPBetState_PLAY = 1,
        enTPBetState_PASS = 2,
    }
}
