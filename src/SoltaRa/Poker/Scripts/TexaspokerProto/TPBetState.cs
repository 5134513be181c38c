namespace TexaspokerProto
{
    /// <summary>
    /// 下注类型 (座位的下注状态)
    /// </summary>
    public enum TPBetState
    {
        enTPBetState_FOLD = 1,
        enTPBetState_CHECK = 2,
        enTPBetState_ALLIN = 3,
        enTPBetState_CALL = 4,
        enTPBetState_BET = 5,
        enTPBetState_SMALLBLIND = 6,
        enTPBetState_BIGBLIND = 7,
        enTPBetState_RAISE = 8,
        enTPBetState_BIGBLIND_NEWPLAYER = 9,
    }
}
