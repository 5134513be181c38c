/*
 * Drives one slot spin on a 5 by 3 grid as a coroutine. StartScroll cancels any running spin and
 * starts Scroll, which waits out the spin time and writes the symbols stored by SetLines. It then
 * raises the red-envelope events, shows the win lines stored by SetWinLines for one second, and
 * reports the total and delta through onScrollWinEvent. Each step is announced through
 * onScrollStatusChangeEvent. The stop and skip calls end whichever timed wait is running, and the
 * result data only has to be set before that wait ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    /// <summary>
    /// 五龙的转轴: 5 列 3 行; 转动后停在服务器给的图案上, 再播中奖线, 结算时报出赢分
    /// </summary>
    internal sealed class UIGame17NewScrollWhirlScp : MonoBehaviour
    {
        /// <summary>转轴的状态</summary>
        internal enum ScrollStatus
        {
            Null,
            Scrolling,
            ScrollEnd,
            Settlement,
        }

        private const int Columns = 5;
        private const int Rows = 3;
        private const float ScrollTime = 1f;
        private const float TurboScrollTime = 0.3f;
        private const float WinLineTime = 1f;

        // 15 格, 按列排: 第 x 列第 y 行是 x * 3 + y
        [SerializeField]
        private Text[] m_SymbolTexts;

        [SerializeField]
        private Text m_WinLineText;

        internal event Action<ScrollStatus> onScrollStatusChangeEvent;
        internal event Action<long, long> onScrollWinEvent;
        internal event Action<int[][]> onRedBagFlyEvent;
        internal event Action<int, int> onPlayRechargedEvent;
        internal event Action<int, int> onPlayScrollAniEvent;
        internal event Action<string> onPlaySound;
        internal event Action onPlayLianhuaEvent;
        internal event Action<int, char> onSetLianhuaValueEvent;
        internal event Action onStopFrameAniEvent;

        private ScrollStatus _status = ScrollStatus.Null;
        private int[][] _lines;
        private bool _hasRedEnvelope;
        private Dragons5Proto.WinPayLineInfo[] _winLines;
        private long _totalWin;
        private long _winDelta;
        /// <summary>
        /// Kept so that StartScroll can stop a spin still in progress; it is cleared when the
        /// sequence finishes.
        /// </summary>
        private Coroutine _scrollCor;
        /// <summary>
        /// Deadline of the current WaitStep; the three stop and skip methods pull it back to the
        /// present time.
        /// </summary>
        private float _stepEndTime;

        internal void MyStart()
        {
            SetStatus(ScrollStatus.Null);
        }

        internal ScrollStatus GetStatus()
        {
            return _status;
        }

        /// <summary>这一局停下时的图案 (每列 3 个) 和有没有红包</summary>
        internal void SetLines(int[][] lines, bool hasRedEnvelope)
        {
            _lines = lines;
            _hasRedEnvelope = hasRedEnvelope;
        }

        /// <summary>这一局的中奖线, 总赢分和比上一局多赢的分</summary>
        internal void SetWinLines(Dragons5Proto.WinPayLineInfo[] winLines, long totalWin, long winDelta = 0L)
        {
            _winLines = winLines;
            _totalWin = totalWin;
            _winDelta = winDelta;
        }

        /// <summary>开始转 (服务器的时间戳标记这一局)</summary>
        internal void StartScroll(long timestamp, bool turbo = false)
        {
            if (_scrollCor != null)
            {
                StopCoroutine(_scrollCor);
            }
            if (onStopFrameAniEvent != null)
            {
                onStopFrameAniEvent();
            }
            if (m_WinLineText != null)
            {
                m_WinLineText.text = string.Empty;
            }
            // Turbo shortens only the spin wait, to 0.3 seconds; the win line wait stays at one
            // second.
            _scrollCor = StartCoroutine(Scroll(turbo ? TurboScrollTime : ScrollTime));
        }

        /// <summary>转动中按停: 马上停在结果上</summary>
        internal void StopScroll()
        {
            // Setting the deadline to now makes the WaitStep loop exit at its next check. For
            // example, a spin started at 10.0 and stopped at 10.4 shows its symbols on the next
            // frame instead of at 11.0.
            _stepEndTime = Time.time;
        }

        /// <summary>播中奖线时跳过</summary>
        internal void SkipScrollEnd()
        {
            _stepEndTime = Time.time;
        }

        /// <summary>结算时跳过</summary>
        internal void SkipSettlement()
        {
            _stepEndTime = Time.time;
        }

        private IEnumerator Scroll(float scrollTime)
        {
            SetStatus(ScrollStatus.Scrolling);
            if (onPlaySound != null)
            {
                onPlaySound(LocManager.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK_SPIN));
            }
            // SetLines and SetWinLines may still arrive during this wait, because their values are
            // read only after it ends.
            yield return WaitStep(scrollTime);

            ShowSymbols();
            SetStatus(ScrollStatus.ScrollEnd);
            if (_hasRedEnvelope)
            {
                if (onRedBagFlyEvent != null)
                {
                    // Passes every red-bag cell as a pair of column and row, in column-then-row
                    // order.
                    onRedBagFlyEvent(FindSymbols((int)Evrolia.UIGame17FrameAnimation.Sticker.RedBag));
                }
                if (onPlayLianhuaEvent != null)
                {
                    onPlayLianhuaEvent();
                }
            }
            if (_winLines != null && _winLines.Length > 0)
            {
                ShowWinLines();
                yield return WaitStep(WinLineTime);
            }

            SetStatus(ScrollStatus.Settlement);
            // The totals are captured before the status events fire, so a listener that sets up
            // the next spin on Settlement or Null does not change the amounts reported here. The
            // win lines are cleared, so SetWinLines must run again for every winning spin, while
            // _lines stays until SetLines replaces it.
            long totalWin = _totalWin;
            long winDelta = _winDelta;
            _winLines = null;
            _scrollCor = null;
            SetStatus(ScrollStatus.Null);
            if (onScrollWinEvent != null)
            {
                onScrollWinEvent(totalWin, winDelta);
            }
        }

        // 等到这一步的时间到, 或被跳过
        private IEnumerator WaitStep(float seconds)
        {
            // Example: seconds = 1 at Time.time 10 sets the deadline to 11, and the loop yields
            // one frame at a time until then.
            _stepEndTime = Time.time + seconds;
            while (Time.time < _stepEndTime)
            {
                yield return null;
            }
        }

        private void SetStatus(ScrollStatus status)
        {
            _status = status;
            if (onScrollStatusChangeEvent != null)
            {
                onScrollStatusChangeEvent(status);
            }
        }

        private void ShowSymbols()
        {
            if (_lines == null || m_SymbolTexts == null)
            {
                return;
            }
            for (int x = 0; x < _lines.Length && x < Columns; x++)
            {
                for (int y = 0; y < _lines[x].Length && y < Rows; y++)
                {
                    // Column-major index: column 2, row 1 is 2 * 3 + 1 = 7. Extra columns, extra
                    // rows and missing texts are skipped.
                    int index = x * Rows + y;
                    if (index < m_SymbolTexts.Length)
                    {
                        m_SymbolTexts[index].text = SymbolName(_lines[x][y]);
                    }
                }
            }
        }

        private void ShowWinLines()
        {
            string text = string.Empty;
            for (int i = 0; i < _winLines.Length; i++)
            {
                Dragons5Proto.WinPayLineInfo line = _winLines[i];
                text += "Line " + line.iLineNum + ": " + SymbolName(line.WinSymbol) + " x" + line.SelectMultiplier + " " + line.winScore + "\n";
                if (onPlayScrollAniEvent != null)
                {
                    onPlayScrollAniEvent(line.iLineNum, line.WinSymbol);
                }
            }
            if (m_WinLineText != null)
            {
                // Trims only the trailing newline, so one line per win remains.
                m_WinLineText.text = text.TrimEnd('\n');
            }
            // The recharge event fires only when win lines exist, using the first red-bag cell
            // found, which is the lowest column and then the lowest row.
            if (_hasRedEnvelope && onPlayRechargedEvent != null)
            {
                int[][] bags = FindSymbols((int)Evrolia.UIGame17FrameAnimation.Sticker.RedBag);
                if (bags.Length > 0)
                {
                    onPlayRechargedEvent(bags[0][0], bags[0][1]);
                }
            }
        }

        // 某个图案所在的格 (列, 行)
        private int[][] FindSymbols(int symbol)
        {
            List<int[]> found = new List<int[]>();
            if (_lines != null)
            {
                for (int x = 0; x < _lines.Length; x++)
                {
                    for (int y = 0; y < _lines[x].Length; y++)
                    {
                        if (_lines[x][y] == symbol)
                        {
                            found.Add(new int[] { x, y });
                        }
                    }
                }
            }
            // Returns an empty array, never null, when _lines is null or the symbol is absent.
            return found.ToArray();
        }

        private static string SymbolName(int symbol)
        {
            // A value not defined in the Sticker enum is shown as its plain number.
            return Enum.IsDefined(typeof(Evrolia.UIGame17FrameAnimation.Sticker), symbol)
                ? ((Evrolia.UIGame17FrameAnimation.Sticker)symbol).ToString() : symbol.ToString();
        }
    }
}
