/*
 * Shows one emoji in the chat page and reports clicks. RefreshInfo stores the emoji name and picks
 * the sprite with that name, and a click passes this object and the name to the owning page.
 */
using LMGame;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 聊天页的一个表情: 点击即发送
/// </summary>
public class UIGame4ChatEmotionItem : MonoBehaviour
{
    [SerializeField]
    private Image mIconImage;
    [SerializeField]
    private Button mItemButton;

    internal UIGame4ChatPage mFather;

    private string mEmojName;

    private void OnEnable()
    {
        // Added on enable and removed on disable, so re-enabling never leaves two listeners.
        mItemButton.onClick.AddListener(OnItemClick);
    }

    private void OnDisable()
    {
        mItemButton.onClick.RemoveListener(OnItemClick);
    }

    public void RefreshInfo(ChatEmojItem item, Sprite[] emojSprites)
    {
        mEmojName = item.mEmojName;
        for (int i = 0; i < emojSprites.Length; i++)
        {
            // If no sprite matches, the previous sprite stays; if several match, the last one
            // wins.
            if (emojSprites[i].name == mEmojName)
            {
                mIconImage.sprite = emojSprites[i];
            }
        }
    }

    private void OnItemClick()
    {
        mFather.OnItemClicked(gameObject, mEmojName);
    }
}
