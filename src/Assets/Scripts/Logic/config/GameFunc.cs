/// <summary>
/// 当前所在功能
/// </summary>
public enum GameFunc
{
    enFunc_Default,
    /// <summary>Joker Poker (30): 回大厅时打开它的机台列表</summary>
    enFunc_5Joker,
    enFunc_NumbergamePage,
    /// <summary>七张扑克的机台列表: 离开机台后回到这里</summary>
    enFunc_SevenPage,
    enFunc_Gaple,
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
