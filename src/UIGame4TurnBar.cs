using TexaspokerProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 轮到自己时的下注按钮: 弃牌, 看牌或跟注, 加注 (注码不能多于自己桌上的筹码), 全下
/// </summary>
public class UIGame4TurnBar : MonoBehaviour
{
    [SerializeField]
    private Button mFoldButton;
    [SerializeField]
    private Button mCheckButton;
    [SerializeField]
    private Button mCallButton;
    [SerializeField]
    private Text mCallText;
    [SerializeField]
    private InputField mRaiseInput;
    [SerializeField]
    private Button mRaiseButton;
    [SerializeField]
    private Button mAllInButton;

    private SC_SUBS_NOTICE_BET mNotice;
    private long mChips;

    /// <summary>
    /// Listeners are added on enable and removed on disable, so re-enabling the bar never stacks
    /// duplicate handlers.
    /// </summary>
    private void OnEnable()
    {
        mFoldButton.onClick.AddListener(OnFoldClick);
        mCheckButton.onClick.AddListener(OnCheckClick);
        mCallButton.onClick.AddListener(OnCallClick);
        mRaiseButton.onClick.AddListener(OnRaiseClick);
        mAllInButton.onClick.AddListener(OnAllInClick);
    }

    private void OnDisable()
    {
        mFoldButton.onClick.RemoveListener(OnFoldClick);
        mCheckButton.onClick.RemoveListener(OnCheckClick);
        mCallButton.onClick.RemoveListener(OnCallClick);
        mRaiseButton.onClick.RemoveListener(OnRaiseClick);
        mAllInButton.onClick.RemoveListener(OnAllInClick);
    }

    /// <summary>
    /// 轮到自己: chips 为自己桌上的筹码
    /// </summary>
    public void Show(SC_SUBS_NOTICE_BET notice, long chips)
    {
        // Later clicks read mNotice and mChips, so Show must run before the bar can be used.
        mNotice = notice;
        mChips = chips;
        gameObject.SetActive(true);
        // Exactly one of check or call is visible, picked by bShowCheck.
        mCheckButton.gameObject.SetActive(notice.bShowCheck);
        mCallButton.gameObject.SetActive(!notice.bShowCheck);
        mCallText.text = MoneyUtil.FormatMoney(notice.callValue);
        mRaiseInput.text = notice.minRaise.ToString();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void OnFoldClick()
    {
        Bet(TPBetState.enTPBetState_FOLD, 0);
    }

    private void OnCheckClick()
    {
        Bet(TPBetState.enTPBetState_CHECK, 0);
    }

    private void OnCallClick()
    {
        Bet(TPBetState.enTPBetState_CALL, mNotice.callValue);
    }

    private void OnRaiseClick()
    {
        long jetton;
        // Empty or non-numeric raise text does nothing and leaves the bar open, with no tip.
        if (!long.TryParse(mRaiseInput.text, out jetton))
        {
            return;
        }
        // An amount above the chips passed to Show shows a tip and keeps the bar open.
        if (jetton > mChips)
        {
            UIGame4Root.GetInstance().ShowTips(LocManager.GetInstance().GetString(LocKey.KEY_GAME4_BET_MORE_THAN_CHIPS));
            return;
        }
        // When check is on offer, a raise is sent as BET; otherwise it is sent as RAISE.
        Bet(mNotice.bShowCheck ? TPBetState.enTPBetState_BET : TPBetState.enTPBetState_RAISE, jetton);
    }

    private void OnAllInClick()
    {
        // All-in always sends the whole chip count given to Show.
        Bet(TPBetState.enTPBetState_ALLIN, mChips);
    }

    /// <summary>
    /// Every action plays the click, sends, then hides, so each Show allows one action.
    /// </summary>
    private void Bet(TPBetState betType, long jetton)
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
        UIGame4Root.GetInstance().SendBet(betType, jetton);
        Hide();
    }
}
