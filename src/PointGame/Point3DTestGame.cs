/*
 * Turns card codes into text: each code is split into its tens and ones digits joined by '|', with
 * cards separated by spaces; null gives "". E.g. {12, 36} gives "1|2 3|6".
 */
using System.Text;

namespace PointGame
{
    /// <summary>
    /// 手牌的文字: 骨牌 ab (a ≤ b) 写成 "a|b"
    /// </summary>
    internal static class Point3DTestGame
    {
        internal static string GetScpHandCardStrByLogic_Code(int[] cards)
        {
            StringBuilder str = new StringBuilder();
            if (cards != null)
            {
                foreach (int card in cards)
                {
                    if (str.Length > 0)
                    {
                        str.Append(' ');
                    }
                    str.Append(card / 10).Append('|').Append(card % 10);
                }
            }
            return str.ToString();
        }
    }
}
