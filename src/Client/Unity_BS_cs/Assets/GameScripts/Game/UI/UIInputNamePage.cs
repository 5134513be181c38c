/*
 * Runs the name-entry page: OnInit subscribes to user-info changes, builds the head-icon grid and
 * fills the name field from the account info. Whenever the page itself writes to the field or
 * validates it, the name is forced to lowercase, and the name is also lowercased as the user types
 * and in Update whenever the field is not focused. Submit sends a rename request or shows a length
 * tip. When a user-info change arrives with a non-empty name, the page unsubscribes, queries mail
 * state if online and opens the lobby; otherwise it only refreshes the head image.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInputNamePage : MonoBehaviour
{
    /// <summary>
    /// Frame in which this page last wrote the field's text itself. OnFirstCharToLower skips
    /// lowercasing in that frame, so a programmatic write does not re-enter. -1 means no write yet.
    /// </summary>
    private int mValueChangeFrameCount = -1;

    [SerializeField]
    private Button mSubmitButton = null;
    [SerializeField]
    private Image mHeadImage = null;
    [SerializeField]
    private GameObject mRootObject = null;
    [SerializeField]
    private GameObject mHeadItemPrefab = null;
    [SerializeField]
    private InputField mNameInputField = null;
    void OnDestroy()
    {
        mSubmitButton = null;
        mRootObject = null;
        mHeadItemPrefab = null;
        mHeadImage = null;
        mNameInputField = null;
        // Drops the USERINFO_CHANGE listener added in OnInit, so the notifier stops calling
        // GotoLoginPage on this destroyed page.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(EventKey.USERINFO_CHANGE, GotoLoginPage);
    }

    void OnDisable()
    {
        // Paired with OnEnable, so OnClickSubmit is attached only while the page is active and is
        // not added twice across enable cycles.
        mSubmitButton.onClick.RemoveListener(OnClickSubmit);
    }

    void OnEnable()
    {
        mSubmitButton.onClick.AddListener(OnClickSubmit);
    }

    private void GotoLoginPage(int id, object data)
    {
        // A null or empty icon string maps to icon 0. Otherwise int.Parse must get a numeric
        // string, or it throws.
        int iHeadIconValue = 0;
        if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo() != null)
        {
            string headIcon = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().icon;
            if (headIcon == null || (headIcon != null && headIcon.Length == 0))
            {
                iHeadIconValue = 0;
            }
            else
            {
                iHeadIconValue = int.Parse(headIcon);
            }

            // A non-empty name means the account is named, so the page leaves for the lobby. The
            // return skips the head-image refresh below.
            if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().name != null && LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().name.Equals(string.Empty) == false)
            {
                GotoLoginPageImp();
                return;
            }
        }
        // Reached with no account info or an empty name. Only the head image changes; for example,
        // icon "3" shows sprite 3.
        Sprite sprite = HeadIconUtil.GetHeadIcon(iHeadIconValue);
        if (sprite != null && mHeadImage != null)
        {
            mHeadImage.sprite = sprite;
        }
    }

    void Start()
    {
        mNameInputField.onValueChanged.AddListener(OnFirstCharToLower);
    }
    #region UI 事件回调
    //提交按钮点击事件
    void OnClickSubmit()
    {
        // Lowercases the text first, so the validated and sent name is lowercase even while the
        // field still has focus.
        RemoveFirstCharToLower();
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
        Debug.Log("提交");
        string strTipMessage = string.Empty;
        if (mNameInputField.text != null && mNameInputField.text.Length > 0)
        {
            // Accepted lengths are 3 to 12. "ab" gets the minimum tip, a 13-character name gets
            // the maximum tip, and "abc" is sent to the server with no tip.
            if (mNameInputField.text != null && mNameInputField.text.Length < 13 && mNameInputField.text.Length >= 3)
            {
                LMMonoSingleton<LobbyManager>.GetInstance().SendCmd_CanngeAccname(mNameInputField.text);
                return;
            }
            else
            {
                if (mNameInputField.text.Length >= 13)
                {
                    strTipMessage = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_INPUTNAME_CHECK_NAME_LENGTH);
                }
                else
                {
                    strTipMessage = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_INPUTNAME_CHECK_NAME_LENGTH_MIN);
                }
            }
        }
        else
        {
            strTipMessage = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_INPUTNAME_CHECK_NAME_NOT_NULL);
        }
            
        // Tips panel shows the chosen message for 1 second.
        GameObject go = MLPanelMgr.Show(MLPanelMgr.GetTipsKey(), false);
        if (go != null)
        {
			UITipsPage comp = go.GetComponent<UITipsPage>();
			if (comp != null)
					comp.ShowTips(strTipMessage, 1f);
        }
    }

    #endregion

    private void GotoLoginPageImp()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.UIOpen);
        // Uses the no-create accessor so no notifier is made just to unsubscribe. After this,
        // further user-info changes no longer reach GotoLoginPage.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(EventKey.USERINFO_CHANGE, GotoLoginPage);
        }
        // Mail read-state query is sent only when online, as JSON with cmd set to the proto index.
        if (!LMMonoSingleton<LoginManager>.GetInstance().IsOffline())
        {
            ClientProto.CS_SUBS_QUERY_MAIL_ISREAD req = new ClientProto.CS_SUBS_QUERY_MAIL_ISREAD();
            req.cmd = (int)ProtoIndexes.CS_SUBS_QUERY_MAIL_ISREAD;
            string json = JsonUtility.ToJson(req);
            WsNetMgr.Send(json, false);
        }
        MLPanelMgr.Show(MLPanelMgr.Lobby, true);
    }

    private void InitHeadIcons()
    {
        int iHeadIconValue = 0;
        ClientProto.AccountBaseInfo info = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (info != null)
        {
            string headIcon = info.icon;
            if (headIcon == null || (headIcon != null && headIcon.Length == 0))
            {
                iHeadIconValue = 0;
            }
            else
            {
                iHeadIconValue = int.Parse(headIcon);
            }
        }
        Sprite sprite = HeadIconUtil.GetHeadIcon(iHeadIconValue);
        if (sprite != null)
        {
            mHeadImage.sprite = sprite;
        }
        Sprite[] arrSprite = HeadIconUtil.GetHeadIcons();
        // One item is created per sprite under mRootObject. Index i is the icon id, and the item
        // matching the current icon starts marked.
        for (int i = 0; i < arrSprite.Length; i++)
        {
            GameObject iter = Instantiate(mHeadItemPrefab);
            if (iter != null)
            {
                iter.SetActive(true);
                // Assigning parent this way keeps world transform, so scale and local position are
                // reset right after.
                iter.transform.parent = mRootObject.transform;
                iter.transform.localScale = new Vector3(1.0f, 1f, 1f);
                iter.transform.localPosition = Vector3.zero;
                UIProfilePageItem item = iter.GetComponent<UIProfilePageItem>();
                if (item != null)
                {
                    // On click, clears the marks on all children of the root, marks the clicked
                    // item and sends its id as a string.
                    item.UpAllData(arrSprite[i], i, delegate(UIProfilePageItem go)
                    {
                        for (int k = 0; k < mRootObject.transform.childCount; k++)
                        {
                            UIProfilePageItem itemLoop = mRootObject.transform.GetChild(k).GetComponent<UIProfilePageItem>();
                            itemLoop.CloseMark();
                        }
                        go.ShowMark();
                        LMMonoSingleton<LobbyManager>.GetInstance().SendCmd_ChangeIcon(go.GetIDNum().ToString());
                    });
                    if (iHeadIconValue == i)
                    {
                        item.ShowMark();
                    }
                    else
                    {
                        item.CloseMark();
                    }
                }
            }
        }
    }
    #region init
    /// <summary>
    /// 初始化
    /// </summary>
    public void OnInit()
    {
        // Subscribes before the field is filled, so a later USERINFO_CHANGE (for example after a
        // rename) moves on to the lobby.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EventKey.USERINFO_CHANGE, GotoLoginPage);
        InitHeadIcons();
        ClientProto.AccountBaseInfo accountInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (accountInfo != null)
        {
            // Stamps the frame before writing, so the onValueChanged raised by this assignment
            // skips lowercasing this frame.
            mValueChangeFrameCount = Time.frameCount;
            mNameInputField.text = accountInfo.name;
        }
    }

    private void Update()
    {
        if (!mNameInputField.isFocused)
        {
            RemoveFirstCharToLower();
        }
    }
    #endregion

    void RemoveFirstCharToLower()
    {
        string inputStr = mNameInputField.text;
        // Writes only when the text has uppercase letters, avoiding a needless onValueChanged. The
        // frame stamp stops the resulting callback from recursing.
        if (inputStr.ToLower() != inputStr)
        {
            mValueChangeFrameCount = Time.frameCount;
            mNameInputField.text = inputStr.ToLower();
        }
    }

    void OnFirstCharToLower(string s)
    {
        if (Time.frameCount != mValueChangeFrameCount)
        {
            RemoveFirstCharToLower();
        }
    }
}
