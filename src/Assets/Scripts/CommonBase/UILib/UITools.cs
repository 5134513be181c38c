/*
 * Static helpers for UGUI Text and lobby panels. Text writers set a string, or a number in plain
 * or money format, and then shrink the font until the text fits its rect. Number tweens hand a
 * small state object to DOTween, which calls back into it on each update to rewrite the Text. Room
 * types map to localized labels through the LocManager singleton. Bank openers pick one of two
 * bank panels from the app identifier and the platform.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

internal static class UITools
{
    internal static readonly float DefaultSpacing = 40f;
    internal static readonly int DefaultSize = 190;

    /// <summary>
    /// Animates the Text from `from` to `to` over 0.25 seconds. DOTween reads the start value
    /// through GetValue and then feeds each interpolated long to SetValue, which rewrites the text
    /// in the chosen format. The font is not refitted during the tween. The returned Tweener lets
    /// callers chain easing, delays or callbacks.
    /// </summary>
    internal static DG.Tweening.Tweener DoNumber(this UnityEngine.UI.Text text, long from, long to, bool withPoint)
    {
        UITools.NumberTweenState state = new UITools.NumberTweenState();
        state.startValue = from;
        state.withPoint = withPoint;
        state.target = text;
        DG.Tweening.Tweener dotween = DG.Tweening.DOTween.To(new DG.Tweening.Core.DOGetter<long>(state.GetValue), new DG.Tweening.Core.DOSetter<long>(state.SetValue), to, 0.25f);
        return dotween;
    }

    /// <summary>
    /// Float division keeps fractions: 1500 gives 1.5f, where integer division would give 1.
    /// </summary>
    internal static float MsToSeconds(int milliseconds)
    {
        return milliseconds / 1000f;
    }

    /// <summary>
    /// Any RoomType outside the five listed cases falls through and returns an empty string. Each
    /// call fetches the LocManager singleton again.
    /// </summary>
    internal static string GetRoomTypeName(RoomType roomType)
    {
        string str = string.Empty;
        switch (roomType)
        {
            case RoomType.enRoomType_Smallest:
                str = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_ROOMLIST_TAP_SAMLLEST);
                break;

            case RoomType.enRoomType_Small:
                str = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_ROOMLIST_TAP_SAMLL);
                break;

            case RoomType.enRoomType_Medium:
                str = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_ROOMLIST_TAP_MEDIUM);
                break;

            case RoomType.enRoomType_Large:
                str = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_ROOMLIST_TAP_LARGE);
                break;

            case RoomType.enRoomType_VIP:
                str = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_ROOMLIST_TAP_VIP);
                break;
        }
        return str;
    }

    /// <summary>
    /// Extension form. It writes the string, runs FitFontSize starting from fontSize (26 by
    /// default), and returns the same Text so calls can be chained.
    /// </summary>
    internal static Text SetText(this Text text, string value, int fontSize = 26)
    {
        text.text = value;
        FitFontSize(text, fontSize);
        return text;
    }

    /// <summary>
    /// With withPoint the value goes through MoneyUtil.FormatMoney; without it, long.ToString gives
    /// bare digits with no group separators. Both paths then fit the font from fontSize.
    /// </summary>
    internal static Text SetTextShowWithPoint(this Text text, long value, bool withPoint, int fontSize = 26)
    {
        if (withPoint)
        {
            text.text = MoneyUtil.FormatMoney(value);
        }
        else
        {
            text.text = value.ToString();
        }
        FitFontSize(text, fontSize);
        return text;
    }

    /// <summary>
    /// Same steps as SetText, but called as a plain static method rather than an extension.
    /// </summary>
    internal static Text SetTextFit(Text text, string value, int fontSize = 26)
    {
        text.text = value;
        FitFontSize(text, fontSize);
        return text;
    }

    /// <summary>
    /// Static, non-extension twin of SetTextShowWithPoint.
    /// </summary>
    internal static Text SetNumberText(Text text, long value, bool withPoint, int fontSize = 26)
    {
        if (withPoint)
        {
            text.text = MoneyUtil.FormatMoney(value);
        }
        else
        {
            text.text = value.ToString();
        }
        FitFontSize(text, fontSize);
        return text;
    }

    internal static float MillisecondsToSeconds(int milliseconds)
    {
        return milliseconds / 1000f;
    }

    /// <summary>
    /// Starts at fontSize and steps down one point at a time while the preferred size is larger
    /// than the rect in either axis. It returns the number of points removed. For example, if 26
    /// overflows and 22 fits, the font ends at 22 and 4 is returned.
    /// </summary>
    internal static int FitFontSize(Text text, int fontSize)
    {
        text.fontSize = fontSize;
        // sizeDelta equals the rect's real size only when its anchors are not stretched, so the
        // Text needs fixed anchors for this comparison to hold.
        while ((text.rectTransform.sizeDelta.x < text.preferredWidth) || (text.rectTransform.sizeDelta.y < text.preferredHeight))
        {
            text.fontSize--;
            // The loop exits as soon as the size drops below 5, so the smallest font it reaches is
            // 4, even if the text still overflows.
            if (text.fontSize < 5)
                break;
        }
        return fontSize - text.fontSize;
    }

    /// <summary>
    /// Same algorithm and return value as FitFontSize.
    /// </summary>
    internal static int ShrinkFontSize(Text text, int fontSize)
    {
        text.fontSize = fontSize;
        while ((text.rectTransform.sizeDelta.x < text.preferredWidth) || (text.rectTransform.sizeDelta.y < text.preferredHeight))
        {
            text.fontSize--;
            if (text.fontSize < 5)
                break;
        }
        return fontSize - text.fontSize;
    }

    internal static string GetRoomTypeText(RoomType roomType)
    {
        string str = string.Empty;
        switch (roomType)
        {
            case RoomType.enRoomType_Smallest:
                str = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_ROOMLIST_TAP_SAMLLEST);
                break;

            case RoomType.enRoomType_Small:
                str = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_ROOMLIST_TAP_SAMLL);
                break;

            case RoomType.enRoomType_Medium:
                str = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_ROOMLIST_TAP_MEDIUM);
                break;

            case RoomType.enRoomType_Large:
                str = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_ROOMLIST_TAP_LARGE);
                break;

            case RoomType.enRoomType_VIP:
                str = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_ROOMLIST_TAP_VIP);
                break;
        }
        return str;
    }

    /// <summary>
    /// The vertical Bank panel is used when the app identifier differs from
    /// LoginManager.NORMAL_APP_LIVE_ID or when running as a Windows player. Otherwise the
    /// BankGartaro panel is used. If the panel or its page component is missing, the call does
    /// nothing.
    /// </summary>
    internal static void OpenBank(bool open)
    {
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject obj2 = MLPanelMgr.Show(MLPanelMgr.Bank, false);
            if (obj2 != null)
            {
                UIBankPageForVertical component = obj2.GetComponent<UIBankPageForVertical>();
                if (component != null)
                {
                    component.OpenBankPage(open, true, string.Empty, false);
                }
            }
        }
        else
        {
            GameObject obj3 = MLPanelMgr.Show(MLPanelMgr.BankGartaro, false);
            if (obj3 != null)
            {
                UIBankGartaroPage page2 = obj3.GetComponent<UIBankGartaroPage>();
                if (page2 != null)
                {
                    page2.OpenBankPage(open, true, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Same branching and calls as OpenBank.
    /// </summary>
    internal static void OpenBankPage(bool open)
    {
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject obj2 = MLPanelMgr.Show(MLPanelMgr.Bank, false);
            if (obj2 != null)
            {
                UIBankPageForVertical component = obj2.GetComponent<UIBankPageForVertical>();
                if (component != null)
                {
                    component.OpenBankPage(open, true, string.Empty, false);
                }
            }
        }
        else
        {
            GameObject obj3 = MLPanelMgr.Show(MLPanelMgr.BankGartaro, false);
            if (obj3 != null)
            {
                UIBankGartaroPage page2 = obj3.GetComponent<UIBankGartaroPage>();
                if (page2 != null)
                {
                    page2.OpenBankPage(open, true, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// 银行存取记录页 (大厅的记录)
    /// </summary>
    internal static void OpenBankRecordPage()
    {
        // Shows the record panel and opens it with Lobby as the record source.
        GameObject page = MLPanelMgr.Show(MLPanelMgr.BankRecord, false);
        if (page != null)
        {
            page.GetComponent<UIBankRecordPage>().OpenRecordPage(UIBankRecordPageWlClick.RecordSource.Lobby);
        }
    }

    /// <summary>
    /// Static, non-extension twin of DoNumber, with the same 0.25 second tween and the same state
    /// object.
    /// </summary>
    internal static DG.Tweening.Tweener TweenNumber(UnityEngine.UI.Text text, long from, long to, bool withPoint)
    {
        UITools.NumberTweenState state = new UITools.NumberTweenState();
        state.startValue = from;
        state.withPoint = withPoint;
        state.target = text;
        Tweener dotween = DOTween.To(new DG.Tweening.Core.DOGetter<long>(state.GetValue), new DG.Tweening.Core.DOSetter<long>(state.SetValue), to, 0.25f);
        return dotween;
    }

    /// <summary>
    /// Per-tween state captured by the DOTween getter and setter delegates. DoNumber and
    /// TweenNumber bind GetValue and SetValue; the other two members have identical bodies.
    /// </summary>
    private sealed class NumberTweenState
    {
        internal long startValue;
        internal bool withPoint;
        internal Text target;

        /// <summary>
        /// Called by DOTween on every update with the current interpolated value, and writes it in
        /// the format chosen when the tween was built.
        /// </summary>
        internal void SetValue(long value)
        {
            if (withPoint)
            {
                target.text = MoneyUtil.FormatMoney(value);
            }
            else
            {
                target.text = value.ToString();
            }
        }

        internal long GetStartValue()
        {
            return startValue;
        }

        internal void ApplyValue(long value)
        {
            if (withPoint)
            {
                target.text = MoneyUtil.FormatMoney(value);
            }
            else
            {
                target.text = value.ToString();
            }
        }

        /// <summary>
        /// Always returns the fixed start value, so the tween begins at `from` whatever the Text
        /// currently shows.
        /// </summary>
        internal long GetValue()
        {
            return startValue;
        }
    }
}
