/*
 * Lottery bet history page. On Start it opens the base page with subcommand 2 and separate prefabs
 * for title and money rows. AddItems parses the JSON reply and lays out, for each period, a title
 * entry followed by one money entry per bet. Each entry starts at the running height left by the
 * one before, and the final running height becomes the content height. FillItem writes the period
 * totals into title rows and the bet number, stake and win into money rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 彩票的投注记录: 向服务器要记录 (子命令 2), 每期一个统计行, 其下是该期的注
/// </summary>
public class UIGame40HisBetList : LotteryScrollPage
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
        /// <summary>
        /// Bets of this period; AddItems treats null as empty.
        /// </summary>
        public ClientProto.oneBetHistory_Lottery[] betList;
    }

    [SerializeField]
    private GameObject mMoneyItemPrefab;

    [SerializeField]
    private GameObject mTitleItemPrefab;

    private void Start()
    {
        Open(SUBS_QUERY_BET_HISTORY, MLPanelMgr.Game40HisBetList, mMoneyItemPrefab, mTitleItemPrefab);
    }

    protected override float AddItems(string privatedata, List<LotteryScrollItem> items)
    {
        LotteryProto.SC_SUBS_QUERY_BET_HISTORY res = JsonUtility.FromJson<LotteryProto.SC_SUBS_QUERY_BET_HISTORY>(privatedata);
        float height = 0f;
        // A missing list gives no rows and a height of 0.
        foreach (GuessHistoryInfo history in res.historyList ?? new GuessHistoryInfo[0])
        {
            LotteryScrollItem title = new LotteryScrollItem(height, history);
            items.Add(title);
            // The running height becomes the negated bottom of the title. This is where the next
            // row starts and, after the last row, the value returned.
            height = -title.GetHistoryBottomY();
            foreach (ClientProto.oneBetHistory_Lottery bet in history.betList ?? new ClientProto.oneBetHistory_Lottery[0])
            {
                // A period without bets adds only its title row.
                LotteryScrollItem row = new LotteryScrollItem(height, bet, -1, LotteryItemPool.ItemType.Money);
                items.Add(row);
                height = -row.GetBottomY();
            }
        }
        return height;
    }

    protected override void FillItem(LotteryScrollItem item)
    {
        Transform row = item.go.transform;
        // Rows are told apart by tag: title rows read betHistoryInfo and money rows read
        // oneBetInfo.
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
