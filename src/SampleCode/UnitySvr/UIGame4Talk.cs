/*
 * Shows a seat's chat bubble. Awake hides it, and ShowTalk shows either the text or the emoji
 * whose sprite name equals the content, then schedules Hide after three seconds.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 座位上的聊天气泡: 一句话或一个表情, 显示几秒 (Gaple, 多米诺两张牌桌与大老二的气泡也是它)
/// </summary>
public class UIGame4Talk : MonoBehaviour
{
    private const float ShowSeconds = 3f;

    [SerializeField]
    private Text mTalkText;
    [SerializeField]
    private Image mEmojImage;

    private void Awake()
    {
        gameObject.SetActive(false);
    }

    public void ShowTalk(bool isEmoji, string content, Sprite[] emojSprites)
    {
        gameObject.SetActive(true);
        mTalkText.gameObject.SetActive(!isEmoji);
        mEmojImage.gameObject.SetActive(isEmoji);
        if (isEmoji)
        {
            for (int i = 0; i < emojSprites.Length; i++)
            {
                if (emojSprites[i].name == content)
                {
                    mEmojImage.sprite = emojSprites[i];
                }
            }
        }
        else
        {
            mTalkText.text = content;
        }
        // Cancelling first restarts the timer, so a new message gets its full three seconds
        // instead of being hidden by the previous message's Hide.
        CancelInvoke("Hide");
        Invoke("Hide", ShowSeconds);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
