/// <summary>
/// 当前所在功能
/// </summary>
public enum GameFunc
{
    enFunc_Default,
    // slot hall and its games
    enFunc_SlotMachine,
    enFunc_FiveDragon,
    enFunc_FiveDragonNew,
    enFunc_CashCove,
    enFunc_SuperDragon,
    enFunc_SDDeluxe,
    enFunc_BirdParty,
    enFunc_NostrumGems,
}
