/*
 * Shows one stock chat phrase looked up by its localisation id. A click sends the shown text, with
 * this object, to the owning page.
 */
using LMGame;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 聊天页的一句短语: 点击即发送
/// </summary>
public class UIGame4ChatShortMsgItem : MonoBehaviour
{
    [SerializeField]
    private Text mItemText;
    [SerializeField]
    private Button mItemButton;

    internal UIGame4ChatPage mFather;

    private void OnEnable()
    {
        // Paired with OnDisable, so re-enabling never adds the listener twice.
        mItemButton.onClick.AddListener(OnItemClick);
    }

    private void OnDisable()
    {
        mItemButton.onClick.RemoveListener(OnItemClick);
    }

    public void ResetInfo(ChatCommonItem item)
    {
        mItemText.text = LocManager.GetInstance().GetString((LocKey)item.mLocID);
    }

    private void OnItemClick()
    {
        // Sends the localised text as displayed, not the id.
        mFather.OnComItemClicked(gameObject, mItemText.text);
    }
}
