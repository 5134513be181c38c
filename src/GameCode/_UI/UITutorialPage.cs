/*
 * Tutorial panel: the Play button plays a click sound and opens an external URL, and the Back
 * button plays a close sound and closes the Tutorial panel through MLPanelMgr. Button listeners
 * are added in OnEnable and removed in OnDisable, so showing the panel again does not attach them
 * twice. OnDestroy drops the serialized references.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITutorialPage : MonoBehaviour
{
    [SerializeField]
    private Button mBackButton;

    [SerializeField]
    private Button mPlayButton;

    [SerializeField]
    private GameObject mRootObj;

    [SerializeField]
    private GameObject mItemPrefab;

    private void OnEnable()
    {
        mBackButton.onClick.AddListener(OnBackClick);
        mPlayButton.onClick.AddListener(OnPlayClick);
    }

    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnBackClick);
        mPlayButton.onClick.RemoveListener(OnPlayClick);
    }

    public void SetAnnouncementPage()
    {
        ClientProto.SC_CMD_GAMELIST_body room_list_body = LoginManager.GetInstance().GetGameListBody();
        if (room_list_body != null && room_list_body.gamelist != null)
        {
            for (int i = 0; i < room_list_body.gamelist.Length; i++)
            {
                ClientProto.GameDefineInfo info = room_list_body.gamelist[i];
                string desc = info.name;
            }
        }
    }

    private void OnDestroy()
    {
        mBackButton = null;
        mPlayButton = null;
        mRootObj = null;
        mItemPrefab = null;
    }

    void Start()
    {

    }

    private void OnPlayClick()
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
        Debug.Log("打开教程链接");
        Application.OpenURL("https://video.example/tutorial");
    }

    private void OnBackClick()
    {
        Debug.Log("关闭邮件");
        SoundManager.GetInstance().PlaySound(SoundDefine.CloseClick);
        MLPanelMgr.Close(MLPanelMgr.Tutorial);
    }
}
