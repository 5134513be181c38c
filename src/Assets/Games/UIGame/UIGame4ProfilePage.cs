using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 点座位头像看玩家: 头像, 名字, 筹码
/// </summary>
public class UIGame4ProfilePage : MonoBehaviour
{
    [SerializeField]
    private Image mHeadImage;
    [SerializeField]
    private Text mNameText;
    [SerializeField]
    private Text mChipsText;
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

    /// <summary>
    /// 自己
    /// </summary>
    public void onClickPlayerInfo()
    {
        ClientProto.AccountBaseInfo account = LoginManager.GetInstance().GetAccountBaseInfo();
        Show(account.icon, account.name, account.coin);
    }

    /// <summary>
    /// 座位上的别人
    /// </summary>
    public void onClickPlayer(ClientProto.RoomMember member)
    {
        Show(member.icon, member.name, member.jetton);
    }

    private void Show(string icon, string name, long chips)
    {
        mHeadImage.sprite = HeadIconUtil.GetHeadIcon(string.IsNullOrEmpty(icon) ? 0 : int.Parse(icon));
        mNameText.text = name;
        mChipsText.text = MoneyUtil.FormatMoney(chips);
    }

    private void OnCloseClick()
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.CloseClick);
        MLPanelMgr.Close(MLPanelMgr.Game4Profile);
    }
}
