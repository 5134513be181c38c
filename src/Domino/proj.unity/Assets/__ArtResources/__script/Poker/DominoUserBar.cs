/*
 * Runs the betting bar shared by the Domino tables. The constructor finds the five buttons under
 * the bar by child name and wires each one to SendBet. Show stores the latest bet notice and
 * decides which buttons appear. A click sends the chosen bet type and amount as JSON for the
 * current room's game, then hides the bar. Show must run before any click, because the call, raise
 * and all-in amounts are read from the stored notice when the button is pressed.
 */
using DominoProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 多米诺两张牌桌 (2D 的 UIGame5Root, 3D 的 RootForPointGame) 共用的下注条: 轮到自己时只显示通知允许的按钮
/// (弃牌, 看牌, 跟注, 加注, 全下), 点了发下注 (子命令 4)
/// </summary>
public class DominoUserBar
{
    private GameObject mBar;
    private Button mCheckButton;
    private Button mCallButton;
    private Button mRaiseButton;
    private Button mAllinButton;
    private SC_SUBS_NOTICE_BET mCurNotice;

    public DominoUserBar(GameObject bar)
    {
        mBar = bar;
        mCheckButton = bar.transform.Find("mCheckButton").GetComponent<Button>();
        mCallButton = bar.transform.Find("mCallButton").GetComponent<Button>();
        mRaiseButton = bar.transform.Find("mRaiseButton").GetComponent<Button>();
        mAllinButton = bar.transform.Find("mAllinButton").GetComponent<Button>();
        bar.transform.Find("mFoldButton").GetComponent<Button>().onClick.AddListener(() => SendBet(TPBetState.enTPBetState_FOLD, 0));
        mCheckButton.onClick.AddListener(() => SendBet(TPBetState.enTPBetState_CHECK, 0));
        mCallButton.onClick.AddListener(() => SendBet(TPBetState.enTPBetState_CALL, mCurNotice.callValue));
        // 加注: 跟注的两倍 (通知里没有加注额)
        mRaiseButton.onClick.AddListener(() => SendBet(TPBetState.enTPBetState_RAISE, mCurNotice.callValue * 2));
        mAllinButton.onClick.AddListener(() => SendBet(TPBetState.enTPBetState_ALLIN, mCurNotice.iAllInVal));
    }

    /// <summary>
    /// 轮到某座位: 是自己时显示下注条
    /// </summary>
    public void Show(SC_SUBS_NOTICE_BET notice, bool isMyTurn)
    {
        mCurNotice = notice;
        mBar.SetActive(isMyTurn);
        mCheckButton.gameObject.SetActive(notice.bShowCheck);
        mCallButton.gameObject.SetActive(notice.callValue > 0);
        // Raise needs the notice's bet flag and also a positive call value, so a notice whose call
        // value is 0 hides both call and raise.
        mRaiseButton.gameObject.SetActive(notice.bShowBet && notice.callValue > 0);
        mAllinButton.gameObject.SetActive(notice.iAllInVal > 0);
    }

    private void SendBet(TPBetState betType, long betJetton)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.DominoClick);
        CS_SUBS_SEND_BET bet = new CS_SUBS_SEND_BET();
        bet.betType = (int)betType;
        bet.betJetton = betJetton;
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody().gameid, (int)enRobotCommand.SEND_BET, JsonUtility.ToJson(bet));
        // Hiding the bar right after sending stops a second click from sending another bet in the
        // same turn; the next Show with isMyTurn true opens it again.
        mBar.SetActive(false);
    }
}
