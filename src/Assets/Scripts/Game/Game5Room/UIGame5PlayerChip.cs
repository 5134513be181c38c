/*
 * Shows one seat's chip amount as formatted text. Init and DORecover both clear the text; Init
 * sets visibility from isHide, and DORecover hides the object. ShowChip always makes it visible,
 * while UpdateNum only changes the text or blanks it and leaves visibility as it was.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    /// <summary>
    /// 座位前的筹码
    /// </summary>
    public class UIGame5PlayerChip : MonoBehaviour
    {
        public enum JettonState
        {
        }

        [SerializeField]
        private Text mChipText;

        public void Init(bool isHide)
        {
            mChipText.text = string.Empty;
            gameObject.SetActive(!isHide);
        }

        public void SetTableCount(int count)
        {
        }

        public void ShowChip(EnGame5ChipType type, long chip, bool isEnd)
        {
            gameObject.SetActive(true);
            mChipText.text = MoneyUtil.FormatMoney(chip);
        }

        public void UpdateNum(bool isShow, long chip, JettonState state, bool isEnd)
        {
            mChipText.text = isShow ? MoneyUtil.FormatMoney(chip) : string.Empty;
        }

        public void DORecover()
        {
            mChipText.text = string.Empty;
            gameObject.SetActive(false);
        }
    }
}
