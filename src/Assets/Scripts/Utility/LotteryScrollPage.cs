/*
 * Base class for lottery record pages. Open, called by the subclass, builds the row pool, hooks
 * scrolling and the close button, registers for replies to the page's subcommand, and sends that
 * subcommand with an empty JSON body. Each reply returns the old rows to the pool and lets the
 * subclass turn the data into entries and a total height. It then resizes the content and runs a
 * visibility pass; scrolling runs the same pass.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 彩票的记录页: 打开时向服务器要记录 (页面的子命令), 应答排成行 (LotteryScrollItem); 只建看得见的行, 随滑动增减
/// </summary>
public abstract class LotteryScrollPage : MonoBehaviour
{
    [SerializeField]
    private ScrollRect mScrollRect;

    [SerializeField]
    private Button mCloseButton;

    private int mSubCommand;
    private LotteryItemPool mPool;
    private List<LotteryScrollItem> mItems = new List<LotteryScrollItem>();

    /// <summary>
    /// 页面打开: 行的预制体, 关闭键关掉 pageKey, 要记录 (子命令 subCommand)
    /// </summary>
    protected void Open(int subCommand, string pageKey, GameObject moneyPrefab, GameObject titlePrefab)
    {
        mSubCommand = subCommand;
        mPool = new LotteryItemPool(mScrollRect.content, moneyPrefab, titlePrefab);
        mScrollRect.onValueChanged.AddListener(OnScroll);
        mCloseButton.onClick.AddListener(() => MLPanelMgr.Close(pageKey));
        WsNetMgr.RegisterLogicTypeResponseListener(UIGame40Root.GameId, mSubCommand, OnRecords);
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, UIGame40Root.GameId, mSubCommand, "{}");
    }

    private void OnDestroy()
    {
        // Uses the subcommand stored by Open, so the same listener is removed.
        WsNetMgr.UnRegisterLogicTypeResponseListener(UIGame40Root.GameId, mSubCommand, OnRecords);
    }

    private void OnRecords(ShadowInfo info)
    {
        ClientProto.SC_CMD_GAME_MESSAGE msg = info.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
        foreach (LotteryScrollItem item in mItems)
        {
            // Old rows are returned before the list is replaced; otherwise they would stay on
            // screen with no entry owning them.
            mPool.Recycle(item);
        }
        mItems.Clear();
        float height = AddItems(msg.body.privatedata, mItems);
        RectTransform content = mScrollRect.content;
        // Content height comes from the subclass's total, so the scroll range matches the rows.
        content.sizeDelta = new Vector2(content.sizeDelta.x, height);
        // Runs a visibility pass at once, so the new rows appear without waiting for a scroll.
        OnScroll(mScrollRect.normalizedPosition);
    }

    private void OnScroll(Vector2 pos)
    {
        // View range in content coordinates: with the content scrolled up by 300 and a 600-high
        // viewport, top is -300 and bottom is -900.
        float top = -mScrollRect.content.anchoredPosition.y;
        mPool.ShowVisible(mItems, top, top - mScrollRect.viewport.rect.height, FillItem);
    }

    /// <summary>
    /// 应答 (privatedata) 的记录排成行加进 items, 返回行的总高
    /// </summary>
    protected abstract float AddItems(string privatedata, List<LotteryScrollItem> items);

    /// <summary>
    /// 看得见的行填上它的记录
    /// </summary>
    protected abstract void FillItem(LotteryScrollItem item);
}
