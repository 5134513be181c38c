/*
 * Shows one of four data pages (payout, statistic, history, limit) inside one panel, and remembers
 * the page currently open. MyStart finds the page components among the children and hides them. It
 * must run before the other methods, which all use those fields. ShowDataPage and SpecialOpen
 * close the current page and show the chosen one. SetData passes incoming data to a page without
 * opening it. Pages are held as UIGame7DataBase, so Show and Close switch each page's own
 * GameObject on or off.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7DataBase : MonoBehaviour
    {
        public enum enDataPageType
        {
            Payout,
            Statistic,
            History,
            Limit
        }

        private UIGame7DataPayout mDataPayout;
        private UIGame7DataStatistic mDataStatistic;
        private UIGame7DataHistory mDataHistory;
        private UIGame7DataPayout mDataLimit;

        /// <summary>
        /// The page last shown, or null when none is open; the page checks below compare it by
        /// reference with the page fields.
        /// </summary>
        private UIGame7DataBase CurShowingPage;

        /// <summary>
        /// 打开默认页
        /// </summary>
        public void OpenDefaultPage()
        {
            // Opens the payout page only when no page is open and the scene is in horizontal
            // screen mode; otherwise the call does nothing.
            if (CurShowingPage == null && UIGame7Root.Instance.GetCurScenceStatus() == enSceneStatus.HorizontalScreen)
            {
                CurShowingPage = mDataPayout;
                CurShowingPage.Show();
            }
        }

        private void OnDestroy()
        {
            mDataPayout = null;
            mDataStatistic = null;
            mDataHistory = null;
            mDataLimit = null;
            CurShowingPage = null;
        }

        public bool CurPageIsHistory
        {
            get
            {
                return CurShowingPage == mDataHistory;
            }
        }

        public bool CurIsStatisticPageOpen()
        {
            return CurShowingPage == mDataStatistic;
        }

        public bool CurIsHistoryPageOpen()
        {
            return CurShowingPage == mDataHistory;
        }

        private void Show()
        {
            base.gameObject.SetActive(true);
        }

        public void ClearData()
        {
            mDataHistory.ClearData();
        }

        /// <summary>
        /// Opens the page in non-toggle mode only when no page is showing, and returns whether it
        /// did.
        /// </summary>
        public bool SpecialOpen(enDataPageType type)
        {
            if (CurShowingPage == null)
            {
                ShowDataPage(type, false);
                return true;
            }
            return false;
        }

        public void MyStart()
        {
            mDataPayout = base.GetComponentInChildren<UIGame7DataPayout>();
            mDataStatistic = base.GetComponentInChildren<UIGame7DataStatistic>();
            mDataHistory = base.GetComponentInChildren<UIGame7DataHistory>();
            // The limit page reuses the payout component type: it is the second UIGame7DataPayout
            // found among the children, so the hierarchy needs at least two of them.
            mDataLimit = base.GetComponentsInChildren<UIGame7DataPayout>()[1];
            mDataStatistic.Init();
            mDataPayout.Close();
            mDataStatistic.Close();
            mDataHistory.Close();
            mDataLimit.Close();
        }

        public void CloseAllPage()
        {
            // With the current page cleared, OpenDefaultPage and SpecialOpen can open a page
            // again.
            CurShowingPage = null;
            mDataHistory.Close();
            mDataStatistic.Close();
            mDataPayout.Close();
            mDataLimit.Close();
        }

        /// <summary>
        /// 显示某个界面
        /// </summary>
        public bool ShowDataPage(enDataPageType type, bool toggle)
        {
            UIGame7DataBase uIGame7DataBase = null;
            if (CurShowingPage != null)
            {
                // The current page is always closed first, so in toggle mode choosing the page
                // that is already open leaves it closed.
                CurShowingPage.Close();
            }
            switch (type)
            {
                case enDataPageType.Payout:
                    uIGame7DataBase = mDataPayout;
                    break;
                case enDataPageType.Statistic:
                    uIGame7DataBase = mDataStatistic;
                    break;
                case enDataPageType.History:
                    uIGame7DataBase = mDataHistory;
                    break;
                case enDataPageType.Limit:
                    uIGame7DataBase = mDataLimit;
                    break;
                default:
                    break;
            }
            // Example: with Statistic open, ShowDataPage(Statistic, true) closes it, clears the
            // current page and returns false, while ShowDataPage(History, true) swaps to History
            // and returns true.
            if (toggle)
            {
                if (CurShowingPage != uIGame7DataBase)
                {
                    CurShowingPage = uIGame7DataBase;
                }
                else
                {
                    CurShowingPage = null;
                    return false;
                }
            }
            else
            {
                CurShowingPage = uIGame7DataBase;
            }
            CurShowingPage.Show();
            return true;
        }

        /// <summary>
        /// Only forwards the data; the page's visibility and the current page are unchanged.
        /// </summary>
        public void SetData(enDataPageType type, object data)
        {
            switch (type)
            {
                case enDataPageType.Payout:
                    mDataPayout.SetData(data);
                    break;
                case enDataPageType.Statistic:
                    mDataStatistic.SetData(data);
                    break;
                case enDataPageType.History:
                    mDataHistory.SetData(data);
                    break;
                case enDataPageType.Limit:
                    mDataLimit.SetData(data);
                    break;
                default:
                    break;
            }
        }

        private void Close()
        {
            base.gameObject.SetActive(false);
        }
    }
}
