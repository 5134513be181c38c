namespace Game21
{
    /// <summary>
    /// 鸟派对的常量: 关数 (第一关 4 列, 每关多一列), 换关和自动转的等待
    /// </summary>
    internal static class Game_21Config
    {
        // 最高一关; 免费游戏当作它的下一关
        internal const int iMaxLevel = 3;
        // 换关, 进出免费游戏时的停顿 (秒)
        internal const float fLevelChangeTime = 1f;
        // 长按连续转时两转之间的间隔 (秒)
        internal const float fAutoNextTime = 1f;

        /// <summary>这一关的列数 (也是行数)</summary>
        internal static int GetLevelColumns(int level)
        {
            return level + 3;
        }
    }
}
