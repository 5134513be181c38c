/*
 * Keeps a board of symbol ids, one list per column, and plays a spin's result on it. SetAllSymbol
 * loads the board, then SetLastedGameStatus starts the Play coroutine. For each server group, Play
 * marks the cells with an explode sprite, reports the running win, removes the group so later
 * entries in each column move down, and redraws. A fixed 6×6 grid of images shows the board and
 * hides cells the board does not fill. Every phase change goes through ChangeStatus, and
 * onDropOver fires after the settlement wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BirdsPartyProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game21
{
    /// <summary>
    /// 鸟派对中间的图标盘: 服务器给的图标落下, 按服务器给的消除一组组炸掉 (上面的图标落下补上),
    /// 每炸一组报一次赢分; 下方是这一关收集图标的进度
    /// </summary>
    class UIGame21MidSprite : MonoBehaviour
    {
        internal enum enMidSpriteStatus
        {
            Default,
            Drop,
            Explosion,
            Settlement,
        }

        // 最大一关的列数; 图标按 列 * 6 + 行 排
        private const int MaxColumns = 6;
        /// <summary>
        /// A full play takes DropTime + groups × (ExplodeTime + DropTime) + SettlementTime; with
        /// two groups that is 0.5 + 2 × 1.0 + 0.3 = 2.8 s.
        /// </summary>
        private const float DropTime = 0.5f;
        private const float ExplodeTime = 0.5f;
        private const float SettlementTime = 0.3f;

        /// <summary>
        /// onDropOver fires only when a Play runs to its end. onSpriteExplosion gets the running
        /// win, the group size and how many of the group were the level symbol. onDropStatusChange
        /// hears every ChangeStatus.
        /// </summary>
        internal Action onDropOver;
        internal Action<long, int, int> onSpriteExplosion;
        internal Action<enMidSpriteStatus> onDropStatusChange;

        /// <summary>
        /// Needs at least 36 images laid out six per column, since ShowSymbols reaches index 5 * 6
        /// + 5 = 35.
        /// </summary>
        [SerializeField]
        private Image[] m_Symbols;
        [SerializeField]
        private GameObject[] m_LevelItems;
        [SerializeField]
        private GameObject m_FlyEffect;
        [SerializeField]
        private RectTransform m_FlyFrom;
        [SerializeField]
        private RectTransform m_FlyTo;

        private List<int>[] _columns = new List<int>[0];
        private int _rows;
        private long _totalWin;
        private enMidSpriteStatus _status = enMidSpriteStatus.Default;
        private Coroutine _playCor;

        internal void Init()
        {
            _status = enMidSpriteStatus.Default;
            ShowSymbols();
            m_FlyEffect.SetActive(false);
        }

        internal enMidSpriteStatus GetCurStatus()
        {
            return _status;
        }

        /// <summary>这一转的总赢分</summary>
        internal float GetTotalScore()
        {
            // Gives the totalWin passed to the last SetLastedGameStatus, not the win Play adds up
            // group by group.
            return _totalWin;
        }

        /// <summary>盘上的图标 [列][行], 一列可以比盘高 (上面的是补上来的)</summary>
        internal void SetAllSymbol(int[][] columns)
        {
            // Each column is copied into a List so RemovePoints can take entries out, and a null
            // column becomes empty.
            _columns = new List<int>[columns.Length];
            for (int i = 0; i < columns.Length; i++)
            {
                _columns[i] = new List<int>(columns[i] ?? new int[0]);
            }
            _rows = columns.Length;
            // No coroutine starts here, so the status stays Drop until Play, OnClear or Init
            // changes it.
            ChangeStatus(enMidSpriteStatus.Drop);
            ShowSymbols();
        }

        /// <summary>演这一转: 落下, 按 delInfo 一组组炸掉; levelSymbol 是这一关要收集的图标, lastWin 是之前已赢的分</summary>
        internal void SetLastedGameStatus(DelSymbolList[] delInfo, long totalWin, int levelSymbol, long lastWin, int bet)
        {
            _totalWin = totalWin;
            // Any Play still running is stopped first, so two coroutines never remove from
            // _columns at once; the stopped play's remaining callbacks never fire.
            OnClear();
            _playCor = StartCoroutine(Play(delInfo, levelSymbol, lastWin));
        }

        private IEnumerator Play(DelSymbolList[] delInfo, int levelSymbol, long win)
        {
            ChangeStatus(enMidSpriteStatus.Drop);
            yield return new WaitForSeconds(DropTime);
            if (delInfo != null)
            {
                foreach (DelSymbolList del in delInfo)
                {
                    ChangeStatus(enMidSpriteStatus.Explosion);
                    SymbolInfo[] points = del.allPoint ?? new SymbolInfo[0];
                    int levelCount = 0;
                    foreach (SymbolInfo point in points)
                    {
                        // Counted before RemovePoints, while the board still holds the group; a
                        // point off the board reads -1.
                        if (SymbolAt(point) == levelSymbol)
                        {
                            levelCount++;
                        }
                        SymbolImage(point.posx, point.posy).sprite = Resources.Load<Sprite>("Game21/Explode");
                    }
                    // win starts at lastWin and grows per group: lastWin 100 with groups scoring
                    // 20 and 30 reports 120, then 150.
                    win += del.winScore;
                    if (onSpriteExplosion != null)
                    {
                        onSpriteExplosion(win, points.Length, levelCount);
                    }
                    yield return new WaitForSeconds(ExplodeTime);
                    RemovePoints(points);
                    ChangeStatus(enMidSpriteStatus.Drop);
                    ShowSymbols();
                    yield return new WaitForSeconds(DropTime);
                }
            }
            ChangeStatus(enMidSpriteStatus.Settlement);
            yield return new WaitForSeconds(SettlementTime);
            // Cleared before the final callbacks, so a handler that calls SetLastedGameStatus does
            // not stop this coroutine while it is still running.
            _playCor = null;
            ChangeStatus(enMidSpriteStatus.Default);
            if (onDropOver != null)
            {
                onDropOver();
            }
        }

        private int SymbolAt(SymbolInfo point)
        {
            // Off-board points read as -1, including a row past the end of its column.
            if (point.posx < 0 || point.posx >= _columns.Length || point.posy < 0 || point.posy >= _columns[point.posx].Count)
            {
                return -1;
            }
            return _columns[point.posx][point.posy];
        }

        // 炸掉的图标拿走, 上面的落下来
        private void RemovePoints(SymbolInfo[] points)
        {
            List<SymbolInfo> sorted = new List<SymbolInfo>(points);
            // Highest rows first. In column [3,5,7,9], removing rows 1 and 2 takes 7, then 5, and
            // leaves [3,9]. Ascending order would take 5, then 9, which has moved into row 2.
            sorted.Sort((a, b) => b.posy.CompareTo(a.posy));
            foreach (SymbolInfo point in sorted)
            {
                if (SymbolAt(point) != -1)
                {
                    _columns[point.posx].RemoveAt(point.posy);
                }
            }
        }

        private Image SymbolImage(int column, int row)
        {
            // Six slots per column: column 2, row 3 is image 15.
            return m_Symbols[column * MaxColumns + row];
        }

        private void ShowSymbols()
        {
            for (int column = 0; column < MaxColumns; column++)
            {
                for (int row = 0; row < MaxColumns; row++)
                {
                    Image image = SymbolImage(column, row);
                    // Entries past the sixth row of a column stay hidden until removals shift them
                    // down.
                    bool shown = column < _columns.Length && row < _rows && row < _columns[column].Count;
                    image.gameObject.SetActive(shown);
                    if (shown)
                    {
                        image.sprite = Resources.Load<Sprite>("Game21/Symbol" + _columns[column][row]);
                    }
                }
            }
        }

        private void ChangeStatus(enMidSpriteStatus status)
        {
            _status = status;
            if (onDropStatusChange != null)
            {
                onDropStatusChange(status);
            }
        }

        /// <summary>换到第一关前清掉盘上的图标</summary>
        internal IEnumerator CoroutineDoClearSymbol()
        {
            _columns = new List<int>[0];
            ShowSymbols();
            yield return new WaitForSeconds(DropTime);
        }

        /// <summary>收集进度: 还要收集的图标 (各关合起来) 显示 total 个</summary>
        internal void RefreshStartPos(int total, int level)
        {
            for (int i = 0; i < m_LevelItems.Length; i++)
            {
                m_LevelItems[i].SetActive(i < total);
            }
        }

        /// <summary>收集到一个: 进度上的这一格炸掉</summary>
        internal void StartExplode(int index, int level)
        {
            if (index >= 0 && index < m_LevelItems.Length)
            {
                m_LevelItems[index].SetActive(false);
            }
        }

        internal void OnClear()
        {
            if (_playCor != null)
            {
                StopCoroutine(_playCor);
                _playCor = null;
            }
            // Set directly rather than through ChangeStatus, so onDropStatusChange is not told; a
            // Play stopped here never calls onDropOver.
            _status = enMidSpriteStatus.Default;
        }

        /// <summary>免费游戏: 从收集处飞出, 给出起点和终点</summary>
        internal Tuple<Vector3, Vector3> FlyEffect()
        {
            m_FlyEffect.SetActive(true);
            return new Tuple<Vector3, Vector3>(m_FlyFrom.position, m_FlyTo.position);
        }

        internal void FlyEffectFinish()
        {
            m_FlyEffect.SetActive(false);
        }
    }
}
