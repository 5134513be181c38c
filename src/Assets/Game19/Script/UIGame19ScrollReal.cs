/*
 * Moves three slot reels through timed states in Update: Default, StartAccelerate, FullSpeed,
 * StartSlowdown, ScrollEnd. onStatusChange is told about every change. Update does nothing until
 * SetReal supplies the stop symbols. SetRadio resets all reels to start from a given time, and
 * SetSpecialStop cuts a reel's run short.
 */
using System;
using SuperDragonProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    /// <summary>
    /// 超级龙的三个滚轴: 开转后各自加速, 全速, 减速, 停下 (一个比一个晚), 停下时显示服务器给的图标;
    /// 停轴 (SetSpecialStop) 让这个滚轴马上减速停下. 每一步都告诉滚轴脚本
    /// </summary>
    internal sealed class UIGame19ScrollReal : MonoBehaviour
    {
        internal enum ReelStatus
        {
            Default,
            StartAccelerate,
            FullSpeed,
            StartSlowdown,
            ScrollEnd,
        }

        private const int ReelCount = 3;
        // 加速和减速各用的时间, 第一个滚轴全速转到减速的时间, 后面的滚轴每个晚一点 (秒)
        private const float AccelerateTime = 0.3f;
        private const float SlowdownTime = 0.3f;
        private const float FirstStopTime = 3f;
        private const float StopInterval = 0.6f;

        internal Action<int, ReelStatus> onStatusChange;

        // 横版和竖版的滚轴图标: 每个滚轴三行, 按 滚轴 * 3 + 行 排
        [SerializeField]
        private Image[] m_SymbolImages;
        [SerializeField]
        private Image[] m_SymbolImagesV;

        /// <summary>
        /// Indexed as [row][reel]. It is null until SetReal is called, and every reel stays idle
        /// while it is null.
        /// </summary>
        private int[][] _symbols;
        private ReelStatus[] _status = new ReelStatus[ReelCount];
        /// <summary>
        /// The Time.time, in seconds, at which reel r's next state change is due.
        /// </summary>
        private float[] _nextTime = new float[ReelCount];
        /// <summary>
        /// When set, the reel spends no time at full speed once it gets there.
        /// </summary>
        private bool[] _stopNow = new bool[ReelCount];

        internal void MyStart()
        {
            for (int i = 0; i < ReelCount; i++)
            {
                _status[i] = ReelStatus.Default;
            }
        }

        /// <summary>这一转停下时的图标 [行][滚轴]</summary>
        internal void SetReal(int[][] symbols)
        {
            _symbols = symbols;
        }

        /// <summary>开转; elapsed 为这一转已经过去的时间 (毫秒, 断线回来时)</summary>
        internal void SetRadio(float elapsed)
        {
            // Backdates the start by elapsed milliseconds so a resumed spin picks up partway.
            // Elapsed 1500 puts the start 1.5 s ago, and Update then runs the overdue steps one
            // per frame.
            float now = Time.time - Mathf.Max(0f, elapsed) / 1000f;
            for (int i = 0; i < ReelCount; i++)
            {
                _status[i] = ReelStatus.Default;
                _nextTime[i] = now;
                _stopNow[i] = false;
            }
        }

        /// <summary>停轴: 这个滚轴马上减速停下</summary>
        internal void SetSpecialStop(int reel)
        {
            // The due time is pulled to now only while accelerating or at full speed. _stopNow is
            // set in every state, so a reel still in Default later skips its full-speed time.
            if (_status[reel] == ReelStatus.StartAccelerate || _status[reel] == ReelStatus.FullSpeed)
            {
                _nextTime[reel] = Time.time;
            }
            _stopNow[reel] = true;
        }

        /// <summary>中奖那一行 (中间一行) 的图标: [0] 横版, [1] 竖版</summary>
        internal GameObject[][] GetSymbolShow()
        {
            GameObject[][] show = new GameObject[2][];
            show[0] = MiddleRow(m_SymbolImages);
            show[1] = MiddleRow(m_SymbolImagesV);
            return show;
        }

        private static GameObject[] MiddleRow(Image[] images)
        {
            GameObject[] row = new GameObject[ReelCount];
            for (int reel = 0; reel < ReelCount; reel++)
            {
                row[reel] = images[reel * 3 + 1].gameObject;
            }
            return row;
        }

        private void Update()
        {
            for (int reel = 0; reel < ReelCount; reel++)
            {
                if (_status[reel] == ReelStatus.ScrollEnd || _symbols == null || Time.time < _nextTime[reel])
                {
                    continue;
                }
                switch (_status[reel])
                {
                    case ReelStatus.Default:
                        Change(reel, ReelStatus.StartAccelerate, AccelerateTime);
                        break;
                    case ReelStatus.StartAccelerate:
                        // For reel 2, full speed lasts 3 - 0.3 + 2 * 0.6 = 3.9 s, against 2.7 s
                        // for reel 0. With _stopNow it lasts 0, and slowdown starts on the next
                        // frame.
                        Change(reel, ReelStatus.FullSpeed, _stopNow[reel] ? 0f : FirstStopTime - AccelerateTime + reel * StopInterval);
                        break;
                    case ReelStatus.FullSpeed:
                        Change(reel, ReelStatus.StartSlowdown, SlowdownTime);
                        break;
                    case ReelStatus.StartSlowdown:
                        ShowReel(reel);
                        Change(reel, ReelStatus.ScrollEnd, 0f);
                        break;
                }
            }
        }

        private void Change(int reel, ReelStatus status, float nextAfter)
        {
            _status[reel] = status;
            // Adds to the previous due time, not to Time.time, so frame lateness does not build up
            // and a backdated start catches up.
            _nextTime[reel] = _nextTime[reel] + nextAfter;
            if (onStatusChange != null)
            {
                onStatusChange(reel, status);
            }
        }

        private void ShowReel(int reel)
        {
            for (int row = 0; row < 3; row++)
            {
                // The sprite path is Game19/ plus the DragonSymbolType name of the symbol value.
                // Both layouts get the same sprite.
                Sprite sprite = Resources.Load<Sprite>("Game19/" + (DragonSymbolType)_symbols[row][reel]);
                m_SymbolImages[reel * 3 + row].sprite = sprite;
                m_SymbolImagesV[reel * 3 + row].sprite = sprite;
            }
        }
    }
}
