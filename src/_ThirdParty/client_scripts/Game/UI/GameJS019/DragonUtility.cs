namespace Game19
{
    /// <summary>
    /// 龙系列老虎机的日志小工具
    /// </summary>
    internal static class DragonUtility
    {
        /// <summary>日志文本 (level 为日志的级别, 这里只原样返回文本)</summary>
        internal static string StringCacheA(int level, string text)
        {
            return text;
        }
    }
}
