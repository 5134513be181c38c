namespace Valravik
{
    /// <summary>
    /// 桌子列表的常量
    /// </summary>
    internal static class GameCommon
    {
        /// <summary>桌子列表自动刷新的间隔 (秒)</summary>
        internal const float CUR_QUERY_ROOMLIST_INTERVAL = 10f;
    }
}
