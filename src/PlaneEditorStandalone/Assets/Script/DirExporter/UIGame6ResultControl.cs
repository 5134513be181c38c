/*
 * Plays out a round result one step at a time. SetResultData stores the result, starts dealing any
 * cards not yet shown through UIGame6Root, and schedules the first step. Update then takes one
 * step whenever mNextToThingTime passes. It first reveals the cards if dealing was needed, then
 * announces each win kind in a fixed priority order. Each announced amount is zeroed on the result
 * data, so the next step falls through to the next kind, and with isNotWait set, steps run on
 * consecutive frames instead of one second apart.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
public class UIGame6ResultControl : MonoBehaviour {
    public delegate void VoidDelegate();
    public delegate void ShowDelegate(int[] cardList, int[] ShowKeyCardList);//亮牌
    public delegate void MurniDelegate(long a, int cardType, long win);//qs
    public delegate void JappyDelegate(int a, int b, long c);//jp
    public delegate void WinDelegate(long a);//全押奖
    public delegate void OnlyWDelegate(long jetton, int cardType);//正常赢 

    public ShowDelegate OnShowCard;
    public MurniDelegate mMurniWin;
    public JappyDelegate mJpWin;
    public WinDelegate mFullWin;
    public OnlyWDelegate mOnlyWin;
    public WinDelegate mShadowWin;

    Poker7Proto.SC_SUBS_COMP_CARDS_RES mResultData;
    UIGame6Root mGameRoot;
    /// <summary>
    /// Game time after which Update may take the next step; nothing runs until SetResultData sets
    /// mIsDoTing.
    /// </summary>
    float mNextToThingTime = -1;
    bool mIsDoTing = false;
    bool mIsJappyWin = false;
    int mStepIndex = 0;
    long mBigWinCount = 1000 * 100;

    /// <summary>
    /// 直接赢，跳过开奖
    /// </summary>
    private bool isDirectWin = true;
    /// <summary>
    /// Sum of all five win amounts, taken before Update zeroes them, so the closing steps can still
    /// tell whether anything was won.
    /// </summary>
    private long AllWin;
    private long JattenWin;
    private bool IsNotWait = false;

	// Update is called once per frame
	void Update ()
	{
	    if (mIsDoTing && mNextToThingTime < Time.time)
	    {
	        mStepIndex++;
	        // Default one-second gap between steps; IsNotWait may override it at the end of the
	        // tick.
	        mNextToThingTime = Time.time + 1;
            //发牌执行动画
	        if (!isDirectWin)
	        {
	            // isDirectWin is false only right after SetResultData started dealing; this first
	            // step reveals the cards, and later steps announce wins.
	            isDirectWin = true;
	            if (OnShowCard != null)
	            {
	                OnShowCard(mResultData.cardList, mResultData.ShowKeyCard);
	            }
	            mStepIndex = 0;//指示器置零
                print("select" + Time.time);
	        }//发牌结束
	        else
	        {
                if (mResultData.nowPlayer.jpWin > 0)
                {
                    if (mJpWin != null)
                    {
                        // Reports the jackpot plus the normal win as one amount, then zeroes both
                        // so neither is announced again.
                        mJpWin(mResultData.cardType, mResultData.jPCardType, mResultData.nowPlayer.jpWin + mResultData.nowPlayer.winJetton);
                    }
                    mResultData.nowPlayer.jpWin = 0;
                    mResultData.nowPlayer.winJetton = 0;
	                // Remembered so the save button is not offered at the end of a jackpot round.
	                mIsJappyWin = true;
                }
	            else if (mResultData.nowPlayer.fullWin > 0)
                {
                    if (mFullWin != null)
                    {
                        mFullWin(mResultData.nowPlayer.fullWin);
                    }
                    mResultData.nowPlayer.fullWin = 0;
                }
                 else if (mResultData.nowPlayer.murniWin > 0)
                {
                    if (mMurniWin != null)
                    {
                        // winJetton is passed here but not zeroed, so a later step still announces
                        // the normal win.
                        mMurniWin(mResultData.nowPlayer.murniWin, mResultData.cardType, mResultData.nowPlayer.winJetton);
                    }
                    mResultData.nowPlayer.murniWin = 0;
                } 
                else if (mResultData.nowPlayer.shadowWin > 0)
                {
                    if (mShadowWin != null)
                    {
                        mShadowWin(mResultData.nowPlayer.shadowWin);
                    }
                    mResultData.nowPlayer.shadowWin = 0;
	                mNextToThingTime = Time.time + 1;
                }

                else if (mResultData.nowPlayer.winJetton > 0)
                {
                    if (mOnlyWin != null)
                    {
                        print("only win");
                        mOnlyWin(mResultData.nowPlayer.winJetton, mResultData.cardType);
                    }
                    // This branch ends the sequence; the save button appears only if something was
                    // won and no jackpot was paid.
                    if ((AllWin > 0) && !mIsJappyWin)
                    {
                        mGameRoot.ShowSaveButton();
                    }
                    mIsDoTing = false;
                }

	            else
	            {
	                if (AllWin > 0)
	                {
	                    if (!mIsJappyWin)
	                    {
                            mGameRoot.ShowSaveButton();
	                    }
	                }
	                else
	                {
                        // Reached only when all five amounts were zero from the start.
                        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundPath(AudioKey.SevenPoker_GAME_LOSE));
	                }
                    print("not win");
                    mIsDoTing = false;
                }


	        }
            // A time of 0 is always in the past, so the next frame takes the next step.
            mNextToThingTime = IsNotWait ? 0 : mNextToThingTime;
        }
	}

    public void Stop()
    {

    }

    public void SetResultData(Poker7Proto.SC_SUBS_COMP_CARDS_RES resultData, UIGame6Root root, bool isNotWait = false)
    {
        mResultData = resultData;
        mGameRoot = root;
        IsNotWait = isNotWait;
        isDirectWin = true;
        AllWin = resultData.nowPlayer.winJetton + resultData.nowPlayer.fullWin + resultData.nowPlayer.jpWin
            + resultData.nowPlayer.murniWin + resultData.nowPlayer.shadowWin;
        JattenWin = resultData.nowPlayer.winJetton;

        mStepIndex = 0;
        
        // With no cards shown yet, deals the whole list and waits for each card's tween; for
        // example, 5 cards wait 5 × TWEEN_SHOWCARD_TIME.
        if (root.CurCard == null && resultData.cardList != null)
        {
            print("执行1");
            isDirectWin = false;
            root.ShowCards(6f, resultData.cardList);
            mNextToThingTime =
                Time.time + resultData.cardList.Length * UIGame6Config.TWEEN_SHOWCARD_TIME;
        }
        else if (resultData.cardList != null
            && resultData.cardList.Length > root.CurCard.Length)
        {
            print("执行2"+Time.time);

            // Waits only for the new cards; for example, 7 received while 5 are shown waits 2 ×
            // TWEEN_SHOWCARD_TIME.
            mNextToThingTime =
                Time.time + (resultData.cardList.Length - root.CurCard.Length) * UIGame6Config.TWEEN_SHOWCARD_TIME;
            isDirectWin = false;
             root.ShowCards(6f,resultData.cardList);

        }

        // No cards to deal, so the cards are revealed now and the first win step follows one
        // second later.
        if (isDirectWin)
        {
            if (OnShowCard != null)
            {
                print("执行3");
                OnShowCard(mResultData.cardList, mResultData.ShowKeyCard);
            }
            mStepIndex = 0;//指示器置零
            mNextToThingTime = Time.time + 1;


        }

        // Resets the round state last, so the next Update tick starts the sequence from a clean
        // jackpot flag.
        mIsDoTing = true;
        mIsJappyWin = false;
        mNextToThingTime = isNotWait ? 0 : mNextToThingTime;
    }
}
}
