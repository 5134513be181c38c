using System.Collections;
using TexaspokerProto;
using UnityEngine;

/// <summary>
/// 比牌结果的播放: 亮牌, 每个底池的赢家, 结算后的筹码, 过一会儿清桌等下一局
/// </summary>
public class UIGame4ResultControl : MonoBehaviour
{
    private const float PotShowSeconds = 1.5f;
    private const float ResultShowSeconds = 4f;

    public void ShowResult(SC_SUBS_COMP_CARDS_RES res, UIGame4Root root)
    {
        StopAllCoroutines();
        StartCoroutine(PlayResult(res, root));
    }

    private IEnumerator PlayResult(SC_SUBS_COMP_CARDS_RES res, UIGame4Root root)
    {
        root.ShowCompareHoleCards(res);
        for (int i = 0; i < res.GameResult.Length; i++)
        {
            root.UpdateFinalResult(res.GameResult[i], i == res.GameResult.Length - 1);
            yield return new WaitForSeconds(PotShowSeconds);
        }
        root.SetResultFinalJetton(res.AllPlayerCmpRes, true);
        yield return new WaitForSeconds(ResultShowSeconds);
        root.CheckPlayResult();
    }
}
