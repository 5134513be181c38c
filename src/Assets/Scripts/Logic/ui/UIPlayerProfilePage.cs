/*
 * Base for per-game player profile popups. A subclass supplies the page key and calls Show with
 * the icon text, name and chips. The close button plays the close sound and closes the page by
 * that key.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 牌桌上点头像看到的玩家: 头像, 名字, 筹码; 关闭键关掉这一页 (PageKey)
/// </summary>
public abstract class UIPlayerProfilePage : MonoBehaviour
{
    [SerializeField]
    private Image mHeadImage;
    [SerializeField]
    private Text mNameText;
    [SerializeField]
    private Text mChipsText;
    [SerializeField]
    private Button mCloseButton;

    protected abstract string PageKey { get; }

    private void OnEnable()
    {
        mCloseButton.onClick.AddListener(OnCloseClick);
    }

    private void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(OnCloseClick);
    }

    protected void Show(string icon, string name, long chips)
    {
        int iconId;
        // On a parse failure iconId stays 0, so "abc" or null shows head_0.
        int.TryParse(icon, out iconId);
        mHeadImage.sprite = HeadIconUtil.GetHeadIcon(iconId);
        mNameText.text = name;
        mChipsText.text = MoneyUtil.FormatMoney(chips);
    }

    private void OnCloseClick()
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.CloseClick);
        MLPanelMgr.Close(PageKey);
    }
}
