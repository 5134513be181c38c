/*
 * Row record for a virtual scroll list of lottery history, personal stats and prize details. Each
 * row stores its top y, which the constructors negate from a downward offset, and its height in
 * length, which is 100 or 116 depending on the row kind, plus the payload it displays. The
 * visibility tests compare the row's top and bottom with a band whose upper bound is viewHeight
 * and lower bound is viewPos. Several methods have identical twins.
 */
using UnityEngine;
using LotteryProto;
using ClientProto;

//------------ 滑动列表item类 -------------
public class LotteryScrollItem
{
    /// <summary>
    /// True when the top edge lies strictly inside the band. For example, y = -300 with viewPos =
    /// -500 and viewHeight = -200 gives true; a top exactly on either bound gives false.
    /// </summary>
    public bool IsTopInView(float viewHeight, float viewPos)
    {
        if (this.y < viewHeight && this.y > viewPos)
            return true;
        return false;
    }

    /// <summary>
    /// True when the row straddles a band edge, meaning that edge lies strictly between its top and
    /// bottom. For example, y = -150 with length 100 gives bottom -250, which straddles viewHeight
    /// = -200.
    /// </summary>
    public bool IsCrossingView(float viewHeight, float viewPos)
    {
        if (this.y > viewHeight && viewHeight > this.GetBottomY())
            return true;
        if (this.y > viewPos && viewPos > this.GetBottomY())
            return true;
        return false;
    }

    public bool IsBottomInView(float viewHeight, float viewPos)
    {
        if (this.GetBottomY() < viewHeight && this.GetBottomY() > viewPos)
            return true;
        return false;
    }

    /// <summary>
    /// Derives the bottom from betHistoryInfo.type instead of length: a positive type puts it 116
    /// below y, anything else 100 below y.
    /// </summary>
    public float GetHistoryBottomY()
    {
        if (betHistoryInfo.type > 0)
            return y - 116f;
        return y - 100f;
    }
    
    public float GetDetailBottomY()
    {
        if (lotteryDetailInfo.type > 0)
            return y - 116f;
        return y - 100f;
    }

    /// <summary>
    /// For example, y = -300 with length 100 gives -400.
    /// </summary>
    public float GetBottomY()
    {
        return y - length;
    }

    public long issue;
    public long bet;
    public long reward;
    public int type;
    public UIGame40HisBetList.GuessHistoryInfo betHistoryInfo;
    public UILotteryDetailsPage.LotteryDetailInfo lotteryDetailInfo;
    public oneBetHistory_Lottery oneBetInfo;
    public oneBet lotteryInfo;
    public GameObject go;

    public LotteryItemPool.ItemType tag = LotteryItemPool.ItemType.Money;
    public float y;
    public float length;

    //得到历史   开奖
    public LotteryScrollItem(float heightY, long issue, long bet, long reward, int type = -1, LotteryItemPool.ItemType itemType = LotteryItemPool.ItemType.Money)
    {
        this.issue = issue;
        this.reward = reward;
        this.bet = bet;
        this.type = type;
        this.tag = itemType;
        // Positive offsets place the row downward: heightY 250 gives y = -250.
        this.y = heightY * -1;
        this.length = 100f;
    }

    public float GetBetHistoryBottomY()
    {
        // Same rule as GetHistoryBottomY.
        if (betHistoryInfo.type > 0)
            return y - 116f;
        return y - 100f;
    }

    public float GetLotteryDetailBottomY()
    {
        if (lotteryDetailInfo.type > 0)
            return y - 116f;
        return y - 100f;
    }

    public float GetEndY()
    {
        return y - length;
    }

    public bool IsTopVisible(float viewHeight, float viewPos)
    {
        if (this.y < viewHeight && this.y > viewPos)
            return true;
        return false;
    }

    public bool IsBottomVisible(float viewHeight, float viewPos)
    {
        if (this.GetBottomY() < viewHeight && this.GetBottomY() > viewPos)
            return true;
        return false;
    }

    /// <summary>
    /// Same test as IsCrossingView.
    /// </summary>
    public bool IsSpanningView(float viewHeight, float viewPos)
    {
        if (this.y > viewHeight && viewHeight > this.GetBottomY())
            return true;
        if (this.y > viewPos && viewPos > this.GetBottomY())
            return true;
        return false;
    }

    //个人统计
    public LotteryScrollItem(float heightY, UIGame40HisBetList.GuessHistoryInfo info, LotteryItemPool.ItemType itemType = LotteryItemPool.ItemType.Title)
    {
        this.betHistoryInfo = info;
        this.tag = itemType;
        this.y = heightY * -1;
        // Stats rows are 116 tall and take their type from the info record.
        this.length = 116f;
        this.type = info.type;
    }
    
    public LotteryScrollItem(float heightY, ClientProto.oneBetHistory_Lottery oneBetInfo,  int type, LotteryItemPool.ItemType itemType)
    {
        this.oneBetInfo = oneBetInfo;
        this.tag = itemType;
        this.y = heightY * -1;
        this.length = 100f;
        this.type = type;
    }

    //大奖详情
    public LotteryScrollItem(float heightY, UILotteryDetailsPage.LotteryDetailInfo info)
    {
        this.lotteryDetailInfo = info;
        this.y = heightY * -1;
        this.length = 116f;
        this.type = info.type;
    }

    public LotteryScrollItem(float heightY, LotteryProto.oneBet oneBetInfo, LotteryItemPool.ItemType itemType)
    {
        this.lotteryInfo = oneBetInfo;
        this.tag = itemType;
        this.y = heightY * -1;
        this.length = 116f;
        // Money rows get type -1. Any other kind maps to its enum value plus one, so a kind whose
        // underlying value is 2 gives type 3.
        if (itemType == LotteryItemPool.ItemType.Money)
            this.type = -1;
        else
            this.type = (int)itemType + 1;
    }
}
