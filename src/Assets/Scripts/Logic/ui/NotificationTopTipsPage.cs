/// <summary>
/// 推送消息的顶部提示
/// </summary>
public class NotificationTopTipsPage : UITipsPage
{
    /// <summary>
    /// Each push tip closes itself after three seconds through UITipsPage.
    /// </summary>
    private const float ShowSeconds = 3f;

    public void showTips(string msg)
    {
        ShowTips(msg, ShowSeconds);
    }
}
