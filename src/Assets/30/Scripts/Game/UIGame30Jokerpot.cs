/*
 * Shows two jackpot amounts, this machine's and the whole server's, each formatted by
 * MoneyUtil.FormatMoney into its own text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 30游戏的 jokerpot: 本台和全服的奖池
/// </summary>
public class UIGame30Jokerpot : MonoBehaviour
{
    [SerializeField]
    private Text mLocalText;

    [SerializeField]
    private Text mOnlineText;

    public void UpdateLocalJokerpot(int value)
    {
        mLocalText.text = MoneyUtil.FormatMoney(value);
    }

    public void UpdateOnlineJokerpot(int value)
    {
        mOnlineText.text = MoneyUtil.FormatMoney(value);
    }
}
