// Stands in for DOTween's shortcut tweens on engine objects (ShortcutExtensions for Transform, DOTweenModuleUI for UI).
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;

namespace DG.Tweening
{
    internal static class Shortcut
    {
        public static Tweener Float(object target, DOGetter<float> get, DOSetter<float> set, float end, float duration, bool snapping = false) =>
            DOTween.Make(get, set, end, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b, snapping, v => (float)Math.Round(v)).SetTarget(target);

        public static Tweener V2(object target, DOGetter<Vector2> get, DOSetter<Vector2> set, Vector2 end, float duration, bool snapping = false) =>
            DOTween.Make(get, set, end, duration, Vector2.LerpUnclamped, (a, b) => a + b, snapping,
                v => new Vector2((float)Math.Round(v.x), (float)Math.Round(v.y))).SetTarget(target);

        public static Tweener V3(object target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration, bool snapping = false) =>
            DOTween.Make(get, set, end, duration, Vector3.LerpUnclamped, (a, b) => a + b, snapping,
                v => new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z))).SetTarget(target);

        public static Tweener Color(object target, DOGetter<Color> get, DOSetter<Color> set, Color end, float duration) =>
            DOTween.Make(get, set, end, duration, UnityEngine.Color.LerpUnclamped, (a, b) => a + b).SetTarget(target);

        public static Tweener Alpha(object target, DOGetter<Color> get, DOSetter<Color> set, float end, float duration) =>
            DOTween.ToAlpha(get, set, end, duration).SetTarget(target);

        /// <summary>Euler-angle tween; Fast takes the shortest way round each axis.</summary>
        public static Tweener Rotate(object target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration, RotateMode mode)
        {
            Vector3 from = Vector3.zero, to = end;
            var t = new Tweener { duration = duration };
            t.capture = () =>
            {
                from = get();
                // Here both axis-add modes just add end to the captured Euler angles and lerp
                // between them. DOTween instead turns the transform by end around the world or
                // local axes.
                if (t.isRelative || mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd) to = from + end;
                else if (mode == RotateMode.Fast)
                    to = from + new Vector3(Mathf.DeltaAngle(from.x, end.x), Mathf.DeltaAngle(from.y, end.y), Mathf.DeltaAngle(from.z, end.z));
                else to = end;
            };
            t.apply = f => set(Vector3.LerpUnclamped(from, to, f));
            return DOTween.Add(t).SetTarget(target);
        }

        /// <summary>Goes out by punch and springs back to the start, vibrato times; elasticity scales the swing past the start.</summary>
        public static Tweener Punch(object target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Vector3 from = Vector3.zero;
            int n = Math.Max(1, vibrato);
            float el = Mathf.Clamp01(elasticity);
            var t = new Tweener { duration = duration, ease = Ease.Linear };
            t.capture = () => from = get();
            t.apply = f =>
            {
                if (f > 1f) f -= (float)Math.Floor(f);
                float s = (float)Math.Sin(Math.PI * n * f) * (1f - f);
                set(from + punch * (s >= 0f ? s : s * el));
            };
            return DOTween.Add(t).SetTarget(target);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Shortcut.V3(target, () => target.position, v => target.position = v, endValue, duration, snapping);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            Shortcut.Float(target, () => target.position.x, v => { Vector3 p = target.position; p.x = v; target.position = p; }, endValue, duration, snapping);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            Shortcut.Float(target, () => target.position.y, v => { Vector3 p = target.position; p.y = v; target.position = p; }, endValue, duration, snapping);

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false) =>
            Shortcut.Float(target, () => target.position.z, v => { Vector3 p = target.position; p.z = v; target.position = p; }, endValue, duration, snapping);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Shortcut.V3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            Shortcut.Float(target, () => target.localPosition.x, v => { Vector3 p = target.localPosition; p.x = v; target.localPosition = p; }, endValue, duration, snapping);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            Shortcut.Float(target, () => target.localPosition.y, v => { Vector3 p = target.localPosition; p.y = v; target.localPosition = p; }, endValue, duration, snapping);

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false) =>
            Shortcut.Float(target, () => target.localPosition.z, v => { Vector3 p = target.localPosition; p.z = v; target.localPosition = p; }, endValue, duration, snapping);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Shortcut.V3(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            DOScale(target, new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleX(this Transform target, float endValue, float duration) =>
            Shortcut.Float(target, () => target.localScale.x, v => { Vector3 s = target.localScale; s.x = v; target.localScale = s; }, endValue, duration);

        public static Tweener DOScaleY(this Transform target, float endValue, float duration) =>
            Shortcut.Float(target, () => target.localScale.y, v => { Vector3 s = target.localScale; s.y = v; target.localScale = s; }, endValue, duration);

        public static Tweener DOScaleZ(this Transform target, float endValue, float duration) =>
            Shortcut.Float(target, () => target.localScale.z, v => { Vector3 s = target.localScale; s.z = v; target.localScale = s; }, endValue, duration);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Shortcut.Rotate(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, mode);

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Shortcut.Rotate(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, mode);

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            Shortcut.Punch(target, () => target.localScale, v => target.localScale = v, punch, duration, vibrato, elasticity);
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            Shortcut.V2(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, snapping);

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            Shortcut.Float(target, () => target.anchoredPosition.x, v => { Vector2 p = target.anchoredPosition; p.x = v; target.anchoredPosition = p; }, endValue, duration, snapping);

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            Shortcut.Float(target, () => target.anchoredPosition.y, v => { Vector2 p = target.anchoredPosition; p.y = v; target.anchoredPosition = p; }, endValue, duration, snapping);

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            Shortcut.V2(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, snapping);

        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            Shortcut.Color(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOColor(this Image target, Color endValue, float duration) => DOColor((Graphic)target, endValue, duration);

        public static Tweener DOColor(this Text target, Color endValue, float duration) => DOColor((Graphic)target, endValue, duration);

        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            Shortcut.Alpha(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOFade(this Image target, float endValue, float duration) => DOFade((Graphic)target, endValue, duration);

        public static Tweener DOFade(this Text target, float endValue, float duration) => DOFade((Graphic)target, endValue, duration);

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            Shortcut.Float(target, () => target.alpha, v => target.alpha = v, endValue, duration);

        public static Tweener DOFillAmount(this Image target, float endValue, float duration) =>
            Shortcut.Float(target, () => target.fillAmount, v => target.fillAmount = Mathf.Clamp01(v), Mathf.Clamp01(endValue), duration);

        /// <summary>Writes endValue over the old text one character at a time.</summary>
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true)
        {
            string from = "", to = endValue ?? "";
            var t = new Tweener { duration = duration };
            t.capture = () => { from = target.text ?? ""; if (t.isRelative) to = from + (endValue ?? ""); };
            // richTextEnabled is ignored in this stub, so a rich-text tag is typed out one
            // character at a time like any other text. DOTween treats the tags as whole units when
            // this flag is true.
            t.apply = f =>
            {
                int n = Math.Max(0, Math.Min(to.Length, (int)Math.Round(to.Length * Math.Min(f, 1f))));
                target.text = to.Substring(0, n) + (from.Length > n ? from.Substring(n) : "");
            };
            return DOTween.Add(t).SetTarget(target);
        }

        /// <summary>Counts from fromValue to endValue, writing the number into Text.text.</summary>
        public static Tweener DOCounter(this Text target, int fromValue, int endValue, float duration, bool addThousandsSeparator = true, CultureInfo culture = null) =>
            DOCounter(target, (long)fromValue, (long)endValue, duration, addThousandsSeparator, culture);

        public static Tweener DOCounter(this Text target, long fromValue, long endValue, float duration, bool addThousandsSeparator = true, CultureInfo culture = null)
        {
            long v = fromValue;
            CultureInfo c = culture ?? CultureInfo.InvariantCulture;
            return DOTween.To(() => v, x =>
            {
                v = x;
                target.text = addThousandsSeparator ? x.ToString("N0", c) : x.ToString(c);
            }, endValue, duration).SetTarget(target);
        }
    }
}
