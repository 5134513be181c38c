/*
 * One item in the looping game carousel. It shows a name and selected and notice icons, and passes
 * pointer input to its parent InfiniteLoopView. A click asks the parent to show this item, drags
 * pass the pointer delta, and the end of a drag calls fDraging. While no parent is set, all
 * pointer input is ignored. The parent places the item through SetTransform.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 游戏轮播里的一个游戏 (对象名是游戏号)
/// </summary>
internal class InfiniteLoopViewItem : MonoBehaviour, IPointerClickHandler, IDragHandler, IEndDragHandler
{
    [SerializeField]
    private Text mNameText;

    [SerializeField]
    private GameObject mSelectedIcon;

    [SerializeField]
    private GameObject mNoticeIcon;

    internal int ItemIndex { get; set; }

    internal float Horizental { get; set; }

    internal int UsedIndex { get; set; }

    internal InfiniteLoopView ParentLoopView { get; set; }

    internal void SetName(string gameName)
    {
        mNameText.text = gameName;
    }

    internal void SetSelectedIconStatus(bool selected)
    {
        mSelectedIcon.SetActive(selected);
    }

    internal void SetNoticeIconStatus(bool notice)
    {
        mNoticeIcon.SetActive(notice);
    }

    internal void SetTransform(float x, float y, float scale, float depth, int count)
    {
        transform.localPosition = new Vector3(x, y, 0f);
        transform.localScale = new Vector3(scale, scale, 1f);
        // Depth is scaled by the item count to get the sibling order, so a larger depth draws
        // later. For example, depth 0.5 with 6 items gives index 3.
        transform.SetSiblingIndex(Mathf.RoundToInt(depth * count));
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (ParentLoopView != null)
        {
            ParentLoopView.SetShowItem(this);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (ParentLoopView != null)
        {
            ParentLoopView.OnDrag(eventData.delta);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (ParentLoopView != null)
        {
            ParentLoopView.fDraging();
        }
    }
}
