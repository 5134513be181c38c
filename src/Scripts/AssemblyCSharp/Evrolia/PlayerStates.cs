/// <summary>
/// 老虎机玩家状态 (进房时的场景)
/// </summary>
public enum PlayerStates
{
    /// <summary>
    /// Values run 0 to 7 in declaration order; enPlayerState_Null is 0, the default of an unset
    /// field.
    /// </summary>
    enPlayerState_Null,
    enPlayerState_Init,
    enPlayerState_Sit,
    enPlayerState_Playing_CommonGame_Show,
    enPlayerState_Playing_Small_Game_Show,
    enPlayerState_OffLine,
    enPlayerState_TurnOver_Dragon,
    enPlayerState_Gamble,
}
