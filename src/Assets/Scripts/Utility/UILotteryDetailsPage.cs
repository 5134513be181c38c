/*
 * Lottery draw details page. Start opens the base page with subcommand 3 and one prefab for both
 * row kinds. AddItems parses the JSON reply into one entry per detail, each starting where the
 * previous one ended, and returns the final height. FillItem writes the issue, prize and number
 * into the row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 彩票的开奖详情: 向服务器要各期的开奖号码 (子命令 3), 一行一个奖项
/// </summary>
public class UILotteryDetailsPage : LotteryScrollPage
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
    private GameObject mItemPrefab;

    private void Start()
    {
        // The same prefab is passed for both kinds, so entries with either tag get the same row
        // layout.
        Open(SUBS_QUERY_LOTTERY_DETAIL, MLPanelMgr.LotteryDetails, mItemPrefab, mItemPrefab);
    }

    protected override float AddItems(string privatedata, List<LotteryScrollItem> items)
    {
        LotteryProto.SC_SUBS_QUERY_LOTTERY_DETAIL res = JsonUtility.FromJson<LotteryProto.SC_SUBS_QUERY_LOTTERY_DETAIL>(privatedata);
        float height = 0f;
        // A missing list gives no rows and a height of 0.
        foreach (LotteryDetailInfo detail in res.detailList ?? new LotteryDetailInfo[0])
        {
            LotteryScrollItem row = new LotteryScrollItem(height, detail);
            items.Add(row);
            height = -row.GetDetailBottomY();
        }
        return height;
    }

    protected override void FillItem(LotteryScrollItem item)
    {
        Transform row = item.go.transform;
        row.Find("TextIssue").GetComponent<Text>().text = item.lotteryDetailInfo.issue.ToString();
        row.Find("TextPrize").GetComponent<Text>().text = item.lotteryDetailInfo.prize;
        row.Find("TextNumber").GetComponent<Text>().text = item.lotteryDetailInfo.number;
    }
}
