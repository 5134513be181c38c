/*
 * Holds orientation-change listeners: AddHandFunction and RemoveHandFunction add to and remove
 * from one multicast delegate, and ModeEffectComplete adds to a second one.
 */
using System;
using UnityEngine;

/// <summary>
/// 横竖屏旋转脚本: 页面在竖屏模式下启用它 (银行页只开关它); 旋转后通知登记的回调
/// </summary>
public class UIWhirlScp : MonoBehaviour
{
    /// <summary>横屏, 竖屏</summary>
    public enum Type
    {
        Horizontal,
        Vertical,
    }

    public delegate void WhirlHandler(Type type);

    /// <summary>旋转效果完成的参数</summary>
    public class UIWhirlScpEffectArgs : EventArgs
    {
        public Type ori;
    }

    // 横竖屏切换时通知的页面 (此程序的屏幕不旋转)
    private WhirlHandler mHandlers;
    private Action<UIWhirlScpEffectArgs> mOnEffectComplete;

    public void AddHandFunction(WhirlHandler handler)
    {
        mHandlers += handler;
    }

    public void RemoveHandFunction(WhirlHandler handler)
    {
        // Removing a handler that was never added changes nothing; removing the last one leaves
        // the delegate null.
        mHandlers -= handler;
    }

    public void ModeEffectComplete(Action<UIWhirlScpEffectArgs> handler)
    {
        mOnEffectComplete += handler;
    }
}
