/*
 * Plays the showdown result as a coroutine. Every seat's cards and hand type are shown at once,
 * then each pot waits mPotInterval seconds before showing its players' outcome through the table
 * root.
 */
using System.Collections;
using DominoProto;
using UnityEngine;

namespace PointGame
{
    /// <summary>
    /// 比牌结果依次显示: 先亮每个座位的牌和牌型, 再一个一个彩池的输赢
    /// </summary>
    public class UIPointResultControl : MonoBehaviour
    {
        [SerializeField]
        private float mPotInterval = 1f;

        public void SetResultData(SC_SUBS_COMP_CARDS_RES result, RootForPointGame root)
        {
            // Stopping first means a new result, or Stop, cuts off any sequence still running, so
            // two showdowns never interleave.
            StopAllCoroutines();
            StartCoroutine(ShowResult(result, root));
        }

        public void Stop()
        {
            StopAllCoroutines();
        }

        private IEnumerator ShowResult(SC_SUBS_COMP_CARDS_RES result, RootForPointGame root)
        {
            foreach (CmpPlayer cmp in result.AllPlayerCmpRes)
            {
                root.ShowPlayerCmpResult(cmp);
            }
            foreach (PotCmpRes pot in result.GameResult)
            {
                yield return new WaitForSeconds(mPotInterval);
                foreach (CmpPlayer cmp in pot.CmpPlayerList)
                {
                    root.ShowPotCompare(cmp.CharId, pot);
                }
            }
        }
    }
}
