/*
 * Sets the seat's chip display straight to the target amount through SetPlayerChip.
 */
using UnityEngine;

/// <summary>
/// 座位赢得筹码: 筹码数从原来的变到结算后的
/// </summary>
public class UIGame4GetChipsAnimation : MonoBehaviour
{
    public void Play(long startJetton, long targetJetton, UIGame4PlayerPoker poker)
    {
        poker.SetPlayerChip(targetJetton);
    }
}
