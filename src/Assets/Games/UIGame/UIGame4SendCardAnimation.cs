/*
 * Resetting hides the seat's card-dealing animation object.
 */
using UnityEngine;

/// <summary>
/// 座位的发牌动画
/// </summary>
public class UIGame4SendCardAnimation : MonoBehaviour
{
    public void resetSendCardAnimation()
    {
        gameObject.SetActive(false);
    }
}
