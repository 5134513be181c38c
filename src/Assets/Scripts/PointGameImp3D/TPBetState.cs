/// <summary>
/// 一个座位这一轮的下注状态 (服务器的 betType; 德州和点数桌都用)
/// </summary>
public enum TPBetState
{
    /// <summary>
    /// Numbering starts at 1 with no zero member, so a default-initialised value of this type names
    /// no state.
    /// </summary>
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
