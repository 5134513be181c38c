/*
 * Drives a slot machine's visual effects on a grid of cells: looping sprite-frame stickers and
 * tinted highlight frames per cell, per-cell 3D coin animators, two win particle systems, the
 * m_LianhuaAni frame animation, and three timed sequences that fly objects across the scene (a
 * recharge coin, red-envelope coins and the free-game coin, ingot and bag). Cell arrays are
 * addressed as column*3+row, so each column holds three cells. Each timed sequence runs as a
 * coroutine that starts DOTween tweens, and both are kept in fields so a fresh call, or
 * StopAllAnimation, can halt a run still in progress before objects are reused. Many Show, Hide
 * and Clear methods repeat or forward to the matching Play or Stop methods step for step.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace Evrolia
{
    /// <summary>
    /// Every scene reference comes from the serialized fields below; at runtime only the Image,
    /// RectTransform and TrailRenderer components are fetched on use, and GetSelectedDragon is read
    /// from UIGame17Root.
    /// </summary>
    internal sealed class UIGame17FrameAnimation : MonoBehaviour
    {

        /// <summary>
        /// Coin is sent to the 3D coin animators instead of the frame animation, RedBag chooses no
        /// frames so its cell is hidden, and Dragon takes its frames from the currently selected
        /// dragon.
        /// </summary>
        internal enum Sticker
        {
            Bird,
            Lion,
            Tortoise,
            Fish,
            RedBag,
            Dragon,
            Coin

        }

        /// <summary>
        /// The ordinal of each member indexes Game17Const.DragonType, whose entry is compared with
        /// the selected dragon string, so the member order has to match that array.
        /// </summary>
        internal enum Dragon
        {
            yellow,
            blue,
            green,
            teal,
            purple
        }

        [Header("Scroll")]
        [SerializeField]
        private UISpriteAnimation[] m_ScrollAni;
        /// <summary>
        /// Highlight frame animations per cell, indexed like m_ScrollAni; each one's Image color is
        /// replaced by the tint passed to ShowScrollLight or PlayScrollLight.
        /// </summary>
        [SerializeField]
        private UISpriteAnimation[] m_ScrollLightAni;
        [SerializeField]
        private Sprite[] m_BirdAniSpts;
        [SerializeField]
        private Sprite[] m_LionAniSpts;
        [SerializeField]
        private Sprite[] m_TortoiseSpt;
        [SerializeField]
        private Sprite[] m_FishAniSpst;
        [SerializeField]
        private Sprite[] m_RedBagAnSpt;
        /// <summary>
        /// Backdrops chosen per sticker: index 0 for Dragon, 1 Bird, 2 Lion, 3 Fish and 4 Tortoise,
        /// so the array must hold at least five entries.
        /// </summary>
        [SerializeField]
        private Sprite[] m_SlotBgicSpt;
        /// <summary>
        /// 3D coin animators per cell, indexed column*3+row; their positions are also the start
        /// points of the recharge and free-game coin flights.
        /// </summary>
        [SerializeField]
        private Animator[] m_Coin3DAni;
        [SerializeField]
        private Sprite[] m_DragonIconWhiteSpt;
        [SerializeField]
        private Sprite[] m_DragonIconRedSpt;
        [SerializeField]
        private Sprite[] m_DragonIconBlackSpt;
        [SerializeField]
        private Sprite[] m_DragonIconBlueSpt;
        [SerializeField]
        private Sprite[] m_DragonIconYellowSpt;
        /// <summary>
        /// A single coin object reused by every recharge flight, which is why PlayRechargeAnimation
        /// halts a running flight before starting the next.
        /// </summary>
        [SerializeField]
        private GameObject m_CoinRechargeGo;
        /// <summary>
        /// One coin object per entry of the data given to OnRecharge or PlayRedEnvelopeFly, matched
        /// by entry index.
        /// </summary>
        [SerializeField]
        private GameObject[] m_CoinRedEnvelopeGo;

        /// <summary>
        /// With the pivot set to (0.5, 0), these anchored positions place the bottom-centre of a
        /// sticker; _dragonAnchorPostion is a Vector3 and is cast to Vector2 on use, dropping its
        /// z.
        /// </summary>
        private Vector2 _birdAnchorPostion = new Vector2(0f, -100f);
        private Vector2 _fishAnchorPostion = new Vector2(17f, -77f);
        private Vector3 _dragonAnchorPostion = new Vector2(-3f, -82f);
        private Vector2 _otherAnchorPostion = new Vector2(0f, -77f);
        private Vector2 _bothAnchorPivot = new Vector2(0.5f, 0f);

        [Header("Win particle")]
        [SerializeField]
        private ParticleSystem m_WinJinbiPS;
        [SerializeField]
        private ParticleSystem m_WinYanhuaPS;

        [Header("Free game")]
        [SerializeField]
        private GameObject[] m_IngostGO;
        /// <summary>
        /// Coin that flies from a cell to its column's ingot during the free-game sequence.
        /// </summary>
        [SerializeField]
        private GameObject m_Fly3DCoinGO;
        /// <summary>
        /// Object that grows out of the ingot, flies to a fixed point, turns once and shrinks away
        /// at the end of the free-game sequence.
        /// </summary>
        [SerializeField]
        private GameObject m_BigBagGO;
        /// <summary>
        /// Particle per column, played once the ingot has turned.
        /// </summary>
        [SerializeField]
        private ParticleSystem[] m_FreegameIngostPS;

        [SerializeField]
        private UISpriteAnimation m_LianhuaAni;
        /// <summary>
        /// Target of the red-envelope coin flights; only its x and y are used, since z is replaced
        /// by the start cell's z.
        /// </summary>
        [SerializeField]
        private Transform m_RedBagFlyToHeadTF;

        // Play animation corountine
        private Coroutine _curAniCor = null;

        // Free game animation corountine
        private Coroutine _freeGameAniCor = null;
        /// <summary>
        /// Tweens of the free-game sequence, kept so they can be killed mid-run; each OnComplete
        /// callback nulls its own field.
        /// </summary>
        private Tweener _freegameCoinMoveTw = null;
        private Tweener _freegameCoinTurnTw = null;
        private Tweener _freegameIngostTw = null;
        private Tweener _freegameBBMoveTw = null;
        private Tweener _freegameBBScaleTw = null;
        private Tweener _freegameBBTurnTw = null;

        // Recharge animation corountine
        private Coroutine _rechargeAniCor = null;
        /// <summary>
        /// One coroutine slot per data entry; each slot is nulled by the callback passed to
        /// MoveCoin3DPostion when that flight ends.
        /// </summary>
        private Coroutine[] _redEnvelopeAniCor = null;
        private Tweener _rechargeIngostTw = null;
        private Tweener _rechargeCoinMoveTw = null;
        /// <summary>
        /// Move tweens of red-envelope flights in progress; MoveCoin3DPostion adds its tween when
        /// the move starts and removes it when the move ends.
        /// </summary>
        private List<Tweener> _redEnvelopeMoveTw = new List<Tweener>();

        /// <summary>
        /// If 'sticker' is coin, play coin animation and return true
        /// </summary>
        internal bool PlayStickerAnimation(int id, Sticker sticker)
        {
            // A null cell array fails before anything else, the coin case included.
            if (m_ScrollAni == null)
            {
                return false;
            }

            // Coin is handled before the range check: PlayCoin3D ignores an id outside
            // m_Coin3DAni, yet true is returned anyway.
            if (sticker == Sticker.Coin)
            {
                PlayCoin3D(id);
                return true;
            }

            if (0 <= id && id < m_ScrollAni.Length)
            {
                // The parent is shown first; the else branch below hides it again when no frames
                // were chosen.
                m_ScrollAni[id].transform.parent.gameObject.SetActive(true);

                RectTransform pos = m_ScrollAni[id].GetComponent<RectTransform>();
                pos.pivot = _bothAnchorPivot;

                Sprite[] spts = null;
                Sprite aimg = null;
                // Stickers play at 40 frames per second; only Dragon lowers this to 20.
                int playFramePerSecond = 40;
                switch (sticker)
                {
                    case Sticker.Bird:
                        spts = m_BirdAniSpts;
                        aimg = m_SlotBgicSpt[1];
                        pos.anchoredPosition = _birdAnchorPostion;
                        break;
                    case Sticker.Lion:
                        spts = m_LionAniSpts;
                        aimg = m_SlotBgicSpt[2];
                        pos.anchoredPosition = _otherAnchorPostion;
                        break;
                    case Sticker.Tortoise:
                        spts = m_TortoiseSpt;
                        aimg = m_SlotBgicSpt[4];
                        pos.anchoredPosition = _otherAnchorPostion;
                        break;
                    case Sticker.Fish:
                        spts = m_FishAniSpst;
                        aimg = m_SlotBgicSpt[3];
                        pos.anchoredPosition = _fishAnchorPostion;
                        break;
                    case Sticker.RedBag:
                        spts = null;
                        aimg = null;
                        break;
                    case Sticker.Dragon:
                        // Selected dragon to icons: empty or null uses the yellow icons, yellow
                        // the white icons, blue the red, green the black, teal the blue and purple
                        // the yellow; any other string selects nothing, so the cell is hidden and
                        // false returned.
                        if (string.IsNullOrEmpty(UIGame17Root.GetInstance().GetSelectedDragon()))
                        {
                            spts = m_DragonIconYellowSpt;
                            aimg = m_SlotBgicSpt[0];
                            pos.anchoredPosition = (Vector2)_dragonAnchorPostion;
                        }
                        else if (UIGame17Root.GetInstance().GetSelectedDragon().CompareTo(Game17Const.DragonType[(int)Dragon.yellow]) == 0)
                        {
                            spts = m_DragonIconWhiteSpt;
                            aimg = m_SlotBgicSpt[0];
                            pos.anchoredPosition = (Vector2)_dragonAnchorPostion;
                        }
                        else if (UIGame17Root.GetInstance().GetSelectedDragon().CompareTo(Game17Const.DragonType[(int)Dragon.blue]) == 0)
                        {
                            spts = m_DragonIconRedSpt;
                            aimg = m_SlotBgicSpt[0];
                            pos.anchoredPosition = (Vector2)_dragonAnchorPostion;
                        }
                        else if (UIGame17Root.GetInstance().GetSelectedDragon().CompareTo(Game17Const.DragonType[(int)Dragon.green]) == 0)
                        {
                            spts = m_DragonIconBlackSpt;
                            aimg = m_SlotBgicSpt[0];
                            pos.anchoredPosition = (Vector2)_dragonAnchorPostion;
                        }
                        else if (UIGame17Root.GetInstance().GetSelectedDragon().CompareTo(Game17Const.DragonType[(int)Dragon.teal]) == 0)
                        {
                            spts = m_DragonIconBlueSpt;
                            aimg = m_SlotBgicSpt[0];
                            pos.anchoredPosition = (Vector2)_dragonAnchorPostion;
                        }
                        else if (UIGame17Root.GetInstance().GetSelectedDragon().CompareTo(Game17Const.DragonType[(int)Dragon.purple]) == 0)
                        {
                            spts = m_DragonIconYellowSpt;
                            aimg = m_SlotBgicSpt[0];
                            pos.anchoredPosition = (Vector2)_dragonAnchorPostion;
                        }
                        else
                        {
                            spts = null;
                            aimg = null;
                        }
                        playFramePerSecond = 20;
                        break;
                    default:
                        return false;
                }
                // 设置台标
                m_ScrollAni[id].transform.parent.GetComponent<Image>().sprite = aimg;

                // 设置动画
                if (spts != null)
                {
                    // A fresh list replaces the frames each call, so no frames of the sticker
                    // shown earlier in this cell remain.
                    m_ScrollAni[id].SpriteFrames = new List<Sprite>();
                    m_ScrollAni[id].FPS = playFramePerSecond;
                    for (int i = 0; i < spts.Length; i++)
                    {
                        m_ScrollAni[id].SpriteFrames.Add(spts[i]);
                    }
                    m_ScrollAni[id].setPlay(true);
                    m_ScrollAni[id].Loop = true;
                    return true;
                }
                else
                {
                    m_ScrollAni[id].transform.parent.gameObject.SetActive(false);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Play sticker scroll light animation
        /// </summary>
        /// <param name="id">Range 0~8</param>
        internal void ShowScrollLight(int id, Color c)
        {
            // A null array or an id outside it returns without effect.
            if (m_ScrollLightAni == null)
            {
                return;
            }

            if (id < 0 || m_ScrollLightAni.Length <= id)
            {
                return;
            }

            m_ScrollLightAni[id].gameObject.SetActive(true);
            m_ScrollLightAni[id].setPlay(true);

            // The tint is set on the same object's Image after playback starts.
            m_ScrollLightAni[id].transform.GetComponent<Image>().color = c;
        }

        /// <summary>
        /// Stop firework win particle
        /// </summary>
        internal void StopFireworkWin()
        {
            if (m_WinYanhuaPS != null)
            {
                m_WinYanhuaPS.Stop();
                m_WinYanhuaPS.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// On recharge
        /// </summary>
        internal void OnRecharge(int[][] data)
        {
            /// Only five red envelope machine need play!
            /// so If 'data' is null, return.
            if (_redEnvelopeAniCor != null)
            {
                // Halted coroutines never run their callbacks, so the whole slot array is dropped
                // here instead of relying on those callbacks to null each slot.
                for (int i = 0; i < _redEnvelopeAniCor.Length; i++)
                {
                    if (_redEnvelopeAniCor[i] != null)
                    {
                        StopCoroutine(_redEnvelopeAniCor[i]);
                    }
                }
                _redEnvelopeAniCor = null;
            }

            // 停止飞球动画
            if (_redEnvelopeMoveTw != null)
            {
                for (int i = 0; i < _redEnvelopeMoveTw.Count; i++)
                {
                    if (_redEnvelopeMoveTw[i] != null)
                    {
                        _redEnvelopeMoveTw[i].Kill();
                    }
                }
                // The list is cleared by hand because the halted coroutines never reach their own
                // Remove.
                _redEnvelopeMoveTw.Clear();
            }

            // 停止元宝旋转动画
            if (_rechargeIngostTw != null)
            {
                _rechargeIngostTw.Kill();
            }

            // Null data only cancels; non-null data restarts every flight, one per entry.
            if (data != null)
            {
                // 分红按钮金币动画
                _redEnvelopeAniCor = new Coroutine[data.Length];
                for (int i = 0; i < data.Length; i++)
                {
                    try
                    {
                        /// lamda表达式的参数是值复制传遍的
                        /// 值类型复制值，而不是引用
                        /// 类类型复制引用
                        /// 所以需要手动声明temp变量作为参数，传入闭包函数使用
                        var index = i;

                        // The start cell is column data[i][0], row data[i][1]: for {1, 2} the coin
                        // starts at the parent of m_ScrollAni[1*3+2], which is cell 5.
                        Vector3 arr = m_ScrollAni[data[index][0] * 3 + data[index][1]].transform.parent.position;
                        Vector3 hed = m_RedBagFlyToHeadTF.position;
                        // The target takes the start's z so the flight stays in one depth plane.
                        hed.z = arr.z;
                        // The coin object is picked by entry index, so data needs no more entries
                        // than m_CoinRedEnvelopeGo; an entry that throws is skipped by the catch,
                        // its slot stays null and later entries still start.
                        _redEnvelopeAniCor[index] = StartCoroutine(MoveCoin3DPostion(m_CoinRedEnvelopeGo[index], arr, hed, false, () =>
                        {
                            _redEnvelopeAniCor[index] = null;
                        }));
                    }
                    catch (System.Exception) { }
                }
            }
        }

        /// <summary>
        /// Play recharge frame animation 播放充值动画
        /// </summary>
        internal void PlayRechargeAnimation(int x, int y)
        {
            // 播放充值动画需要先停协程和tween
            if (_rechargeAniCor != null)
            {
                // The recharge coin is shared, so the running flight and both recharge tweens are
                // stopped before the cell is even validated.
                StopCoroutine(_rechargeAniCor);
            }

            if (_rechargeCoinMoveTw != null)
            {
                _rechargeCoinMoveTw.Kill();
            }

            if (_rechargeIngostTw != null)
            {
                _rechargeIngostTw.Kill();
            }

            // Accepted cells are x 0 to 4 and y 0 to 2, giving animator indexes 0 to 14; any other
            // cell only cancels the previous flight.
            if (x < 0 || x > 4 || y < 0 || y > 2)
            {
                return;
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_GAMBLE_FLOCK));
            // For x=2, y=1 the coin starts at m_Coin3DAni[7] and flies to ingot 2.
            Vector3 arr = m_Coin3DAni[x * 3 + y].transform.position;
            Vector3 ed = m_IngostGO[x].transform.position;
            // RechargeAniFinish nulls _rechargeAniCor when the flight completes.
            _rechargeAniCor = StartCoroutine(MoveCoin3DPostion(m_CoinRechargeGo, arr, ed, true, RechargeAniFinish));
        }

        /// <summary>
        /// Play recharge frame animation
        /// </summary>
        internal void PlayRecharge(int x, int y)
        {
            PlayRechargeAnimation(x, y);
        }

        /// <summary>
        /// Play scroll frame animation
        /// </summary>
        private void PlayScrollAnimation(UISpriteAnimation scrollPlayAni, ParticleSystem particle, System.Action callback)
        {
            // The field lets StopAllAnimation halt the sequence; ScrollPlayAni_S nulls it itself
            // when it ends.
            _curAniCor = StartCoroutine(ScrollPlayAni_S(scrollPlayAni, particle, callback));
        }

        /// <summary>
        /// Play sticker scroll light animation
        /// </summary>
        /// <param name="id">Range 0~8</param>
        internal void PlayScrollLight(int id, Color c)
        {
            // Same steps as ShowScrollLight: a null array or an id outside it is ignored, else the
            // light is shown, started and tinted.
            if (m_ScrollLightAni == null)
            {
                return;
            }

            if (id < 0 || m_ScrollLightAni.Length <= id)
            {
                return;
            }

            m_ScrollLightAni[id].gameObject.SetActive(true);
            m_ScrollLightAni[id].setPlay(true);

            m_ScrollLightAni[id].transform.GetComponent<Image>().color = c;
        }

        /// <summary>
        /// Play firework win particle
        /// </summary>
        internal void PlayFireworkWin()
        {
            if (m_WinYanhuaPS != null)
            {
                // The object is activated before Play, since a particle system on an inactive
                // object does not play.
                m_WinYanhuaPS.gameObject.SetActive(true);
                m_WinYanhuaPS.Play();
            }
        }

        /// <summary>
        /// Play firework win particle
        /// </summary>
        internal void ShowFireworkWin()
        {
            if (m_WinYanhuaPS != null)
            {
                m_WinYanhuaPS.gameObject.SetActive(true);
                m_WinYanhuaPS.Play();
            }
        }

        /// <summary>
        /// Recharge animation finish callback
        /// </summary>
        private void RechargeAniFinish()
        {
            // Marks that no recharge flight is running, so a later cancel has nothing to stop.
            _rechargeAniCor = null;
        }

        /// <summary>
        /// Stop coin win particle
        /// </summary>
        internal void StopCoinWin()
        {
            if (m_WinJinbiPS != null)
            {
                // Stops the coin-win particle and hides its object; PlayCoinWin undoes both.
                m_WinJinbiPS.Stop();
                m_WinJinbiPS.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Stop coin win particle
        /// </summary>
        internal void HideCoinWin()
        {
            // Same steps as StopCoinWin.
            if (m_WinJinbiPS != null)
            {
                m_WinJinbiPS.Stop();
                m_WinJinbiPS.gameObject.SetActive(false);
            }
        }

        internal void PlayCoin3D(int idx)
        {
            // An out-of-range idx does nothing. The state Coin3DRotation is played on layer 1 from
            // normalized time 0, so a repeat call restarts the spin from its first frame.
            if (m_Coin3DAni != null && 0 <= idx && idx < m_Coin3DAni.Length)
            {
                m_Coin3DAni[idx].gameObject.SetActive(true);
                m_Coin3DAni[idx].enabled = true;
                m_Coin3DAni[idx].Play("Coin3DRotation", 1, 0);
            }
        }

        internal void ShowCoin3D(int idx)
        {
            // Same steps as PlayCoin3D.
            if (m_Coin3DAni != null && 0 <= idx && idx < m_Coin3DAni.Length)
            {
                m_Coin3DAni[idx].gameObject.SetActive(true);
                m_Coin3DAni[idx].enabled = true;
                m_Coin3DAni[idx].Play("Coin3DRotation", 1, 0);
            }
        }

        private void HideCoin3D()
        {
            if (m_Coin3DAni != null)
            {
                // Both the Animator and its object are turned off; PlayCoin3D turns both back on.
                for (int i = 0; i < m_Coin3DAni.Length; i++)
                {
                    if (m_Coin3DAni[i].enabled)
                    {
                        m_Coin3DAni[i].enabled = false;
                    }
                    m_Coin3DAni[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Stop firework win particle
        /// </summary>
        internal void HideFireworkWin()
        {
            // Same steps as StopFireworkWin.
            if (m_WinYanhuaPS != null)
            {
                m_WinYanhuaPS.Stop();
                m_WinYanhuaPS.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Move coin from start to end
        /// </summary>
        private IEnumerator MoveCoin3DPostion(GameObject coinGO, Vector3 start, Vector3 end, bool isRecharge, System.Action callback)
        {
            // The coin is hidden and its trail turned off while it jumps to start, so the jump is
            // not drawn; it reappears after CoinFlyDelay and starts moving after a further
            // CoinTrailDelay.
            coinGO.gameObject.SetActive(false);
            coinGO.GetComponent<TrailRenderer>().enabled = false;
            coinGO.transform.position = start;

            yield return new WaitForSeconds(Game17Const.CoinFlyDelay);

            coinGO.gameObject.SetActive(true);
            coinGO.GetComponent<TrailRenderer>().enabled = true;

            yield return new WaitForSeconds(Game17Const.CoinTrailDelay);

            // The tween is stored before the wait so a cancel can kill it mid-flight: a recharge
            // tween goes into the single field, a red-envelope tween into the shared list.
            Tweener tw = coinGO.transform.DOMove(end, Game17Const.CoinFlyDuration);
            if (isRecharge)
            {
                _rechargeCoinMoveTw = tw;
            }
            else
            {
                _redEnvelopeMoveTw.Add(tw);
            }

            // The wait equals the tween's duration, so the coin has reached end by now and Kill
            // only releases the tween.
            yield return new WaitForSeconds(Game17Const.CoinFlyDuration);

            coinGO.SetActive(false);
            tw.Kill();

            if (!isRecharge)
            {
                _redEnvelopeMoveTw.Remove(tw);
            }
            tw = null;

            // The callback runs only when the whole flight completes; a StopCoroutine from outside
            // skips it.
            if (callback != null)
            {
                callback();
            }
        }

        internal void PlayLianhua(bool isc = false)
        {
            if (m_LianhuaAni != null)
            {
                // isc true pauses the animation and leaves it visible; false sets 60 frames per
                // second, shows the object and starts playback.
                if (isc)
                {
                    m_LianhuaAni.Pause();
                }
                else
                {
                    m_LianhuaAni.FPS = 60f;
                    m_LianhuaAni.gameObject.SetActive(true);
                    m_LianhuaAni.setPlay(true);
                }
            }
        }

        internal void ShowLianhua(bool isc = false)
        {
            if (m_LianhuaAni != null)
            {
                // Same steps as PlayLianhua.
                if (isc)
                {
                    m_LianhuaAni.Pause();
                }
                else
                {
                    m_LianhuaAni.FPS = 60f;
                    m_LianhuaAni.gameObject.SetActive(true);
                    m_LianhuaAni.setPlay(true);
                }
            }
        }

        /// <summary>
        /// Play coin win particle
        /// </summary>
        internal void PlayCoinWin()
        {
            // Activates the coin-win particle's object before Play, as PlayFireworkWin does.
            if (m_WinJinbiPS != null)
            {
                m_WinJinbiPS.gameObject.SetActive(true);
                m_WinJinbiPS.Play();
            }
        }

        /// <summary>
        /// Play coin win particle
        /// </summary>
        internal void ShowCoinWin()
        {
            // Same steps as PlayCoinWin.
            if (m_WinJinbiPS != null)
            {
                m_WinJinbiPS.gameObject.SetActive(true);
                m_WinJinbiPS.Play();
            }
        }

        /// <summary>
        /// If 'sticker' is coin, play coin animation and return true
        /// </summary>
        internal bool ShowSticker(int id, Sticker sticker)
        {
            // Same steps and return values as PlayStickerAnimation.
            if (m_ScrollAni == null)
            {
                return false;
            }

            if (sticker == Sticker.Coin)
            {
                PlayCoin3D(id);
                return true;
            }

            if (0 <= id && id < m_ScrollAni.Length)
            {
                m_ScrollAni[id].transform.parent.gameObject.SetActive(true);

                RectTransform pos = m_ScrollAni[id].GetComponent<RectTransform>();
                pos.pivot = _bothAnchorPivot;

                Sprite[] spts = null;
                Sprite aimg = null;
                int playFramePerSecond = 40;
                switch (sticker)
                {
                    case Sticker.Bird:
                        spts = m_BirdAniSpts;
                        aimg = m_SlotBgicSpt[1];
                        pos.anchoredPosition = _birdAnchorPostion;
                        break;
                    case Sticker.Lion:
                        spts = m_LionAniSpts;
                        aimg = m_SlotBgicSpt[2];
                        pos.anchoredPosition = _otherAnchorPostion;
                        break;
                    case Sticker.Tortoise:
                        spts = m_TortoiseSpt;
                        aimg = m_SlotBgicSpt[4];
                        pos.anchoredPosition = _otherAnchorPostion;
                        break;
                    case Sticker.Fish:
                        spts = m_FishAniSpst;
                        aimg = m_SlotBgicSpt[3];
                        pos.anchoredPosition = _fishAnchorPostion;
                        break;
                    case Sticker.RedBag:
                        spts = null;
                        aimg = null;
                        break;
                    case Sticker.Dragon:
                        if (string.IsNullOrEmpty(UIGame17Root.GetInstance().GetSelectedDragon()))
                        {
                            spts = m_DragonIconYellowSpt;
                            aimg = m_SlotBgicSpt[0];
                            pos.anchoredPosition = (Vector2)_dragonAnchorPostion;
                        }
                        else if (UIGame17Root.GetInstance().GetSelectedDragon().CompareTo(Game17Const.DragonType[(int)Dragon.yellow]) == 0)
                        {
                            spts = m_DragonIconWhiteSpt;
                            aimg = m_SlotBgicSpt[0];
                            pos.anchoredPosition = (Vector2)_dragonAnchorPostion;
                        }
                        else if (UIGame17Root.GetInstance().GetSelectedDragon().CompareTo(Game17Const.DragonType[(int)Dragon.blue]) == 0)
                        {
                            spts = m_DragonIconRedSpt;
                            aimg = m_SlotBgicSpt[0];
                            pos.anchoredPosition = (Vector2)_dragonAnchorPostion;
                        }
                        else if (UIGame17Root.GetInstance().GetSelectedDragon().CompareTo(Game17Const.DragonType[(int)Dragon.green]) == 0)
                        {
                            spts = m_DragonIconBlackSpt;
                            aimg = m_SlotBgicSpt[0];
                            pos.anchoredPosition = (Vector2)_dragonAnchorPostion;
                        }
                        else if (UIGame17Root.GetInstance().GetSelectedDragon().CompareTo(Game17Const.DragonType[(int)Dragon.teal]) == 0)
                        {
                            spts = m_DragonIconBlueSpt;
                            aimg = m_SlotBgicSpt[0];
                            pos.anchoredPosition = (Vector2)_dragonAnchorPostion;
                        }
                        else if (UIGame17Root.GetInstance().GetSelectedDragon().CompareTo(Game17Const.DragonType[(int)Dragon.purple]) == 0)
                        {
                            spts = m_DragonIconYellowSpt;
                            aimg = m_SlotBgicSpt[0];
                            pos.anchoredPosition = (Vector2)_dragonAnchorPostion;
                        }
                        else
                        {
                            spts = null;
                            aimg = null;
                        }
                        playFramePerSecond = 20;
                        break;
                    default:
                        return false;
                }
                // 设置台标
                m_ScrollAni[id].transform.parent.GetComponent<Image>().sprite = aimg;

                // 设置动画
                if (spts != null)
                {
                    m_ScrollAni[id].SpriteFrames = new List<Sprite>();
                    m_ScrollAni[id].FPS = playFramePerSecond;
                    for (int i = 0; i < spts.Length; i++)
                    {
                        m_ScrollAni[id].SpriteFrames.Add(spts[i]);
                    }
                    m_ScrollAni[id].setPlay(true);
                    m_ScrollAni[id].Loop = true;
                    return true;
                }
                else
                {
                    m_ScrollAni[id].transform.parent.gameObject.SetActive(false);
                    return false;
                }
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Play free game win ingot animation
        /// </summary>
        private IEnumerator PlayFreeGameWin_S(int x, int y)
        {
            // The coin starts at the position of cell x*3+y, for x=1, y=2 animator 5.
            m_Fly3DCoinGO.transform.position = m_Coin3DAni[x * 3 + y].transform.position;
            m_Fly3DCoinGO.transform.rotation = m_Coin3DAni[x + y].transform.rotation;
            // The trail stays off while the coin is placed and during FreeGameCoinDelay, then
            // comes on just before the coin is shown.
            m_Fly3DCoinGO.GetComponentInChildren<TrailRenderer>().enabled = false;
            yield return new WaitForSeconds(Game17Const.FreeGameCoinDelay);
            m_Fly3DCoinGO.GetComponentInChildren<TrailRenderer>().enabled = true;
            m_Fly3DCoinGO.gameObject.SetActive(true);

            Vector3 ierX = m_IngostGO[x].transform.position;
            // OnComplete hides the coin on landing and nulls the field.
            _freegameCoinMoveTw = m_Fly3DCoinGO.transform.DOMove(ierX, Game17Const.FreeGameCoinMoveDuration).OnComplete(() =>
            {
                m_Fly3DCoinGO.gameObject.SetActive(false);
                _freegameCoinMoveTw = null;
            });
            // Spins the coin about x from -90 to 270 degrees in five loops, lasting 5 ×
            // FreeGameCoinTurnDuration in all, set apart from the move's duration.
            _freegameCoinTurnTw = DOTween.To(a => m_Fly3DCoinGO.transform.rotation = Quaternion.Euler(new Vector3(a, 0f, 0f)),
                -90f, 270f, Game17Const.FreeGameCoinTurnDuration).OnComplete(() =>
                {
                    _freegameCoinTurnTw = null;
                }).SetLoops(5);

            yield return new WaitForSeconds(Game17Const.FreeGameCoinMoveDuration);

            // The ingot is enlarged by IngotWinScales[x] for the win; the last step restores
            // IngotScales[x].
            m_IngostGO[x].transform.localScale = Vector3.one * Game17Const.IngotWinScales[x];
            // Turns the ingot about z while keeping its -110 tilt, for FreeGameIngotTurnLoops
            // loops; OnComplete returns it to the rest pose. The coroutine waits only one turn's
            // duration before going on.
            _freegameIngostTw = DOTween.To(a => m_IngostGO[x].transform.rotation = Quaternion.Euler(new Vector3(-110f, 0f, a)),
                0f, 360f, Game17Const.FreeGameIngotTurnDuration).OnComplete(() =>
                {
                    m_IngostGO[x].transform.rotation = Quaternion.Euler(new Vector3(-110f, 0f, 0f));
                    _freegameIngostTw = null;
                }).SetLoops(Game17Const.FreeGameIngotTurnLoops);

            yield return new WaitForSeconds(Game17Const.FreeGameIngotTurnDuration);
            if (m_FreegameIngostPS[x] != null && x < m_FreegameIngostPS.Length)
            {
                m_FreegameIngostPS[x].gameObject.SetActive(true);
                m_FreegameIngostPS[x].Play();
            }

            yield return new WaitForSeconds(Game17Const.FreeGameParticleDuration);
            // The bag appears at the ingot, tilted -11 degrees about x and scaled to zero, then
            // grows while flying to the fixed world point (0, 1, 27).
            m_BigBagGO.transform.position = m_IngostGO[x].transform.position;
            m_BigBagGO.transform.rotation = Quaternion.Euler(new Vector3(-11f, 0f, 0f));
            m_BigBagGO.transform.localScale = Vector3.zero;
            m_BigBagGO.SetActive(true);

            Vector3 des = new Vector3(0f, 1f, 27f);
            // InBack eases the move with a short pull-back at the start; OnComplete snaps the bag
            // exactly onto des.
            _freegameBBMoveTw = m_BigBagGO.transform.DOMove(des, Game17Const.FreeGameBigBagMoveDuration).OnComplete(() =>
            {
                m_BigBagGO.transform.position = des;
                _freegameBBMoveTw = null;
            }).SetEase(Ease.InBack);
            // Grows to full size in a fifth of the move time: a 1 s move gives 0.2 s.
            _freegameBBScaleTw = m_BigBagGO.transform.DOScale(1f, Game17Const.FreeGameBigBagMoveDuration / 5f).OnComplete(() =>
            {
                m_BigBagGO.transform.localScale = Vector3.one;
                _freegameBBScaleTw = null;
            });

            // Waits out the move and then the stay before the turn starts.
            yield return new WaitForSeconds(Game17Const.FreeGameBigBagMoveDuration);
            yield return new WaitForSeconds(Game17Const.FreeGameBigBagStayDuration);

            // One full turn about y, keeping the -11 tilt; OnComplete resets the rotation to that
            // tilt.
            _freegameBBTurnTw = DOTween.To(a => m_BigBagGO.transform.rotation = Quaternion.Euler(new Vector3(-11f, a, 0f)),
                0f, 360f, Game17Const.FreeGameBigBagTurnDuration).OnComplete(() =>
                {
                    m_BigBagGO.transform.rotation = Quaternion.Euler(new Vector3(-11f, 0f, 0f));
                    _freegameBBTurnTw = null;
                });

            yield return new WaitForSeconds(Game17Const.FreeGameBigBagTurnDuration);
            // 结束
            _freegameBBScaleTw = m_BigBagGO.transform.DOScale(0f, Game17Const.FreeGameBigBagHideDuration).OnComplete(() =>
            {
                m_BigBagGO.transform.localScale = Vector3.zero;
                m_BigBagGO.SetActive(false);
                _freegameBBScaleTw = null;
            });

            yield return new WaitForSeconds(Game17Const.FreeGameBigBagHideDuration);
            // Restores ingot x to its rest scale and nulls the coroutine field, marking the
            // sequence as done.
            m_IngostGO[x].transform.localScale = Vector3.one * Game17Const.IngotScales[x];
            _freeGameAniCor = null;
        }

        /// <summary>
        /// Stop sticker scroll light animation
        /// </summary>
        internal void StopScrollLight(int a)
        {
            if (m_ScrollLightAni == null)
            {
                return;
            }

            if (a < 0 || m_ScrollLightAni.Length <= a)
            {
                return;
            }

            // A playing animation is stopped first; the object is hidden whether it was playing or
            // not.
            if (m_ScrollLightAni[a].IsPlaying)
            {
                m_ScrollLightAni[a].Stop();
            }
            m_ScrollLightAni[a].gameObject.SetActive(false);
        }

        /// <summary>
        /// Stop sticker scroll light animation
        /// </summary>
        /// <param name="id">Range 0~8</param>
        internal void HideScrollLight(int id)
        {
            if (m_ScrollLightAni == null)
            {
                return;
            }

            if (id < 0 || m_ScrollLightAni.Length <= id)
            {
                return;
            }

            // Same steps as StopScrollLight.
            if (m_ScrollLightAni[id].IsPlaying)
            {
                m_ScrollLightAni[id].Stop();
            }
            m_ScrollLightAni[id].gameObject.SetActive(false);
        }

        /// <summary>
        /// Play scroll frame animation
        /// </summary>
        private IEnumerator ScrollPlayAni_S(UISpriteAnimation scrollPlayAni, ParticleSystem particle, System.Action callback)
        {
            if (scrollPlayAni != null)
            {
                // Starts the frames and waits ScrollAniDuration; the callback then fires
                // ScrollParticleDuration after the particle starts, before the particle has
                // finished.
                scrollPlayAni.setPlay(true);
                yield return new WaitForSeconds(Game17Const.ScrollAniDuration);
                if (particle != null)
                {
                    particle.gameObject.SetActive(true);
                    particle.Play();
                    yield return new WaitForSeconds(Game17Const.ScrollParticleDuration);
                    if (callback != null)
                    {
                        callback();
                        // Nulling callback stops the final check at the end from invoking it a
                        // second time.
                        callback = null;
                    }
                    // Polls once per frame until the particle stops, then hides its object.
                    while (particle.isPlaying)
                    {
                        yield return null;
                    }
                    particle.gameObject.SetActive(false);
                }
            }

            // Cleared before the callback so the callback sees no sequence running.
            _curAniCor = null;
            // callback is still set here only when scrollPlayAni or particle is null; with a null
            // scrollPlayAni it runs at once, with no wait.
            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>
        /// Stop and reset every animation
        /// </summary>
        internal void StopAllAnimation()
        {
            // Resets every effect: scroll sequence, cell frames and lights, win particles, the
            // free-game sequence, recharge and red-envelope flights, 3D coins and ingot poses.
            if (_curAniCor != null)
            {
                StopCoroutine(_curAniCor);
            }

            if (m_ScrollAni != null)
            {
                for (int i = 0; i < m_ScrollAni.Length; i++)
                {
                    if (m_ScrollAni[i].IsPlaying)
                    {
                        m_ScrollAni[i].Stop();
                    }
                    // The parent is hidden so the backdrop Image goes with the frames.
                    m_ScrollAni[i].transform.parent.gameObject.SetActive(false);
                }
            }

            if (m_ScrollLightAni != null)
            {
                for (int i = 0; i < m_ScrollLightAni.Length; i++)
                {
                    if (m_ScrollLightAni[i] != null)
                    {
                        if (m_ScrollLightAni[i].IsPlaying)
                        {
                            m_ScrollLightAni[i].Stop();
                        }
                        m_ScrollLightAni[i].gameObject.SetActive(false);
                    }
                }
            }

            if (m_WinJinbiPS != null)
            {
                m_WinJinbiPS.Stop();
                m_WinJinbiPS.gameObject.SetActive(false);
            }

            if (m_WinYanhuaPS != null)
            {
                m_WinYanhuaPS.Stop();
                m_WinYanhuaPS.gameObject.SetActive(false);
            }

            // Halting the coroutine skips its closing steps, so every tween and object it may have
            // left active is reset by hand below.
            if (_freeGameAniCor != null)
            {
                StopCoroutine(_freeGameAniCor);
                _freeGameAniCor = null;
            }

            if (_freegameCoinMoveTw != null)
            {
                _freegameCoinMoveTw.Kill();
                _freegameCoinMoveTw = null;
            }

            if (_freegameCoinTurnTw != null)
            {
                _freegameCoinTurnTw.Kill();
                _freegameCoinTurnTw = null;
            }

            if (_freegameIngostTw != null)
            {
                _freegameIngostTw.Kill();
                _freegameIngostTw = null;
            }

            if (_freegameIngostTw != null)
            {
                _freegameIngostTw.Kill();
                _freegameIngostTw = null;
            }

            if (_freegameBBMoveTw != null)
            {
                _freegameBBMoveTw.Kill();
                _freegameBBMoveTw = null;
            }

            if (_freegameBBScaleTw != null)
            {
                _freegameBBScaleTw.Kill();
                _freegameBBScaleTw = null;
            }

            if (_freegameBBTurnTw != null)
            {
                _freegameBBTurnTw.Kill();
                _freegameBBTurnTw = null;
            }

            if (m_FreegameIngostPS != null)
            {
                for (int i = 0; i < m_FreegameIngostPS.Length; i++)
                {
                    if (m_FreegameIngostPS[i] != null)
                    {
                        m_FreegameIngostPS[i].Stop();
                        m_FreegameIngostPS[i].gameObject.SetActive(false);
                    }
                }
            }

            if (m_BigBagGO != null)
            {
                m_BigBagGO.SetActive(false);
            }

            if (m_Fly3DCoinGO != null)
            {
                m_Fly3DCoinGO.SetActive(false);
            }

            if (_rechargeAniCor != null)
            {
                StopCoroutine(_rechargeAniCor);
                _rechargeAniCor = null;
            }

            // Slots are dropped wholesale because halted coroutines never run the callbacks that
            // null them.
            if (_redEnvelopeAniCor != null)
            {
                for (int i = 0; i < _redEnvelopeAniCor.Length; i++)
                {
                    if (_redEnvelopeAniCor[i] != null)
                    {
                        StopCoroutine(_redEnvelopeAniCor[i]);
                    }
                }
                _redEnvelopeAniCor = null;
            }

            if (_rechargeCoinMoveTw != null)
            {
                _rechargeCoinMoveTw.Kill();
                _rechargeCoinMoveTw = null;
            }

            // 停止飞球动画
            if (_redEnvelopeMoveTw != null)
            {
                for (int i = 0; i < _redEnvelopeMoveTw.Count; i++)
                {
                    if (_redEnvelopeMoveTw[i] != null)
                    {
                        _redEnvelopeMoveTw[i].Kill();
                    }
                }
                _redEnvelopeMoveTw.Clear();
            }

            // 停止元宝旋转动画
            if (_rechargeIngostTw != null)
            {
                _rechargeIngostTw.Kill();
                _rechargeIngostTw = null;
            }

            // UnityEngine.Object's bool conversion is false for a destroyed object as well as for
            // null.
            if (m_CoinRechargeGo)
            {
                m_CoinRechargeGo.gameObject.SetActive(false);
            }

            if (m_CoinRedEnvelopeGo != null)
            {
                for (int i = 0; i < m_CoinRedEnvelopeGo.Length; i++)
                {
                    m_CoinRedEnvelopeGo[i].gameObject.SetActive(false);
                }
            }

            HideCoin3D();

            // Ingots go back to rotation (-110, 0, 0) and IngotScales[i], so IngotScales needs an
            // entry for each ingot.
            if (m_IngostGO != null)
            {
                for (int i = 0; i < m_IngostGO.Length; i++)
                {
                    if (m_IngostGO[i] != null)
                    {
                        m_IngostGO[i].transform.rotation = Quaternion.Euler(new Vector3(-110f, 0f, 0f));
                        m_IngostGO[i].transform.localScale = Vector3.one * Game17Const.IngotScales[i];
                    }
                }
            }
        }

        /// <summary>
        /// Stop and reset every animation
        /// </summary>
        internal void ClearAllAnimation()
        {
            // Forwards to StopAllAnimation.
            StopAllAnimation();
        }

        #region PUBLIC INTERFACE
        /// <summary>
        /// Play free game win ingot animation
        /// </summary>
        internal void PlayFreeGameWin(int x, int y)
        {
            // Accepts x 0 to 5 and y 0 to 3 inclusive; the sequence indexes the ingots,
            // IngotWinScales and m_FreegameIngostPS by x, and the coin animators by x*3+y.
            if (x < 0 || x > 5)
            {
                return;
            }

            if (y < 0 || y > 3)
            {
                return;
            }

            // Everything a previous run may have left active is stopped and reset first, so a new
            // run starts from the ingots' rest pose with the coin and bag hidden.
            if (_freeGameAniCor != null)
            {
                StopCoroutine(_freeGameAniCor);
                _freeGameAniCor = null;
            }

            if (_freegameCoinMoveTw != null)
            {
                _freegameCoinMoveTw.Kill();
                _freegameCoinMoveTw = null;
            }

            if (_freegameCoinTurnTw != null)
            {
                _freegameCoinTurnTw.Kill();
                _freegameCoinTurnTw = null;
            }

            if (_freegameIngostTw != null)
            {
                _freegameIngostTw.Kill();
                _freegameIngostTw = null;
            }

            if (_freegameIngostTw != null)
            {
                _freegameIngostTw.Kill();
                _freegameIngostTw = null;
            }

            if (_freegameBBMoveTw != null)
            {
                _freegameBBMoveTw.Kill();
                _freegameBBMoveTw = null;
            }

            if (_freegameBBScaleTw != null)
            {
                _freegameBBScaleTw.Kill();
                _freegameBBScaleTw = null;
            }

            if (_freegameBBTurnTw != null)
            {
                _freegameBBTurnTw.Kill();
                _freegameBBTurnTw = null;
            }

            if (m_FreegameIngostPS != null)
            {
                for (int i = 0; i < m_FreegameIngostPS.Length; i++)
                {
                    if (m_FreegameIngostPS[i] != null)
                    {
                        m_FreegameIngostPS[i].Stop();
                        m_FreegameIngostPS[i].gameObject.SetActive(false);
                    }
                }
            }

            // 停止免费次数增加动画
            if (m_BigBagGO != null)
            {
                m_BigBagGO.SetActive(false);
            }

            if (m_Fly3DCoinGO != null)
            {
                m_Fly3DCoinGO.SetActive(false);
            }

            // 停止免费次数增加动画
            if (m_BigBagGO != null)
            {
                m_BigBagGO.SetActive(false);
            }

            if (m_Fly3DCoinGO != null)
            {
                m_Fly3DCoinGO.SetActive(false);
            }

            if (m_IngostGO != null)
            {
                for (int i = 0; i < m_IngostGO.Length; i++)
                {
                    if (m_IngostGO[i] != null)
                    {
                        m_IngostGO[i].transform.rotation = Quaternion.Euler(new Vector3(-110f, 0f, 0f));
                        m_IngostGO[i].transform.localScale = Vector3.one * Game17Const.IngotScales[i];
                    }
                }
            }

            // If starting throws, the message is logged and _freeGameAniCor stays null from the
            // reset above.
            try
            {
                _freeGameAniCor = StartCoroutine(PlayFreeGameWin_S(x, y));
            }
            catch (System.Exception e)
            {
                Debug.Log("Play free game win error!!!! " + e.Message);
            }
        }

        /// <summary>
        /// Play free game win ingot animation
        /// </summary>
        internal void ShowFreeGameWin(int x, int y)
        {
            // Forwards to PlayFreeGameWin with the same cell.
            PlayFreeGameWin(x, y);
        }

        /// <summary>
        /// On recharge
        /// </summary>
        internal void PlayRedEnvelopeFly(int[][] data)
        {
            /// Only five red envelope machine need play!
            /// so If 'data' is null, return.
            if (_redEnvelopeAniCor != null)
            {
                // Same steps as OnRecharge: every red-envelope flight is cancelled and the
                // recharge ingot tween killed; then, for non-null data, one flight per entry runs
                // from cell data[i][0]*3+data[i][1] to m_RedBagFlyToHeadTF.
                for (int i = 0; i < _redEnvelopeAniCor.Length; i++)
                {
                    if (_redEnvelopeAniCor[i] != null)
                    {
                        StopCoroutine(_redEnvelopeAniCor[i]);
                    }
                }
                _redEnvelopeAniCor = null;
            }

            // 停止飞球动画
            if (_redEnvelopeMoveTw != null)
            {
                for (int i = 0; i < _redEnvelopeMoveTw.Count; i++)
                {
                    if (_redEnvelopeMoveTw[i] != null)
                    {
                        _redEnvelopeMoveTw[i].Kill();
                    }
                }
                _redEnvelopeMoveTw.Clear();
            }

            // 停止元宝旋转动画
            if (_rechargeIngostTw != null)
            {
                _rechargeIngostTw.Kill();
            }

            if (data != null)
            {
                // 分红按钮金币动画
                _redEnvelopeAniCor = new Coroutine[data.Length];
                for (int i = 0; i < data.Length; i++)
                {
                    try
                    {
                        /// lamda表达式的参数是值复制传遍的
                        /// 值类型复制值，而不是引用
                        /// 类类型复制引用
                        /// 所以需要手动声明temp变量作为参数，传入闭包函数使用
                        var index = i;

                        // For data[i] = {0, 1} the coin starts at the parent of
                        // m_ScrollAni[0*3+1], cell 1.
                        Vector3 arr = m_ScrollAni[data[index][0] * 3 + data[index][1]].transform.parent.position;
                        Vector3 hed = m_RedBagFlyToHeadTF.position;
                        hed.z = arr.z;
                        _redEnvelopeAniCor[index] = StartCoroutine(MoveCoin3DPostion(m_CoinRedEnvelopeGo[index], arr, hed, false, () =>
                        {
                            _redEnvelopeAniCor[index] = null;
                        }));
                    }
                    catch (System.Exception) { }
                }
            }
        }
        #endregion
    }
}
