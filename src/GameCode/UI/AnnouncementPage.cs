/*
 * Shows a rules announcement fetched from the server. SetAnnouncementPage hides both buttons,
 * registers OnReceiveQueryRulesNews for the rules-news command, starts a five-second timer, and
 * sends the request behind a busy panel. A successful rules reply fills the text and shows the Yes
 * button, and a failed reply shows the close button. If neither button has appeared when the timer
 * runs out, Update shows the close button. Yes closes the page and opens either the game state or
 * the home page, depending on whether a lobby is current.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAnnouncementPage : MonoBehaviour
{
    [SerializeField]
    private Button mCloseButton;

    [SerializeField]
    private Button mYesButton;

    [SerializeField]
    private Text mContentText;

    /// <summary>
    /// Time.time at which the close button may appear, or -1 when no reveal is pending; any value
    /// at or below zero turns off the check in Update.
    /// </summary>
    private float showCloseButtonTime = -1f;

    private void OnEnable()
    {
        mYesButton.onClick.AddListener(OnYesClick);
        mCloseButton.onClick.AddListener(OnCloseClick);
    }

    private void OnDisable()
    {
        mYesButton.onClick.RemoveListener(OnYesClick);
        mCloseButton.onClick.RemoveListener(OnCloseClick);
    }

    private void OnDestroy()
    {
        WsNetMgr.UnRegisterResponseListener(ProtoIndexes.CMD_QUERY_RULES_NEWS, OnReceiveQueryRulesNews);

        mYesButton = null;
        mCloseButton = null;
        mContentText = null;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // This fallback runs only while the Yes button is hidden, that is, before any successful
        // rules reply. Example: set at Time.time 10 the deadline is 15, so after 15 s the close
        // button appears, and the -1 reset makes it happen once.
        if (showCloseButtonTime > 0 && !mYesButton.gameObject.activeSelf)
        {
            if (Time.time > showCloseButtonTime)
            {
                mCloseButton.gameObject.SetActive(true);
                showCloseButtonTime = -1;
            }
        }
    }

    private void OnCloseClick()
    {
        Debug.Log("关闭公告");
        SoundManager.GetInstance().PlaySound(SoundDefine.CloseClick);
        MLPanelMgr.Close(MLPanelMgr.Announcement);
    }

    private void OnYesClick()
    {
        Debug.Log("关闭公告");
        SoundManager.GetInstance().PlaySound(SoundDefine.CloseClick);
        MLPanelMgr.Close(MLPanelMgr.Announcement);
        // The busy panel is shown again before switching to the next screen.
        MLPanelMgr.Show(MLPanelMgr.Busy, false);
        if (LobbyManager.GetInstance().GetCurrentLobby() != null)
        {
            MainRoot.ChangeCtrl("CStateGame", false);
        }
        else
        {
            LoginManager.GetInstance().OpenHomePage();
        }
    }

    public void InitAnnouncementPageData()
    {
        MLPanelMgr.Show(MLPanelMgr.Busy, false);
        ClientProto.CS_CMD_RULES_NEWS query_news_req = new ClientProto.CS_CMD_RULES_NEWS();
        query_news_req.cmd = (int)ProtoIndexes.CMD_QUERY_RULES_NEWS;
        query_news_req.body = new ClientProto.CS_CMD_RULES_NEWS_body();
        query_news_req.body.isRules = true;
        string val = JsonUtility.ToJson(query_news_req);
        WsNetMgr.Send(val, false);
    }

    public void OnReceiveQueryRulesNews(ShadowInfo msg)
    {
        // Clears the busy panel opened by InitAnnouncementPageData, even when msg is null.
        MLPanelMgr.Close(MLPanelMgr.Busy);

        if (msg != null)
        {
            ClientProto.SC_CMD_RULES_NEWS news_receive = msg.Parse<ClientProto.SC_CMD_RULES_NEWS>();
            // A successful reply that is not a rules reply changes nothing here, and neither does
            // a null msg; the Update timer then reveals the close button.
            if (news_receive.body.result)
            {
                if (news_receive.body.isRules)
                {
                    mContentText.text = news_receive.body.content;
                    mYesButton.gameObject.SetActive(true);
                }
            }
            else
            {
                mCloseButton.gameObject.SetActive(true);
            }
        }
    }

    public void SetAnnouncementPage(string _content)
    {
        // Registered before the request is sent, so the reply has a handler; it is removed only in
        // OnDestroy.
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_QUERY_RULES_NEWS, OnReceiveQueryRulesNews);
        mCloseButton.gameObject.SetActive(false);
        mYesButton.gameObject.SetActive(false);
        showCloseButtonTime = Time.time + 5f;
        InitAnnouncementPageData();
    }
}
