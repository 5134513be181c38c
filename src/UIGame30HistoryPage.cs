/*
 * Lists one machine's record lines, split into the player's own and everyone else's. InitPage
 * shows the room number and clears both lists. It looks the room up in UIRoomFivePage and clones
 * the prefab once per shown record. ToFront lifts the page above sibling dialogs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 一台 Joker Poker 机器的大奖记录: 别人中的和自己中的牌型
/// </summary>
public class UIGame30HistoryPage : MonoBehaviour, IDialogBase
{
    [SerializeField]
    private Text mRoomText;

    [SerializeField]
    private Transform mOtherContent;

    [SerializeField]
    private Transform mOwnContent;

    [SerializeField]
    private UGUIGame30LocText mRecordPrefab;

    [SerializeField]
    private Button mCloseButton;

    private void OnEnable()
    {
        mCloseButton.onClick.AddListener(OnCloseClick);
    }

    private void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(OnCloseClick);
    }

    public void ToFront()
    {
        // In UGUI the last sibling draws on top.
        transform.SetAsLastSibling();
    }

    public void InitPage(int roomId)
    {
        mRoomText.text = roomId.ToString();
        foreach (Transform content in new Transform[] { mOtherContent, mOwnContent })
        {
            foreach (Transform child in content)
            {
                // Destroy is deferred to the end of the frame, so removing children while
                // enumerating them is fine here.
                Destroy(child.gameObject);
            }
        }
        UIRoomFivePage.RoomItem item = UIRoomFivePage.GetRoomItem(roomId);
        if (item == null)
        {
            // An unknown room leaves both lists empty, with only the room number shown.
            return;
        }
        foreach (UIRoomFivePage.RoomRecord record in item.Records)
        {
            // Records with t equal to 2 are never listed; t equal to 1 goes to the own list, and
            // every other value goes to the other list.
            if (record.t == 2)
            {
                continue;
            }
            UGUIGame30LocText row = Instantiate(mRecordPrefab, record.t == 1 ? mOwnContent : mOtherContent);
            row.gameObject.SetActive(true);
            row.SetLocId(record.c);
        }
    }

    private void OnCloseClick()
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.CloseClick);
        MLPanelMgr.Close(MLPanelMgr.Game30History);
    }
}
