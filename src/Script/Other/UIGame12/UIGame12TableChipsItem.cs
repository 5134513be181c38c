/*
 * Runs the table's betting areas. Init sizes the per-area totals from the button count, hooks each
 * area to report its index and clears the chips. AddChip_V_XX records the server's total for an
 * area and shows a chip image with the amount, while UpdateShow and UpdateSprite redraw from the
 * stored totals. Init must run first, because the totals array starts empty.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game12
{
    /// <summary>
    /// 桌布上的投注区: 点击一个区通知 onTableClickEvent (区号), 每区的筹码按金额显示图片
    /// </summary>
    public class UIGame12TableChipsItem : MonoBehaviour
    {
        [SerializeField]
        private RectTransform mTableChipsH;
        [SerializeField]
        private RectTransform mTableChipsV;
        [SerializeField]
        private Button[] mAreas;
        [SerializeField]
        private Image[] mChips;

        public System.Action<int> onTableClickEvent;

        // 各区已下的注
        private long[] mAreaChips = new long[0];

        public RectTransform GetTableChips_H_rect()
        {
            return mTableChipsH;
        }

        public RectTransform GetTableChips_V_rect()
        {
            return mTableChipsV;
        }

        public void Init()
        {
            // Sized from mAreas while the loops below index it by mChips, so mChips must not be
            // longer than mAreas.
            mAreaChips = new long[mAreas.Length];
            for (int i = 0; i < mAreas.Length; i++)
            {
                // Copied on each pass because a for loop shares one i, and capturing i directly
                // would make every area report mAreas.Length.
                int index = i;
                // Clearing first keeps repeated Init calls from stacking click handlers.
                mAreas[i].onClick.RemoveAllListeners();
                mAreas[i].onClick.AddListener(() =>
                {
                    if (onTableClickEvent != null)
                    {
                        onTableClickEvent(index);
                    }
                });
            }
            ClearTables();
        }

        /// <summary>
        /// 桌布倾斜时不能下注
        /// </summary>
        public void Pos_ByH(bool pos)
        {
            foreach (Button area in mAreas)
            {
                area.interactable = !pos;
            }
        }

        public void UpdateShow_H()
        {
            mTableChipsH.gameObject.SetActive(true);
            mTableChipsV.gameObject.SetActive(false);
        }

        /// <summary>
        /// 竖屏版面 (通用版面)
        /// </summary>
        public void UpdateShow_V_ByUniversal()
        {
            mTableChipsH.gameObject.SetActive(false);
            mTableChipsV.gameObject.SetActive(true);
        }

        public void UpdateShow(bool show)
        {
            for (int i = 0; i < mChips.Length; i++)
            {
                mChips[i].gameObject.SetActive(show && mAreaChips[i] > 0);
            }
        }

        public void UpdateSprite(int index, bool show)
        {
            mChips[index].sprite = GetComponentInParent<UIGame12TableChips>().GetChipSpriteByChipsConfig(mAreaChips[index], -1, mChips[index]);
            mChips[index].gameObject.SetActive(show && mAreaChips[index] > 0);
        }

        public void ClearTables()
        {
            for (int i = 0; i < mChips.Length; i++)
            {
                mAreaChips[i] = 0;
                mChips[i].gameObject.SetActive(false);
            }
        }

        public void ResetTables()
        {
            ClearTables();
            Pos_ByH(false);
        }

        /// <summary>
        /// 区 index 加注 basechip: 区上共 FirstBaseChip (服务器记的), 之前 OldCreditChip; isSingle 只算这一注
        /// </summary>
        public void AddChip_V_XX(int index, long basechip, long FirstBaseChip, long OldCreditChip, bool isSingle)
        {
            Image chip = mChips[index];
            // Stores the server's area total, not the single bet, so UpdateShow and UpdateSprite
            // later use the full amount; the label shows that total as well.
            mAreaChips[index] = FirstBaseChip;
            // With isSingle, the sprite is picked from basechip alone with -1, the same second
            // argument UpdateSprite passes; otherwise the area's previous total, OldCreditChip, is
            // passed.
            chip.sprite = GetComponentInParent<UIGame12TableChips>().GetChipSpriteByChipsConfig(basechip, isSingle ? -1 : OldCreditChip, chip);
            chip.gameObject.SetActive(true);
            chip.GetComponentInChildren<Text>().text = MoneyUtil.FormatMoney(FirstBaseChip);
        }
    }
}
