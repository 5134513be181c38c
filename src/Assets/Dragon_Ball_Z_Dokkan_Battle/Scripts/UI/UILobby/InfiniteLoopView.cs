/*
 * Lays out a ring of child menu items along one axis by passing a single scroll value through
 * position, scale and depth curves. Players scroll it by dragging or with the buttons, and can
 * open the centered item's lobby. Start removes children that the login data does not allow, then
 * Init runs after a short delay, gives each remaining item a fixed offset (Horizental) and snaps
 * the start item to the center. Drags move the scroll value at once through SetMoveValue, while
 * fDraging, the buttons and SetShowItem set a tween target that Update plays through
 * SetMoveProgress. _bCanChangeItemStatus blocks new selections until a tween ends, and _curItem
 * carries the selected icon.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;


/// <summary>
/// Item GameObject names serve as lobby identifiers: they are matched against login data and passed
/// to ChangeLobby.
/// </summary>
internal class InfiniteLoopView : MonoBehaviour
{
    internal enum SliderFace
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// Set by the most recent Awake and cleared in OnDestroy.
    /// </summary>
    internal static InfiniteLoopView Instance { get; private set; }

    /// <summary>
    /// Items in child order; ItemIndex is the position in this list, and the left/right buttons
    /// wrap around it.
    /// </summary>
    protected List<InfiniteLoopViewItem> m_ItemLst = new List<InfiniteLoopViewItem>();
    /// <summary>
    /// The same items, re-sorted by local position on each UpdateOrder so that UsedIndex holds each
    /// item's on-screen rank.
    /// </summary>
    protected List<InfiniteLoopViewItem> m_ItemSortedLst = new List<InfiniteLoopViewItem>();

    /// <summary>
    /// Curve-input distance between neighbouring items, set in Init to 1/count rounded to four
    /// decimals: 5 items give 0.2 and 3 give 0.3333.
    /// </summary>
    protected float _fFactor = 0.2f;

    [SerializeField]
    private AnimationCurve m_PositionCurve = new AnimationCurve(new Keyframe(0, -0.5f), new Keyframe(1f, 0.5f));

    [SerializeField]
    protected AnimationCurve m_ScaleCurve = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(0.5f, 1f));

    [SerializeField]
    private AnimationCurve m_DepthCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1f), new Keyframe(1f, 0));

    [SerializeField]
    protected float m_fXIntervalWidth = 200f;                                                                   //Item占用的区域Width

    [SerializeField]
    protected float m_fYIntervalWidth = 250f;

    [SerializeField]
    protected Button m_LeftButton;

    [SerializeField]
    protected Button m_RightButton;

    /// <summary>
    /// Set in Init to the interval width times the item count, so 5 items at 200 give 1000 and the
    /// default position curve maps inputs 0 to 1 onto -500 to 500.
    /// </summary>
    protected float _fTotalHorizontalWIdth = 600f;                                                               //总的滑动区域Width

    [SerializeField]
    private float m_fLerpTime = 0.2f;

    [SerializeField]
    protected bool m_bIsTweenNow = true;

    /// <summary>
    /// Cleared when fDraging or SetShowItem starts a tween and set again only when SetMoveProgress
    /// finishes, so a new selection cannot start mid-tween.
    /// </summary>
    protected bool _bCanChangeItemStatus = true;

    [HeaderAttribute("The slider face")]
    [SpaceAttribute(10)]
    [SerializeField]
    protected InfiniteLoopView.SliderFace m_enSliderFace;

    [SerializeField]
    protected float m_fCurHorizontalValue = 0.5f;

    [SerializeField]
    private float m_fOriginHorizontalValue = 0.1f;

    [SerializeField]
    private float m_fMoveFactor = 0.005f;

    [SerializeField]
    protected int m_iStartIndex = 0;

    [SerializeField]
    protected float m_fYFixedValue = 0;

    [SerializeField]
    protected float m_fXFixedValue = 0;

    private float _fCurDuringTime = 0;

    protected int _iCurIndex = 0;

    protected InfiniteLoopViewItem _curItem;

    private InfiniteLoopViewItem _preItem;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (m_LeftButton)
        {
            m_LeftButton.onClick.RemoveListener(OnLeftMoveBtnClick);
        }
        if (m_RightButton)
        {
            m_RightButton.onClick.RemoveListener(OnRightMoveBtnClick);
        }

        Instance = null;
    }

    private void Update()
    {
        if (m_bIsTweenNow)
        {
            SetMoveProgress();
        }
    }

    internal virtual void Init()
    {
        // Rebuilds the list from the current children.
        m_ItemLst.Clear();
        m_ItemLst.AddRange(GetComponentsInChildren<InfiniteLoopViewItem>());

        // Must run before the clamp below because it sets m_iStartIndex from login data.
        if (m_ItemLst.Count > 0)
        {
            UpdateNoticeState();
        }

        int iCount = m_ItemLst.Count;
        if (iCount <= 0)
        {
            return;
        }

        _fFactor = Mathf.RoundToInt((1f / (float)iCount) * 10000f) * 0.0001f;

        // Middle slot: 5 items give 2, and an even count takes the lower middle, so 4 items give
        // 1.
        _iCurIndex = iCount / 2;
        if (iCount % 2 == 0)
        {
            _iCurIndex = iCount / 2 - 1;
        }
        int iFactor = 0;

        // Walks backwards so higher indexes get larger offsets: with 5 items, indexes 4..0 get
        // 0.4, 0.2, 0, -0.2, -0.4; with 4 items, indexes 3..0 get 0.25, 0, -0.25, -0.5.
        for (int i = iCount - 1; i >= 0; i--)
        {
            m_ItemLst[i].ItemIndex = i;
            m_ItemLst[i].Horizental = _fFactor * (_iCurIndex - iFactor);
            m_ItemLst[i].SetSelectedIconStatus(false);
            m_ItemLst[i].ParentLoopView = this;
            iFactor++;
        }

        // Also turns the -1 from an unmatched centerGameId into 0.
        m_iStartIndex = Mathf.Clamp(m_iStartIndex, 0, m_ItemLst.Count - 1);

        // Sorting a separate copy leaves m_ItemLst in child order, which the buttons rely on.
        m_ItemSortedLst = new List<InfiniteLoopViewItem>(m_ItemLst.ToArray());

        if (m_enSliderFace == SliderFace.Horizontal)
        {
            _fTotalHorizontalWIdth = m_fXIntervalWidth * iCount;
        }
        else
        {
            _fTotalHorizontalWIdth = m_fYIntervalWidth * iCount;
        }

        _curItem = m_ItemLst[m_iStartIndex];
        // Puts the start item's curve input at exactly 0.5, the center: with 5 items and start
        // index 1 (offset -0.2), the value is 0.7.
        m_fCurHorizontalValue = 0.5f - _curItem.Horizental;

        SetMoveValue(0, m_fCurHorizontalValue);

        if (m_LeftButton)
        {
            m_LeftButton.onClick.AddListener(OnLeftMoveBtnClick);
        }
        if (m_RightButton)
        {
            m_RightButton.onClick.AddListener(OnRightMoveBtnClick);
        }
    }

    /// <summary>
    /// Re-sorts by current position, then returns how many ranks apart the two items are on screen,
    /// never negative; SetShowItem multiplies this by _fFactor.
    /// </summary>
    protected virtual int Compare(InfiniteLoopViewItem a, InfiniteLoopViewItem b)
    {
        UpdateOrder();
        int res = Mathf.Abs(b.UsedIndex) - Mathf.Abs(a.UsedIndex);
        return Mathf.Abs(res);
    }

    /// <summary>
    /// Ascending local X, so UsedIndex 0 is the leftmost item.
    /// </summary>
    private static int CompareX(InfiniteLoopViewItem a, InfiniteLoopViewItem b)
    {
        Vector3 aV = a.transform.localPosition;

        return aV.x.CompareTo(b.transform.localPosition.x);
    }

    private static int CompareY(InfiniteLoopViewItem a, InfiniteLoopViewItem b)
    {
        Vector3 aV = a.transform.localPosition;

        return aV.y.CompareTo(b.transform.localPosition.y);
    }

    /// <summary>
    /// Previous item in list order, wrapping from the first to the last; ignored mid-tween.
    /// </summary>
    protected virtual void OnLeftMoveBtnClick()
    {
        if (!_bCanChangeItemStatus)
        {
            return;
        }

        int iIndex = _curItem.ItemIndex - 1;
        if (iIndex < 0)
        {
            iIndex = m_ItemLst.Count - 1;
        }
        SetShowItem(m_ItemLst[iIndex]);
    }

    /// <summary>
    /// Next item in list order, wrapping from the last to the first; ignored mid-tween.
    /// </summary>
    protected virtual void OnRightMoveBtnClick()
    {
        if (!_bCanChangeItemStatus)
        {
            return;
        }

        int iIndex = _curItem.ItemIndex + 1;
        if (iIndex > m_ItemLst.Count - 1)
        {
            iIndex = 0;
        }
        SetShowItem(m_ItemLst[iIndex]);
    }

    protected virtual void UpdateOrder()
    {
        if (m_enSliderFace == SliderFace.Horizontal)
        {
            m_ItemSortedLst.Sort(delegate(InfiniteLoopViewItem a, InfiniteLoopViewItem b)
            {
                return CompareX(a, b);
            });
        }
        else
        {
            m_ItemSortedLst.Sort(delegate(InfiniteLoopViewItem a, InfiniteLoopViewItem b)
            {
                return CompareY(a, b);
            });
        }

        for (int i = 0; i < m_ItemSortedLst.Count; i++)
        {
            m_ItemSortedLst[i].UsedIndex = i;
        }
    }

    /// <summary>
    /// Moves at once, with no tween, using only the slide-axis component: a drag of 100 with
    /// _fFactor 0.2 and move factor 0.005 adds 0.1 to the scroll value.
    /// </summary>
    internal virtual void OnDrag(Vector2 vec2)
    {
        float fDelta = 0f;
        if (m_enSliderFace == SliderFace.Horizontal)
        {
            fDelta = vec2.x;
        }
        else
        {
            fDelta = vec2.y;
        }

        if (Mathf.Abs(fDelta) > 0)
        {
            m_fCurHorizontalValue += fDelta * _fFactor * m_fMoveFactor;
            SetMoveValue(0f, m_fCurHorizontalValue);
        }
    }

    internal void StopMove()
    {
        m_bIsTweenNow = false;
    }

    /// <summary>
    /// Each item's curve input is fValue plus its offset: at fValue 0.7, the item at -0.2 evaluates
    /// at 0.5 and lands in the center at full default scale and depth.
    /// </summary>
    internal virtual void UpdateItemUI(float fValue)
    {
        for (int i = 0; i < m_ItemLst.Count; i++)
        {
            float postionValue = GetPositionCumVle(fValue, m_ItemLst[i].Horizental);
            float scaleValue = GetScaleCumVle(fValue, m_ItemLst[i].Horizental);
            float depthValue = GetDepth(fValue, m_ItemLst[i].Horizental);
            if (m_enSliderFace == SliderFace.Horizontal)
            {
                m_ItemLst[i].SetTransform(postionValue, m_fYFixedValue, scaleValue, depthValue, m_ItemLst.Count);
            }
            else
            {
                m_ItemLst[i].SetTransform(m_fXFixedValue, postionValue, scaleValue, depthValue, m_ItemLst.Count);
            }
        }
    }

    internal virtual void fDraging()
    {
        int itemIndex = 0;
        // Fractional part, keeping the sign: 1.63 gives 0.63 and -1.3 gives -0.3.
        float fDeltaValue = m_fCurHorizontalValue - (int)m_fCurHorizontalValue;

        float fMinDis = float.MaxValue;
        float targetValue = 0.5f * (m_fCurHorizontalValue >= 0 ? 1 : -1);

        // Picks the item whose distance from center best matches the fraction: with 5 items and
        // value 0.63, |0.5 - h| is 0.1, 0.3, 0.5, 0.7, 0.9, so the item at -0.2 wins (0.7, off by
        // 0.07).
        for (int i = 0; i < m_ItemLst.Count; i++)
        {
            float dis = Mathf.Abs(Mathf.Abs(fDeltaValue) - Mathf.Abs(targetValue - m_ItemLst[i].Horizental));
            if (dis < fMinDis)
            {
                itemIndex = i;

                fMinDis = dis;
            }
        }

        m_fOriginHorizontalValue = m_fCurHorizontalValue;
        // Keeps the whole part and adds the chosen item's distance from center; in that example, 0
        // + 0.7 = 0.7 puts its curve input at 0.5.
        float curTargetValue = (int)m_fCurHorizontalValue + (targetValue - m_ItemLst[itemIndex].Horizental);

        _preItem = _curItem;
        _curItem = m_ItemLst[itemIndex];

        SetMoveValue(m_fOriginHorizontalValue, curTargetValue, true);

        _bCanChangeItemStatus = false;
    }

    internal virtual void SetShowItem(InfiniteLoopViewItem item)
    {
        if (!_bCanChangeItemStatus)
        {
            return;
        }

        // Selecting the already-centered item while idle counts as a click and opens its lobby.
        if (_curItem == item)
        {
            if (!m_bIsTweenNow)
            {
                OnClickItem(item.gameObject.name);
            }
            return;
        }

        _bCanChangeItemStatus = false;

        _preItem = _curItem;
        _curItem = item;

        // Position-curve output at the center input, scaled to width; this is 0 with the default
        // curve.
        float fbounds = m_PositionCurve.Evaluate(0.5f) * _fTotalHorizontalWIdth;

        // True when the item sits past the center on the positive side, so the scroll value must
        // decrease to bring it in.
        bool bIsFarLeft = false;
        if (m_enSliderFace == SliderFace.Horizontal)
        {
            if (item.transform.localPosition.x > fbounds)
            {
                bIsFarLeft = true;
            }
        }
        else
        {
            if (item.transform.localPosition.y > fbounds)
            {
                bIsFarLeft = true;
            }
        }

        // With 5 items, moving from rank 2 to rank 4 gives 2.
        int courrentIndex = Compare(_preItem, _curItem);

        float fTargetValue = 0;
        // In that example the target offset is -0.2 * 2 = -0.4, which moves the item's curve input
        // from 0.9 to 0.5.
        if (bIsFarLeft)
        {
            fTargetValue = -_fFactor * courrentIndex;
        }
        else
        {
            fTargetValue = _fFactor * courrentIndex;
        }

        float fOriginValue = m_fCurHorizontalValue;
        SetMoveValue(fOriginValue, m_fCurHorizontalValue + fTargetValue, true);
    }

    internal void OnClickItem(string itemName)
    {
        if (m_bIsTweenNow)
        {
            return;
        }

        // The sound plays before the move check, so a refused move still plays it.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.MoveMenu);

        if(!IsMoveConsiderEvent(itemName)) return;

        // Passes the item name to whichever lobby singleton exists, checking UILobby first.
        if (UILobby.Instance != null)
        {
            UILobby.Instance.ChangeLobby(itemName);
        }
        else if (UILobbyForVerticalReal.Instance != null)
        {
            UILobbyForVerticalReal.Instance.ChangeLobby(itemName);
        }
    }

    /// <summary>
    /// Does nothing when showChips is null or empty. Otherwise item "17" survives if showChips
    /// holds any of 17 to 21. Items "4" to "7" and names ending "_dontdestroy" always survive, and
    /// any other item survives only if its name equals a showChips entry as text.
    /// </summary>
    void UpdateFreeGachaState()
    {
        if (LMMonoSingleton<LoginManager>.GetInstance().showChips == null ||
             LMMonoSingleton<LoginManager>.GetInstance().showChips.Length == 0)
        {
            return;
        }

        InfiniteLoopViewItem[] items = GetComponentsInChildren<InfiniteLoopViewItem>();
        if (items != null)
        {
            bool bIsFind = false;
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].gameObject.name == "17")
                {
                    bIsFind = false;
                    for (int j = 0; j < LMMonoSingleton<LoginManager>.GetInstance().showChips.Length; j++)
                    {
                        if (LMMonoSingleton<LoginManager>.GetInstance().showChips[j] == 17
                             || LMMonoSingleton<LoginManager>.GetInstance().showChips[j] == 18
                             || LMMonoSingleton<LoginManager>.GetInstance().showChips[j] == 19
                             || LMMonoSingleton<LoginManager>.GetInstance().showChips[j] == 20
                             || LMMonoSingleton<LoginManager>.GetInstance().showChips[j] == 21)
                        {
                            bIsFind = true;
                            break;
                        }
                    }
                }
                else if (items[i].gameObject.name != "4" &&
                     items[i].gameObject.name != "5" &&
                     items[i].gameObject.name != "6" &&
                     items[i].gameObject.name != "7" &&
                     !items[i].gameObject.name.EndsWith("_dontdestroy"))
                {
                    bIsFind = false;
                    for (int j = 0; j < LMMonoSingleton<LoginManager>.GetInstance().showChips.Length; j++)
                    {
                        if (LMMonoSingleton<LoginManager>.GetInstance().showChips[j].ToString().Equals(items[i].gameObject.name))
                        {
                            bIsFind = true;
                            break;
                        }
                    }
                }
                else
                {
                    bIsFind = true;
                }

                if (!bIsFind)
                {
                    // Destroy completes after the current frame, which is why Start delays Init.
                    Destroy(items[i].gameObject);
                }
            }
        }
    }

    protected void UpdateNoticeState()
    {
        // Clears every notice icon first, so only items named in showNew end up showing one.
        m_ItemLst.ForEach(delegate(InfiniteLoopViewItem item)
        {
            item.SetNoticeIconStatus(false);
        });

        if (LMMonoSingleton<LoginManager>.GetInstance().showNew != null)
        {
            for (int i = 0; i < LMMonoSingleton<LoginManager>.GetInstance().showNew.Length; i++)
            {
                string strOptionName = LMMonoSingleton<LoginManager>.GetInstance().showNew[i].ToString();
                InfiniteLoopViewItem noticeItem = m_ItemLst.Find(delegate(InfiniteLoopViewItem item)
                {
                    return item.gameObject.name.CompareTo(strOptionName) == 0;
                });
                if (noticeItem != null)
                {
                    noticeItem.SetNoticeIconStatus(true);
                }
            }
        }

        string strLastLobbyName = LMMonoSingleton<LoginManager>.GetInstance().centerGameId.ToString();
        // Yields -1 when no item matches; Init clamps that to 0.
        m_iStartIndex = m_ItemLst.FindIndex(delegate(InfiniteLoopViewItem item)
        {
            return item.name.CompareTo(strLastLobbyName) == 0;
        });
    }

    // 指定した名前のアイテムに移動できるか
    bool IsMoveConsiderEvent(string lobbyName)
    {
        bool bRes = true;

        // すでにゲームを開催中の場合は、を開催中以外(ホーム)に移動できないように
        if (!String.IsNullOrEmpty(LMMonoSingleton<LobbyManager>.GetInstance().GameName) &&
            lobbyName.CompareTo(LMMonoSingleton<LobbyManager>.GetInstance().GameName) != 0)
        {
            // Refuses the move with a message box naming the running game; the result is true when
            // no game is running or lobbyName is that game.
            string txt = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_STILL_AT_GAME);
            txt = txt.Replace("{GAMENAME}", GameNameUtil.GetDisplayName(LMMonoSingleton<LobbyManager>.GetInstance().GameName));

            GameManager.ShowMessage(txt, GameManager.MessageType.enType_Box, string.Empty);
            bRes = false;
        }

        return bRes;
    }

    void Start()
    {
        UpdateFreeGachaState();

        // By the time Init runs, the items destroyed above are gone from GetComponentsInChildren.
        Invoke("Init", 0.01f);
    }

    #region Item position, scale, depth
    protected float GetDepth(float v0, float v1)
    {
        float res = m_DepthCurve.Evaluate(v0 + v1);
        return res;
    }

    protected float GetScaleCumVle(float v0, float v1)
    {
        float res = m_ScaleCurve.Evaluate(v0 + v1);
        return res;
    }

    protected float GetPositionCumVle(float v0, float v1)
    {
        // Curve output times total width: with 5 items at 200, an input of 1 gives 500 under the
        // default curve.
        float res = m_PositionCurve.Evaluate(v0 + v1) * _fTotalHorizontalWIdth;

        return res;
    }
    #endregion
    /// <summary>
    /// Without useMove, applies targetValue at once: it re-sorts, lays out, refreshes icons and
    /// ends any tween, but does not write m_fCurHorizontalValue, so callers set it first. With
    /// useMove, it stores the start and end values and resets the timer so Update plays the tween.
    /// </summary>
    protected void SetMoveValue(float originValue, float targetValue, bool useMove = false)
    {
        if (!useMove)
        {
            UpdateOrder();

            m_fOriginHorizontalValue = targetValue;

            UpdateItemUI(targetValue);
            UpdateAbleItem();
        }
        else
        {
            m_fOriginHorizontalValue = originValue;
            m_fCurHorizontalValue = targetValue;
            _fCurDuringTime = 0f;
        }

        m_bIsTweenNow = useMove;
    }

    void SetMoveProgress()
    {
        if (m_fLerpTime <= 0f)
        {
            Debug.LogError("lerp time must more than 0");
            m_bIsTweenNow = false;
            return;
        }

        _fCurDuringTime += Time.deltaTime;
        if (_fCurDuringTime > m_fLerpTime)
        {
            _fCurDuringTime = m_fLerpTime;
        }

        // Linear progress: with the default 0.2 s duration, 0.05 s in shows 25% of the way from
        // origin to target.
        float fPrecent = _fCurDuringTime / m_fLerpTime;
        float targetVal = Mathf.Lerp(m_fOriginHorizontalValue, m_fCurHorizontalValue, fPrecent);
        UpdateItemUI(targetVal);

        // Only at the end are new selections allowed again and _curItem's selected icon shown.
        if (_fCurDuringTime >= m_fLerpTime)
        {
            _bCanChangeItemStatus = true;
            m_bIsTweenNow = false;
            UpdateAbleItem();
        }
    }
    /// <summary>
    /// Clears every selected icon, then sets it on _curItem alone.
    /// </summary>
    void UpdateAbleItem()
    {
        if (m_ItemLst == null)
        {
            return;
        }

        for (int i = 0; i < m_ItemLst.Count; i++)
        {
            m_ItemLst[i].SetSelectedIconStatus(false);
        }

        if (_curItem != null)
        {
            _curItem.SetSelectedIconStatus(true);
        }
    }
}
