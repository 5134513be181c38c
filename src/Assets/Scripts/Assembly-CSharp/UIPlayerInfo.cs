/*
 * Fills a header widget with the logged-in account's name, coin balance and head icon, all read
 * from LoginManager's AccountBaseInfo. Start draws the initial values. While the widget is
 * enabled, GlobalEventNotify event 3 redraws the icon and name, event 18 redraws the coins, and
 * the head button opens the profile panel. OnEnable adds these three listeners and OnDisable
 * removes them, so each enable and disable pair adds and removes one set. The later private
 * helpers repeat these same steps.
 */
using ClientProto;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPlayerInfo : MonoBehaviour
{
    [SerializeField]
    private Button mHeadButton;
    [SerializeField]
    private Image mHeadImage;
    [SerializeField]
    private Text mNameText;
    [SerializeField]
    private Text mChipsText;
    /// <summary>
    /// Compared with 6 to decide whether coins are shown divided by 100.
    /// </summary>
    [SerializeField]
    private int CurId;
    /// <summary>
    /// Handler for event 3; it reads the account again rather than using the event payload.
    /// </summary>
    private void HandleModifyPlayerIcon(int eventid, object data)
    {
        int icon_id = 0;
        AccountBaseInfo accountData = LoginManager.GetInstance().GetAccountBaseInfo();
        if (accountData != null)
        {
            string icon = accountData.icon;
            // A null or empty icon string falls back to head icon 0. Any other text goes to
            // int.Parse, which throws FormatException if it is not a whole number.
            if (icon == null || (icon != null && icon.Length == 0))
            {
                icon_id = 0;
            }
            else
            {
                icon_id = int.Parse(icon);
            }
        }
        // Runs even when there is no account, so the widget then shows icon 0.
        Sprite roleIconByID = HeadIconUtil.GetHeadIcon(icon_id);
        // Keeps the current sprite if no icon exists for the id or if OnDestroy has released the
        // image.
        if (roleIconByID != null && this.mHeadImage != null)
        {
            this.mHeadImage.sprite = roleIconByID;
        }
        if (accountData != null)
        {
            this.mNameText.text = accountData.name;
        }
    }
    /// <summary>
    /// Handler for event 18; it redraws only the coin text.
    /// </summary>
    private void HandleSelfCoinChange(int eventid, object data)
    {
        AccountBaseInfo accountData = LoginManager.GetInstance().GetAccountBaseInfo();
        if (accountData != null)
        {
            long coin = accountData.coin;
            if (this.CurId == 6)
            {
                // Integer division truncates, so 12345 becomes 123 before formatting.
                coin /= 100L;
            }
            this.mChipsText.text = MoneyUtil.FormatMoney(coin);
        }
    }
    private void OnDisable()
    {
        // GetInstanceWithoutCreate only looks up an existing notifier, so unsubscribing during
        // teardown does not create one.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(3, new GlobalEventNotify.GlobalDelegate(this.HandleModifyPlayerIcon));
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(18, new GlobalEventNotify.GlobalDelegate(this.HandleSelfCoinChange));
        }
        this.mHeadButton.onClick.RemoveListener(new UnityAction(this.OnProfileClick));
    }
    private void Start()
    {
        // With no account, Start leaves the name, coin and icon as authored.
        AccountBaseInfo accountData = LoginManager.GetInstance().GetAccountBaseInfo();
        if (accountData != null)
        {
            string name = accountData.name;
            this.mNameText.text = name;
            long coin = accountData.coin;
            if (this.CurId == 6)
            {
                coin /= 100L;
            }
            this.mChipsText.text = MoneyUtil.FormatMoney(coin);
            int icon_id = 0;
            string icon = accountData.icon;
            if (icon == null || (icon != null && icon.Length == 0))
            {
                icon_id = 0;
            }
            else
            {
                icon_id = int.Parse(icon);
            }
            Sprite roleIconByID = HeadIconUtil.GetHeadIcon(icon_id);
            if (roleIconByID != null)
            {
                this.mHeadImage.sprite = roleIconByID;
            }
        }
    }
    /// <summary>
    /// Drops the serialized references; handlers that test mHeadImage for null then skip the icon.
    /// </summary>
    private void OnDestroy()
    {
        this.mHeadButton = null;
        this.mHeadImage = null;
        this.mNameText = null;
        this.mChipsText = null;
    }
    private void OnProfileClick()
    {
        Debug.Log("弹出用户详情");
        SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
        // Show returns the profile panel object; Init runs only when both that object and its
        // UIProfilePage component exist.
        GameObject globalUICanvas = MLPanelMgr.Show(MLPanelMgr.Profile, false);
        if (globalUICanvas != null)
        {
            UIProfilePage component = globalUICanvas.GetComponent<UIProfilePage>();
            if (component != null)
            {
                component.Init();
            }
        }
    }
    private void OnEnable()
    {
        // Paired with OnDisable: each enable adds one listener per event and one click handler.
        GlobalEventNotify.GetInstance().AddEventListener(3, new GlobalEventNotify.GlobalDelegate(this.HandleModifyPlayerIcon));
        GlobalEventNotify.GetInstance().AddEventListener(18, new GlobalEventNotify.GlobalDelegate(this.HandleSelfCoinChange));
        this.mHeadButton.onClick.AddListener(new UnityAction(this.OnProfileClick));
    }
    /// <summary>
    /// Same steps as OnProfileClick.
    /// </summary>
    private void OnShowPlayerInfo()
    {
        Debug.Log("弹出用户详情");
        SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
        GameObject globalUICanvas = MLPanelMgr.Show(MLPanelMgr.Profile, false);
        if (globalUICanvas != null)
        {
            UIProfilePage component = globalUICanvas.GetComponent<UIProfilePage>();
            if (component != null)
            {
                component.Init();
            }
        }
    }
    /// <summary>
    /// Same subscriptions as OnEnable.
    /// </summary>
    private void OnAddListen()
    {
        GlobalEventNotify.GetInstance().AddEventListener(3, new GlobalEventNotify.GlobalDelegate(this.HandleModifyPlayerIcon));
        GlobalEventNotify.GetInstance().AddEventListener(18, new GlobalEventNotify.GlobalDelegate(this.HandleSelfCoinChange));
        this.mHeadButton.onClick.AddListener(new UnityAction(this.OnProfileClick));
    }
    /// <summary>
    /// Same clearing as OnDestroy.
    /// </summary>
    private void OnDestroyHandle()
    {
        this.mHeadButton = null;
        this.mHeadImage = null;
        this.mNameText = null;
        this.mChipsText = null;
    }
    /// <summary>
    /// Same drawing as Start.
    /// </summary>
    private void OnPlayerInfoStart()
    {
        AccountBaseInfo accountData = LoginManager.GetInstance().GetAccountBaseInfo();
        if (accountData != null)
        {
            string name = accountData.name;
            this.mNameText.text = name;
            long coin = accountData.coin;
            if (this.CurId == 6)
            {
                coin /= 100L;
            }
            this.mChipsText.text = MoneyUtil.FormatMoney(coin);
            int icon_id = 0;
            string icon = accountData.icon;
            if (icon == null || (icon != null && icon.Length == 0))
            {
                icon_id = 0;
            }
            else
            {
                icon_id = int.Parse(icon);
            }
            Sprite roleIconByID = HeadIconUtil.GetHeadIcon(icon_id);
            if (roleIconByID != null)
            {
                this.mHeadImage.sprite = roleIconByID;
            }
        }
    }
    /// <summary>
    /// Same unsubscription as OnDisable.
    /// </summary>
    private void OnDestroyBefour()
    {
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(3, new GlobalEventNotify.GlobalDelegate(this.HandleModifyPlayerIcon));
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(18, new GlobalEventNotify.GlobalDelegate(this.HandleSelfCoinChange));
        }
        this.mHeadButton.onClick.RemoveListener(new UnityAction(this.OnProfileClick));
    }
    /// <summary>
    /// Same steps as HandleModifyPlayerIcon.
    /// </summary>
    private void OnModifyPlayerIcon(int a, object b)
    {
        int icon_id = 0;
        AccountBaseInfo accountData = LoginManager.GetInstance().GetAccountBaseInfo();
        if (accountData != null)
        {
            string icon = accountData.icon;
            if (icon == null || (icon != null && icon.Length == 0))
            {
                icon_id = 0;
            }
            else
            {
                icon_id = int.Parse(icon);
            }
        }
        Sprite roleIconByID = HeadIconUtil.GetHeadIcon(icon_id);
        if (roleIconByID != null && this.mHeadImage != null)
        {
            this.mHeadImage.sprite = roleIconByID;
        }
        if (accountData != null)
        {
            this.mNameText.text = accountData.name;
        }
    }
    /// <summary>
    /// Same steps as HandleSelfCoinChange.
    /// </summary>
    private void OnSelfCoinChange(int a, object b)
    {
        AccountBaseInfo accountData = LoginManager.GetInstance().GetAccountBaseInfo();
        if (accountData != null)
        {
            long coin = accountData.coin;
            if (this.CurId == 6)
            {
                coin /= 100L;
            }
            this.mChipsText.text = MoneyUtil.FormatMoney(coin);
        }
    }
}
