/// <summary>
/// 全局事件号
/// </summary>
public static class EventKey
{
    /// <summary>帐号信息 (名字, 头像, 金币) 变化</summary>
    public const int USERINFO_CHANGE = 3;

    /// <summary>切换语言</summary>
    public const int LANGUAGE_CHANGE = 5;
}
