/*
 * Recycles row objects for a scrolling list, with one prefab and one stack of free rows for each
 * entry kind. ShowVisible walks every entry and gives a row to each visible entry that lacks one,
 * reusing a free row before instantiating under the content. It then places the row at the entry's
 * y and lets the caller fill it. Rows of entries that are out of view go back to their stack
 * through Recycle.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 彩票记录列表的行物体池: 只为看得见的条目 (LotteryScrollItem) 取出行物体, 滑出视野的放回池中
/// </summary>
public class LotteryItemPool
{
    /// <summary>
    /// 行的种类: 金额行, 标题行
    /// </summary>
    public enum ItemType
    {
        Money,
        Title,
    }

    private Transform mContent;
    private Dictionary<ItemType, GameObject> mPrefabs = new Dictionary<ItemType, GameObject>();
    /// <summary>
    /// Inactive rows for each kind; a row returns only to the stack of its entry's tag, so the
    /// kinds never mix.
    /// </summary>
    private Dictionary<ItemType, Stack<GameObject>> mFree = new Dictionary<ItemType, Stack<GameObject>>();

    public LotteryItemPool(Transform content, GameObject moneyPrefab, GameObject titlePrefab)
    {
        mContent = content;
        mPrefabs[ItemType.Money] = moneyPrefab;
        mPrefabs[ItemType.Title] = titlePrefab;
        mFree[ItemType.Money] = new Stack<GameObject>();
        mFree[ItemType.Title] = new Stack<GameObject>();
    }

    /// <summary>
    /// 视野 (内容坐标, 由上 viewTop 到下 viewBottom) 里的条目取出行物体并由 fill 填写, 视野外的放回
    /// </summary>
    public void ShowVisible(List<LotteryScrollItem> items, float viewTop, float viewBottom, System.Action<LotteryScrollItem> fill)
    {
        for (int i = 0; i < items.Count; i++)
        {
            LotteryScrollItem item = items[i];
            // Visible when any one of the entry's three range tests holds.
            bool visible = item.IsTopInView(viewTop, viewBottom) || item.IsCrossingView(viewTop, viewBottom) || item.IsBottomInView(viewTop, viewBottom);
            if (visible && item.go == null)
            {
                item.go = mFree[item.tag].Count > 0 ? mFree[item.tag].Pop() : Object.Instantiate(mPrefabs[item.tag], mContent);
                // Rows are renamed to the entry's list position each time they are handed out.
                item.go.name = i.ToString();
                item.go.transform.localPosition = new Vector3(0f, item.y, 0f);
                item.go.SetActive(true);
                // fill runs only when a row is newly assigned, not for entries that already had
                // one.
                fill(item);
            }
            else if (!visible && item.go != null)
            {
                Recycle(item);
            }
        }
    }

    /// <summary>
    /// 条目的行物体放回池中
    /// </summary>
    public void Recycle(LotteryScrollItem item)
    {
        if (item.go == null)
        {
            return;
        }
        item.go.SetActive(false);
        mFree[item.tag].Push(item.go);
        item.go = null;
    }
}
