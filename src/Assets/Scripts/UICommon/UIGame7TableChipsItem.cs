/*
 * Drives the betting cells of one table layout through one index space. Number cells use their
 * array position and outer cells use 60 plus theirs, so GetCell maps any index back to its button.
 * Init labels every cell, wires its click and press handlers, hides its overlays and drops stored
 * amounts. SetOneBetCount keeps three amounts for each touched cell in mBetValues and redraws that
 * cell's chip and total labels from them. Clearing, highlight copies and the blue press overlay
 * all address cells by the same index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// 一种桌布 (24/36/50 球) 的押注格: 号码格 (下标: 50 球桌为号码, 其它为号码-1) 与外围格 (下标 60 起);
    /// 每格显示自己的注 (筹码) 和所有人已确认的注, 开球后亮起中奖格
    /// </summary>
    public class UIGame7TableChipsItem : MonoBehaviour
    {
        public delegate void BetClickDelegate(int index);

        /// <summary>
        /// Receives the number cell's array position plus one. That equals the cell's label except
        /// on the T50 table, where label 0 reports 1.
        /// </summary>
        public BetClickDelegate onNumberClickEvent;
        /// <summary>
        /// Receives the outer cell's full index, 60 plus its array position, unchanged.
        /// </summary>
        public BetClickDelegate onExternClickEvent;

        /// <summary>
        /// First index of the outer cells; number cells must stay below it or GetCell looks them up
        /// in the outer array.
        /// </summary>
        private const int ExternBegin = 60;

        [SerializeField]
        private enTableType mTableType;
        [SerializeField]
        private RectTransform mHorizontalRect;
        [SerializeField]
        private RectTransform mVerticalRect;
        [SerializeField]
        private Button[] mNumberButtons;
        [SerializeField]
        private Button[] mExternButtons;

        // 每格: 所有人已确认, 自己未确认, 自己已确认
        private Dictionary<int, long[]> mBetValues = new Dictionary<int, long[]>();
        /// <summary>
        /// Highlight copies made by SetHighLightImage, kept so RemoveAllHighLight can destroy them
        /// all.
        /// </summary>
        private List<GameObject> mHighLights = new List<GameObject>();

        public void Init()
        {
            // Cells past the table's maximum are hidden but are still labelled and wired.
            int maxIndex = UIGame7Config.GetMaxIndex(mTableType);
            for (int i = 0; i < mNumberButtons.Length; i++)
            {
                // Copy of i for the lambdas, so each listener keeps its own cell's index instead
                // of the loop variable's final value.
                int index = i;
                mNumberButtons[i].gameObject.SetActive(i < maxIndex);
                mNumberButtons[i].transform.Find("label").GetComponent<Text>().text = (mTableType == enTableType.T50 ? i : i + 1).ToString();
                // Clearing first means a second Init call does not leave two click handlers on a
                // cell.
                mNumberButtons[i].onClick.RemoveAllListeners();
                mNumberButtons[i].onClick.AddListener(() => HandleNumberClick(index));
                InitPress(mNumberButtons[i], index, index, false);
                ResetCell(mNumberButtons[i]);
            }
            for (int i = 0; i < mExternButtons.Length; i++)
            {
                int index = ExternBegin + i;
                mExternButtons[i].onClick.RemoveAllListeners();
                mExternButtons[i].onClick.AddListener(() => HandleExternClick(index));
                // The press component gets the position without the 60 offset, while the blue
                // overlay callbacks use the full index.
                InitPress(mExternButtons[i], index, i, true);
                ResetCell(mExternButtons[i]);
            }
            mBetValues.Clear();
        }

        private void ResetCell(Button cell)
        {
            cell.transform.Find("chips").gameObject.SetActive(false);
            cell.transform.Find("total").gameObject.SetActive(false);
            cell.transform.Find("blue").gameObject.SetActive(false);
        }

        // 按住一格: 格子变蓝, 浮框显示限红 (外围格以 60 起的偏移报给浮框)
        private void InitPress(Button button, int index, int chipsId, bool isExtern)
        {
            UIGame7TableChipsPress press = button.GetComponent<UIGame7TableChipsPress>();
            press.SetChipsId(chipsId);
            press.SetFirstFlag(isExtern);
            press.onTableChipsPress = id => SetBlueImg(index, true);
            press.onTableChipsExit = id => SetBlueImg(index, false);
        }

        private void HandleNumberClick(int index)
        {
            if (onNumberClickEvent != null)
            {
                onNumberClickEvent(index + 1);
            }
        }

        private void HandleExternClick(int index)
        {
            if (onExternClickEvent != null)
            {
                onExternClickEvent(index);
            }
        }

        /// <summary>
        /// Returns null for negative indices and for indices past either array. For example, 62
        /// gives outer button 2 if there are at least three, and 45 gives number button 45 if it
        /// exists.
        /// </summary>
        private Button GetCell(int index)
        {
            if (index >= ExternBegin)
            {
                return index - ExternBegin < mExternButtons.Length ? mExternButtons[index - ExternBegin] : null;
            }
            return index >= 0 && index < mNumberButtons.Length ? mNumberButtons[index] : null;
        }

        public void SetBetStatus(bool canBet)
        {
            foreach (Button button in mNumberButtons)
            {
                button.interactable = canBet;
            }
            foreach (Button button in mExternButtons)
            {
                button.interactable = canBet;
            }
        }

        /// <summary>
        /// 一格的注: 所有人已确认, 自己未确认, 自己已确认 (-1 为不变); isError 时用错误筹码 (超出限红)
        /// </summary>
        public void SetOneBetCount(int index, long total, long unConfirm, long confirm, bool isError)
        {
            Button cell = GetCell(index);
            if (cell == null)
            {
                return;
            }
            long[] values;
            // A cell's three amounts start at zero the first time it is touched.
            if (!mBetValues.TryGetValue(index, out values))
            {
                values = new long[3];
                mBetValues[index] = values;
            }
            // -1 keeps the stored value, so a caller can change one amount: (5, -1, 200, -1)
            // updates only cell 5's unconfirmed amount.
            if (total != -1) values[0] = total;
            if (unConfirm != -1) values[1] = unConfirm;
            if (confirm != -1) values[2] = confirm;

            // The chip shows the player's own total: 300 confirmed plus 200 unconfirmed shows one
            // chip labelled with 500.
            long mine = values[1] + values[2];
            Transform chips = cell.transform.Find("chips");
            chips.gameObject.SetActive(mine > 0);
            if (mine > 0)
            {
                Image chipsImage = chips.GetComponent<Image>();
                // The sprite comes from a UIGame7TableChips above this object, chosen from the
                // confirmed and unconfirmed parts and the error flag.
                chipsImage.sprite = GetComponentInParent<UIGame7TableChips>().GetChipsImg(values[2], values[1], chipsImage, isError);
                chips.Find("num").GetComponent<Text>().text = UIGame7Config.GetKg(mine);
            }
            Transform totalText = cell.transform.Find("total");
            // The total label shows everyone's confirmed amount and is hidden at zero.
            totalText.gameObject.SetActive(values[0] > 0);
            totalText.GetComponent<Text>().text = UIGame7Config.GetKg(values[0]);
        }

        public void ClearAllBet()
        {
            // Loops over a copy of the keys; each stored cell is set to zero and hidden, but its
            // entry stays in the dictionary.
            foreach (int index in new List<int>(mBetValues.Keys))
            {
                SetOneBetCount(index, 0, 0, 0, false);
            }
        }

        public void SetHighLightImage(GameObject highLight, int index, bool isShow)
        {
            Button cell = GetCell(index);
            // Only showing adds a copy; isShow false does nothing, and copies go away only through
            // RemoveAllHighLight.
            if (cell == null || !isShow)
            {
                return;
            }
            // Each call adds a new child, so two calls for one cell stack two highlights.
            GameObject go = Instantiate(highLight, cell.transform);
            go.SetActive(true);
            mHighLights.Add(go);
        }

        public void RemoveAllHighLight()
        {
            foreach (GameObject go in mHighLights)
            {
                Destroy(go);
            }
            mHighLights.Clear();
        }

        private void SetBlueImg(int index, bool isShow)
        {
            Button cell = GetCell(index);
            if (cell == null)
            {
                return;
            }
            Image blue = cell.transform.Find("blue").GetComponent<Image>();
            // The sprite is fetched from the parent UIGame7TableChips on every press and every
            // exit.
            blue.sprite = GetComponentInParent<UIGame7TableChips>().GetBlueSprite();
            blue.gameObject.SetActive(isShow);
        }

        public void RemoveAllBlueImg()
        {
            foreach (Button button in mNumberButtons)
            {
                button.transform.Find("blue").gameObject.SetActive(false);
            }
            foreach (Button button in mExternButtons)
            {
                button.transform.Find("blue").gameObject.SetActive(false);
            }
        }

        public RectTransform GetHorizontalRect()
        {
            return mHorizontalRect;
        }

        public RectTransform GetVerticalRect()
        {
            return mVerticalRect;
        }

        /// <summary>
        /// 桌布倾斜时筹码转回正面
        /// </summary>
        public void Set3DSpecialTransform(bool isTo3d)
        {
            // When tilted, each chip gets the negated x angle of the table so it turns back to
            // face front; false resets to no rotation.
            Quaternion rotation = isTo3d ? Quaternion.Euler(-UIGame7Config.Table3DRotationH.x, 0f, 0f) : Quaternion.identity;
            foreach (Button button in mNumberButtons)
            {
                button.transform.Find("chips").localRotation = rotation;
            }
            foreach (Button button in mExternButtons)
            {
                button.transform.Find("chips").localRotation = rotation;
            }
        }
    }
}
