/*
 * Fills the payout or limit table from a PayoutData. SetData casts its argument and passes each
 * bet kind's pair of values to SetRow. SetRow hides the row unless the pair is present with a
 * nonzero second value. Otherwise it truncates both values to whole numbers, formats them with
 * UIGame7Config.GetKg and writes them as "first : second".
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// 赔率页 (1 赔几) 或限红页 (最小-最大): 每种押注一行, 桌子没有的押注不显示
    /// </summary>
    public class UIGame7DataPayout : UIGame7DataBase
    {
        [SerializeField]
        private Text mStraightText;
        [SerializeField]
        private Text mRedBlackText;
        [SerializeField]
        private Text mSmallBigText;
        [SerializeField]
        private Text mEvenOddText;
        [SerializeField]
        private Text mDozenText;
        [SerializeField]
        private Text mHeadText;
        [SerializeField]
        private Text mEvenOddBigText;
        [SerializeField]
        private Text mEvenOddSmallText;

        public void SetData(object data)
        {
            PayoutData payout = (PayoutData)data;
            SetRow(mStraightText, payout.straight);
            SetRow(mRedBlackText, payout.redblack);
            SetRow(mSmallBigText, payout.smallbig);
            SetRow(mEvenOddText, payout.evenodd);
            SetRow(mDozenText, payout.dozen);
            SetRow(mHeadText, payout.head);
            SetRow(mEvenOddBigText, payout.evenoddbig);
            SetRow(mEvenOddSmallText, payout.evenoddsmall);
        }

        private void SetRow(Text text, float[] values)
        {
            // Example: {1, 35} is shown, while {10, 0}, null or an array of any other length hides
            // the row.
            bool isShow = values != null && values.Length == 2 && values[1] != 0;
            text.gameObject.SetActive(isShow);
            if (isShow)
            {
                text.text = UIGame7Config.GetKg((long)values[0]) + " : " + UIGame7Config.GetKg((long)values[1]);
            }
        }
    }
}
