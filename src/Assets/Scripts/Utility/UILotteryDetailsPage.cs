using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 彩票的开奖详情: 向服务器要各期的开奖号码 (子命令 3), 一行一个奖项; 只建看得见的行, 随滑动增减
/// </summary>
public class UILotteryDetailsPage : MonoBehaviour
{
    private const int SUBS_QUERY_LOTTERY_DETAIL = 3;

    /// <summary>
    /// 大奖详情的一行: 行的种类 (大于 0 为头奖行), 期号, 奖项, 号码
    /// </summary>
    [Serializable]
    public class LotteryDetailInfo
    {
        public int type;
        public long issue;
        public string prize;
        public string number;
    }

    [SerializeField]
    private ScrollRect mScrollRect;

    [SerializeField]
    private GameObject mItemPrefab;

    [SerializeField]
    private Button mCloseButton;

    private LotteryItemPool mPool;
    private List<LotteryScrollItem> mItems = new List<LotteryScrollItem>();

    private void Start()
    {
        mPool = new LotteryItemPool(mScrollRect.content, mItemPrefab, mItemPrefab);
        mScrollRect.onValueChanged.AddListener(OnScroll);
        mCloseButton.onClick.AddListener(() => MLPanelMgr.Close(MLPanelMgr.LotteryDetails));
        WsNetMgr.RegisterLogicTypeResponseListener(UIGame40Root.GameId, SUBS_QUERY_LOTTERY_DETAIL, OnLotteryDetail);
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, UIGame40Root.GameId, SUBS_QUERY_LOTTERY_DETAIL, "{}");
    }

    private void OnDestroy()
    {
        WsNetMgr.UnRegisterLogicTypeResponseListener(UIGame40Root.GameId, SUBS_QUERY_LOTTERY_DETAIL, OnLotteryDetail);
    }

    private void OnLotteryDetail(ShadowInfo info)
    {
        ClientProto.SC_CMD_GAME_MESSAGE msg = info.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
        LotteryProto.SC_SUBS_QUERY_LOTTERY_DETAIL res = JsonUtility.FromJson<LotteryProto.SC_SUBS_QUERY_LOTTERY_DETAIL>(msg.body.privatedata);
        foreach (LotteryScrollItem item in mItems)
        {
            mPool.Recycle(item);
        }
        mItems.Clear();
        float height = 0f;
        foreach (LotteryDetailInfo detail in res.detailList ?? new LotteryDetailInfo[0])
        {
            LotteryScrollItem row = new LotteryScrollItem(height, detail);
            mItems.Add(row);
            height = -row.GetDetailBottomY();
        }
        RectTransform content = mScrollRect.content;
        content.sizeDelta = new Vector2(content.sizeDelta.x, height);
        OnScroll(mScrollRect.normalizedPosition);
    }

    private void OnScroll(Vector2 pos)
    {
        float top = -mScrollRect.content.anchoredPosition.y;
        mPool.ShowVisible(mItems, top, top - mScrollRect.viewport.rect.height, FillItem);
    }

    private void FillItem(LotteryScrollItem item)
    {
        Transform row = item.go.transform;
        row.Find("TextIssue").GetComponent<Text>().text = item.lotteryDetailInfo.issue.ToString();
        row.Find("TextPrize").GetComponent<Text>().text = item.lotteryDetailInfo.prize;
        row.Find("TextNumber").GetComponent<Text>().text = item.lotteryDetailInfo.number;
    }
}
