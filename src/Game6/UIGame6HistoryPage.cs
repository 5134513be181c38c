/*
 * Shows game history records for one room. OpenHistoryPage hides both panes, registers
 * HandleQueryHistoryEvent for QUERY_GAME_HISTORY and sends a JSON query through WsNetMgr. The
 * reply's JSON strings are parsed in reverse order into historyItemsLst. CreateItemButton labels
 * the left buttons and sizes the scroll content, then the first entry is drawn on the right.
 * Clicking left button i shows historyItemsLst[i] through SetHistoryItem. OnDestroy unregisters
 * the event listener and drops the serialized references.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Poker7Proto;
using System;

namespace Game6
{
    public class UIGame6HistoryPage : MonoBehaviour
    {
        [SerializeField]
        private Button mCloseButton;
        [SerializeField]
        private Button mMaskButton;
        [SerializeField]
        private Button[] mLeftButtonArray;
        [SerializeField]
        private GameObject mItemButtonObj;
        [SerializeField]
        private GameObject mLeftRootObj;
        [SerializeField]
        private GameObject mRightRootObj;
        [SerializeField]
        private RectTransform mContenRect;
        [SerializeField]
        private Image[] mCardImage;
        [SerializeField]
        private Text mPlayerText;
        [SerializeField]
        private Text mTypeText;
        [SerializeField]
        private Text mBetText;
        [SerializeField]
        private Text mScoreText;
        [SerializeField]
        private Text mDateText;
        [SerializeField]
        private Text mHistoryIdText;
        [SerializeField] private Text mPeriodeText;

        /// <summary>
        /// Display-ready copy of one GameHistory entry: Date is already formatted, and KeyCard is
        /// sorted in place when the item is shown.
        /// </summary>
        public struct HistoryItem
        {
            public int Periode;
            public string PlayerName;
            public string Tipe;
            public long Bet;
            public long Score;
            public string Date;
            public int[] Card;
            public int[] KeyCard;
        }

        /// <summary>
        /// Rebuilt on every reply; position i corresponds to left button i.
        /// </summary>
        private List<HistoryItem> historyItemsLst;

        private void AddButtonListener()
        {
            mCloseButton.onClick.AddListener(this.HandleCloseEvent);
            mMaskButton.onClick.AddListener(this.HandleCloseEvent);
            for (int i = 0; i < mLeftButtonArray.Length; i++)
            {
                int index = i;
                // The copied index gives each lambda its own button position.
                mLeftButtonArray[index].onClick.AddListener(() => { this.HandleHitstoryItemShowEvent(index); });
            }
        }

        /// <summary>
        /// Binary search for b in a, which must be sorted ascending; returns the matching position
        /// or -1. Example a={3,7,9}, b=8: index 1 (7&lt;8) sets bg=2, index 2 (9&gt;8) sets ed=1,
        /// and the loop ends with -1.
        /// </summary>
        private int SelectIndex(int[] a, int b)
        {
            int bg = 0;
            int ed = a.Length - 1;
            int index = (int)(a.Length / 2);
            while (bg <= ed)
            {
                index = (bg + ed) / 2;
                if (a[index] < b)
                {
                    bg = index + 1;
                }
                else if (a[index] > b)
                {
                    ed = index - 1;
                }
                else
                {
                    return index;
                }
            }
            return -1;
        }

        private void HandleCloseEvent()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundPath(AudioKey.SevenPoker_CLOSE));
            MLPanelMgr.Close(UIGame6Config.S_GAME6_HISTORYPAGE);
        }

        private void HandleQueryHistoryEvent(int a, object b)
        {            
            // The wait panel is closed first, so it goes away even when the reply has no history.
            MLPanelMgr.Close(MLPanelMgr.Wait);
            QueryHistoryArg arg = (QueryHistoryArg)b;
            // The list is replaced before the null check, so later clicks see an empty list and
            // return.
            historyItemsLst = new List<HistoryItem>();
            if (arg.history == null)
            {
                Debug.LogError("empty history");
                return;
            }
            int id = 0;
            // Walks backwards, so the last received string becomes entry 0 and is shown first at
            // the top.
            for (int i = arg.history.Count - 1; i >= 0; i--)
            {
                GameHistory gh = JsonUtility.FromJson<GameHistory>(arg.history[i]);
                // After the loop, id holds the roomId of arg.history[0], the entry parsed last.
                id = gh.roomId;
                historyItemsLst.Add(new HistoryItem
                {
                    Periode = gh.uniqueId,
                    Tipe = gh.tipe,
                    PlayerName = gh.name,
                    Bet = gh.bet,
                    Score = gh.score,
                    Card = gh.cardList,
                    KeyCard = gh.ShowKeyCard,
                    Date = new DateTime(1970, 1, 1).AddSeconds(gh.time).AddHours(7).ToString("dd-MM-yyyy    HH:mm")
                });
            }

            // With no entries, both panes stay hidden as OpenHistoryPage left them.
            if (historyItemsLst.Count == 0)
            {
                return;
            }
            // PadLeft pads to at least three characters: 5 becomes "005" and 1234 stays unchanged.
            mHistoryIdText.text = id.ToString().PadLeft(3, '0');
            CreateItemButton();

            this.HandleHitstoryItemShowEvent(0);
            mLeftRootObj.SetActive(true);
            mRightRootObj.SetActive(true);
        }

        private void HandleHitstoryItemShowEvent(int index)
        {
            if (historyItemsLst.Count == 0)
            {
                return;
            }
            // The first child Image of each button marks the selection and is enabled only on the
            // clicked one.
            for (int i = 0; i < mLeftButtonArray.Length; i++)
            {
                if (i == index)
                {
                    mLeftButtonArray[i].transform.GetChild(0).GetComponent<Image>().enabled = true;
                }
                else
                {
                    mLeftButtonArray[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
                }
            }

            SetHistoryItem(historyItemsLst[Mathf.Clamp(index, 0, historyItemsLst.Count)]);
        }

        private void SetHistoryItem(HistoryItem item)
        {
            // The period label is optional; Unity's bool check skips it when it is unassigned or
            // destroyed.
            if (mPeriodeText)
            {
                mPeriodeText.text = UIGame6Config.GetPeriodeStr(item.Periode);
            }
            mPlayerText.text = item.PlayerName;
            mBetText.text = LocManager.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORYPAGE_BET) + MoneyUtil.FormatMoney(item.Bet);
            mScoreText.text = LocManager.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORYPAGE_SCORE) + MoneyUtil.FormatMoney(item.Score);
            mDateText.text = LocManager.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORYPAGE_DATE) + item.Date;
            // Widens the name label to its preferred text width and keeps its height.
            mPlayerText.GetComponent<RectTransform>().sizeDelta = new Vector2(mPlayerText.preferredWidth, mPlayerText.GetComponent<RectTransform>().sizeDelta.y);
            // The seven listed types show as plain text; any other type is wrapped in a red
            // rich-text color tag.
            if (item.Tipe.CompareTo("m4K") != 0 && item.Tipe.CompareTo("m4Kf") != 0 && item.Tipe.CompareTo("4K") != 0 && item.Tipe.CompareTo("4Kf") != 0
                && item.Tipe.CompareTo("FUL") != 0 && item.Tipe.CompareTo("JP4K") != 0 && item.Tipe.CompareTo("JP4Kf") != 0)
            {
                mTypeText.text = LocManager.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORYPAGE_TIPE) + "<color=#FF0000FF>" + item.Tipe + "</color>";
            }
            else
            {
                mTypeText.text = LocManager.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORYPAGE_TIPE) + item.Tipe;
            }

            // Sorting is required for SelectIndex's binary search; Array.Sort changes the same
            // array the list entry holds.
            Array.Sort(item.KeyCard);
            if (item.Card != null)
            {
                for (int i = 0; i < mCardImage.Length; i++)
                {
                    if (i < item.Card.Length)
                    {
                        mCardImage[i].gameObject.SetActive(true);
                        mCardImage[i].sprite = UIGame6Root.GetCardSprite(item.Card[i]);
                        // Cards found in KeyCard are shown white and all others gray.
                        mCardImage[i].color = SelectIndex(item.KeyCard, item.Card[i]) == -1 ? Color.gray : Color.white;
                    }
                    else
                    {
                        // Image slots beyond the number of cards are hidden.
                        mCardImage[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mCardImage.Length; i++)
                {
                    mCardImage[i].gameObject.SetActive(false);
                }
            }
        }
        
        /// <summary>
        /// The event listener is removed only when GetInstanceWithoutCreate returns an instance.
        /// </summary>
        private void OnDestroy()
        {
            this.RemoveButtonListener();
            mMaskButton = null;
            mHistoryIdText = null;
            mCardImage = null;
            mItemButtonObj = null;
            mLeftRootObj = null;
            mRightRootObj = null;
            mPlayerText = null;
            mTypeText = null;
            mBetText = null;
            mScoreText = null;
            mDateText = null;
            mPeriodeText = null;
            if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
            {
                GlobalEventNotify.GetInstance().RemoveEventListener(EventKey.QUERY_GAME_HISTORY, this.HandleQueryHistoryEvent);
            }
        }

        private void RemoveButtonListener()
        {
            mCloseButton.onClick.RemoveListener(this.HandleCloseEvent);
            mCloseButton = null;
            mMaskButton.onClick.RemoveListener(this.HandleCloseEvent);
            mMaskButton = null;
            for (int i = 0; i < mLeftButtonArray.Length; i++)
            {
                int index = i;
                // RemoveAllListeners is used because the lambdas added in AddButtonListener have
                // no stored reference.
                mLeftButtonArray[index].onClick.RemoveAllListeners();
                mLeftButtonArray[index] = null;
            }
            mLeftButtonArray = null;
        }

        void Start()
        {
            this.AddButtonListener();
        }

        /// <summary>
        /// 产生左侧的指针
        /// </summary>
        private void CreateItemButton()
        {
            if(historyItemsLst != null || historyItemsLst.Count > 0)
            {
                // Buttons with an index below the entry count are shown and labeled with that
                // entry's Tipe; the rest are hidden.
                for (int i = 0; i < mLeftButtonArray.Length; i++)
                {
                    if(i < historyItemsLst.Count)
                    {
                        mLeftButtonArray[i].gameObject.SetActive(true);
                        mLeftButtonArray[i].GetComponentInChildren<Text>().text = historyItemsLst[i].Tipe;

                    }
                    else
                    {
                        mLeftButtonArray[i].gameObject.SetActive(false);
                    }
                }

                // Content height is the button height times the entry count, with a floor of 10
                // rows. With 40-unit buttons, 14 entries give 560 and 6 entries give 400. The y
                // position is set to minus half the height.
                if(historyItemsLst.Count > 10)
                {
                    mContenRect.sizeDelta = new Vector2(mContenRect.sizeDelta.x, mLeftButtonArray[0].GetComponent<RectTransform>().sizeDelta.y * historyItemsLst.Count);
                    mContenRect.anchoredPosition = new Vector2(0, -mContenRect.sizeDelta.y / 2);
                }
                else
                {
                    mContenRect.sizeDelta = new Vector2(mContenRect.sizeDelta.x, mLeftButtonArray[0].GetComponent<RectTransform>().sizeDelta.y * 10);
                    mContenRect.anchoredPosition = new Vector2(0, -mContenRect.sizeDelta.y / 2);
                }
            }
        }

        #region 公共接口
        /// <summary>
        /// Sends gameId as a string and historyId as roomid; the ID label shows historyId until a
        /// non-empty reply replaces it with the reply's roomId.
        /// </summary>
        public void OpenHistoryPage(int gameId, int historyId)
        {
            // Both panes stay hidden until a reply with at least one entry arrives.
            mLeftRootObj.SetActive(false);
            mRightRootObj.SetActive(false);
            mHistoryIdText.text = historyId.ToString().PadLeft(3, '0');
            // Removing before adding keeps repeated opens from registering the handler more than
            // once.
            GlobalEventNotify.GetInstance().RemoveEventListener(EventKey.QUERY_GAME_HISTORY, this.HandleQueryHistoryEvent);
            GlobalEventNotify.GetInstance().AddEventListener(EventKey.QUERY_GAME_HISTORY, this.HandleQueryHistoryEvent);
            ClientProto.CS_CMD_QUERY_GAMEHISTORY_POKER7 arg = new ClientProto.CS_CMD_QUERY_GAMEHISTORY_POKER7();
            arg.cmd = (int)ProtoIndexes.CMD_QUERY_GAMEHISTORY_POKER7;
            arg.gameid = gameId + "";
            arg.roomid = historyId;
            string queryStr = JsonUtility.ToJson(arg);
            WsNetMgr.Send(queryStr);
        }
        #endregion
    }

}
