using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 彩票的投注记录: 向服务器要记录 (子命令 2), 每期一个统计行, 其下是该期的注; 只建看得见的行, 随滑动增减
/// </summary>
public class UIGame40HisBetList : MonoBehaviour
{
    private const int SUBS_QUERY_BET_HISTORY = 2;

    /// <summary>
    /// 一期的个人统计: 期号, 下注, 中奖, 行的种类 (大于 0 为标题行), 该期的注
    /// </summary>
    [Serializable]
    public class GuessHistoryInfo
    {
        public long issue;
        public long bet;
        public long reward;
        public int type;
        public ClientProto.oneBetHistory_Lottery[] betList;
    }

    [SerializeField]
    private ScrollRect mScrollRect;

    [SerializeField]
    private GameObject mMoneyItemPrefab;

    [SerializeField]
    private GameObject mTitleItemPrefab;

    [SerializeField]
    private Button mCloseButton;

    private LotteryItemPool mPool;
    private List<LotteryScrollItem> mItems = new List<LotteryScrollItem>();

    private void Start()
    {
        mPool = new LotteryItemPool(mScrollRect.content, mMoneyItemPrefab, mTitleItemPrefab);
        mScrollRect.onValueChanged.AddListener(OnScroll);
        mCloseButton.onClick.AddListener(() => MLPanelMgr.Close(MLPanelMgr.Game40HisBetList));
        WsNetMgr.RegisterLogicTypeResponseListener(UIGame40Root.GameId, SUBS_QUERY_BET_HISTORY, OnBetHistory);
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, UIGame40Root.GameId, SUBS_QUERY_BET_HISTORY, "{}");
    }

    private void OnDestroy()
    {
        WsNetMgr.UnRegisterLogicTypeResponseListener(UIGame40Root.GameId, SUBS_QUERY_BET_HISTORY, OnBetHistory);
    }

    private void OnBetHistory(ShadowInfo info)
    {
        ClientProto.SC_CMD_GAME_MESSAGE msg = info.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
        LotteryProto.SC_SUBS_QUERY_BET_HISTORY res = JsonUtility.FromJson<LotteryProto.SC_SUBS_QUERY_BET_HISTORY>(msg.body.privatedata);
        foreach (LotteryScrollItem item in mItems)
        {
            mPool.Recycle(item);
        }
        mItems.Clear();
        float height = 0f;
        foreach (GuessHistoryInfo history in res.historyList ?? new GuessHistoryInfo[0])
        {
            LotteryScrollItem title = new LotteryScrollItem(height, history);
            mItems.Add(title);
            height = -title.GetHistoryBottomY();
            foreach (ClientProto.oneBetHistory_Lottery bet in history.betList ?? new ClientProto.oneBetHistory_Lottery[0])
            {
                LotteryScrollItem row = new LotteryScrollItem(height, bet, -1, LotteryItemPool.ItemType.Money);
                mItems.Add(row);
                height = -row.GetBottomY();
            }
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
        if (item.tag == LotteryItemPool.ItemType.Title)
        {
            row.Find("TextIssue").GetComponent<Text>().text = item.betHistoryInfo.issue.ToString();
            row.Find("TextBet").GetComponent<Text>().text = MoneyUtil.FormatMoney(item.betHistoryInfo.bet);
            row.Find("TextReward").GetComponent<Text>().text = MoneyUtil.FormatMoney(item.betHistoryInfo.reward);
        }
        else
        {
            row.Find("TextNumber").GetComponent<Text>().text = item.oneBetInfo.betNumber;
            row.Find("TextBet").GetComponent<Text>().text = MoneyUtil.FormatMoney(item.oneBetInfo.betJetton);
            row.Find("TextReward").GetComponent<Text>().text = MoneyUtil.FormatMoney(item.oneBetInfo.reward);
        }
    }
}
