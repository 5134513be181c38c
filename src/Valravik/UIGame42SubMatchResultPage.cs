namespace Valravik
{
    /// <summary>
    /// 一局的小结页: 这里只有聊天页读的出牌记录的长度 (记录满了以后, 这一条存着最早一条的下标)
    /// </summary>
    internal static class UIGame42SubMatchResultPage
    {
        /// <summary>
        /// Kept equal to UIGame42ActionHelper.MAX_HISTOYR_STR_COUNT, so change it there.
        /// </summary>
        internal const int MOVE_LEN = UIGame42ActionHelper.MAX_HISTOYR_STR_COUNT;
    }
}
