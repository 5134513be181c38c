/*
 * Static constants and helpers for a roulette table with 24, 36 or 50 numbers. The BET_START
 * values are the starting numbers sent for outside bets, with separate values where the 50-number
 * table differs. The vectors and tween times drive the table's tilt and text animations. The
 * helpers work out a number's color, the midpoint, the dozen or head group and the column from the
 * table type, and GetKg shortens amounts for labels.
 */
using UnityEngine;

namespace Game7
{
    /// <summary>
    /// 轮盘桌的常量: 外围押注区的代表号 (betStart), 桌布倾斜, 动画时间; 号码的颜色与所在区
    /// </summary>
    public static class UIGame7Config
    {
        // 外围押注区下注时发的代表号
        public const int BET_START_RED = 1;
        public const int BET_START_BLACK = 2;
        public const int BET_START_SMALL = 1;
        /// <summary>
        /// On the 50-number table, big starts at 26, one past the midpoint of 25 that
        /// GetTableMidNum gives.
        /// </summary>
        public const int BET_START_BIG_50 = 26;
        public const int BET_START_BIG_2436 = 19;
        public const int BET_START_EVEN = 2;
        public const int BET_START_ODD = 1;
        public const int BET_START_TWOTOONE1 = 1;
        public const int BET_START_TWOTOONE2 = 2;
        public const int BET_START_TWOTOONE3 = 3;
        /// <summary>
        /// Big-even and big-odd start at the first even and first odd number at or after the big
        /// start: 26 and 27 after 26, and 20 and 19 after 19.
        /// </summary>
        public const int BET_START_BIGEVEN_50 = 26;
        public const int BET_START_BIGEVEN_2436 = 20;
        public const int BET_START_BIGODD_50 = 27;
        public const int BET_START_BIGODD_2436 = 19;
        public const int BET_START_SMALLEVEN = 2;
        public const int BET_START_SMALLODD = 1;
        /// <summary>
        /// Head starts 1, 10, 20, 30 and 40 match the five groups of GetDozenOrHeadIndex, where
        /// head 0 runs from 1 to 9.
        /// </summary>
        public const int BET_START_HEAD0 = 1;
        public const int BET_START_HEAD1 = 10;
        public const int BET_START_HEAD2 = 20;
        public const int BET_START_HEAD3 = 30;
        public const int BET_START_HEAD4 = 40;
        /// <summary>
        /// Dozen starts 1, 13 and 25 match (a - 1) / 12 in GetDozenOrHeadIndex.
        /// </summary>
        public const int BET_START_FIRSTTWELVE = 1;
        public const int BET_START_SECONDTWELVE = 13;
        public const int BET_START_THIRDTWELVE = 25;

        // 停止下注后桌布倾斜成 3D
        public static readonly Vector2 Table3DPositionH = new Vector2(0f, 120f);
        public static readonly Vector2 Table3DPositionV = new Vector2(0f, 200f);
        public static readonly Vector3 Table3DRotationH = new Vector3(40f, 0f, 0f);
        public static readonly Vector3 Table3DScaleH = new Vector3(0.8f, 0.8f, 1f);
        public static readonly Vector3 Table3DScaleV = new Vector3(0.7f, 0.7f, 1f);
        public const float TweenTime = 0.5f;
        public const float TWEEN_TIME_TEXTJUMP = 0.5f;

        // 36 球桌的红色号码
        private static readonly int[] Red36 = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };

        /// <summary>金额简写: 1000 -> 1K, 2000000 -> 2M</summary>
        public static string GetKg(long a)
        {
            // Millions are checked first, so 2000000 gives 2M rather than 2000K. 1500000 is not
            // whole millions but is whole thousands, which gives 1500K. Zero, negatives and 1500
            // all go to FormatMoney.
            if (a >= 1000000 && a % 1000000 == 0)
            {
                return a / 1000000 + "M";
            }
            if (a >= 1000 && a % 1000 == 0)
            {
                return a / 1000 + "K";
            }
            return MoneyUtil.FormatMoney(a);
        }

        /// <summary>号码的颜色: 24 球桌单数红双数黑, 36 球桌按轮盘, 50 球桌不分红黑</summary>
        public static Color GetNumberColor(enTableType type, int a)
        {
            switch (type)
            {
                case enTableType.T24:
                    // a % 2 is 0 or negative for zero and negative numbers, so those are shown
                    // black.
                    return a % 2 == 1 ? Color.red : Color.black;
                case enTableType.T36:
                    return System.Array.IndexOf(Red36, a) >= 0 ? Color.red : Color.black;
                default:
                    // Every type other than T24 and T36 gets blue, not only T50.
                    return Color.blue;
            }
        }

        /// <summary>小区的最大号</summary>
        public static int GetTableMidNum(enTableType type)
        {
            // Integer halving: 24 -> 12, 36 -> 18, 50 -> 25.
            return GetMaxIndex(type) / 2;
        }

        /// <summary>最大号</summary>
        public static int GetMaxIndex(enTableType type)
        {
            switch (type)
            {
                case enTableType.T24:
                    return 24;
                case enTableType.T36:
                    return 36;
                default:
                    // Any type other than T24 and T36 counts as 50.
                    return 50;
            }
        }

        /// <summary>36 球桌的第几打 (0..2), 50 球桌的头数 (0..4: 50 算 0 头); 其它 -1</summary>
        public static int GetDozenOrHeadIndex(enTableType type, int a)
        {
            switch (type)
            {
                case enTableType.T36:
                    // For example, 12 -> 0, 13 -> 1, 36 -> 2; 0 and numbers out of range give -1.
                    return a >= 1 && a <= 36 ? (a - 1) / 12 : -1;
                case enTableType.T50:
                    // 50 is turned into 0 before dividing, so it joins 1-9 in head 0. For example,
                    // 27 -> 2, 40 -> 4, 50 -> 0.
                    return a >= 1 && a <= 50 ? (a == 50 ? 0 : a) / 10 : -1;
                default:
                    return -1;
            }
        }

        /// <summary>24, 36 球桌的第几列 (0..2); 50 球桌 -1</summary>
        public static int Get2To1Index(enTableType type, int a)
        {
            // Numbers out of range, including 0, also return -1.
            if (type == enTableType.T50 || a < 1 || a > GetMaxIndex(type))
            {
                return -1;
            }
            // For example, 1, 4 and 7 -> 0; 2 and 5 -> 1; 3 and 36 -> 2.
            return (a - 1) % 3;
        }
    }
}
