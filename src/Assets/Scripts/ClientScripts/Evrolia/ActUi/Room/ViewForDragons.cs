/*
 * Turns a horizontal ScrollRect into a paged carousel of ViewForDragonsItem children that snaps to
 * whole pages. InitView or MyStart must run first: they fetch the ScrollRect, size the content,
 * compute each page's normalized position and create one indicator dot per item. Drags, the left
 * and right buttons, dot clicks and item callbacks only change _curIndex and set _isDragEnd.
 * Update then eases horizontalNormalizedPosition toward that page every frame. While the content
 * scrolls, OnScrollChange works out the nearest page and the fraction between pages, forwards them
 * to every item through SmoothDrag, and highlights the matching dot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Evrolia
{
    [RequireComponent(typeof(ScrollRect))]
    internal sealed class ViewForDragons : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IEventSystemHandler
    {
        [SerializeField]
        private Button m_LeftPageButton;

        [SerializeField]
        private Button m_RightPageButton;

        /// <summary>
        /// Height assigned to the scroll content in Init; its width comes from the item count times
        /// the first item's width.
        /// </summary>
        [SerializeField]
        private float m_ContenHeight = 500;

        [SerializeField]
        private GameObject m_PointBtnPrefab;

        [SerializeField]
        private bool m_IsOpenRoomPage = true;

        private ScrollRect _scrollRect;

        private RectTransform _scrollContent;

        /// <summary>
        /// Fraction of one page a drag remainder must exceed to advance one more page.
        /// </summary>
        private float _nextPageCount = 0.33f;

        private float _startX;

        /// <summary>
        /// Lerp factor per second used by SmoothUpdatePos; higher values snap faster.
        /// </summary>
        private float _recoverSpeed = 4;

        /// <summary>
        /// Normalized scroll position of each page, i/(n-1). For 5 items that gives 0, 0.25, 0.5,
        /// 0.75 and 1.
        /// </summary>
        private float[] _normalizedForPage;

        /// <summary>
        /// Normalized distance between adjacent pages, 1/(n-1), or 1 when there is only one item.
        /// </summary>
        private float _normalizedForOneOffset;

        public int _curIndex;

        /// <summary>
        /// Page to start on; InitView and MyStart copy it into _curIndex, so set it before calling
        /// them.
        /// </summary>
        public int _willIndex;

        /// <summary>
        /// While true, Update keeps pulling the scroll position toward the page at _curIndex; a new
        /// drag clears it so the user has control.
        /// </summary>
        private bool _isDragEnd;

        private int _totalCount;

        private ViewForDragonsItem[] _items;

        private Button[] _pointBtns;

        // Evrolia.ViewForDragons
        public void MyOnDrag(PointerEventData eventData)
        {
            float width = _scrollRect.horizontalNormalizedPosition - _startX;
            if (Mathf.Abs(width) > _normalizedForOneOffset)
            {
                // Whole pages dragged are added first; the int cast truncates toward zero in both
                // directions.
                _curIndex += (int)(width / _normalizedForOneOffset);
            }
            width %= _normalizedForOneOffset;

            float f2 = _normalizedForOneOffset * _nextPageCount;
            if (Mathf.Abs(width) > f2)
            {
                if (width > 0)
                {
                    _curIndex += 1;
                }
                else if (width < 0)
                {
                    _curIndex -= 1;
                }
            }
            _curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);
            _isDragEnd = true;
            PointUpdate(_curIndex);
        }

        // Evrolia.ViewForDragons
        private void OnPointBtnClick(string idxStr)
        {
            int idx = 0;
            // The index comes from the dot's GameObject name, which Init sets to its position;
            // names that do not parse, or that fall out of range, are ignored.
            if (int.TryParse(idxStr, out idx) && 0 <= idx && idx < _pointBtns.Length)
            {
                PointUpdate(idx);
                _curIndex = idx;
                _isDragEnd = true;
            }
        }

        private void OnDestroy()
        {
            if (_scrollRect != null)
            {
                _scrollRect.onValueChanged.RemoveListener(OnScrollChange);
                _scrollRect = null;
            }
            if (_pointBtns != null)
            {
                for (int i = 0; i < _pointBtns.Length; ++i)
                {
                    _pointBtns[i].onClick.RemoveAllListeners();
                }
                _pointBtns = null;
            }
        }

        // Evrolia.ViewForDragons
        internal void MoveToTarget(int rank)
        {
            // Unlike ScrollToIndex's smooth path, this jumps the position directly; the snap flag
            // is still set so that Update finishes the tiny remaining gap and clears it.
            _curIndex = Mathf.Clamp(rank, 0, _totalCount - 1);
            _isDragEnd = true;
            _scrollRect.horizontalNormalizedPosition = _normalizedForPage[_curIndex];
            PointUpdate(_curIndex);
        }

        // Evrolia.ViewForDragons
        internal int GetIndex()
        {
            return this._curIndex;
        }

        // Evrolia.ViewForDragons
        internal int GetCurIndex()
        {
            return this._curIndex;
        }

        // Evrolia.ViewForDragons
        internal void ScrollToIndex(int index)
        {
            _curIndex = Mathf.Clamp(index, 0, _totalCount - 1);
            _isDragEnd = true;
            _scrollRect.horizontalNormalizedPosition = _normalizedForPage[_curIndex];
            PointUpdate(_curIndex);
        }

        // Evrolia.ViewForDragons
        private void SmoothUpdatePos()
        {
            if (_isDragEnd)
            {
                _curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);
                // Moving a fixed fraction of the remaining gap each frame gives an ease-out. At 60
                // fps that fraction is about 4/60, or 6.7%.
                float p = Mathf.Lerp(_scrollRect.horizontalNormalizedPosition, _normalizedForPage[_curIndex], _recoverSpeed * Time.deltaTime);
                _scrollRect.horizontalNormalizedPosition = p;

                // Within 0.00375 of the target, the position is pinned exactly onto the page and
                // snapping stops, so the lerp does not creep forever.
                if (Mathf.Abs(p - _normalizedForPage[_curIndex]) <= 0.00375f)
                {
                    _isDragEnd = false;
                    _scrollRect.horizontalNormalizedPosition = _normalizedForPage[_curIndex];
                }
            }
        }

        private void OnEnable()
        {
            if (m_LeftPageButton != null)
            {
                m_LeftPageButton.onClick.AddListener(LeftPage_Click);
            }

            if (m_RightPageButton != null)
            {
                m_RightPageButton.onClick.AddListener(RightPage_Click);
            }
        }

        private void Update()
        {
            SmoothUpdatePos();
        }

        // Evrolia.ViewForDragons
        private void PointUpdate(int value)
        {
            if (_pointBtns == null || 0 > value || value >= _pointBtns.Length)
                return;
            for (var i = 0; i < _pointBtns.Length; ++i)
            {
                if (i != value)
                {
                    // Each dot's first child is its selected marker: scale zero hides it and scale
                    // one shows it.
                    _pointBtns[i].transform.GetChild(0).transform.localScale = Vector3.zero;
                }
                else
                {
                    _pointBtns[i].transform.GetChild(0).transform.localScale = Vector3.one;
                }
            }
        }

        // Evrolia.ViewForDragons
        private void LeftPage_Click()
        {
            _curIndex -= 1;
            _curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);
            _isDragEnd = true;
        }

        // Evrolia.ViewForDragons
        private void RightPage_Click()
        {
            _curIndex += 1;
            _curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);
            _isDragEnd = true;
        }

        private void OnDisable()
        {
            if (m_LeftPageButton != null)
            {
                m_LeftPageButton.onClick.RemoveAllListeners();
            }

            if (m_RightPageButton != null)
            {
                m_RightPageButton.onClick.RemoveAllListeners();
            }
        }

        /// <summary>
        /// Example with 5 items (page spacing 0.25): a drag from 0.25 to 0.6 gives a width of 0.35.
        /// That adds 1 whole page, and the remainder of 0.1 exceeds 0.25*0.33 = 0.0825, so one more
        /// page is added. The result is clamped to the valid index range.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            float width = _scrollRect.horizontalNormalizedPosition - _startX;
            if (Mathf.Abs(width) > _normalizedForOneOffset)
            {
                _curIndex += (int)(width / _normalizedForOneOffset);
            }
            width %= _normalizedForOneOffset;

            float f2 = _normalizedForOneOffset * _nextPageCount;
            if (Mathf.Abs(width) > f2)
            {
                if (width > 0)
                {
                    _curIndex += 1;
                }
                else if (width < 0)
                {
                    _curIndex -= 1;
                }
            }
            _curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);
            _isDragEnd = true;
            PointUpdate(_curIndex);
        }

        public void MyOnBeginDrag(PointerEventData eventData)
        {
            _startX = _scrollRect.horizontalNormalizedPosition;
            _isDragEnd = false;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            _startX = _scrollRect.horizontalNormalizedPosition;
            _isDragEnd = false;
        }

        // Evrolia.ViewForDragons
        private void OnScrollChange(Vector2 value)
        {
            float f = value.x;
            // Positions at or past either end skip the page search and item updates entirely.
            if (f <= 0 || f >= 1f)
                return;
            int num = 0;
            float num2 = 0;
            for (int i = 1; i < _normalizedForPage.Length; ++i)
            {
                // Finds the segment between two adjacent pages that contains f. num2 is how far f
                // lies across it, from 0 to 1, and it stays that segment fraction even when num
                // rounds up to the right page.
                if (_normalizedForPage[i - 1] < f && f <= _normalizedForPage[i])
                {
                    float w = f - _normalizedForPage[i - 1];
                    num2 = w / _normalizedForOneOffset;
                    // The rounding cut-off sits slightly past the midpoint. For example, with 5
                    // items and f = 0.4, the segment runs from 0.25 to 0.5 and num2 = 0.6, which
                    // clears 0.5555, so num becomes 2.
                    if (num2 < 0.5555f)
                    {
                        num = i - 1;
                    }
                    else
                    {
                        num = i;
                    }
                    break;
                }
            }
            for (var i = 0; i < _items.Length; ++i)
            {
                _items[i].SmoothDrag(num, num2);
            }
            PointUpdate(num);
        }

        // Evrolia.ViewForDragons
        private void UpdateMyIndex(int value)
        {
            // Called back by an item with its own index: tapping a non-current item scrolls to it,
            // and tapping the current one asks the room UI to open that game.
            if (_curIndex != value)
            {
                value = Mathf.Clamp(value, 0, _totalCount);
                _curIndex = value;
                _isDragEnd = true;
            }
            else
            {
                if (UIRoomSlotMachine.GetInstance() != null)
                    UIRoomSlotMachine.GetInstance().OpenGameByIndex(value);
            }
        }

        // Evrolia.ViewForDragons
        internal void InitView()
        {
            _scrollRect = GetComponent<ScrollRect>();
            _scrollContent = _scrollRect.content;
            _scrollContent.anchoredPosition = Vector2.zero;
            _scrollRect.onValueChanged.AddListener(OnScrollChange);
            Init();

            _curIndex = _willIndex;
            _isDragEnd = true;
        }

        // Evrolia.ViewForDragons
        internal void MyStart()
        {
            _scrollRect = GetComponent<ScrollRect>();
            _scrollContent = _scrollRect.content;
            _scrollContent.anchoredPosition = Vector2.zero;
            _scrollRect.onValueChanged.AddListener(OnScrollChange);
            Init();

            _curIndex = _willIndex;
            _isDragEnd = true;
        }

        // Evrolia.ViewForDragons
        private void Init()
        {
            // Only active children are collected (includeInactive is false), so hidden items take
            // no page.
            _items = _scrollContent.GetComponentsInChildren<ViewForDragonsItem>(false);
            if (_items == null || _items.Length == 0)
                return;
            _totalCount = _items.Length;
            var itemWidth = _items[0].gameObject.GetComponent<RectTransform>().sizeDelta.x;
            _scrollContent.sizeDelta = new Vector2(_totalCount * itemWidth, m_ContenHeight);
            _normalizedForOneOffset = _totalCount > 1 ? 1f / (_totalCount - 1) : 1f;
            _normalizedForPage = new float[_items.Length];

            for (var i = 0; i < _items.Length; ++i)
            {
                _items[i].Init(i, (num) =>
                {
                    UpdateMyIndex(num);
                });
                _normalizedForPage[i] = _normalizedForOneOffset * i;
            }

            // Content starts at page 0 with items laid out for page 0, whatever _willIndex says;
            // the later snap then glides to the chosen page.
            _scrollRect.normalizedPosition = new Vector2(_normalizedForPage[0], 0);
            for (var i = 0; i < _items.Length; ++i)
            {
                _items[i].SmoothDrag(0, 0);
            }


            if (m_PointBtnPrefab != null)
            {
                _pointBtns = new Button[_totalCount];
                for (int i = 0; i < _totalCount; ++i)
                {
                    // Each dot is a clone placed beside the prefab under the same parent; the
                    // prefab itself is left as it is.
                    var btObj = GameObject.Instantiate(m_PointBtnPrefab, m_PointBtnPrefab.transform.parent);
                    btObj.transform.localScale = Vector3.one;
                    btObj.SetActive(true);
                    btObj.name = i.ToString();
                    _pointBtns[i] = btObj.GetComponent<Button>();
                    _pointBtns[i].GetComponent<Button>().onClick.AddListener(delegate ()
                    {
                        // The closure reads btObj.name when clicked, so the dot's index travels
                        // through its GameObject name.
                        OnPointBtnClick(btObj.name);
                    });
                }
                PointUpdate(0);
            }
        }
    }
}
