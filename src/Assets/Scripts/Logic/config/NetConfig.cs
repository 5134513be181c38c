/// <summary>
/// 各包名开放的游戏: GidSwitch / BGidSwitch 的第 i 个包名对应 NotNetGame[i]
/// </summary>
public static class NetConfig
{
    public static readonly string[] GidSwitch = { "com.psnwer.nsp" };

    public static readonly string[] BGidSwitch = { "com.CalriTia.THGameLive" };

    public static readonly string[][] NotNetGame =
    {
        new string[] { "4", "5", "6", "7", "17", "19", "21", "30", "42" },
    };
}
