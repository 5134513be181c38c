/*
 * Builds a scrolling history list from HistoryData records, writing each record into both a
 * horizontal and a vertical layout. Clicking an entry sends a detail request. SetData either
 * replaces the list or appends to it, depending on the record's isAdd flag. WriteData creates each
 * entry from a prefab and stores the room id in the entry's name. HandleWinLoseClick reads that
 * name back, together with the entry's period and type texts.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7DataHistory : UIGame7DataBase
    {
        [SerializeField]
        private GameObject mContentH;

        [SerializeField]
        private GameObject mContentV;

        [SerializeField]
        private GameObject mItemPrefabH;

        [SerializeField]
        private GameObject mItemPrefabV;

        private readonly string STR_FORMAT_WIN = "{WIN}";

        private readonly string STR_FORMAT_NUM = "{NUM}";

        private void OnDestroy()
        {
            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }

        /// <summary>
        /// Parses the period text and the object name, which holds the room id set by WriteData, as
        /// integers. If either parse fails, no request is sent. Exceptions, such as a missing
        /// child, are only logged.
        /// </summary>
        private void HandleWinLoseClick(GameObject item)
        {
            try
            {
                int num = 0;
                if (int.TryParse(item.transform.Find("text_periode").GetComponent<Text>().text, out num))
                {
                    string text = item.transform.Find("text_type").GetComponent<Text>().text;
                    int num2 = 0;
                    if (int.TryParse(item.transform.name, out num2))
                    {
                        UIGame7Root.Instance.SendHistoryDetail(num, text, num2);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("win lose click error " + ex.Message);
            }
        }

        private void Start()
        {
        }

        private void ClearAllChild()
        {
            // Object.Destroy is deferred to the end of the frame, so childCount stays constant in
            // these loops and every child is reached by index.
            for (int i = 0; i < mContentH.transform.childCount; i++)
            {
                UnityEngine.Object.Destroy(mContentH.transform.GetChild(i).gameObject);
            }
            for (int j = 0; j < mContentV.transform.childCount; j++)
            {
                UnityEngine.Object.Destroy(mContentV.transform.GetChild(j).gameObject);
            }
        }

        private void OnEnable()
        {
            // Resets both lists to their starting position each time the page becomes active.
            mContentH.transform.localPosition = Vector2.zero;
            mContentV.transform.localPosition = Vector2.zero;
        }

        private void WriteData(GameObject content, GameObject prefab, HistoryData data)
        {
            // Records with a null or empty period produce no entry.
            if (!string.IsNullOrEmpty(data.periode))
            {
                try
                {
                    GameObject item = UnityEngine.Object.Instantiate(prefab, content.transform);
                    item.SetActive(true);
                    // Text slots follow hierarchy order: game, period, type, amount, balance.
                    // Slots 1 and 2 must be the children named text_periode and text_type that
                    // HandleWinLoseClick looks up.
                    item.GetComponentsInChildren<Text>()[0].text = data.game;
                    item.GetComponentsInChildren<Text>()[1].text = data.periode;
                    item.GetComponentsInChildren<Text>()[2].text = data.type;
                    item.GetComponentsInChildren<Text>()[3].text = MoneyUtil.FormatMoney(data.amount);
                    item.GetComponentsInChildren<Text>()[4].text = MoneyUtil.FormatMoney(data.balance);
                    UITools.FitFontSize(item.GetComponentsInChildren<Text>()[3], 18);
                    UITools.FitFontSize(item.GetComponentsInChildren<Text>()[4], 18);
                    item.name = data.roomId.ToString();
                    // A normalized position of 1 scrolls to the top; the ScrollRect sits two
                    // levels above the content.
                    content.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
                    item.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        HandleWinLoseClick(item.gameObject);
                    });
                    UIGame7Root.Instance.AddXiahuaxian(item.GetComponentsInChildren<Text>()[2]);
                }
                catch (Exception ex)
                {
                    Debug.LogError("history write data error" + ex.Message);
                }
            }
        }

        public void SetData(object data)
        {
            // Any object that is not a HistoryData makes this cast throw. If isAdd is false, both
            // lists are cleared first, so the record replaces them; if it is true, the record is
            // appended.
            HistoryData historyData = (HistoryData)data;
            if (!historyData.isAdd)
            {
                ClearAllChild();
            }
            WriteData(mContentH, mItemPrefabH, historyData);
            WriteData(mContentV, mItemPrefabV, historyData);
        }

        public void ClearData()
        {
            ClearAllChild();
        }
    }
}
