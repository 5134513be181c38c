/*
 * One row of the room list. SetData keeps the game id and room data, then fills the room id, name,
 * four jackpot amounts and today's and yesterday's history lines. The enter button sends a
 * room-enter request for the stored room. Init must run first, because it attaches the click
 * listener that OnDestroy later removes.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 机台列表的一行: 机台号, 名字, 四个彩金, 今天和昨天开出的牌型; 点进入机台
/// </summary>
public class UIRoomSevenPageItem : MonoBehaviour
{
    [SerializeField]
    private Button mEnterButton;
    [SerializeField]
    private GameObject mBgObj;
    [SerializeField]
    private Text mRoomIdText;
    [SerializeField]
    private Text mRoomNameText;
    [SerializeField]
    private Text mRoyalText;
    [SerializeField]
    private Text mK5Text;
    [SerializeField]
    private Text mStrText;
    [SerializeField]
    private Text mK4Text;
    [SerializeField]
    private Text mTodayHistoryText;
    [SerializeField]
    private Text mYesterdayHistoryText;

    /// <summary>
    /// The game id given to SetData, sent together with the room id when the row is entered.
    /// </summary>
    private int mGameId;
    private UIRoomSevenPage.RoomData mData;

    public void Init()
    {
        mEnterButton.onClick.AddListener(OnEnterClick);
    }

    private void OnDestroy()
    {
        mEnterButton.onClick.RemoveListener(OnEnterClick);
    }

    public UIRoomSevenPage.RoomData GetData()
    {
        return mData;
    }

    public void SetData(int gameId, UIRoomSevenPage.RoomData data)
    {
        mGameId = gameId;
        mData = data;
        mRoomIdText.text = data.roomID.ToString();
        mRoomNameText.text = data.roomName;
        mRoyalText.text = MoneyUtil.FormatMoney(data.royal);
        mK5Text.text = MoneyUtil.FormatMoney(data.k5);
        mStrText.text = MoneyUtil.FormatMoney(data.str);
        mK4Text.text = MoneyUtil.FormatMoney(data.k4);
        mTodayHistoryText.text = GetHistoryText(data.cTodayHistory);
        mYesterdayHistoryText.text = GetHistoryText(data.cYeasdayHistory);
    }

    /// <summary>
    /// The background object is shown only on even rows, so rows alternate.
    /// </summary>
    public void SetItemBg(bool isEven)
    {
        mBgObj.SetActive(isEven);
    }

    /// <summary>
    /// 开出的牌型: 按 KEY_GAME6_HISTORY_MROYAL 起的顺序
    /// </summary>
    private string GetHistoryText(int[] history)
    {
        // Each history entry is an offset from KEY_GAME6_HISTORY_MROYAL, so entry 2 looks up the
        // key two places after it. Looked-up strings are joined with single spaces, and a null
        // history gives an empty string.
        StringBuilder text = new StringBuilder();
        if (history != null)
        {
            for (int i = 0; i < history.Length; i++)
            {
                if (i > 0)
                {
                    text.Append(" ");
                }
                text.Append(LocManager.GetInstance().GetString((LocalKeyStringGame6)((int)LocalKeyStringGame6.KEY_GAME6_HISTORY_MROYAL + history[i])));
            }
        }
        return text.ToString();
    }

    private void OnEnterClick()
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
        LobbyManager.GetInstance().SendRoomEnter(mGameId.ToString(), mData.roomID.ToString(), 0);
    }
}
