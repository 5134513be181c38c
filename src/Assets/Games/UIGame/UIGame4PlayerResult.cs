/*
 * Seat win marker. isWin(true) sets the localized win text and shows the object, and isWin(false)
 * hides it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 座位的输赢标志
/// </summary>
public class UIGame4PlayerResult : MonoBehaviour
{
    [SerializeField]
    private Text mWinText;

    public void ShowWin(int winNoticeType)
    {
        mWinText.text = LocManager.GetInstance().GetString(LocKey.KEY_GAME4_RESULT_WIN);
        gameObject.SetActive(true);
    }

    public void isWin(bool win)
    {
        if (win)
        {
            ShowWin(1);
        }
        else
        {
            Hide();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
