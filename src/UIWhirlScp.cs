using System;
using UnityEngine;

/// <summary>
/// 横竖屏旋转脚本: 页面在竖屏模式下启用它 (银行页只开关它); 旋转后通知登记的回调
/// </summary>
public class UIWhirlScp : MonoBehaviour
{
    /// <summary>横竖屏</summary>
    public enum UIWhirlOri
    {
        Horizontal,
        Vertical,
    }

    /// <summary>旋转效果完成的参数</summary>
    public class UIWhirlScpEffectArgs : EventArgs
    {
        public UIWhirlOri ori;
    }

    private Action<UIWhirlOri> mOnWhirl;
    private Action<UIWhirlScpEffectArgs> mOnEffectComplete;

    public void AddHandFunction(Action<UIWhirlOri> handler)
    {
        mOnWhirl += handler;
    }

    public void ModeEffectComplete(Action<UIWhirlScpEffectArgs> handler)
    {
        mOnEffectComplete += handler;
    }
}
