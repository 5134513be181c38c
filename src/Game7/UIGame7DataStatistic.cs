/*
 * Shows the recent balls and the even/odd and big/small counts as joined text. SetData takes a
 * StatisticData, or builds one from the table's current ball history when given anything else. If
 * that history is also absent, the texts stay as they were.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// 统计页: 最近开的球, 单双与大小的统计 (没有给数据时用桌子的开球记录)
    /// </summary>
    public class UIGame7DataStatistic : UIGame7DataBase
    {
        [SerializeField]
        private Text mBallsText;
        [SerializeField]
        private Text mEvenOddText;
        [SerializeField]
        private Text mBigSmallText;

        public void Init()
        {
            mBallsText.text = string.Empty;
            mEvenOddText.text = string.Empty;
            mBigSmallText.text = string.Empty;
        }

        public void SetData(object data)
        {
            StatisticData sData = data as StatisticData;
            if (sData == null)
            {
                RouletteProto.historyBallLists balls = UIGame7Root.Instance.BigballList;
                if (balls == null)
                {
                    return;
                }
                // Only the three fields read below are copied from the history.
                sData = new StatisticData { historys = balls.balls, evenLst = balls.evenLists, bigLst = balls.bigLists };
            }
            mBallsText.text = Join(sData.historys, " ");
            mEvenOddText.text = Join(sData.evenLst, " : ");
            mBigSmallText.text = Join(sData.bigLst, " : ");
        }

        private static string Join(int[] values, string separator)
        {
            // A null array gives an empty string; {3, 5} joined with " : " gives "3 : 5".
            return values == null ? string.Empty : string.Join(separator, values);
        }
    }
}
