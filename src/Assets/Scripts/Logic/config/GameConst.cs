/// <summary>
/// 登录相关常量
/// </summary>
public static class GameConst
{
    public const string kLoginAccountKey = "LoginAccount";
    public const string kLoginAccountPWD = "LoginAccountPWD";
    public const string kHomePageName = "HomePageName";
    public const string kHomefPageFrom = "HomePageFrom";
    /// <summary>
    /// Two values for where the home page comes from: 1 means the website and 0 means the server.
    /// </summary>
    public const int HomePageFromWebSite = 1;
    public const int HomePageFromServer = 0;
}
