/*
 * Drives a deck-tracking panel of seven slots, each showing a count, where pressing a slot opens a
 * strip of seven cards taken from a fixed table. Cards found in either of the root's two card
 * lists are shown face up and the rest masked. Init must run first: it walks the panel's child
 * hierarchy to collect texts, buttons, highlight images and cards, wires the listeners, and sets
 * the flag that lets count updates through. Incoming code arrays become eight minus each code, and
 * each new value rolls into place with a tween per slot. The whole panel slides between a shown
 * and a hidden position, with one slide tween at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Valravik
{
	internal class UIGame42DeckTracker : MonoBehaviour
    {
        //==============================================================================
        [SerializeField] private GameObject m_DeckTrackerUIRoot;
        
        /// <summary>
        /// Covers the screen while the card strip is open; a click on it closes the strip and
        /// clears every slot highlight.
        /// </summary>
        [SerializeField] private Button m_FullScreenMaskBtn;

        private Button[] m_PointDisBtnAry;
        private Image[] m_PointClickImgAry;
        private Text[] m_PointCntDisTextAry;
        private Text[] m_PointCntChangeTextAry;

        private GameObject m_CardDisRoot;
        /// <summary>
        /// The seven cards in the strip under m_CardDisRoot, filled from one row of _cardDis on
        /// each slot click.
        /// </summary>
        private UIGame42Card[] m_DisCardAry;

        /// <summary>
        /// Current slide tween of the panel root, kept so a new slide can kill the old one before
        /// starting.
        /// </summary>
        private Tweener _rootMoveTw;
        
        //==============================================================================
        private bool _initSuccess = false;
        private int[] _cards = new int[] { 66, 55, 44, 33, 22, 11, 0,
                                           65, 64, 64, 62, 61, 6,
                                           54, 53, 52, 51, 5,
                                           43, 42, 41, 4,
                                           32, 31, 3,
                                           32, 2,
                                           1 };

        /// <summary>
        /// One row per slot and one value per card in the strip. Row i holds each two-digit value
        /// whose digits include i, smaller digit first, so row 3 is 3, 13, 23, 33, 34, 35, 36; row
        /// 0 uses the single digits.
        /// </summary>
        private int[][] _cardDis = new int[][]
        {
            new int[7] { 0, 1, 2, 3, 4, 5, 6, },    
            new int[7] { 1, 11, 12, 13, 14, 15, 16, },
            new int[7] { 2, 12, 22, 23, 24, 25, 26, } ,            
            new int[7] { 3, 13, 23, 33 , 34, 35, 36, } ,            
            new int[7] { 4, 14, 24, 34, 44, 45, 46, },            
            new int[7] { 5, 15, 25, 35, 45, 55, 56, },            
            new int[7] { 6, 16, 26, 36, 46, 56, 66, },
        };

        private Vector2 _disTextPst = new Vector2(12, 0);
        private Vector2 _changeTopTextPst = new Vector2(12, 33);
        private Vector2 _changeBotTextPst = new Vector2(12, -33);
        /// <summary>
        /// Start offsets of the change text, which is a child of the count text and so moves with
        /// it; it begins on the side opposite to the count text's travel.
        /// </summary>
        private Vector2 _changeChangeTopTextPst = new Vector2(0, 33);
        private Vector2 _changeChangeBotTextPst = new Vector2(0, -33);

        private Vector2 _rootShowPst = new Vector2(12, 0);
        /// <summary>
        /// The hidden position sits 55 units below the shown one; Init and Uninit snap the root
        /// here without a tween.
        /// </summary>
        private Vector2 _rootHidePst = new Vector2(12, -55);
        private Tweener[] _changeTwAry = new Tweener[7];

        /// <summary>
        /// Last value given to each slot. It is set when a roll starts rather than when it ends, so
        /// a repeat of the same value during a roll is dropped.
        /// </summary>
        private int[] _curDisplayCnt = new int[7];

         //==============================================================================
        private void deckTrackerBtnClick(int index)
        {
            // Before Init the strip reference is null, so a click does nothing.
            if (m_CardDisRoot == null || m_DisCardAry.Length == 0)
            {
                return;
            }

            // A card in either root list counts as seen: strip cards found here are shown face up,
            // and the others are masked.
            List<int> top5CardLst = new List<int>();
            top5CardLst.AddRange(UIGame42Root.GetInstance().Top5CardLst);
            top5CardLst.AddRange(UIGame42Root.GetInstance().Top6Card2Lst);
            int[] disCardAry = _cardDis[index];
            for (int i = 0; i < disCardAry.Length; i++)
            {
                m_DisCardAry[i].SetValue(disCardAry[i]);
                if (top5CardLst.Contains(disCardAry[i]))
                {
                    m_DisCardAry[i].ShowFront();
                }
                else
                {
                    m_DisCardAry[i].ShowFrontMasked();
                }
            }

            // Lights the pressed slot's highlight; fullScreenMaskClick turns all of them off
            // again.
            m_PointClickImgAry[index].enabled = true;
            m_CardDisRoot.SetActive(true);

            if (m_FullScreenMaskBtn != null)
            {
                m_FullScreenMaskBtn.gameObject.SetActive(true);
            }
        }

        private void fullScreenMaskClick()
        {
            // This handler is registered only by Init and only when the mask button is set, so the
            // button exists here.
            m_FullScreenMaskBtn.gameObject.SetActive(false);
            if (m_CardDisRoot != null)
            {
                m_CardDisRoot.SetActive(false);
            }

            for (int i = 0; i < m_PointClickImgAry.Length; i++)
            {
                m_PointClickImgAry[i].enabled = false;
            }
        }
        //==============================================================================
        private void highPointChange(int index, int newPoint)
        {
            // Ignored until Init has finished, and again after Uninit.
            if (!_initSuccess)
            {
                return;
            }

            // These three checks drop a value that is already stored, already on the count text,
            // or already rolling in on the change text.
            if (_curDisplayCnt[index] == newPoint)
            {
                return;
            }

            if (m_PointCntDisTextAry[index].text == newPoint.ToString())
            {
                return;
            }

            if (m_PointCntChangeTextAry[index].text == newPoint.ToString())
            {
                return;
            }

            if (_changeTwAry[index] != null)
            {
                // Kill(false) stops the old roll without running its OnComplete, so that roll
                // neither snaps the count text back nor writes its value.
                _changeTwAry[index].Kill(false);
            }

            _curDisplayCnt[index] = newPoint;
            m_PointCntChangeTextAry[index].text = newPoint.ToString();
            // For newPoint 5, the change text gets 5 at offset (0, -33) under the count text,
            // which rises from (12, 0) to (12, 33) over 1.5 s. The child then ends at (12, 0), the
            // count text's rest spot. Negative values roll the other way.
            Vector2 curTextPst = newPoint >= 0 ? _changeTopTextPst : _changeBotTextPst;
            m_PointCntChangeTextAry[index].rectTransform.anchoredPosition = newPoint >= 0 ? _changeChangeBotTextPst : _changeChangeTopTextPst;
            _changeTwAry[index] = m_PointCntDisTextAry[index].rectTransform.DOAnchorPos(curTextPst, 1.5f).SetEase(Ease.InOutQuint).OnComplete(delegate {
                // After the roll the count text jumps back to rest and takes the new value,
                // covering the change text again.
                m_PointCntDisTextAry[index].rectTransform.anchoredPosition = _disTextPst;
                m_PointCntDisTextAry[index].text = newPoint.ToString();
                _changeTwAry[index] = null;
            });
        }

        internal void showToLoading()
        {
            DeckTrackerBtnMoveTo(_rootShowPst);
        }
        
        /// <summary>
        /// Count a slot starts from. SetDisPoint and AdjustTraceCode show this minus each code, so
        /// a code of 3 shows 5 and a code of 0 shows 8.
        /// </summary>
        private static int _total_point_ = 8;
        internal void ClearAndSetDisPointToTotal()
        {
            // Rolls every slot to 8; highPointChange skips slots already at 8.
            for (int i = 0; i < _curDisplayCnt.Length; i++)
            {
                highPointChange(i, _total_point_);
            }
        }

        internal void SetDisPoint(int[] codeAry)
        {
            if (codeAry == null)
            {
                return;
            }

            // Entry i feeds slot i, so the array should hold at most seven entries, matching the
            // slot arrays.
            for (int i = 0; i < codeAry.Length; i++)
            {
                highPointChange(i, _total_point_ - codeAry[i]);
            }
        }

        /// <summary>
        /// Uses the same mapping as SetDisPoint: each code becomes eight minus the code on its
        /// slot.
        /// </summary>
        internal void AdjustTraceCode(int[] codeAry)
        {
            if (codeAry == null)
            {
                return;
            }

            for (int i = 0; i < codeAry.Length; i++)
            {
                highPointChange(i, _total_point_ - codeAry[i]);
            }
        }

        internal void ShowToRoundBegin()
        {
            DeckTrackerBtnMoveTo(_rootShowPst);
        }
        
        internal void HideToBattle()
        {
            DeckTrackerBtnMoveTo(_rootHidePst);
        }
        //==============================================================================
        internal void Init()
        {
            // Cleared first, so an early return leaves count updates disabled.
            _initSuccess = false;
            if (m_DeckTrackerUIRoot == null)
            {
                return;
            }

            (m_DeckTrackerUIRoot.transform as RectTransform).anchoredPosition = _rootHidePst;
            //==============================================
            int pointCnt = 7;
            m_PointDisBtnAry = new Button[pointCnt];
            m_PointClickImgAry = new Image[pointCnt];
            m_PointCntDisTextAry = new Text[pointCnt];
            m_PointCntChangeTextAry = new Text[pointCnt];

            // Expected layout: root children 0 to 6 are the slots, each carrying its Button and
            // its count Text as child 1, with the change Text as that Text's child 0. "roo_select"
            // holds one highlight Image per slot by index, and "info" holds the seven cards.
            Transform highLightRootTrsf = m_DeckTrackerUIRoot.transform.Find("roo_select");
            {
                Transform highPointRootTrsf;
                for (int i = 0; i < pointCnt; i++)
                {
                    // Copy of i for the listener; capturing i itself would make every button see
                    // the loop's final value of 7.
                    int index = i;
                    highPointRootTrsf = m_DeckTrackerUIRoot.transform.GetChild(i);
                    if (highLightRootTrsf != null)
                    {
                        m_PointClickImgAry[i] = highLightRootTrsf.GetChild(i).GetComponent<Image>();
                        m_PointClickImgAry[i].enabled = false;
                    }
                    m_PointCntDisTextAry[i] = highPointRootTrsf.GetChild(1).GetComponent<Text>();
                    m_PointCntDisTextAry[i].rectTransform.anchoredPosition = _disTextPst;
                    // Text and stored count both start at 0, so a first update to 0 is skipped.
                    m_PointCntDisTextAry[i].text = "0";

                    m_PointCntChangeTextAry[i] = m_PointCntDisTextAry[i].rectTransform.GetChild(0).GetComponent<Text>();
                    m_PointCntChangeTextAry[i].rectTransform.anchoredPosition = _changeChangeTopTextPst;

                    m_PointDisBtnAry[i] = highPointRootTrsf.GetComponent<Button>();
                    m_PointDisBtnAry[i].onClick.AddListener(delegate {
                        deckTrackerBtnClick(index);
                    });

                    _curDisplayCnt[i] = 0;
                }
            }
            //==============================
            m_CardDisRoot = m_DeckTrackerUIRoot.transform.Find("info").gameObject;
            m_DisCardAry = new UIGame42Card[7];
            for (int i = 0; i < 7; i++)
            {
                m_DisCardAry[i] = m_CardDisRoot.transform.GetChild(i).GetComponent<UIGame42Card>();
                m_DisCardAry[i].Init();
            }
            m_CardDisRoot.SetActive(false);
            //==============================
            if (m_FullScreenMaskBtn != null)
            {
                m_FullScreenMaskBtn.gameObject.SetActive(false);
                m_FullScreenMaskBtn.onClick.AddListener(fullScreenMaskClick);
            }
            
            // Set only after every lookup has succeeded; an exception above leaves it false.
            _initSuccess = true;
        }

        internal void HideToShop()
        {
            DeckTrackerBtnMoveTo(_rootHidePst);
        }

        /// <summary>
        /// Repeats Init's lookups and resets, but removes the listeners instead of adding them and
        /// leaves _initSuccess false, so count updates are ignored until Init runs again.
        /// </summary>
        internal void Uninit()
        {
            _initSuccess = false;
            if (m_DeckTrackerUIRoot == null)
            {
                return;
            }

            (m_DeckTrackerUIRoot.transform as RectTransform).anchoredPosition = _rootHidePst;
            //==============================================
            int pointCnt = 7;
            m_PointDisBtnAry = new Button[pointCnt];
            m_PointClickImgAry = new Image[pointCnt];
            m_PointCntDisTextAry = new Text[pointCnt];
            m_PointCntChangeTextAry = new Text[pointCnt];

            Transform highLightRootTrsf = m_DeckTrackerUIRoot.transform.Find("roo_select");
            {
                Transform highPointRootTrsf;
                for (int i = 0; i < pointCnt; i++)
                {
                    int index = i;
                    highPointRootTrsf = m_DeckTrackerUIRoot.transform.GetChild(i);
                    if (highLightRootTrsf != null)
                    {
                        m_PointClickImgAry[i] = highLightRootTrsf.GetChild(i).GetComponent<Image>();
                        m_PointClickImgAry[i].enabled = false;
                    }
                    m_PointCntDisTextAry[i] = highPointRootTrsf.GetChild(1).GetComponent<Text>();
                    m_PointCntDisTextAry[i].rectTransform.anchoredPosition = _disTextPst;
                    m_PointCntDisTextAry[i].text = "0";

                    m_PointCntChangeTextAry[i] = m_PointCntDisTextAry[i].rectTransform.GetChild(0).GetComponent<Text>();
                    m_PointCntChangeTextAry[i].rectTransform.anchoredPosition = _changeChangeTopTextPst;

                    m_PointDisBtnAry[i] = highPointRootTrsf.GetComponent<Button>();
                    // Clears every listener on the slot button, not only the one Init added.
                    m_PointDisBtnAry[i].onClick.RemoveAllListeners();

                    _curDisplayCnt[i] = 0;
                }
            }
            //==============================
            m_CardDisRoot = m_DeckTrackerUIRoot.transform.Find("info").gameObject;
            m_DisCardAry = new UIGame42Card[7];
            for (int i = 0; i < 7; i++)
            {
                m_DisCardAry[i] = m_CardDisRoot.transform.GetChild(i).GetComponent<UIGame42Card>();
                m_DisCardAry[i].Init();
            }
            m_CardDisRoot.SetActive(false);
            //==============================
            if (m_FullScreenMaskBtn != null)
            {
                m_FullScreenMaskBtn.gameObject.SetActive(false);
                m_FullScreenMaskBtn.onClick.RemoveListener(fullScreenMaskClick);
            }
            
            _initSuccess = false;
        }

        /// <summary>
        /// Shows or hides the whole panel without moving it.
        /// </summary>
        internal void SetDeckTrackerBtnActive(bool active)
        {
            if (m_DeckTrackerUIRoot != null)
            {
                m_DeckTrackerUIRoot.SetActive(active);
            }
        }

        private void DeckTrackerBtnMoveTo(Vector2 targetPst)
        {
            if (m_DeckTrackerUIRoot == null)
            {
                return;
            }

            // Killing without completion leaves the root where the old slide stopped, and the new
            // slide starts from there.
            if (_rootMoveTw != null)
            {
                _rootMoveTw.Kill(false);
            }

            // onRootMoveComplete clears the reference once the slide finishes.
            _rootMoveTw = (m_DeckTrackerUIRoot.transform as RectTransform).DOAnchorPos(targetPst, 1f).OnComplete(onRootMoveComplete);
        }
        
        private void onRootMoveComplete()
        {
            _rootMoveTw = null;
        }
        //==============================================================================
    }
}
