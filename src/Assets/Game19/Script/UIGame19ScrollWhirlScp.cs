/*
 * Runs the three-reel bonus spin: it tracks each reel's progress, plays the win presentation, and
 * reports results through delegate events to whoever owns it. Call MyStart first. It builds the
 * tween lists, the random generator and the reel positions, and it subscribes to the reel driver
 * in m_NewAniForScroll2. WhirlingIn then marks every reel as Scrolling. Each time the driver
 * reports a reel ended, the stop counter goes up, and the third stop calls StopCurWhirl.
 * StopCurWhirl either finishes at once or runs PlayWinAni, using the data stored earlier by
 * SetWinLine and SetScrollWinLine. Skip and StopWin cancel tweens, coroutines and sounds at any
 * point and move straight to the final result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Game18;
using by = AudioKey;
using os = Game19.utilScript;

namespace Game19
{
    /// <summary>
    /// Holds per-reel state in three-slot arrays, so the reel index passed to its methods must be
    /// 0, 1 or 2.
    /// </summary>
    internal sealed class UIGame19ScrollWhirlScp : MonoBehaviour
    {
        /// <summary>
        /// Receives the least advanced status across all reels, from GetMinWhirlStatus, each time
        /// the whirl starts, settles or resets.
        /// </summary>
        internal ScrollWinStatus onScrollStatusChangeEvent;

        /// <summary>
        /// Raised by SetLastWinResult with the stored total win passed as both arguments.
        /// </summary>
        internal ScrollWinCallback onScrollWinEvent;

        /// <summary>
        /// Called by CreateWinFkSymbol with the win type as index and the Fire animation type. Its
        /// bool result is not read here.
        /// </summary>
        internal OnPlayScrollAniCallback onPlayScrollAniEvent;

        /// <summary>
        /// Starts a sound. WhirlingIn passes true to loop the reel-start sound until it is stopped.
        /// </summary>
        internal PlaySound onPlaySound;

        /// <summary>
        /// Stops a sound. SetLastWinResult calls it without a null check, so it must be assigned
        /// before a win result is reached.
        /// </summary>
        internal PlaySound onStopSound;

        /// <summary>
        /// Raised by CloseWinFkSymbol after the win type roots are scaled back.
        /// </summary>
        internal Action onStopFrameAniEvent;

        /// <summary>
        /// Raised by PlayWinAni only when the current win type is 1.
        /// </summary>
        internal Action onBigWinAniPlay;

        /// <summary>
        /// Raised by StopWin each time it runs.
        /// </summary>
        internal Action onBigWinAniStop;

        #region 公开變數
        [Header("Resource"), SerializeField]
        private Sprite[] m_BothScrollIcon;

        [Header("Scroll"), SerializeField]
        private ScrollRect[] m_Scroll;

        [SerializeField]
        private ScrollRect[] m_ScrollV;

        [Header("New Scroll Listener"), SerializeField]
        private UIGame19SpecialAniForScroll m_NewAniForScroll;

        [SerializeField]
        private UIGame19ScrollReal m_NewAniForScroll2;

        [Header("Win Ani"), SerializeField]
        private GameObject m_WinRoot;

        [SerializeField]
        private UIGame18ImageNumberText m_WinText;
        [SerializeField]
        private Button m_WinSkipButton;

        [SerializeField]
        private GameObject m_WinRootV;

        [SerializeField]
        private UIGame18ImageNumberText m_WinTextV;
        [SerializeField]
        private Button m_WinSkipButtonV;

        /// <summary>
        /// Indexed by win type in CreateWinFkSymbol. A missing or out-of-range entry is skipped,
        /// not treated as an error.
        /// </summary>
        [Tooltip("Index must be same with enWinSuperDragonDeluxeType"), SerializeField]
        private GameObject[] m_WinTypeRoot;

        /// <summary>
        /// Handled the same way as m_WinTypeRoot. Both arrays are scaled together.
        /// </summary>
        [SerializeField]
        private GameObject[] m_WinTypeRootV;

        /// <summary>
        /// Scale restored on the symbolShow[0] objects in SortRechIndexFun. m_ItemScaleV is used
        /// for symbolShow[1].
        /// </summary>
        [Header("Config"), SerializeField]
        private float m_ItemScale = 1f;

        [SerializeField]
        private float m_ItemScaleV = 1f;
        #endregion

        /// <summary>
        /// Values rise as a reel advances, so the numeric minimum over all reels gives the least
        /// advanced reel.
        /// </summary>
        internal enum WhirlStatus
        {
            None = 0,
            Scrolling = 1,
            ScrollEnd = 2,
            Settlement = 3
        }

        internal delegate void ScrollWinStatus(WhirlStatus status);

        internal delegate void ScrollWinCallback(long winAmount, long totalWin);

        internal delegate bool OnPlayScrollAniCallback(int index, UIGame19FrameAnimation.AniType aniType);

        internal delegate void PlaySound(by sound, bool isLoop = false);

        #region 變數
        /// <summary>
        /// Filled only with an empty dictionary in MyStart.
        /// </summary>
        private Dictionary<int, string[]> _scrollSymbolDic;

        /// <summary>
        /// Seeded from a new GUID in MyStart. It feeds the random start symbols and DeleteSplNum.
        /// </summary>
        private System.Random _rdmNum;

        /// <summary>
        /// The win symbol grid passed through SetWinLine. StopCurWhirl does nothing while it is
        /// null.
        /// </summary>
        private int[][] _curWinSymbol;

        /// <summary>
        /// Pay line data from SetScrollWinLine. When it is null or empty, StopCurWhirl skips the
        /// win animation.
        /// </summary>
        private int[] _curWinPayLineInfo;

        /// <summary>
        /// Total win from SetScrollWinLine. It is shown, divided by the room type, in PlayWinAni,
        /// and reported through onScrollWinEvent.
        /// </summary>
        private long _lCurTotalWin;

        /// <summary>
        /// Win type from SetScrollWinLine. Type 1 takes the big-win branch, and the value also
        /// indexes m_WinTypeRoot.
        /// </summary>
        private int _iCurWinType;

        /// <summary>
        /// One status per reel. Its length of 3 matches every per-reel array in this class.
        /// </summary>
        private WhirlStatus[] _enCurWhirlStatus = new WhirlStatus[3];

        private Vector3 _cubeFilkDefeatSize = Vector3.one;

        /// <summary>
        /// Enlarged scale given to the active win type root. CloseWinFkSymbol restores
        /// _cubeFilkDefeatSize.
        /// </summary>
        private Vector3 _cubeFickPlaySize = new Vector3(1.1f, 1.1f, 1.1f);

        /// <summary>
        /// Length of each colour fade in a flicker. The fade back waits _cubeFlickerTimeDelay
        /// first, so one flicker takes about 0.02 + 0.16 + 0.02 s.
        /// </summary>
        private float _cubeFlickerTime = 0.02f;

        private float _cubeFlickerTimeDelay = 0.16f;

        /// <summary>
        /// Pause between flicker rounds in PlayWinAni. With 5 rounds this adds up to 2.5 s.
        /// </summary>
        private float _cubeFlickerWaiteTime = 0.5f;

        private int _cubeFlickerTimes = 5;

        [SerializeField]
        private Color m_ItemFLickShowCol = Color.white;

        [SerializeField]
        private Color m_ItemFlickHideCol = new Color(1f, 1f, 1f, 0f);

        private int[][] _reelSymbolData = new int[][]
        {
            new int[4] { 7, 13, 23, 3 },
            new int[4] { 6, 14, 22, 4 },
            new int[4] { 8, 15, 20, 2 }
        };

        /// <summary>
        /// Used to compute the alternate end position in ReelSetter (1/21 × 0.15) and returned by
        /// GetFakeSymMaxIdx.
        /// </summary>
        private int _reelMaxFakeCount = 15;

        /// <summary>
        /// Copies of each reel's vertical position, refreshed every frame by Update.
        /// </summary>
        public float v1;

        public float v2;

        public float v3;

        /// <summary>
        /// Tuning values for the RawRun tween chain. roll0 and roll1 bound the roll tween, and
        /// down0 and down1 are the positions set before the final settle tween.
        /// </summary>
        public float raise0;

        public float raise1;

        public float roll0;

        public float timeRaise;

        public float timeDown;

        public float roll1 = 1.005f;

        public float down0 = 0.005f;

        public float down1 = 0.005f;

        /// <summary>
        /// Read in RawRun_Once only to compute a target that no tween uses.
        /// </summary>
        public float downAxisY = -120f;

        /// <summary>
        /// Roll duration for each reel, indexed by reel. A per-reel extra time is added on top in
        /// RawRun_Once2 and RawRun_Once4.
        /// </summary>
        public float[] timeRoll = new float[3]
        {
            9f,
            9f,
            9f
        };

        /// <summary>
        /// Upper bound for the final settle tween. RawRun_Once uses timeRebound minus the time
        /// already spent, and never less than 0.
        /// </summary>
        public float timeRebound = 1.3f;

        public float timeClip = 0.5f;

        /// <summary>
        /// Number of roll loops. Both RawRun_Once2 and RawRun_Once4 divide the roll time by it, so
        /// it must not be 0.
        /// </summary>
        public int quanshu = 1;

        public Ease _reallEase = Ease.InCubic;

        /// <summary>
        /// Normalized position each reel settles at. ReelSetter sets it, and RawRun_Once tweens to
        /// it.
        /// </summary>
        public float[] _scrollEndValue;

        /// <summary>
        /// Position each reel rests at between spins. It is copied from the end values after each
        /// settle and used when reels are reset.
        /// </summary>
        public float[] _scrollStartValue;

        /// <summary>
        /// Win presentation tweens: the number counters and the flickers. StopWin kills and clears
        /// them.
        /// </summary>
        private List<Tweener> _curTweenerList;

        /// <summary>
        /// Active motion tweens for each reel. Each tween removes itself on completion, and StopWin
        /// or StopScrollAutoBySpeed kill what remains.
        /// </summary>
        private List<Tweener>[] _tweenerForScrollLst;

        /// <summary>
        /// Running PlayWinAni coroutine, kept so a new win or StopWin can stop it.
        /// </summary>
        private Coroutine _doThingsForWinCor;

        /// <summary>
        /// Number of reels that have finished. The third stop triggers StopCurWhirl, and a value of
        /// 2 or more also stops the reel-start loop sound.
        /// </summary>
        public int _curStopScrollCount;

        /// <summary>
        /// Coroutine started by StopScrollAutoBySpeed that forces a hold on a reel that is still
        /// spinning.
        /// </summary>
        private Coroutine _autoStopCor;

        private int _iWindCount;

        /// <summary>
        /// Wait in WhirlingStatus before a reel still spinning is forced to hold.
        /// </summary>
        private float _eachScrollStopClipTime = 3f;

        /// <summary>
        /// Whole spin budget, in seconds, that RawRun_Once4 splits into the roll and settle phases.
        /// </summary>
        public float _eachWhirlTime = 12f;

        public float _eachDelayTime = 0.4f;
        #endregion
        #region 語系
        private string _whrilingStatusText = "Playing 243 ways with a bet multiplier of {0}...";

        private string _whrilingOverText = "Game Over";

        private string _whrilingLuckText = "Good Luck";

        /// <summary>
        /// Format for SetWin when special is positive: each win × special × symbol count. The
        /// two-factor form below is used otherwise.
        /// </summary>
        private string _whrilingSymbolThreeText = "Symbol_Win Pays {0} x {1} x {2}";

        private string _whrilingSymbolTwoText = "Symbol_Win Pays {0} x {1}";

        private string _whrilingSpinText = "Free Spin Pays {0}";

        private string _whrilingStartText = "PRESS BUTTON TO START THE BONUS!";

        #endregion

        /// <summary>
        /// Undoes the subscriptions made in MyStart so the reel driver and the buttons keep no
        /// references to this object.
        /// </summary>
        private void OnDestroy()
        {
            if(m_NewAniForScroll2 != null)
            {
                m_NewAniForScroll2.onStatusChange -= OnScrollStatusChange;
            }

            if(m_WinSkipButton != null)
            {
                m_WinSkipButton.onClick.RemoveAllListeners();
            }

            if(m_WinSkipButtonV != null)
            {
                m_WinSkipButtonV.onClick.RemoveAllListeners();
            }

            onScrollStatusChangeEvent = null;
            onScrollWinEvent = null;
        }

        private void OnEnable()
        {
        }

        /// <summary>
        /// Mirrors the three reel positions into public fields so they can be watched while tuning.
        /// </summary>
        private void Update()
        {
            v1 = m_Scroll[0].verticalNormalizedPosition;
            v2 = m_Scroll[1].verticalNormalizedPosition;
            v3 = m_Scroll[2].verticalNormalizedPosition;
        }

        /// <summary>
        /// Public entry for skipping the whirl. It does the same work as the skip buttons.
        /// </summary>
        internal void SkipWin()
        {
            Skip();
        }

        /// <summary>
        /// One-time setup that must run before any other method here, because StopWin and the tween
        /// helpers rely on the lists created in it.
        /// </summary>
        internal void MyStart()
        {
            for(int i = 0; i < _enCurWhirlStatus.Length; i++)
            {
                _enCurWhirlStatus[i] = WhirlStatus.None;
            }

            _tweenerForScrollLst = new List<Tweener>[3]
            {
                new List<Tweener>(),
                new List<Tweener>(),
                new List<Tweener>()
            };
            // Takes the seed from the first four bytes of a fresh GUID so that two instances
            // created at once still differ.
            int seed = BitConverter.ToInt32(Guid.NewGuid().ToByteArray(), 0);
            _rdmNum = new System.Random(seed);
            _scrollStartValue = new float[3];
            _scrollEndValue = new float[3] { 1f, 1f, 1f };
            _scrollSymbolDic = new Dictionary<int, string[]>();
            _curTweenerList = new List<Tweener>();
            // Random 3×3 grid with values 1 to 3. It is passed to ReelSetter, which reads only
            // columns 0 and 1.
            int[][] array = new int[3][] { new int[3], new int[3], new int[3] };
            for(int j = 0; j < 3; j++)
            {
                for(int k = 0; k < 3; k++)
                {
                    array[j][k] = _rdmNum.Next(1, 4);
                }
            }

            if(m_NewAniForScroll2 != null)
            {
                m_NewAniForScroll2.MyStart();
                // Subscribes here and unsubscribes in OnDestroy. Calling MyStart twice would
                // subscribe twice.
                m_NewAniForScroll2.onStatusChange += OnScrollStatusChange; ;
            }

            // Because Next(1, 4) never returns 0, ReelSetter sets every end value to 0 here.
            ReelSetter(array);
            // Makes the settled end positions the starting rest positions, so the ResetScrollValue
            // calls below place every reel there.
            _scrollStartValue = _scrollEndValue.Clone() as float[];
            ResetScrollValue(0);
            ResetScrollValue(1);
            ResetScrollValue(2);
            if(m_WinRoot != null)
            {
                m_WinRoot.gameObject.SetActive(value: false);
            }

            if(m_WinRootV != null)
            {
                m_WinRootV.gameObject.SetActive(value: false);
            }

            if(m_WinSkipButton != null)
            {
                // Both skip buttons call Skip. OnDestroy removes the listeners again.
                m_WinSkipButton.onClick.AddListener(Skip);
            }

            if(m_WinSkipButtonV != null)
            {
                m_WinSkipButtonV.onClick.AddListener(Skip);
            }
        }

        /// <summary>
        /// Highlights the root for the win type by enlarging it and moving it to the top of its
        /// siblings. Then it asks the listener to play the Fire animation at that index.
        /// </summary>
        private void CreateWinFkSymbol(int spcType)
        {
            int num = 0;
            if(m_WinTypeRoot != null && m_WinTypeRoot.Length > spcType && m_WinTypeRoot[spcType] != null)
            {
                m_WinTypeRoot[spcType].transform.localScale = _cubeFickPlaySize;
                num = m_WinTypeRoot[spcType].transform.parent.childCount;
                // Setting the index to childCount places the root last among its siblings, so it
                // draws above them.
                m_WinTypeRoot[spcType].transform.SetSiblingIndex(num);
            }

            if(m_WinTypeRootV != null && m_WinTypeRootV.Length > spcType && m_WinTypeRootV[spcType] != null)
            {
                m_WinTypeRootV[spcType].transform.localScale = _cubeFickPlaySize;
                num = m_WinTypeRootV[spcType].transform.parent.childCount;
                m_WinTypeRootV[spcType].transform.SetSiblingIndex(num);
            }

            if(onPlayScrollAniEvent != null)
            {
                onPlayScrollAniEvent(spcType, UIGame19FrameAnimation.AniType.Fire);
            }
        }

        /// <summary>
        /// Puts every win type root back to unit scale, undoing CreateWinFkSymbol for whichever
        /// type was enlarged.
        /// </summary>
        private void CloseWinFkSymbol()
        {
            if(m_WinTypeRoot != null)
            {
                for(int i = 0; i < m_WinTypeRoot.Length; i++)
                {
                    if(m_WinTypeRoot[i] != null)
                    {
                        m_WinTypeRoot[i].transform.localScale = _cubeFilkDefeatSize;
                    }
                }
            }

            if(m_WinTypeRootV != null)
            {
                for(int i = 0; i < m_WinTypeRootV.Length; i++)
                {
                    if(m_WinTypeRootV[i] != null)
                    {
                        m_WinTypeRootV[i].transform.localScale = _cubeFilkDefeatSize;
                    }
                }
            }

            if(onStopFrameAniEvent != null)
            {
                onStopFrameAniEvent();
            }
        }

        internal void HideWinSymbol()
        {
        }

        /// <summary>
        /// Cuts any spin or win display short and then reports the result at once.
        /// </summary>
        private void Skip()
        {
            StopCurWhirlWithDelay();
            SetLastWinResult();
        }

        /// <summary>
        /// Stops all motion, sound and win display, then resets reel positions and symbol scales
        /// through SortRechIndexFun.
        /// </summary>
        internal void StopCurWhirlWithDelay()
        {
            StopWin();
            SortRechIndexFun();
        }

        /// <summary>
        /// Sets both axes of the normalized position. X is forced to 0, and cur becomes the
        /// vertical position.
        /// </summary>
        internal void SetScrollStartValue(int wndIdx, float cur)
        {
            m_Scroll[wndIdx].normalizedPosition = new Vector2(0f, cur);
        }

        /// <summary>
        /// One flicker: a fast fade to the hide colour, then after a short delay a fade back that
        /// ends by setting the show colour exactly. Only the first tween is returned. A null image
        /// gives null.
        /// </summary>
        private Tweener SelectSpcSymbolFlick(Image spcFlickImg, Color filkColorHide, Color filkColorShow)
        {
            Tweener result = null;
            if(spcFlickImg != null)
            {
                result = spcFlickImg.DOColor(filkColorHide, _cubeFlickerTime).OnComplete(delegate
                {
                    spcFlickImg.DOColor(filkColorShow, _cubeFlickerTime).OnComplete(delegate
                    {
                        spcFlickImg.color = filkColorShow;
                    }).SetDelay(_cubeFlickerTimeDelay);
                });
            }

            return result;
        }

        /// <summary>
        /// Reads the Image on the object and flickers it through the Image overload.
        /// </summary>
        private Tweener SelectSpcSymbolFlick(GameObject spcFlickObj, Color filkColorHide, Color filkColorShow)
        {
            Image spcFlickImg = spcFlickObj.GetComponent<Image>();
            return SelectSpcSymbolFlick(spcFlickImg, filkColorHide, filkColorShow);
        }

        /// <summary>
        /// Stores the win grid, which allows StopCurWhirl to proceed, and sends it to the reel
        /// driver.
        /// </summary>
        internal void SetWinLine(int[][] spcAry)
        {
            _curWinSymbol = spcAry;
            if(m_NewAniForScroll2 != null)
            {
                m_NewAniForScroll2.SetReal(_curWinSymbol);

            }
        }

        internal void ResetScrollSymbol()
        {
        }

        private void UpdateScrollSymbol()
        {
        }

        internal void GenFakeScSbs()
        {
        }

        /// <summary>
        /// After _eachScrollStopClipTime seconds, asks the root to hold only the first reel still
        /// marked Scrolling, then clears its own handle.
        /// </summary>
        private IEnumerator WhirlingStatus()
        {
            yield return new WaitForSeconds(_eachScrollStopClipTime);
            for(int i = 0; i < 3; i++)
            {
                if(_enCurWhirlStatus[i] == WhirlStatus.Scrolling)
                {
                    UIGame19Root.Instance.ReqHoldReel(i, needGo: false);
                    // Only one reel is held per run. Later reels stop through the driver's own
                    // status reports.
                    break;
                }
            }

            _autoStopCor = null;
        }

        /// <summary>
        /// Stops the listed reels early. Reels already stopped are counted straight away, so the
        /// count can still reach 3. It then schedules WhirlingStatus as a fallback.
        /// </summary>
        internal void StopScrollAutoBySpeed(params int[] scrollIndex)
        {
            if(scrollIndex == null)
            {
                return;
            }

            if(_autoStopCor != null)
            {
                StopCoroutine(_autoStopCor);
            }


            // The count is rebuilt from 0 here, so it holds the reels already stopped plus any
            // ScrollEnd reports that arrive later.
            _curStopScrollCount = 0;
            int seq = -1;
            for(int i = 0; i < scrollIndex.Length; i++)
            {
                seq = scrollIndex[i];
                // A reel still scrolling loses its motion tweens without completing them, and the
                // driver then runs its special stop for that index.
                if(_enCurWhirlStatus[seq] == WhirlStatus.Scrolling)
                {
                    _tweenerForScrollLst[seq].ForEach(delegate (Tweener tw)
                    {
                        TweenExtensions.Kill(tw, complete: false);
                    });
                    m_NewAniForScroll2.SetSpecialStop(seq);
                }
                else
                {
                    _curStopScrollCount++;
                }
            }
            // Any earlier fallback was stopped above, so only one WhirlingStatus runs at a time.
            _autoStopCor = StartCoroutine(WhirlingStatus());
        }

        /// <summary>
        /// Returns the least advanced reel status. For example, Scrolling, ScrollEnd, ScrollEnd
        /// gives Scrolling, so listeners see the whirl as done only when every reel is.
        /// </summary>
        internal WhirlStatus GetMinWhirlStatus()
        {
            return (WhirlStatus)Mathf.Min(new int[3]
            {
                (int)_enCurWhirlStatus[0],
                (int)_enCurWhirlStatus[1],
                (int)_enCurWhirlStatus[2]
            });
        }

        /// <summary>
        /// Runs once all three reels report an end. With a win grid set, it marks every reel
        /// Settlement, then either finishes directly when there are no pay lines or restarts the
        /// win animation.
        /// </summary>
        private void StopCurWhirl()
        {
            if(_curWinSymbol != null)
            {
                for(int i = 0; i < _enCurWhirlStatus.Length; i++)
                {
                    _enCurWhirlStatus[i] = WhirlStatus.Settlement;
                }

                if(onScrollStatusChangeEvent != null)
                {
                    onScrollStatusChangeEvent(GetMinWhirlStatus());
                }

                // No pay line data means no win to show, so the result is reported without waiting
                // for the animation.
                if(_curWinPayLineInfo == null || _curWinPayLineInfo.Length == 0)
                {
                    SetLastWinResult();
                }
                else
                {
                    if(_doThingsForWinCor != null)
                    {
                        StopCoroutine(_doThingsForWinCor);
                    }

                    _doThingsForWinCor = StartCoroutine(PlayWinAni());
                }
            }
        }

        /// <summary>
        /// Silences the whirl sounds, kills every reel and win tween without completing it, stops
        /// both coroutines, and scales down the highlighted win root.
        /// </summary>
        internal void StopWin()
        {
            if(onStopSound != null)
            {
                onStopSound(by.SUPERDRAGON_REELSTART);
                onStopSound(by.SUPERDRAGON_REELSTOP);
                onStopSound(by.SUPERDRAGON_WIN);
                onStopSound(by.SUPERDRAGON_WINBIG);
                onStopSound(by.SUPERDRAGON_COINFLY);
            }

            if(_tweenerForScrollLst != null)
            {
                for(int i = 0; i < _tweenerForScrollLst.Length; i++)
                {
                    _tweenerForScrollLst[i].ForEach(delegate (Tweener tw)
                    {
                        TweenExtensions.Kill(tw, complete: false);
                    });
                }
            }

            if(_autoStopCor != null)
            {
                StopCoroutine(_autoStopCor);
            }

            if(_doThingsForWinCor != null)
            {
                StopCoroutine(_doThingsForWinCor);
            }

            _curTweenerList.ForEach(delegate (Tweener tw)
            {
                TweenExtensions.Kill(tw, complete: false);
            });
            _curTweenerList.Clear();
            if(onBigWinAniStop != null)
            {
                onBigWinAniStop();
            }

            // Also kills any tween whose id equals this object's name.
            DOTween.Kill(base.gameObject.name);

            CloseWinFkSymbol();
        }

        /// <summary>
        /// Moves a reel to its stored rest position without animation.
        /// </summary>
        private void ResetScrollValue(int index)
        {
            m_Scroll[index].verticalNormalizedPosition = _scrollStartValue[index];
        }

        /// <summary>
        /// symbowin is clamped to 0..10 before use. For example, eachwin 50, symbowin 12, special 0
        /// gives the two-factor text and 50 × 10 = 500. With special 3 it gives 50 × 10 × 3 = 1500.
        /// </summary>
        internal void SetWin(long eachwin, int special, int symbowin)
        {
            symbowin = Mathf.Clamp(symbowin, 0, 10);
            string empty = string.Empty;
            long num = 0L;
            if(special <= 0)
            {
                empty = string.Format(_whrilingSymbolTwoText, eachwin.ToString(), symbowin.ToString());
                num = eachwin * symbowin;
            }
            else
            {
                empty = string.Format(_whrilingSymbolThreeText, eachwin.ToString(), special.ToString(), symbowin.ToString());
                num = eachwin * symbowin * special;
            }
        }

        /// <summary>
        /// Final settle phase for one reel. It plays the stop sound, marks the reel ScrollEnd,
        /// tweens from down1 to the reel's end value, and on completion counts the stop so the
        /// third reel triggers StopCurWhirl.
        /// </summary>
        private void RawRun_Once(int scIdx, ScrollRect scrollRect, float waitDelayTime, float additionYPos, TweenCallback OnFinish = null)
        {
            TweenCallback action = delegate
            {
                if(onPlaySound != null)
                {
                    onPlaySound(by.SUPERDRAGON_REELSTOP);
                }

                // Once two other reels have already stopped, this is the last reel, so the looping
                // reel-start sound is stopped.
                if(_curStopScrollCount >= 2 && waitDelayTime >= 0f && onStopSound != null)
                {
                    onStopSound(by.SUPERDRAGON_REELSTART);
                }

                _enCurWhirlStatus[scIdx] = WhirlStatus.ScrollEnd;
                scrollRect.verticalNormalizedPosition = down0;
                float y = scrollRect.content.anchoredPosition.y;
                float to = y + downAxisY;
                // Settle duration is timeRebound minus the time already used, and 0 when none is
                // used. For example, with timeRebound 1.3 and additionYPos 0.5 it lasts 0.8 s, and
                // with additionYPos 2 it lasts 0 s.
                waitDelayTime = ((additionYPos < timeRebound) ? (timeRebound - additionYPos) : 0f);
                waitDelayTime = ((additionYPos <= 0f) ? 0f : waitDelayTime);
                scrollRect.verticalNormalizedPosition = down1;
                // Eased out so the reel slows into its final position.
                DG.Tweening.Tweener tween = DOTween.To((float value) => scrollRect.verticalNormalizedPosition = value, down1, _scrollEndValue[scIdx], waitDelayTime).SetLoops(1).SetEase(Ease.OutCubic);
                tween.OnComplete(delegate
                {
                    scrollRect.verticalNormalizedPosition = _scrollEndValue[scIdx];
                    _scrollStartValue[scIdx] = _scrollEndValue[scIdx];
                    CorrectSpcFkYPos(scIdx);
                    // Removes itself from the reel's list so StopWin does not try to kill a
                    // finished tween.
                    if(_tweenerForScrollLst[scIdx].Contains(tween))
                    {
                        _tweenerForScrollLst[scIdx].Remove(tween);
                    }

                    _curStopScrollCount++;
                    // The third finished reel ends the whirl. OnFinish runs after that.
                    if(_curStopScrollCount >= 3)
                    {
                        StopCurWhirl();
                    }

                    if(OnFinish != null)
                    {
                        OnFinish();
                    }
                });
                _tweenerForScrollLst[scIdx].Add(tween);
            };
            action();
        }

        /// <summary>
        /// Roll phase in two steps, an instant jump from 0.2 to roll1 and one linear roll0 to roll1
        /// pass, followed by RawRun_Once.
        /// </summary>
        private void RawRun_Once2(int scIdx, ScrollRect scrollRect, float waitDelayTime, TweenCallback OnFinish = null)
        {
            float rollIncrementTime = (timeRoll[scIdx] + waitDelayTime) / quanshu;
            float startPos = 0.2f;
            // The factor 0 makes this first step take no time, so all of waitDelayTime carries
            // into the next step.
            float justRollTime = (1f - startPos) * rollIncrementTime * 0f;
            DG.Tweening.Tweener localTween = null;
            localTween = DOTween.To((float value) => scrollRect.verticalNormalizedPosition = value, startPos, roll1, justRollTime).SetEase(Ease.Linear).OnComplete(delegate
            {
                _enCurWhirlStatus[scIdx] = WhirlStatus.ScrollEnd;
                if(_tweenerForScrollLst[scIdx].Contains(localTween))
                {
                    _tweenerForScrollLst[scIdx].Remove(localTween);
                }

                localTween = null;
                float additionYPos = waitDelayTime - justRollTime;
                additionYPos = ((additionYPos <= 0f) ? 0f : additionYPos);
                int num = 1;
                // The single roll pass is shortened to the remaining time when that is shorter
                // than the computed roll time.
                if(additionYPos < rollIncrementTime)
                {
                    rollIncrementTime = additionYPos;
                }

                DG.Tweening.Tweener futureTween = null;
                futureTween = DOTween.To((float value) => scrollRect.verticalNormalizedPosition = value, roll0, roll1, rollIncrementTime).SetEase(Ease.Linear).SetLoops(num).OnComplete(delegate
                {
                    if(_tweenerForScrollLst[scIdx].Contains(futureTween))
                    {
                        _tweenerForScrollLst[scIdx].Remove(futureTween);
                    }

                    futureTween = null;
                    scrollRect.verticalNormalizedPosition = down0;
                    CorrectSpcFkYPos(scIdx);
                    additionYPos = timeDown;
                    // Passes timeDown + timeRebound as time used. When timeDown is 0 or more, the
                    // settle tween in RawRun_Once gets a duration of 0.
                    RawRun_Once(scIdx, scrollRect, additionYPos, timeDown + timeRebound, OnFinish);
                });
                _tweenerForScrollLst[scIdx].Add(futureTween);
            });
            _tweenerForScrollLst[scIdx].Add(localTween);
        }

        /// <summary>
        /// Splits the _eachWhirlTime budget into rise, roll loops and settle for one reel, runs the
        /// roll tween with the computed loop count, then hands over to RawRun_Once.
        /// </summary>
        private void RawRun_Once4(int scIdx, ScrollRect scrollRect, float rollTime, float spendTime, TweenCallback OnFinish = null)
        {
            _enCurWhirlStatus[scIdx] = WhirlStatus.Scrolling;
            float num2 = rollTime - spendTime;
            float num3 = 0f;
            // num3 is the part of the budget not covered by rollTime − spendTime. For example,
            // with budget 12, rollTime 10 and spendTime 2, num2 = 8 and num3 = 4.
            if(num2 >= _eachWhirlTime)
            {
                num3 = 0f;
            }
            else
            {
                num3 = _eachWhirlTime - num2;
            }

            // leftTime equals the smaller of the budget and num2, minus timeRaise. The example
            // gives 8, then 7 with timeRaise 1.
            float leftTime = _eachWhirlTime - num3;
            float timer2 = leftTime > timeRaise ? 0f : (timeRaise - leftTime);
            leftTime = leftTime - timeRaise;
            float timeRollIncrement = timeRoll[scIdx] + spendTime;
            float num5 = (timeRollIncrement / quanshu);
            timer2 = leftTime > timeRollIncrement ? 0f : (timeRollIncrement - leftTime);
            // Loop count is the shortfall divided by the loop length, rounded up and capped at
            // quanshu. With timeRoll 9, spendTime 2 and quanshu 1, num5 = 11, shortfall = 11 − 7 =
            // 4, and ceil(4/11) = 1 loop of 11 s.
            int num7 = Mathf.CeilToInt(timer2 / num5);
            num7 = num7 > quanshu ? quanshu : num7;
            // When no loops are needed, the duration is set to 0 so the tween finishes at once.
            num5 = num7 <= 0 ? 0 : num5;

            scrollRect.verticalNormalizedPosition = raise1;
            float from = _scrollStartValue[scIdx];
            DG.Tweening.Tweener futureTween = null;
            futureTween = DOTween.To((float value) => scrollRect.verticalNormalizedPosition = value, from, roll1, num5).SetEase(_reallEase).SetLoops(num7).OnComplete(delegate
            {
                if(_tweenerForScrollLst[scIdx].Contains(futureTween))
                {
                    _tweenerForScrollLst[scIdx].Remove(futureTween);
                }

                leftTime = leftTime - timeRollIncrement;
                // Settle delay is timeDown − num3 unless the remaining time exceeds timeDown.
                // leftTime is then clamped to 0 or more before being passed on as time used.
                timer2 = leftTime > timeDown ? 0f : (timeDown - num3);
                leftTime = leftTime <= 0f ? 0f : leftTime;
                scrollRect.verticalNormalizedPosition = down0;
                CorrectSpcFkYPos(scIdx);
                RawRun_Once(scIdx, scrollRect, timer2, leftTime, OnFinish);
            });
            _tweenerForScrollLst[scIdx].Add(futureTween);
        }

        /// <summary>
        /// Grows the item array to count by cloning the first item under the same parent, resetting
        /// scale and rotation on each clone. For example, 5 items with count 8 gives 3 clones. A
        /// smaller count returns the input unchanged.
        /// </summary>
        private UIGame19ScrollWhirlItem[] ExpandScrollItems(UIGame19ScrollWhirlItem[] items, int count)
        {
            if(count > items.Length)
            {
                UIGame19ScrollWhirlItem[] array = new UIGame19ScrollWhirlItem[count];
                items.CopyTo(array, 0);
                for(int i = items.Length; i < count; i++)
                {
                    GameObject source = array[0].gameObject;
                    GameObject clone = Instantiate(source, source.transform.parent);
                    clone.transform.localScale = Vector3.one;
                    clone.transform.rotation = Quaternion.Euler(Vector3.zero);
                    // Each clone is placed at sibling index 4, so later clones push earlier ones
                    // down.
                    clone.transform.SetSiblingIndex(4);
                    array[i] = clone.GetComponent<UIGame19ScrollWhirlItem>();
                }

                items = array.Clone() as UIGame19ScrollWhirlItem[];
            }

            return items;
        }

        /// <summary>
        /// Builds a random symbol strip for slots 3 up to maxIndex − 1. Slots 0–2 and the three
        /// extra tail slots stay 0. Each slot draws a symbol 1–3 from a per-symbol budget copied
        /// from reelCount.
        /// </summary>
        private int[] DeleteSplNum(UIGame19ScrollWhirlItem[] itemPre, UIGame19ScrollWhirlItem[] uIGame19ScrollWhirlItem, int maxIndex, int[] reelCount)
        {
            int[] array = reelCount.Clone() as int[];
            int[] array2 = new int[maxIndex + 3];
            // Previous symbol seed. Each accepted slot replaces it, and it biases the next draw.
            int num = _rdmNum.Next(1, 4);
            for(int i = 3; i < maxIndex; i++)
            {
                itemPre[i].gameObject.SetActive(true);
#region NewModify
                int num2;
                int num3;
                // 80% of draws pick a symbol different from the previous one and 20% repeat it. A
                // draw is kept only if that symbol's budget is still at least 1 after the
                // decrement. With reelCount {5, 1, 3}, symbol 2 drops to 0 and is rejected. The
                // decrement stays even on rejection.
                do
                {
                    num2 = _rdmNum.Next(0, 100);
                    if(num2 < 80)
                    {
                        do
                        {
                            array2[i] = _rdmNum.Next(1, 4);
                        } while(array2[i] == num);
                    }
                    else
                    {
                        array2[i] = num;
                    }
                } while((num3 = --array[array2[i] - 1]) <= 0);
                // Sprites are cleared so the strip shows nothing until new sprites are assigned.
                num = array2[i];
                itemPre[i].sprite = null;
                #endregion
            }

            return array2;
        }

        /// <summary>
        /// Treats the last three item components under the reel content as the visible ones, so idx
        /// 0–2 addresses them in order. Errors are logged, not thrown.
        /// </summary>
        private void HideSpcCount(int scIdx, int idx)
        {
            try
            {
                ScrollRect sr = m_Scroll[scIdx];
                UIGame19ScrollWhirlItem[] componentsInChildren = sr.content.GetComponentsInChildren<UIGame19ScrollWhirlItem>();
                componentsInChildren[componentsInChildren.Length - 3 + idx].HideSpecialCount();
            }
            catch(Exception e)
            {
                Debug.Log("Hide spcial count error!!!!!!!" + e.Message);
            }
        }

        private void ResetFakeSymbol(int scIdx)
        {
        }

        internal string FormatWheelResult(string text)
        {
            string empty = string.Empty;
            return empty;
        }

        /// <summary>
        /// Chooses each reel's end position from column 1 of results. A 0 there is replaced by
        /// column 0 and gives the offset 0.15/21 ≈ 0.00714. Any other value gives 0. The caller's
        /// array is modified.
        /// </summary>
        private void ReelSetter(int[][] results)
        {
            for(int i = 0; i < _scrollEndValue.Length; i++)
            {
                if(results[i][1] == 0)
                {
                    results[i][1] = results[i][0];
                    _scrollEndValue[i] = 1f / (_reelMaxFakeCount + 6) * 0.15f;
                }
                else
                {
                    _scrollEndValue[i] = 0f;
                }
            }
        }

        /// <summary>
        /// Moves the reel back to its rest position and puts the three given sprites on the first
        /// three items. Any failure, such as fewer than three items, is only logged.
        /// </summary>
        private void RefreshFakeSymbolData(int i, ScrollRect sr, Sprite sp1 = null, Sprite sp2 = null, Sprite sp3 = null, bool isCheat = false)
        {
            int idx = 0;
            try
            {
                UIGame19ScrollWhirlItem[] componentsInChildren = sr.content.GetComponentsInChildren<UIGame19ScrollWhirlItem>();
                sr.verticalNormalizedPosition = _scrollStartValue[i];

                componentsInChildren[0].sprite = sp1;
                componentsInChildren[1].sprite = sp2;
                componentsInChildren[2].sprite = sp3;
            }
            catch(Exception e)
            {
                Debug.Log(DragonUtility.StringCacheA(4, (e.Message + " " + idx + " " + sr.name)));
            }
        }

        /// <summary>
        /// idx counts from the end, so idx 0 scales the first child of the last content child. An
        /// idx at or beyond the child count is ignored.
        /// </summary>
        private void SetScrollItemScale(ScrollRect sr, int idx, Vector2 scale)
        {
            if(sr == null || idx >= sr.content.childCount)
            {
                return;
            }

            int childIdx = sr.content.childCount - idx - 1;
            sr.content.GetChild(childIdx).GetChild(0).localScale = scale;
        }

        /// <summary>
        /// Puts the reels back at their rest positions, hides the win panels, and restores the
        /// scale of each highlighted symbol. Index 0 gets the normal scale and index 1 the vertical
        /// scale.
        /// </summary>
        private void SortRechIndexFun()
        {
            for(int i = 0; i < m_Scroll.Length; i++)
            {
                if(m_Scroll[i] != null)
                {
                    m_Scroll[i].verticalNormalizedPosition = _scrollStartValue[i];
                }
            }
            HideWinSymbol();
            if(m_WinRoot != null)
            {
                m_WinRoot.gameObject.SetActive(value: false);
            }

            if(m_WinRootV != null)
            {
                m_WinRootV.gameObject.SetActive(value: false);
            }

            // Rows of symbol objects from the reel driver, the same ones PlayWinAni flickers,
            // which is why their scale is restored here.
            GameObject[][] symbolShow = m_NewAniForScroll2.GetSymbolShow();


            float scaleH = m_ItemScale;
            float scaleV = m_ItemScaleV;
            if(symbolShow != null)
            {
                if(symbolShow[0] != null)
                {
                    for(int i = 0; i < symbolShow[0].Length; i++)
                    {
                        symbolShow[0][i].transform.localScale = Vector3.one * scaleH;
                    }
                }

                if(symbolShow[1] != null)
                {
                    for(int i = 0; i < symbolShow[1].Length; i++)
                    {
                        symbolShow[1][i].transform.localScale = Vector3.one * scaleV;
                    }
                }
            }
        }

        private int GetFakeSymMaxIdx()
        {
            return _reelMaxFakeCount;
        }

        /// <summary>
        /// Starts a spin: it loops the reel-start sound, sends the driver a value derived from the
        /// root's last server timestamp, marks all reels Scrolling and resets the stop count that
        /// OnScrollStatusChange counts up to 3.
        /// </summary>
        internal void WhirlingIn(long totalWin)
        {
            long startInfo = UIGame19Root.Instance.LastServerTimestamp;
            // The difference between the root's last server timestamp and totalWin is converted to
            // float and sent to the driver by SetRadio.
            float radio = (startInfo - totalWin);
            if(onPlaySound != null)
            {
                onPlaySound(by.SUPERDRAGON_REELSTART, true);
            }

            GenFakeScSbs();

            _iWindCount = 0;

            m_NewAniForScroll2.SetRadio(radio);

            for(int i = 0; i < _enCurWhirlStatus.Length; i++)
            {
                _enCurWhirlStatus[i] = WhirlStatus.Scrolling;
            }

            _curStopScrollCount = 0;

            if(onScrollStatusChangeEvent != null)
            {
                onScrollStatusChangeEvent(GetMinWhirlStatus());
            }
        }

        /// <summary>
        /// Win presentation: a short wait, the big-win or normal win cue, then the total counted up
        /// while the symbols flicker. It then reports the result, holds for os.delayTime and hides
        /// the panels.
        /// </summary>
        private IEnumerator PlayWinAni()
        {
            // Short pause before the win cue starts.
            yield return new WaitForSeconds(0.5f);
            if(_iCurWinType == 1)
            {
                if(onBigWinAniPlay != null)
                {
                    onBigWinAniPlay();
                }

                if(onPlaySound != null)
                {
                    onPlaySound(by.SUPERDRAGON_WINBIG);
                }
            }
            else if(onPlaySound != null)
            {
                onPlaySound(by.SUPERDRAGON_WIN);
            }

            if(m_WinRoot != null)
            {
                m_WinRoot.SetActive(value: true);
            }

            if(m_WinRootV != null)
            {
                m_WinRootV.SetActive(value: true);
            }

            if(m_WinText != null)
            {
                m_WinText.text = "0";
            }

            if(m_WinTextV != null)
            {
                m_WinTextV.text = "0";
            }

            // Tracks how much of os.delayTime the counter tween still needs, so the flicker time
            // can be subtracted and only the rest waited.
            float timer3 = 0f;
            if(m_WinText != null)
            {
                // Shown amount is the stored total divided by the root's room type and then
                // rounded.
                long am = utilScript.Round(_lCurTotalWin / UIGame19Root.Instance.roomType);
                _curTweenerList.Add(UITools.TweenNumber(m_WinText, 0L, am, true));
                if(m_WinTextV != null)
                {
                    _curTweenerList.Add(UITools.TweenNumber(m_WinTextV, 0L, am, true));
                }

                timer3 = os.delayTime;
            }

            GameObject[][] symbolShow = m_NewAniForScroll2.GetSymbolShow();

            // Highlights the root for this win type and starts its Fire animation.
            // CloseWinFkSymbol at the end reverses it.
            CreateWinFkSymbol(_iCurWinType);

            for(int i = 0; i < _cubeFlickerTimes; i++)
            {
                if(symbolShow != null)
                {
                    if(symbolShow[0] != null)
                    {
                        for(int j = 0; j < symbolShow[0].Length; j++)
                        {
                            _curTweenerList.Add(SelectSpcSymbolFlick(symbolShow[0][j], m_ItemFlickHideCol, m_ItemFLickShowCol));
                        }
                    }

                    if(symbolShow[1] != null)
                    {
                        for(int j = 0; j < symbolShow[1].Length; j++)
                        {
                            _curTweenerList.Add(SelectSpcSymbolFlick(symbolShow[1][j], m_ItemFlickHideCol, m_ItemFLickShowCol));
                        }
                    }
                }

                // Each round subtracts its wait. For example, if os.delayTime were 3, five rounds
                // of 0.5 s leave 0.5 s for the wait below.
                timer3 -= _cubeFlickerWaiteTime;
                yield return new WaitForSeconds(_cubeFlickerWaiteTime);
            }

            if(timer3 > 0f)
            {
                yield return new WaitForSeconds(timer3);
            }

            // The result is reported before the panels are hidden, so listeners get the win while
            // the amount is still on screen.
            SetLastWinResult();
            yield return new WaitForSeconds(os.delayTime);


            if(m_WinText != null)
            {
                m_WinText.text = "0";
            }

            if(m_WinTextV != null)
            {
                m_WinTextV.text = "0";
            }

            if(m_WinRoot != null)
            {
                m_WinRoot.SetActive(value: false);
            }

            if(m_WinRootV != null)
            {
                m_WinRootV.SetActive(value: false);
            }

            CloseWinFkSymbol();

        }

        /// <summary>
        /// Must be called before the reels stop, because StopCurWhirl and PlayWinAni read these
        /// values when the third reel ends.
        /// </summary>
        internal void SetScrollWinLine(int[] pwnLine, long winAmount, int type)
        {
            _curWinPayLineInfo = pwnLine;
            _lCurTotalWin = winAmount;
            _iCurWinType = type;
        }

        /// <summary>
        /// Final step of every path, whether natural stop, skip or no-win: it stops reel sounds,
        /// puts all reels back to None and reports the min status and the total win.
        /// </summary>
        private void SetLastWinResult()
        {
            onStopSound(by.SUPERDRAGON_REELSTART, false);
            onStopSound(by.SUPERDRAGON_REELSTOP, false);
            HideWinSymbol();
            for(int i = 0; i < _enCurWhirlStatus.Length; i++)
            {
                _enCurWhirlStatus[i] = WhirlStatus.None;
            }

            if(onScrollStatusChangeEvent != null)
            {
                onScrollStatusChangeEvent(GetMinWhirlStatus());
            }

            if(onScrollWinEvent != null)
            {
                // The stored total is passed as both the per-spin amount and the total.
                onScrollWinEvent(_lCurTotalWin, _lCurTotalWin);
            }
        }

        private void CorrectSpcFkYPos(int scpIdx)
        {
        }

        /// <summary>
        /// Handles reel states reported by the driver. Only StartSlowdown and ScrollEnd act, and
        /// the other states are ignored.
        /// </summary>
        private void OnScrollStatusChange(int scIdx, UIGame19ScrollReal.ReelStatus exe)
        {
            switch(exe)
            {
                case UIGame19ScrollReal.ReelStatus.Default:
                    break;
                case UIGame19ScrollReal.ReelStatus.StartAccelerate:
                    break;
                case UIGame19ScrollReal.ReelStatus.FullSpeed:
                    break;
                case UIGame19ScrollReal.ReelStatus.StartSlowdown:
                    if(onPlaySound != null)
                    {
                        onPlaySound(by.SUPERDRAGON_REELSTOP);
                    }
                    // At least two reels already stopped means this is the last one slowing down,
                    // so the looping reel-start sound ends.
                    if(_curStopScrollCount >= 2 && onStopSound != null)
                    {
                        onStopSound(by.SUPERDRAGON_REELSTART);
                    }
                    break;
                case UIGame19ScrollReal.ReelStatus.ScrollEnd:
                    _enCurWhirlStatus[scIdx] = WhirlStatus.ScrollEnd;
                    _curStopScrollCount++;
                    // The third reported end finishes the whirl. Reels counted in advance by
                    // StopScrollAutoBySpeed also add to this count.
                    if(_curStopScrollCount >= 3)
                    {
                        StopCurWhirl();
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
