/*
 * Shows one row in a room list. Init copies the room data into the labels and caches the IDs.
 * Clicking the row plays a click sound and asks LobbyManager to seat the player in that room.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class UIRoomDuominoPageItem : MonoBehaviour
{
    [SerializeField]
    private Button mRoomPageItemButton;
    [SerializeField]
    private Text mIndexText;
    [SerializeField]
    private Text mTableMemberCountText;
    [SerializeField]
    private Text mBlindText;
    [SerializeField]
    private Text mMinMaxText;
    [SerializeField]
    private GameObject mFastImg;
    /// <summary>
    /// Kept after Init so the player count can be redrawn later from the stored Room.
    /// </summary>
    public UIRoomDuominoPage.Room mFixRoomInfo;

    private string mGameID = string.Empty;
    private string mRoomID = string.Empty;
    private RoomType mRoomtype = RoomType.enRoomType_Smallest;

    /// <summary>
    /// Reads the stored Room, so Init must run first and the caller must update its playerNum
    /// before calling; the label reads like "3/6".
    /// </summary>
    public void UpdatePagePlayerNum()
    {
        mTableMemberCountText.text = mFixRoomInfo.playerNum + "/" + mFixRoomInfo.seatNum;
    }

    public void RefreshPlayerNum()
    {
        UpdatePagePlayerNum();
    }

    void OnClickRoom()
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
        LobbyManager.GetInstance().RquestSitDownAndWaitQueue(mGameID, mRoomID, -1);
    }

    public void Init(string gameID, UIRoomDuominoPage.Room room)
    {
        mFixRoomInfo = room;
        mGameID = gameID;
        mRoomID = room.roomId;
        mRoomtype = (RoomType)room.roomtype;

        // roomId must be a decimal integer, because int.Parse throws otherwise. The result is
        // zero-padded to three digits: 7 gives "007", 42 gives "042", and 123 stays "123".
        int index = int.Parse(mRoomID);
        string srt = string.Empty;
        if (index < 10)
        {
            srt = "00" + index.ToString();
        }
        else if (index >= 10 && index < 100)
        {
            srt = "0" + index.ToString();
        }
        else
        {
            srt = index.ToString();
        }

        mIndexText.text = srt;

        mTableMemberCountText.text = room.playerNum + "/" + room.seatNum;

        mBlindText.text = "Blind:" + MoneyUtil.FormatMoney(room.blinder);

        long tmpMin = room.minCoin;
        long tmpMax = room.maxCoin;
        mMinMaxText.text = "Min/Max:" + MoneyUtil.FormatMoney(tmpMin) + "/" + MoneyUtil.FormatMoney(tmpMax);

        if (room.isFast)
        {
            mFastImg.gameObject.SetActive(true);
        }
        else
        {
            mFastImg.gameObject.SetActive(false);
        }
    }

    public void SetRoomInfo(string gameID, UIRoomDuominoPage.Room room)
    {
        Init(gameID, room);
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    void OnDestroy()
    {
        mRoomPageItemButton = null; 
        mIndexText = null;
        mTableMemberCountText = null;
        mBlindText = null;
        mMinMaxText = null;

    }

    void OnEnable()
    {
        // Adding the listener here and removing it in OnDisable keeps one registration per enabled
        // period, so repeated enable cycles do not make one click fire OnClickRoom twice.
        mRoomPageItemButton.onClick.AddListener(OnClickRoom);
    }
    void Start()
    {

    }
    void OnDisable()
    {
        mRoomPageItemButton.onClick.RemoveListener(OnClickRoom);
    }
}
