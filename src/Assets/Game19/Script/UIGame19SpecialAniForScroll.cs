using UnityEngine;

namespace Game19
{
    /// <summary>
    /// 滚轴上的特殊动画 (滚轴脚本只持有它)
    /// </summary>
    internal sealed class UIGame19SpecialAniForScroll : MonoBehaviour
    {
    }
}
