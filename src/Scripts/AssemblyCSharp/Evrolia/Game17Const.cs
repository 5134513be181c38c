/*
 * Shared timings in seconds, the server dragon names indexed by dragon number, and small DOTween
 * and UI helpers for the five-dragon game. The constants are plain values read by callers. The
 * tween helpers return the tween they start, so callers can chain or kill it, while ToLongValue
 * and ChangeParticleSystemOrderLayer work directly.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>
    /// 五龙的时间常量, 龙的名字和数字/动画小工具
    /// </summary>
    internal static class Game17Const
    {
        // 一局结束后自动转下一局的等待
        internal const float AutoNextDelay = 1f;
        // 数字滚动的延迟
        internal const float NumberTweenDelay = 0.2f;
        // 比倍页没有操作时自动收分的时间
        internal const float GambleIdleTime = 30f;
        // 长按 Spin 进入自动的时间
        internal const float LongPressTime = 1f;
        // 收到奖池后再查询奖池的等待, 查询奖池的间隔
        internal const float JackpotPoolDelay = 10f;
        internal const float JackpotPoolInterval = 10f;

        // 服务器的龙 (选龙页按钮的顺序: 白, 红, 黑, 蓝, 黄)
        internal static readonly string[] DragonType = { "white", "red", "black", "blue", "yellow" };
        internal const float DragonAniTime = 1f;
        internal const float DragonFireTime = 0.5f;

        internal const float lenTimeForLineCountUpdater = 0.5f;

        // 金币, 元宝, 大红包动画
        internal const float CoinFlyDelay = 0.2f;
        internal const float CoinTrailDelay = 0.1f;
        internal const float CoinFlyDuration = 0.5f;
        internal const float FreeGameCoinDelay = 0.2f;
        internal const float FreeGameCoinMoveDuration = 0.5f;
        internal const float FreeGameCoinTurnDuration = 0.5f;
        internal const float FreeGameIngotTurnDuration = 0.5f;
        internal const int FreeGameIngotTurnLoops = 2;
        internal const float FreeGameParticleDuration = 0.5f;
        internal const float FreeGameBigBagMoveDuration = 0.5f;
        internal const float FreeGameBigBagStayDuration = 0.5f;
        internal const float FreeGameBigBagTurnDuration = 0.5f;
        internal const float FreeGameBigBagHideDuration = 0.3f;
        /// <summary>
        /// Five entries each, one per ingot; IngotWinScales makes a winning ingot 30% larger than
        /// IngotScales.
        /// </summary>
        internal static readonly float[] IngotScales = { 1f, 1f, 1f, 1f, 1f };
        internal static readonly float[] IngotWinScales = { 1.3f, 1.3f, 1.3f, 1.3f, 1.3f };
        internal const float ScrollAniDuration = 1f;
        internal const float ScrollParticleDuration = 0.5f;

        /// <summary>服务器的分数 (double) 取整</summary>
        internal static long ToLongValue(double value)
        {
            // Floors instead of truncating toward zero: 12.9 gives 12 and -0.5 gives -1.
            return (long)System.Math.Floor(value);
        }

        /// <summary>文本从 from 滚到 to</summary>
        internal static Tweener TweenNumber(Text text, long from, long to)
        {
            return UITools.TweenNumber(text, from, to, true);
        }

        /// <summary>文本放大一下再回来</summary>
        internal static Tweener PunchText(Text text, float scale)
        {
            // DOPunchScale takes the extra size, not the target, so scale 1.2 punches by 0.2 on
            // each axis over 0.5 s and springs back to the starting scale.
            return text.transform.DOPunchScale(Vector3.one * (scale - 1f), 0.5f);
        }

        /// <summary>图标不停旋转 (自动转的图标)</summary>
        internal static Tweener RotateIcon(RectTransform icon, TweenCallback onComplete)
        {
            // FastBeyond360 lets a full -360 degree turn run instead of being taken as no change;
            // SetLoops(-1) repeats the one-second turn without end.
            return icon.DOLocalRotate(new Vector3(0f, 0f, -360f), 1f, RotateMode.FastBeyond360).SetLoops(-1).OnComplete(onComplete);
        }

        /// <summary>从一个缩放到另一个 (菜单展开收起)</summary>
        internal static Tweener ScaleFromTo(RectTransform target, Vector3 from, Vector3 to, float duration)
        {
            // Setting the start scale first makes each open or close begin at from, even if an
            // earlier tween stopped midway.
            target.localScale = from;
            return target.DOScale(to, duration);
        }

        /// <summary>粒子画在它所在画布之上</summary>
        internal static void ChangeParticleSystemOrderLayer(ParticleSystem particle, Canvas canvas)
        {
            if (particle == null || canvas == null)
            {
                return;
            }
            Renderer renderer = particle.GetComponent<Renderer>();
            if (renderer != null)
            {
                // One above the canvas order, so the particles draw over that canvas: a canvas at
                // 5 puts them at 6. A null particle, canvas or renderer is skipped.
                renderer.sortingOrder = canvas.sortingOrder + 1;
            }
        }
    }
}
