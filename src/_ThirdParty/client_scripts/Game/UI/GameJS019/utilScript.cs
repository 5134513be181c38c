namespace Game19
{
    /// <summary>
    /// 超级龙的时间常量和显示用的小工具
    /// </summary>
    internal static class utilScript
    {
        // 请求发出后等应答的时间 (秒)
        internal const float LocalResendTime = 5f;
        // 自动转时两局之间的间隔 (秒)
        internal const float AutoSpinInterval = 1f;
        // 赢分数字滚完后的停留 (秒)
        internal const float delayTime = 1f;

        /// <summary>
        /// 横竖屏切换按钮不用再显示 (此程序的屏幕不旋转: 总是显示)
        /// </summary>
        internal static bool IsOver()
        {
            return false;
        }

        /// <summary>服务器的分数按房间倍数折算后取整显示</summary>
        internal static long Round(double value)
        {
            return (long)System.Math.Round(value);
        }
    }
}
