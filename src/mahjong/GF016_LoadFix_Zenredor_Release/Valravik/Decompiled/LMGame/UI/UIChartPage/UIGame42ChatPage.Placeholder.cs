namespace Valravik
{
    /// <summary>
    /// 占位: 加扎普的聊天页在 UIGame42ChatEmotionItem.cs 里, 与聊天的核心一起引入时删除; 在那之前聊天按钮不打开页面
    /// </summary>
    internal static class UIGame42ChatPage
    {
        internal static void Show()
        {
        }
    }
}
