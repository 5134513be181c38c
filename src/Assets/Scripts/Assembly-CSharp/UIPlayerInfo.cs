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
    [SerializeField]
    private int CurId;
    private void HandleModifyPlayerIcon(int eventid, object data)
    {
        int icon_id = 0;
        AccountBaseInfo accountData = LoginManager.GetInstance().GetAccountData();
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
        Sprite roleIconByID = LNTools.GetRoleIconByID(icon_id);
        if (roleIconByID != null && this.mHeadImage != null)
        {
            this.mHeadImage.sprite = roleIconByID;
        }
        if (accountData != null)
        {
            this.mNameText.text = accountData.name;
        }
    }
    private void HandleSelfCoinChange(int eventid, object data)
    {
        AccountBaseInfo accountData = LoginManager.GetInstance().GetAccountData();
        if (accountData != null)
        {
            long coin = accountData.coin;
            if (this.CurId == 6)
            {
                coin /= 100L;
            }
            this.mChipsText.text = StageUtility.NetScoreToShowScore(coin);
        }
    }
    private void OnDisable()
    {
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().OnRemoveListen(3, new OnEventCallBack(this.HandleModifyPlayerIcon));
            GlobalEventNotify.GetInstanceWithoutCreate().OnRemoveListen(18, new OnEventCallBack(this.HandleSelfCoinChange));
        }
        this.mHeadButton.onClick.RemoveListener(new UnityAction(this.OnProfileClick));
    }
    private void Start()
    {
        AccountBaseInfo accountData = LoginManager.GetInstance().GetAccountData();
        if (accountData != null)
        {
            string name = accountData.name;
            this.mNameText.text = name;
            long coin = accountData.coin;
            if (this.CurId == 6)
            {
                coin /= 100L;
            }
            this.mChipsText.text = StageUtility.NetScoreToShowScore(coin);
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
            Sprite roleIconByID = LNTools.GetRoleIconByID(icon_id);
            if (roleIconByID != null)
            {
                this.mHeadImage.sprite = roleIconByID;
            }
        }
    }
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
        SoundManager.GetInstance().PlaySfx(AudioConfig.CommonBtn);
        GameObject globalUICanvas = LNTools.GetGlobalUICanvas(LNTools.GetBgLayer(), false);
        if (globalUICanvas != null)
        {
            UIProfilePage component = globalUICanvas.GetComponent<UIProfilePage>();
            if (component != null)
            {
                component.ShowPage();
            }
        }
    }
    private void OnEnable()
    {
        GlobalEventNotify.GetInstance().AddListen(3, new OnEventCallBack(this.HandleModifyPlayerIcon));
        GlobalEventNotify.GetInstance().AddListen(18, new OnEventCallBack(this.HandleSelfCoinChange));
        this.mHeadButton.onClick.AddListener(new UnityAction(this.OnProfileClick));
    }
    private void OnShowPlayerInfo()
    {
        Debug.Log("弹出用户详情");
        SoundManager.GetInstance().PlaySfx(AudioConfig.CommonBtn);
        GameObject globalUICanvas = LNTools.GetGlobalUICanvas(LNTools.GetBgLayer(), false);
        if (globalUICanvas != null)
        {
            UIProfilePage component = globalUICanvas.GetComponent<UIProfilePage>();
            if (component != null)
            {
                component.ShowPage();
            }
        }
    }
    private void OnAddListen()
    {
        GlobalEventNotify.GetInstance().AddListen(3, new OnEventCallBack(this.HandleModifyPlayerIcon));
        GlobalEventNotify.GetInstance().AddListen(18, new OnEventCallBack(this.HandleSelfCoinChange));
        this.mHeadButton.onClick.AddListener(new UnityAction(this.OnProfileClick));
    }
    private void OnDestroyHandle()
    {
        this.mHeadButton = null;
        this.mHeadImage = null;
        this.mNameText = null;
        this.mChipsText = null;
    }
    private void OnPlayerInfoStart()
    {
        AccountBaseInfo accountData = LoginManager.GetInstance().GetAccountData();
        if (accountData != null)
        {
            string name = accountData.name;
            this.mNameText.text = name;
            long coin = accountData.coin;
            if (this.CurId == 6)
            {
                coin /= 100L;
            }
            this.mChipsText.text = StageUtility.NetScoreToShowScore(coin);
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
            Sprite roleIconByID = LNTools.GetRoleIconByID(icon_id);
            if (roleIconByID != null)
            {
                this.mHeadImage.sprite = roleIconByID;
            }
        }
    }
    private void OnDestroyBefour()
    {
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().OnRemoveListen(3, new OnEventCallBack(this.HandleModifyPlayerIcon));
            GlobalEventNotify.GetInstanceWithoutCreate().OnRemoveListen(18, new OnEventCallBack(this.HandleSelfCoinChange));
        }
        this.mHeadButton.onClick.RemoveListener(new UnityAction(this.OnProfileClick));
    }
    private void OnModifyPlayerIcon(int a, object b)
    {
        int icon_id = 0;
        AccountBaseInfo accountData = LoginManager.GetInstance().GetAccountData();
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
        Sprite roleIconByID = LNTools.GetRoleIconByID(icon_id);
        if (roleIconByID != null && this.mHeadImage != null)
        {
            this.mHeadImage.sprite = roleIconByID;
        }
        if (accountData != null)
        {
            this.mNameText.text = accountData.name;
        }
    }
    private void OnSelfCoinChange(int a, object b)
    {
        AccountBaseInfo accountData = LoginManager.GetInstance().GetAccountData();
        if (accountData != null)
        {
            long coin = accountData.coin;
            if (this.CurId == 6)
            {
                coin /= 100L;
            }
            this.mChipsText.text = StageUtility.NetScoreToShowScore(coin);
        }
    }
}
