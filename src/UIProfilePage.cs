/*
 * Profile panel that shows the account's head icon and name and lets the user pick a new icon from
 * a grid, rename the account and change the password, sending each request through LobbyManager.
 * Init must be called first: it subscribes to USERINFO_CHANGE, builds the icon grid with the
 * current icon marked and fills the name field. The back button removes that subscription and
 * closes the panel. Button and end-edit listeners follow the component's enable state. Grid items
 * report clicks to OnHeadItemClickCallBack, and account updates come back through
 * UpDateLobbyUserInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using UnityEngine.Events;
public class UIProfilePage : MonoBehaviour
{
    [SerializeField] private Button mBackButton;                    //返回按钮
    [SerializeField] private Button mEditButton;                    //用户名编辑按钮
    [SerializeField] private Button mSubmitButton;                  //提交修改按钮
    [SerializeField] private InputField mOldPasswordInputField;     //旧密码input field
    [SerializeField] private InputField mNewPasswordInputField;     //新密码input field
    [SerializeField] private InputField mConfirmPasswordInputField; //二次确认密码input field
    [SerializeField] private Image mHeadImage;                      //头像image
    [SerializeField] private Text mNameText;
    /// <summary>
    /// Parent of the instantiated head items; OnHeadItemClickCallBack walks its children to clear
    /// their marks.
    /// </summary>
    [SerializeField] private GameObject mRootObject;
    [SerializeField] private GameObject mHeadItemPrefab;
    [SerializeField] private InputField mNameInputField;          //用户名

    private void OnDestroy()
    {
        mBackButton = null;
        mEditButton = null;
        mSubmitButton = null;
        mOldPasswordInputField = null;
        mNewPasswordInputField = null;
        mConfirmPasswordInputField = null;
        mRootObject = null;
        mHeadItemPrefab = null;

        mHeadImage = null;
        mNameText = null;
        mNameInputField = null;
    }
    /// <summary>
    /// Listeners are added on enable and removed on disable, so each one is registered once per
    /// enable cycle.
    /// </summary>
    private void OnEnable()
    {
        mBackButton.onClick.AddListener(OnBackButtonClick);
        mEditButton.onClick.AddListener(OnNameEditClick);
        mSubmitButton.onClick.AddListener(OnSubmitPWClick);
        mNameInputField.onEndEdit.AddListener(EndEditName);
    }
    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnBackButtonClick);
        mEditButton.onClick.RemoveListener(OnNameEditClick);
        mSubmitButton.onClick.RemoveListener(OnSubmitPWClick);
        mNameInputField.onEndEdit.RemoveListener(EndEditName);
    }
    public void Init()
    {
        // This subscription stays active until OnBackButtonClick removes it.
        GlobalEventNotify.GetInstance().AddEventListener(EventKey.USERINFO_CHANGE, UpDateLobbyUserInfo);
        UpdateHeadItemList();

        ClientProto.AccountBaseInfo accountInfo = LoginManager.GetInstance().GetAccountBaseInfo();
        if (accountInfo != null)
        {
            mNameInputField.text = accountInfo.name;
        }
    }
    void UpdateHeadItemList()
    {
        // Index 0 is used when there is no account info or the icon string is null or empty.
        int MyHeadImageNum = 0;
        ClientProto.AccountBaseInfo accountInfo = LoginManager.GetInstance().GetAccountBaseInfo();
        if (accountInfo != null)
        {
            string icon = accountInfo.icon;
            if (icon == null || (icon != null && icon.Length == 0))
            {
                MyHeadImageNum = 0;
            }
            else
            {
               // The icon string holds the icon index as decimal text; for example "3" gives 3,
               // which picks sprite 3 and marks grid item 3.
               MyHeadImageNum = int.Parse(icon); 
            }
        }
        Sprite headSprite = HeadIconUtil.GetHeadIcon(MyHeadImageNum);
        // If no sprite exists for the index, the image keeps whatever sprite it already had.
        if (headSprite != null)
        {
            mHeadImage.sprite = headSprite;
        }
        Debug.Log("MyHead:" + headSprite + ":" + mHeadImage.sprite);
        Debug.Log("MyheadTexure:" + mHeadImage.sprite.texture);
        Debug.Log("MyheadTexure2:" + mHeadImage.sprite.texture.name);

        Sprite[] mSprites = HeadIconUtil.GetHeadIcons();
        // One item is created per sprite, and the loop index is also the item's id, so the sprite
        // index, the item id and the icon number sent to the server all match.
        for (int i = 0; i < mSprites.Length; i++)
        {
            GameObject itemGameObject = GameObject.Instantiate(mHeadItemPrefab);
            if (itemGameObject != null)
            {
                itemGameObject.SetActive(true);
                itemGameObject.transform.SetParent(mRootObject.transform);
                // SetParent keeps the world transform by default, so scale and local position are
                // reset afterwards to place the item at the root's origin.
                itemGameObject.transform.localScale = new Vector3(1, 1, 1);
                itemGameObject.transform.localPosition = UnityEngine.Vector3.zero;
                UIProfilePageItem scriptItem = itemGameObject.GetComponent<UIProfilePageItem>();
                if (scriptItem != null)
                {
                    scriptItem.UpAllData(mSprites[i], i, OnHeadItemClickCallBack);
                    //判断当前头像显示选中
                    if (MyHeadImageNum == i)
                    {
                        scriptItem.ShowMark();
                    }
                    else
                    {
                        scriptItem.CloseMark();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Handler for USERINFO_CHANGE. It ignores id and data and re-reads the account info from
    /// LoginManager. Unlike UpdateHeadItemList, it also refreshes the name and updates only the
    /// header image, leaving the grid marks as the click callback set them.
    /// </summary>
    private void UpDateLobbyUserInfo(int id, object data)
    {
        int MyHeadImageNum = 0;
        ClientProto.AccountBaseInfo accountInfo = LoginManager.GetInstance().GetAccountBaseInfo();
        if (accountInfo != null)
        {
            string icon = accountInfo.icon;
            if (icon == null || (icon != null && icon.Length == 0))
            {
                MyHeadImageNum = 0;
            }
            else
            {
                MyHeadImageNum = int.Parse(icon);
            }
            mNameInputField.text = accountInfo.name;
        }
        Sprite headSprite = HeadIconUtil.GetHeadIcon(MyHeadImageNum);
        if (headSprite != null && mHeadImage != null)
        {
            mHeadImage.sprite = headSprite;
        }
    }
    /// <summary>
    /// 头像点击回调
    /// </summary>
    /// <param name="item"></param>
    void OnHeadItemClickCallBack(UIProfilePageItem item)
    {
        // All marks are cleared before the clicked item is marked, so only one item shows as
        // selected.
        for (int i = 0; i < mRootObject.transform.childCount; i++)
        {
            UIProfilePageItem temScript =  mRootObject.transform.GetChild(i).GetComponent<UIProfilePageItem>();
            temScript.CloseMark();
        }
        item.ShowMark();
        // The item's index is sent as decimal text, the same format UpdateHeadItemList parses back
        // from accountInfo.icon.
        LobbyManager.GetInstance().SendCmd_ChangeIcon(item.GetIDNum().ToString());
    }
    /// <summary>
    /// 点击返回按钮回调
    /// </summary>
    private void OnBackButtonClick()
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.CloseClick);
        Debug.Log("关闭用户详情");
        // GetInstanceWithoutCreate is used so that unsubscribing never creates a notifier.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(EventKey.USERINFO_CHANGE, UpDateLobbyUserInfo);
        }
        MLPanelMgr.Close(MLPanelMgr.Profile);
    }
    /// <summary>
    /// 点击编辑用户名按钮回调
    /// </summary>
    private void OnNameEditClick()
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.UIOpen);
        Debug.Log("编辑用户名");
        // The field stays editable until EndEditName locks it again.
        mNameInputField.interactable = true;
        mNameInputField.readOnly = false;
    }
    /// <summary>
    /// 用户名编辑回车回调
    /// </summary>
    /// <param name="txq"></param>
    private void EndEditName(string txq)
    {
        // Runs when editing ends. It locks the field again and sends the field's current text,
        // whether or not it changed.
        mNameInputField.interactable = false;
        mNameInputField.readOnly = true;
        LobbyManager.GetInstance().SendCmd_CanngeAccname(mNameInputField.text);
    }
    /// <summary>
    /// 点击提交密码按钮回调
    /// </summary>
    private void OnSubmitPWClick()
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.UIOpen);
        Debug.Log("提交密码修改");
        //检查一下旧密码、新密码、确认密码是否为空
        string tipsText = string.Empty;
        //检查输入框的密码是不是空的
        if (mOldPasswordInputField.text != null && mOldPasswordInputField.text.Length > 0)
        {
            if (mNewPasswordInputField.text != null && mNewPasswordInputField.text.Length > 0)
            {
                if (mConfirmPasswordInputField.text != null && mConfirmPasswordInputField.text.Length > 0)
                {
                    if (mConfirmPasswordInputField.text.Equals(mNewPasswordInputField.text))
                    {
                        // Returning here skips the tip panel; the reply to the request is not
                        // handled in this method.
                        LobbyManager.GetInstance().SendCmd_ChangePassword(mOldPasswordInputField.text, mNewPasswordInputField.text);
                        return;
                    }
                    else
                    {
                        tipsText = LocManager.GetInstance().GetString(LocKey.KEY_PROFILE_CHECK_OLD_AND_NEW);
                    }
                }
                else
                {
                    tipsText = LocManager.GetInstance().GetString(LocKey.KEY_PROFILE_CHECK_CONFIRMPASS);
                }
            }
            else
            {
                tipsText = LocManager.GetInstance().GetString(LocKey.KEY_PROFILE_CHECK_NEWPASS);
            }
        }
        else
        {
            tipsText = LocManager.GetInstance().GetString(LocKey.KEY_PROFILE_CHECK_OLDPASS);
        }
        // The tip panel is only shown when a check fails, with the chosen text and a 1f duration
        // argument.
        GameObject mTipsView = MLPanelMgr.Show(MLPanelMgr.Tips, false);
        if (mTipsView != null)
        {
            UITipsPage mTipsPage = mTipsView.GetComponent<UITipsPage>();
            if (mTipsPage != null)
            {
                mTipsPage.ShowTips(tipsText, 1f);
            }
        }

    }
}
