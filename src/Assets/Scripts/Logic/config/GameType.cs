/// <summary>
/// 游戏种类 (值为游戏号; 名字即游戏包名)
/// </summary>
public enum GameType
{
    FiveDragon = 17,
    CashCove = 18,
    SuperDragon = 19,
    SuperDragonDeluxe = 20,
    BirdsParty = 21,
    NostrumGems = 25,
    FiveDragonNew = 1017,
}
