using UnityEngine;

/// <summary>
/// 横竖屏旋转脚本: 页面在竖屏模式下启用它 (银行页只开关它)
/// </summary>
public class UIWhirlScp : MonoBehaviour
{
}
