/*
 * Lays out two 6-row by 16-column record grids, one of parity cells and one of size cells, and
 * draws the same content into a second "V" grid for each. Init or bbsi must run first, because it
 * fills the cell arrays from the children of the four root objects. Results come in two ways. A
 * RecordData whose entries carry their own row and column is drawn by ShowRecord or bbsh. Raw
 * integers are placed by PlaceInGrid or LayoutCell against the stored column lists and the cells'
 * active state, then painted by ShowCell or ApplyCell. Open/bbsj and Close/bbsk show and hide the
 * panel and manage the close-button listener.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

namespace Game13
{
    /// <summary>
    /// Unity component that owns the cell objects, the sprites used to colour them and the column
    /// lists that remember where each placed value sits.
    /// </summary>
    public class UIGame13DataRecord : MonoBehaviour
    {
        /// <summary>
        /// Classification of a placed value. Odd and Even are set by the parity helpers and Big and
        /// Small by the size helpers. ShowCell and ApplyCell pick the sprite from it, and placement
        /// compares it to decide whether a value continues the current column.
        /// </summary>
        private enum ErType
        {
            Odd,
            Even,
            Big,
            Small
        }

        /// <summary>
        /// One placed value with its grid position. x is the column (0..15) and y is the row
        /// (0..5), matching the [row, column] order of the cell arrays.
        /// </summary>
        private struct StLst
        {
            public int x;

            public int y;

            public int value;

            public ErType type;

            /// <summary>
            /// True when this cell was placed by stepping right instead of down. Once a cell in a
            /// column is turned, later same-type cells in that column keep stepping right along the
            /// same row.
            /// </summary>
            public bool turned;
        }

       
        /// <summary>
        /// Sprites assigned in the inspector. Odd cells use mKuangKuangBlue and Even cells use
        /// mKuangKuangRed, while Big cells use mQuanQuanBlue and Small cells use mQuanQuanRed.
        /// </summary>
        [SerializeField]
        private Sprite mKuangKuangRed;

        [SerializeField]
        private Sprite mKuangKuangBlue;

        [SerializeField]
        private Sprite mQuanQuanRed;

        [SerializeField]
        private Sprite mQuanQuanBlue;

        /// <summary>
        /// Parent objects whose first 96 children become the grid cells. Init and bbsi read them
        /// column by column, so each root needs at least 6 × 16 children.
        /// </summary>
        [SerializeField]
        private GameObject mKuangkuangRoot;

        [SerializeField]
        private GameObject mKuangkuangRootV;

        /// <summary>
        /// Cell objects indexed [row, column]. They are null until Init or bbsi runs, and placement
        /// indexes them without null checks.
        /// </summary>
        private GameObject[,] mKuangKuang = new GameObject[6, 16];

        private GameObject[,] mKuangKuangV = new GameObject[6, 16];

        [SerializeField]
        private GameObject mQuanQuanRoot;

        [SerializeField]
        private GameObject mQuanQuanRootV;

        private GameObject[,] mQuanQuan = new GameObject[6, 16];

        private GameObject[,] mQuanQuanV = new GameObject[6, 16];

        [SerializeField]
        private Button m_close;

        [SerializeField]
        private GameObject m_history;

        [SerializeField]
        private GameObject m_rule;

        [SerializeField]
        private GameObject m_payment;

        /// <summary>
        /// Columns of cells placed so far in the main parity grid and the main size grid. Each
        /// inner list is one column in placement order, and its first entry always sits at row 0.
        /// The V grids keep no list of their own; their layout is rebuilt from a copy of these
        /// lists on each call.
        /// </summary>
        private List<List<StLst>> CurDataKuangKuangLst = new List<List<StLst>>();
        private List<List<StLst>> CurDataQuanQuanLst = new List<List<StLst>>();


        /// <summary>
        /// Returns true only when the stored cell values, read from the last column to the first
        /// and from the bottom of each column up, equal values read from its end backwards. For
        /// example, columns [[3],[5]] match values [3,5]. The length check compares values.Length
        /// with the number of columns, and an empty column list gives false even for an empty
        /// array.
        /// </summary>
        private bool IsSameHistory(List<List<StLst>> columns, int[] values)
        {
            if (values.Length != columns.Count)
            {
                return false;
            }

            if (columns.Count == 0)
            {
                return false;
            }

            var index = values.Length - 1;

            for (int i = columns.Count - 1; i >= 0; i--)
            {
                for (int j = columns[i].Count - 1; j >= 0; j--)
                {
                    if (columns[i][j].value != values[index])
                    {
                        return false;
                    }

                    index--;
                }
            }

            return true;
        }
        


        /// <summary>
        /// Drops the references to sprites, roots, cell arrays and column lists. After this runs,
        /// the Clear and Reset methods return early because the arrays are null.
        /// </summary>
        private void ReleaseReferences()
        {
            mKuangKuangRed = null;
            mKuangKuangBlue = null;
            mQuanQuanRed = null;
            mQuanQuanBlue = null;
            mKuangkuangRoot = null;

            mQuanQuanRoot = null;
            mKuangkuangRootV = null;
            mQuanQuanRootV = null;
            mKuangKuang = null;

            mQuanQuan = null;
            mKuangKuangV = null;
            mQuanQuanV = null;
            CurDataKuangKuangLst = null;

            CurDataQuanQuanLst = null;
        }

        /// <summary>
        /// Hides every cell of the main and V size grids, then empties the size column list. If
        /// either array is null the method returns before the list is cleared. The loops run rows
        /// 0..5 and columns 0..15, matching the [6,16] arrays.
        /// </summary>
        private void ClearQuanQuan()
        {
            if (mQuanQuan == null || mQuanQuan.Length == 0)
            {
                return;
            }

            for (var i = 0; i < 6; i++)
            {
                for (var j = 0; j < 16; j++)
                {
                    if (mQuanQuan[i, j] != null)
                    {
                        mQuanQuan[i, j].SetActive(false);
                    }
                }
            }

            if (mQuanQuanV == null || mQuanQuanV.Length == 0)
            {
                return;
            }

            for (var i = 0; i < 6; i++)
            {
                for (var j = 0; j < 16; j++)
                {
                    if (mQuanQuanV[i, j] != null)
                    {
                        mQuanQuanV[i, j].SetActive(false);
                    }
                }
            }

            CurDataQuanQuanLst.Clear();
        }

        /// <summary>
        /// Runs each time the object becomes active in the hierarchy, so every activation starts
        /// with both grids hidden and both column lists empty.
        /// </summary>
        private void OnEnable()
        {
            ShowRecord(null);
        }

        /// <summary>
        /// Shows this panel and hides the history, rule and payment objects. With onlyIfHidden set
        /// and the panel already active, it does nothing and returns false. Each successful call
        /// adds one more CloseAll listener to the close button; Close or bbsk removes them all.
        /// </summary>
        internal bool Open(bool onlyIfHidden)
        {
            if (onlyIfHidden && gameObject.activeSelf)
            {
                return false;
            }
            m_history.SetActive(false);
            m_rule.SetActive(false);
            m_payment.SetActive(false);
            // Activating here triggers OnEnable, which clears the grids before anything is drawn.
            gameObject.SetActive(true);
            m_close.onClick.AddListener(CloseAll);

            return true;
        }

        /// <summary>
        /// Activates the cell at [t.y, t.x], writes the value as its text and picks the sprite from
        /// t.type. Any type other than Big, Small or Odd falls to the last branch, which covers
        /// Even. Text and Image are the first such components found on the cell or its children.
        /// </summary>
        private void ShowCell(GameObject[,] gameObjects, StLst t)
        {
            gameObjects[t.y, t.x].SetActive(true);
            gameObjects[t.y, t.x].GetComponentInChildren<Text>().text = t.value + string.Empty;
            if (t.type == ErType.Big)
            {
                gameObjects[t.y, t.x].GetComponentInChildren<Image>().sprite = mQuanQuanBlue;
            }
            else if (t.type == ErType.Small)
            {
                gameObjects[t.y, t.x].GetComponentInChildren<Image>().sprite = mQuanQuanRed;
            }
            else if (t.type == ErType.Odd)
            {
                gameObjects[t.y, t.x].GetComponentInChildren<Image>().sprite = mKuangKuangBlue;
            }
            else
            {
                gameObjects[t.y, t.x].GetComponentInChildren<Image>().sprite = mKuangKuangRed;
            }
        }

        /// <summary>
        /// Removes every listener from the close button, including any added by repeated opens,
        /// then deactivates the panel.
        /// </summary>
        internal void bbsk()
        {
            m_close.onClick.RemoveAllListeners();
            gameObject.SetActive(false);
        }



        /// <summary>
        /// Adds the given values to the main size grid and the V size grid. A value equal to or
        /// above threshold is Big, and anything lower is Small.
        /// </summary>
        private void AppendSizeValues(int threshold, int[] values)
        {
            // Copies each column before the first loop changes CurDataQuanQuanLst. StLst is a
            // struct, so the copied lists hold separate values, and the V grid is laid out from
            // the same starting state as the main grid. The copy is not kept after the call.
            var vHistory = CurDataQuanQuanLst.Select(c => new List<StLst>(c)).ToList();
            for (var i = 0; i < values.Length; i++)
            {
                var type = values[i] >= threshold ? ErType.Big : ErType.Small;
                StLst ls = new StLst
                {
                    value = values[i],
                    type = type,
                    turned = false
                };
                // Placement must come before ShowCell, because placement treats cells that are
                // already active as occupied. Activating the target first would make it look
                // taken.
                ls = PlaceInGrid(CurDataQuanQuanLst, ls, mQuanQuan);
                ShowCell(mQuanQuan, ls);
            }

            for (var i = 0; i < values.Length; i++)
            {
                var type = values[i] >= threshold ? ErType.Big : ErType.Small;
                StLst ls = new StLst
                {
                    value = values[i],
                    type = type,
                    turned = false
                };
                ls = PlaceInGrid(vHistory, ls, mQuanQuanV);
                ShowCell(mQuanQuanV, ls);
            }
        }

        /// <summary>
        /// Hides every cell of both size grids and empties the size column list, returning early,
        /// before the list is cleared, when either array is null.
        /// </summary>
        private void ResetQuanQuan()
        {
            if (mQuanQuan == null || mQuanQuan.Length == 0)
            {
                return;
            }

            for (var i = 0; i < 6; i++)
            {
                for (var j = 0; j < 16; j++)
                {
                    if (mQuanQuan[i, j] != null)
                    {
                        mQuanQuan[i, j].SetActive(false);
                    }
                }
            }

            if (mQuanQuanV == null || mQuanQuanV.Length == 0)
            {
                return;
            }

            for (var i = 0; i < 6; i++)
            {
                for (var j = 0; j < 16; j++)
                {
                    if (mQuanQuanV[i, j] != null)
                    {
                        mQuanQuanV[i, j].SetActive(false);
                    }
                }
            }

            CurDataQuanQuanLst.Clear();
        }

        private void EmptyHook()
        {
        }

        /// <summary>
        /// Compares in the same way as IsSameHistory. It walks the columns and their cells from the
        /// end, matches each value against values counted down from the last index, and gives false
        /// on a column-count mismatch or no columns.
        /// </summary>
        private bool MatchesHistory(List<List<StLst>> columns, int[] values)
        {
            if (values.Length != columns.Count)
            {
                return false;
            }

            if (columns.Count == 0)
            {
                return false;
            }

            var index = values.Length - 1;

            for (int i = columns.Count - 1; i >= 0; i--)
            {
                for (int j = columns[i].Count - 1; j >= 0; j--)
                {
                    if (columns[i][j].value != values[index])
                    {
                        return false;
                    }

                    index--;
                }
            }

            return true;
        }

        /// <summary>
        /// Adds the given values to the main and V parity grids. A value with value % 2 == 0 gets
        /// ErType.Odd and any other value gets ErType.Even. For example, 4 becomes Odd, 7 becomes
        /// Even, and -3 becomes Even because -3 % 2 is -1.
        /// </summary>
        private void AddParityValues(params int[] vals)
        {
            // Snapshot of the parity columns taken before the main grid changes, so the V grid is
            // laid out from the same prior state as the main grid.
            var vHistory = CurDataKuangKuangLst.Select(c => new List<StLst>(c)).ToList();
            for (var i = 0; i < vals.Length; i++)
            {
                var type = vals[i] % 2 == 0 ? ErType.Odd : ErType.Even;
                StLst ls = new StLst
                {
                    value = vals[i],
                    type = type,
                    turned = false
                };
                ls = PlaceInGrid(CurDataKuangKuangLst, ls, mKuangKuang);
                ShowCell(mKuangKuang, ls);
            }

            for (var i = 0; i < vals.Length; i++)
            {
                var type = vals[i] % 2 == 0 ? ErType.Odd : ErType.Even;
                StLst ls = new StLst
                {
                    value = vals[i],
                    type = type,
                    turned = false
                };
                ls = PlaceInGrid(vHistory, ls, mKuangKuangV);
                ShowCell(mKuangKuangV, ls);
            }
        }

        /// <summary>
        /// Places values in the main and V size grids. A value at or above threshold is Big and any
        /// lower value is Small; for example, with threshold 11, 10 is Small and 11 is Big.
        /// </summary>
        private void AddSizeValues(int threshold, params int[] vals)
        {
            var vHistory = CurDataQuanQuanLst.Select(c => new List<StLst>(c)).ToList();
            for (var i = 0; i < vals.Length; i++)
            {
                var type = vals[i] >= threshold ? ErType.Big : ErType.Small;
                StLst ls = new StLst
                {
                    value = vals[i],
                    type = type,
                    turned = false
                };
                ls = PlaceInGrid(CurDataQuanQuanLst, ls, mQuanQuan);
                ShowCell(mQuanQuan, ls);
            }

            for (var i = 0; i < vals.Length; i++)
            {
                var type = vals[i] >= threshold ? ErType.Big : ErType.Small;
                StLst ls = new StLst
                {
                    value = vals[i],
                    type = type,
                    turned = false
                };
                ls = PlaceInGrid(vHistory, ls, mQuanQuanV);
                ShowCell(mQuanQuanV, ls);
            }
        }

        /// <summary>
        /// Clears all close-button listeners and deactivates the panel.
        /// </summary>
        internal void Close()
        {
            m_close.onClick.RemoveAllListeners();
            gameObject.SetActive(false);
        }


        /// <summary>
        /// Redraws both grids from a RecordData using the row and column stored in each entry, with
        /// no placement logic. With null data it only clears. Cells drawn here are not added to the
        /// column lists, which the clear calls have just emptied.
        /// </summary>
        public void bbsh(object data)
        {
            ClearKuangKuang();
            ClearQuanQuan();
            var item = new RecordData();
            if (data == null)
            {
                return;
            }
            // Throws InvalidCastException if data is not a RecordData. Entry rows must be 0..5 and
            // columns 0..15, or indexing the arrays throws.
            item = (RecordData)data;
            foreach (var h in item.oddEvenList)
            {
                mKuangKuang[h.row, h.column].SetActive(true);
                mKuangKuangV[h.row, h.column].SetActive(true);
                // An even ball gets the blue sprite and an odd ball gets the red sprite, in both
                // parity grids.
                if (h.ball % 2 == 0)

                {
                    mKuangKuang[h.row, h.column].GetComponentInChildren<Image>().sprite = mKuangKuangBlue;
                    mKuangKuangV[h.row, h.column].GetComponentInChildren<Image>().sprite = mKuangKuangBlue;
                }
                else
                {
                    mKuangKuang[h.row, h.column].GetComponentInChildren<Image>().sprite = mKuangKuangRed;
                    mKuangKuangV[h.row, h.column].GetComponentInChildren<Image>().sprite = mKuangKuangRed;
                }

                mKuangKuang[h.row, h.column].GetComponentInChildren<Text>().text = h.ball + string.Empty;
                mKuangKuangV[h.row, h.column].GetComponentInChildren<Text>().text = h.ball + string.Empty;
            }

            foreach (var d in item.bigSmallList)
            {
                {
                    mQuanQuan[d.row, d.column].SetActive(true);
                    mQuanQuanV[d.row, d.column].SetActive(true);
                    // A ball below 11 is shown red and 11 or more is shown blue; for example, 10
                    // gives red and 11 gives blue.
                    if (d.ball < 11)
                    {
                        mQuanQuan[d.row, d.column].GetComponentInChildren<Image>().sprite = mQuanQuanRed;
                        mQuanQuanV[d.row, d.column].GetComponentInChildren<Image>().sprite = mQuanQuanRed;
                    }
                    else
                    {
                        mQuanQuan[d.row, d.column].GetComponentInChildren<Image>().sprite = mQuanQuanBlue;
                        mQuanQuanV[d.row, d.column].GetComponentInChildren<Image>().sprite = mQuanQuanBlue;
                    }

                    mQuanQuan[d.row, d.column].GetComponentInChildren<Text>().text = d.ball + string.Empty;
                    mQuanQuanV[d.row, d.column].GetComponentInChildren<Text>().text = d.ball + string.Empty;
                }
            }
        }

        /// <summary>
        /// Chooses the position of the next cell and records it in columns, following the same
        /// rules as PlaceInGrid. The grid argument must be the one these columns describe, because
        /// the active state of its cells decides whether a downward step is free. The returned copy
        /// carries the chosen x, y and turned values for drawing.
        /// </summary>
        private StLst LayoutCell(List<List<StLst>> columns, StLst cell, GameObject[,] grid)
        {
            if (columns.Count == 0)
            {
                cell.x = 0;
                cell.y = 0;
                cell.turned = false;
                columns.Add(new List<StLst>
                {
                    cell
                });
            }
            else
            {
                // The type of the last column is read from its first cell.
                var lastType = columns[columns.Count - 1][0].type;
                if (cell.type.Equals(lastType))
                {
                    var reset = false;
                    var column = columns[columns.Count - 1];
                    var last = column[column.Count - 1];
                    // A same-type value continues the current column from its last cell.
                    if (last.x < 16 && last.y < 6)
                    {
                        // It steps down while the column has not turned and the row is above the
                        // bottom (y < 5). If the cell below is already active, it steps right
                        // instead and marks the cell turned. A turned column, or one at row 5,
                        // always steps right. Running past column 15 sets reset.
                        if (last.turned == false && last.y < 5)
                        {
                            cell.x = last.x;
                            cell.y = last.y + 1;
                            if (grid[cell.y, cell.x].activeSelf)
                            {
                                if (last.x == 15)
                                {
                                    reset = true;
                                }
                                else
                                {
                                    cell.x = last.x + 1;
                                    cell.y = last.y;
                                    cell.turned = true;
                                }
                            }
                        }
                        else
                        {
                            if (last.x == 15)
                            {
                                reset = true;
                            }
                            else
                            {
                                cell.x = last.x + 1;
                                cell.y = last.y;
                                cell.turned = true;
                            }
                        }

                        if (!reset)
                        {
                            column.Add(cell);
                        }
                        else
                        {
                            // Reset hides every cell of this grid, forgets all columns and starts
                            // again at (0,0). A full grid therefore restarts from empty rather
                            // than scrolling.
                            column = null;
                            var objects = grid;
                            foreach (var go in objects)
                            {
                                go.gameObject.SetActive(false);
                            }

                            columns.Clear();
                            cell.x = 0;
                            cell.y = 0;
                            column = new List<StLst>
                            {
                                cell
                            };

                            columns.Add(column);
                        }
                    }
                }
                else if (columns[columns.Count - 1][0].x == 15)
                {
                    var objects = grid;
                    foreach (var go in objects)
                    {
                        go.gameObject.SetActive(false);
                    }

                    columns.Clear();
                    cell.x = 0;
                    cell.y = 0;

                    columns.Add(new List<StLst>
                    {
                        cell
                    });
                }
                else
                {
                    var column = columns[columns.Count - 1];
                    var last = column[column.Count - 1];
                    // Since columns always start at row 0, this is true when the last cell is
                    // still on row 0, meaning the column ran only rightwards. The new column then
                    // goes just right of its last cell. Otherwise it goes just right of the
                    // column's first cell. For example, a column at x 0 that went down to y 5 and
                    // turned to x 2 puts the next type at x 1. That column's own downward steps
                    // later turn right where they meet the active tail cells.
                    if (column[0].y == last.y)
                    {
                        if (last.x == 15)
                        {
                            column = null;
                            var objects = grid;
                            foreach (var go in objects)
                            {
                                go.gameObject.SetActive(false);
                            }

                            // With the last cell at x 15 the grid is cleared. cell.y is set to 0
                            // below, and the cell starts a fresh first column at (0,0).
                            columns.Clear();
                            cell.x = 0;
                        }
                        else
                        {
                            cell.x = column[column.Count - 1].x + 1;
                        }
                    }
                    else
                    {
                        cell.x = columns[columns.Count - 1][0].x + 1;
                    }

                    cell.y = 0;

                    columns.Add(new List<StLst>
                    {
                        cell
                    });
                }
            }

            return cell;
        }

        /// <summary>
        /// Fills the four cell arrays from the root children in column-major order: child k goes to
        /// row k % 6, column k / 6. For example, child 7 lands at [1, 1]. Every cell starts hidden.
        /// This must run before any placement or drawing.
        /// </summary>
        public void Init()
        {
            var nArr = 0;
            for (var n = 0; n < 16; n++)
            {
                for (var j = 0; j < 6; j++)
                {
                    mKuangKuang[j, n] = mKuangkuangRoot.transform.GetChild(nArr).gameObject;
                    mKuangKuangV[j, n] = mKuangkuangRootV.transform.GetChild(nArr).gameObject;
                    mKuangKuang[j, n].SetActive(false);
                    mKuangKuangV[j, n].SetActive(false);
                    nArr++;
                }
            }

            var iAr = 0;
            for (var n = 0; n < 16; n++)
            {
                for (var j = 0; j < 6; j++)
                {
                    mQuanQuan[j, n] = mQuanQuanRoot.transform.GetChild(iAr).gameObject;
                    mQuanQuanV[j, n] = mQuanQuanRootV.transform.GetChild(iAr).gameObject;
                    mQuanQuan[j, n].SetActive(false);
                    mQuanQuanV[j, n].SetActive(false);
                    iAr++;
                }
            }
        }

        void Start()
        {
        }
        /// <summary>
        /// Hides all cells of both parity grids and empties the parity column list. If either array
        /// is null the method returns before clearing.
        /// </summary>
        private void ResetKuangKuang()
        {
            if (mKuangKuang == null || mKuangKuang.Length == 0)
            {
                return;
            }

            for (var i = 0; i < 6; i++)
            {
                for (var j = 0; j < 16; j++)
                {
                    if (mKuangKuang[i, j] != null)
                    {
                        mKuangKuang[i, j].SetActive(false);
                    }
                }
            }

            if (mKuangKuangV == null || mKuangKuangV.Length == 0)
            {
                return;
            }

            for (var i = 0; i < 6; i++)
            {
                for (var j = 0; j < 16; j++)
                {
                    if (mKuangKuangV[i, j] != null)
                    {
                        mKuangKuangV[i, j].SetActive(false);
                    }
                }
            }

            CurDataKuangKuangLst.Clear();
        }

        /// <summary>
        /// Adds values to the main and V parity grids, with even values as Odd and others as Even.
        /// The main grid uses the stored columns, and the V grid uses a copy taken before the first
        /// loop.
        /// </summary>
        private void AppendParityValues(int[] values)
        {
            var vHistory = CurDataKuangKuangLst.Select(c => new List<StLst>(c)).ToList();
            for (var i = 0; i < values.Length; i++)
            {
                var type = values[i] % 2 == 0 ? ErType.Odd : ErType.Even;
                StLst ls = new StLst
                {
                    value = values[i],
                    type = type,
                    turned = false
                };
                ls = PlaceInGrid(CurDataKuangKuangLst, ls, mKuangKuang);
                ShowCell(mKuangKuang, ls);
            }

            for (var i = 0; i < values.Length; i++)
            {
                var type = values[i] % 2 == 0 ? ErType.Odd : ErType.Even;
                StLst ls = new StLst
                {
                    value = values[i],
                    type = type,
                    turned = false
                };
                ls = PlaceInGrid(vHistory, ls, mKuangKuangV);
                ShowCell(mKuangKuangV, ls);
            }
        }

        /// <summary>
        /// Chooses where the next cell goes and appends it to columns, resetting the grid when it
        /// runs out of width. It works like a bead road: same-type values fill a column downwards,
        /// then continue rightwards along the bottom or blocked row. A new type starts a new column
        /// at row 0. Example: parity values 4, 6, 7 give (0,0) and (0,1) as one Odd column, then 7
        /// as Even at (1,0), because the previous column left row 0 and so the new one goes right
        /// of its first cell.
        /// </summary>
        private StLst PlaceInGrid(List<List<StLst>> columns, StLst cell, GameObject[,] grid)
        {
            if (columns.Count == 0)
            {
                cell.x = 0;
                cell.y = 0;
                cell.turned = false;
                columns.Add(new List<StLst>
                {
                    cell
                });
            }
            else
            {
                var lastType = columns[columns.Count - 1][0].type;
                if (cell.type.Equals(lastType))
                {
                    var reset = false;
                    var column = columns[columns.Count - 1];
                    var last = column[column.Count - 1];
                    // Always true here, since stored x and y come only from positions inside the
                    // 16 × 6 grid.
                    if (last.x < 16 && last.y < 6)
                    {
                        if (last.turned == false && last.y < 5)
                        {
                            cell.x = last.x;
                            cell.y = last.y + 1;
                            // An already active cell below counts as occupied, usually by the tail
                            // of an earlier column, so the value turns right along its current
                            // row.
                            if (grid[cell.y, cell.x].activeSelf)
                            {
                                if (last.x == 15)
                                {
                                    reset = true;
                                }
                                else
                                {
                                    cell.x = last.x + 1;
                                    cell.y = last.y;
                                    cell.turned = true;
                                }
                            }
                        }
                        else
                        {
                            if (last.x == 15)
                            {
                                reset = true;
                            }
                            else
                            {
                                cell.x = last.x + 1;
                                cell.y = last.y;
                                cell.turned = true;
                            }
                        }

                        if (!reset)
                        {
                            column.Add(cell);
                        }
                        else
                        {
                            // Out of width: every cell of this grid is hidden, the column history
                            // is dropped and the value becomes the first cell at (0,0).
                            column = null;
                            var objects = grid;
                            foreach (var go in objects)
                            {
                                go.gameObject.SetActive(false);
                            }

                            columns.Clear();
                            cell.x = 0;
                            cell.y = 0;
                            column = new List<StLst>
                            {
                                cell
                            };

                            columns.Add(column);
                        }
                    }
                }
                else if (columns[columns.Count - 1][0].x == 15)
                {
                    var objects = grid;
                    foreach (var go in objects)
                    {
                        go.gameObject.SetActive(false);
                    }

                    columns.Clear();
                    cell.x = 0;
                    cell.y = 0;

                    columns.Add(new List<StLst>
                    {
                        cell
                    });
                }
                else
                {
                    var column = columns[columns.Count - 1];
                    var last = column[column.Count - 1];
                    // A column that never left row 0 places the next type right of its last cell.
                    // A column that went down places it right of its first cell, one past where it
                    // started.
                    if (column[0].y == last.y)
                    {
                        if (last.x == 15)
                        {
                            column = null;
                            var objects = grid;
                            foreach (var go in objects)
                            {
                                go.gameObject.SetActive(false);
                            }

                            columns.Clear();
                            // Clearing here leaves cell.y for the common assignment below, so the
                            // value again starts at (0,0) on an empty grid.
                            cell.x = 0;
                        }
                        else
                        {
                            cell.x = column[column.Count - 1].x + 1;
                        }
                    }
                    else
                    {
                        cell.x = columns[columns.Count - 1][0].x + 1;
                    }

                    cell.y = 0;

                    columns.Add(new List<StLst>
                    {
                        cell
                    });
                }
            }

            return cell;
        }

        /// <summary>
        /// Close-button handler. It asks the UIGame13Root singleton to show the CloseAll data page,
        /// and does not touch this panel's own state directly.
        /// </summary>
        private static void CloseAll()
        {
            UIGame13Root.GetInstance().ShowDataPage(UIGame13Root.enDataPageType.CloseAll);
        }

        /// <summary>
        /// Hides every cell of both parity grids, then empties the parity column list so placement
        /// restarts at (0,0). A null array stops it before the list is cleared.
        /// </summary>
        private void ClearKuangKuang()
        {
            if (mKuangKuang == null || mKuangKuang.Length == 0)
            {
                return;
            }

            for (var i = 0; i < 6; i++)
            {
                for (var j = 0; j < 16; j++)
                {
                    if (mKuangKuang[i, j] != null)
                    {
                        mKuangKuang[i, j].SetActive(false);
                    }
                }
            }

            if (mKuangKuangV == null || mKuangKuangV.Length == 0)
            {
                return;
            }

            for (var i = 0; i < 6; i++)
            {
                for (var j = 0; j < 16; j++)
                {
                    if (mKuangKuangV[i, j] != null)
                    {
                        mKuangKuangV[i, j].SetActive(false);
                    }
                }
            }

            CurDataKuangKuangLst.Clear();
        }


        /// <summary>
        /// Makes the same CloseAll request to UIGame13Root as CloseAll.
        /// </summary>
        private static void CloseAllPanels()
        {
            UIGame13Root.GetInstance().ShowDataPage(UIGame13Root.enDataPageType.CloseAll);
        }

        /// <summary>
        /// Activates the cell at [cell.y, cell.x], sets its text to the value and chooses the
        /// sprite: Big blue, Small red, Odd blue and any other type red.
        /// </summary>
        private void ApplyCell(GameObject[,] cells, StLst cell)
        {
            cells[cell.y, cell.x].SetActive(true);
            cells[cell.y, cell.x].GetComponentInChildren<Text>().text = cell.value + string.Empty;
            if (cell.type == ErType.Big)
            {
                cells[cell.y, cell.x].GetComponentInChildren<Image>().sprite = mQuanQuanBlue;
            }
            else if (cell.type == ErType.Small)
            {
                cells[cell.y, cell.x].GetComponentInChildren<Image>().sprite = mQuanQuanRed;
            }
            else if (cell.type == ErType.Odd)
            {
                cells[cell.y, cell.x].GetComponentInChildren<Image>().sprite = mKuangKuangBlue;
            }
            else
            {
                cells[cell.y, cell.x].GetComponentInChildren<Image>().sprite = mKuangKuangRed;
            }
        }



        /// <summary>
        /// Clears both grids and lists, then, when data is given, draws each RecordData entry at
        /// its stored row and column in both the main and V grids. Parity entries are blue when
        /// even, and size entries are red below 11 and blue otherwise. Cells drawn here are not
        /// added to the column lists, so later placement starts its column history empty.
        /// </summary>
        public void ShowRecord(object data)
        {
            ClearKuangKuang();
            ClearQuanQuan();
            RecordData item = new RecordData();
            if (data == null)
            {
                return;
            }

            // The cast throws if data is any other type, after the grids have already been
            // cleared.
            item = (RecordData)data;
            foreach (var h in item.oddEvenList)
            {
                mKuangKuang[h.row, h.column].SetActive(true);
                mKuangKuangV[h.row, h.column].SetActive(true);
                if (h.ball % 2 == 0)

                {
                    mKuangKuang[h.row, h.column].GetComponentInChildren<Image>().sprite = mKuangKuangBlue;
                    mKuangKuangV[h.row, h.column].GetComponentInChildren<Image>().sprite = mKuangKuangBlue;
                }
                else
                {
                    mKuangKuang[h.row, h.column].GetComponentInChildren<Image>().sprite = mKuangKuangRed;
                    mKuangKuangV[h.row, h.column].GetComponentInChildren<Image>().sprite = mKuangKuangRed;
                }

                mKuangKuang[h.row, h.column].GetComponentInChildren<Text>().text = h.ball + string.Empty;
                mKuangKuangV[h.row, h.column].GetComponentInChildren<Text>().text = h.ball + string.Empty;
            }

            foreach (var d in item.bigSmallList)
            {
                {
                    mQuanQuan[d.row, d.column].SetActive(true);
                    mQuanQuanV[d.row, d.column].SetActive(true);
                    if (d.ball < 11)
                    {
                        mQuanQuan[d.row, d.column].GetComponentInChildren<Image>().sprite = mQuanQuanRed;
                        mQuanQuanV[d.row, d.column].GetComponentInChildren<Image>().sprite = mQuanQuanRed;
                    }
                    else
                    {
                        mQuanQuan[d.row, d.column].GetComponentInChildren<Image>().sprite = mQuanQuanBlue;
                        mQuanQuanV[d.row, d.column].GetComponentInChildren<Image>().sprite = mQuanQuanBlue;
                    }

                    mQuanQuan[d.row, d.column].GetComponentInChildren<Text>().text = d.ball + string.Empty;
                    mQuanQuanV[d.row, d.column].GetComponentInChildren<Text>().text = d.ball + string.Empty;
                }
            }
        }


        /// <summary>
        /// Clears both grids and both column lists by drawing an empty record.
        /// </summary>
        private void Refresh()
        {
            ShowRecord(null);
        }
        /// <summary>
        /// Opens the panel the same way as Open: returns false when onlyIfHidden is set and it is
        /// already active, hides the three side objects, activates itself and adds a CloseAll
        /// listener.
        /// </summary>
        internal bool bbsj(bool onlyIfHidden)
        {
            if (onlyIfHidden && gameObject.activeSelf)
            {
                return false;
            }
            m_history.SetActive(false);
            m_rule.SetActive(false);
            m_payment.SetActive(false);
            gameObject.SetActive(true);
            m_close.onClick.AddListener(CloseAll);

            return true;
        }

        /// <summary>
        /// Releases all references when Unity destroys the component. Later calls to the clear
        /// methods return early because the arrays are null.
        /// </summary>
        private void OnDestroy()
        {
            mKuangKuangRed = null;
            mKuangKuangBlue = null;
            mQuanQuanRed = null;
            mQuanQuanBlue = null;
            mKuangkuangRoot = null;

            mQuanQuanRoot = null;
            mKuangkuangRootV = null;
            mQuanQuanRootV = null;
            mKuangKuang = null;

            mQuanQuan = null;
            mKuangKuangV = null;
            mQuanQuanV = null;
            CurDataKuangKuangLst = null;

            CurDataQuanQuanLst = null;
        }

        /// <summary>
        /// Maps root children into the four cell arrays in column-major order, child k to [k % 6, k
        /// / 6], and hides each cell. Each root needs at least 96 children.
        /// </summary>
        public void bbsi()
        {
            var nArr = 0;
            for (var n = 0; n < 16; n++)
            {
                for (var j = 0; j < 6; j++)
                {
                    mKuangKuang[j, n] = mKuangkuangRoot.transform.GetChild(nArr).gameObject;
                    mKuangKuangV[j, n] = mKuangkuangRootV.transform.GetChild(nArr).gameObject;
                    mKuangKuang[j, n].SetActive(false);
                    mKuangKuangV[j, n].SetActive(false);
                    nArr++;
                }
            }

            var iAr = 0;
            for (var n = 0; n < 16; n++)
            {
                for (var j = 0; j < 6; j++)
                {
                    mQuanQuan[j, n] = mQuanQuanRoot.transform.GetChild(iAr).gameObject;
                    mQuanQuanV[j, n] = mQuanQuanRootV.transform.GetChild(iAr).gameObject;
                    mQuanQuan[j, n].SetActive(false);
                    mQuanQuanV[j, n].SetActive(false);
                    iAr++;
                }
            }
        }
    }
}
