/*
 * Runs the dragon-choice screen in two parallel layouts, horizontal and vertical, each with its
 * own buttons, sprite animations, fire particle systems, canvas and count display. A click on
 * either layout maps the button's array index to an entry of Game17Const.DragonType and passes
 * that string to UIGame17Root.ChoiceDragon. PlayDragonAni5Col takes a type string, picks the
 * matching animation and fire pair for both layouts, and runs them as two coroutines; only the
 * horizontal run plays the fire sound and invokes the callback. CloseDragonAni stops those
 * coroutines and every effect, and SetAllowSelectTime calls it before updating the count display.
 * The fire particles' sort order is re-synced to the canvases shortly after enable and whenever
 * m_whirlScp fires the callback registered in Start.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


namespace Evrolia
{
    /// <summary>
    /// UI 介面-選擇龍選項
    /// </summary>
    public sealed class UIGame17ChoiceDragonPage : MonoBehaviour
    {
        /// <summary>
        /// 要藏起來的東西
        /// </summary>
        [SerializeField]
        UIWhirlScp m_whirlScp;

        /// <summary>
        /// A button's position in this array is its index into Game17Const.DragonType, so the
        /// button order must match that array's order; the vertical array follows the same rule.
        /// </summary>
        [Header("Horizontal")]
        [SerializeField]
        Button[] m_ChoiceDragonButton;
        [SerializeField]
        UISpriteAnimation m_DragonWhiteAni;
        [SerializeField]
        UISpriteAnimation m_DragonRedAni;
        [SerializeField]
        UISpriteAnimation m_DragonBlackAni;
        [SerializeField]
        UISpriteAnimation m_DragonYellowAni;
        [SerializeField]
        UISpriteAnimation m_DragonBlueAni;
        [SerializeField]
        ParticleSystem m_DragonFireWhitePS;
        [SerializeField]
        ParticleSystem m_DragonFireRedPS;
        [SerializeField]
        ParticleSystem m_DragonFireBlackPS;
        [SerializeField]
        ParticleSystem m_DragonFireBluePS;
        [SerializeField]
        ParticleSystem m_DragonFireYellowPS;
        [SerializeField]
        Canvas m_DragonCanvas;
        [SerializeField]
        UIGame17ImageNumberText m_FreeGameAllowTimeAtSelectText;//顯示可選次數


        [Header("Vertical")]
        [Space(10)]
        [SerializeField]
        Button[] m_ChoiceDragonButtonV;
        [SerializeField]
        UISpriteAnimation m_DragonWhiteAniV;
        [SerializeField]
        UISpriteAnimation m_DragonRedAniV;
        [SerializeField]
        UISpriteAnimation m_DragonBlackAniV;
        [SerializeField]
        UISpriteAnimation m_DragonYellowAniV;
        [SerializeField]
        UISpriteAnimation m_DragonBlueAniV;
        [SerializeField]
        ParticleSystem m_DragonFireWhitePSV;
        [SerializeField]
        ParticleSystem m_DragonFireRedPSV;
        [SerializeField]
        ParticleSystem m_DragonFireBlackPSV;
        [SerializeField]
        ParticleSystem m_DragonFireBluePSV;
        [SerializeField]
        ParticleSystem m_DragonFireYellowPSV;
        [SerializeField]
        Canvas m_DragonCanvasV;
        [SerializeField]
        UIGame17ImageNumberText m_FreeGameAllowTimeAtSelectTextV;//顯示可選次數

        /// <summary>
        /// Handles of the horizontal and vertical DragonAni coroutines last started by
        /// PlayDragonAni5Col, kept so CloseDragonAni can stop them.
        /// </summary>
        Coroutine _curAniCor = null;
        Coroutine _curAniCorV = null;

        void Start()
        {
            if (m_ChoiceDragonButton != null)
            {
                for (int i = 0; i < m_ChoiceDragonButton.Length; i++)//註冊Button監聽事件
                {
                    // Copy the loop counter into a local so each lambda captures its own value;
                    // capturing i directly would give every listener the value i has after the
                    // loop ends.
                    var index = i;
                    m_ChoiceDragonButton[i].onClick.AddListener(() => press_ChoiceDragon(index));
                }
            }

            if (m_ChoiceDragonButtonV != null)
            {
                for (int i = 0; i < m_ChoiceDragonButtonV.Length; i++)//註冊Button監聽事件
                {
                    var index = i;
                    // Vertical buttons call the same handler as the horizontal ones, so index 0 in
                    // either layout selects the same dragon type.
                    m_ChoiceDragonButtonV[i].onClick.AddListener(() => press_ChoiceDragon(index));
                }
            }

            if(m_whirlScp != null)
            {
                // Hands ModeEffectCallBack to m_whirlScp; when it is invoked, the fire particles'
                // sort order is recomputed against the canvases.
                m_whirlScp.ModeEffectComplete(ModeEffectCallBack);
            }
        }

        /// <summary>
        /// 停止所有龍動畫
        /// </summary>
        internal void CloseDragonAni()
        {
            // Stopping the coroutines first keeps a pending DragonAni from later reactivating a
            // particle or hiding a canvas, and the callback it would have invoked at its end is
            // then never called.
            if (_curAniCor != null)
                StopCoroutine(_curAniCor);
            if (_curAniCorV != null)
                StopCoroutine(_curAniCorV);

            // For each colour, the horizontal and vertical animations are stopped and the fire
            // GameObjects are deactivated, which is the hidden state DragonAni also leaves them in
            // when it runs to the end.
            if (m_DragonWhiteAni != null)
                m_DragonWhiteAni.Stop();
            if (m_DragonWhiteAniV != null)
                m_DragonWhiteAniV.Stop();
            if (m_DragonFireWhitePS != null)
            {
                m_DragonFireWhitePS.Stop();
                m_DragonFireWhitePS.gameObject.SetActive(false);
            }
            if (m_DragonFireWhitePSV != null)
            {
                m_DragonFireWhitePSV.Stop();
                m_DragonFireWhitePSV.gameObject.SetActive(false);
            }

            if (m_DragonRedAni != null)
                m_DragonRedAni.Stop();
            if (m_DragonRedAniV != null)
                m_DragonRedAniV.Stop();
            if (m_DragonFireRedPS != null)
            {
                m_DragonFireRedPS.Stop();
                m_DragonFireRedPS.gameObject.SetActive(false);
            }
            if (m_DragonFireRedPSV != null)
            {
                m_DragonFireRedPSV.Stop();
                m_DragonFireRedPSV.gameObject.SetActive(false);
            }

            if (m_DragonBlackAni != null)
                m_DragonBlackAni.Stop();
            if (m_DragonBlackAniV != null)
                m_DragonBlackAniV.Stop();
            if (m_DragonFireBlackPS != null)
            {
                m_DragonFireBlackPS.Stop();
                m_DragonFireBlackPS.gameObject.SetActive(false);
            }
            if (m_DragonFireBlackPSV != null)
            {
                m_DragonFireBlackPSV.Stop();
                m_DragonFireBlackPSV.gameObject.SetActive(false);
            }

            if (m_DragonYellowAni != null)
                m_DragonYellowAni.Stop();
            if (m_DragonYellowAniV != null)
                m_DragonYellowAniV.Stop();
            if (m_DragonFireBluePS != null)
            {
                m_DragonFireBluePS.Stop();
                m_DragonFireBluePS.gameObject.SetActive(false);
            }
            if (m_DragonFireBluePSV != null)
            {
                m_DragonFireBluePSV.Stop();
                m_DragonFireBluePSV.gameObject.SetActive(false);
            }

            if (m_DragonBlueAni != null)
                m_DragonBlueAni.Stop();
            if (m_DragonBlueAniV != null)
                m_DragonBlueAniV.Stop();
            if (m_DragonFireYellowPS != null)
            {
                m_DragonFireYellowPS.Stop();
                m_DragonFireYellowPS.gameObject.SetActive(false);
            }
            if (m_DragonFireYellowPSV != null)
            {
                m_DragonFireYellowPSV.Stop();
                m_DragonFireYellowPSV.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 選擇龍
        /// </summary>
        /// <param name="index"></param>
        void press_ChoiceDragon(int index)
        {
            // Guards against a button array longer than DragonType; for example, with five entries
            // a button at index 5 returns here instead of throwing IndexOutOfRangeException.
            if (index < 0 || index >= Game17Const.DragonType.Length)
                return;

            UIGame17Root.GetInstance().ChoiceDragon(Game17Const.DragonType[index]);
        }

        /// <summary>
        /// 選擇哪一隻龍動畫
        /// </summary>
        /// <param name="type">類型</param>
        /// <param name="action">執行完的Call Back</param>
        internal void PlayDragonAni5Col(string type, Action action)
        {
            UISpriteAnimation ani = null;
            ParticleSystem fire = null;
            UISpriteAnimation aniV = null;
            ParticleSystem fireV = null;
            // String.CompareTo returns 0 only for equal strings. A null type throws at this first
            // call. A type that matches no branch leaves all four references null, so both
            // coroutines skip straight to their callback step.
            if (type.CompareTo(Game17Const.DragonType[0]) == 0)//white dragon
            {
                ani = m_DragonWhiteAni;
                fire = m_DragonFireWhitePS;
                aniV = m_DragonWhiteAniV;
                fireV = m_DragonFireWhitePSV;
            }
            else if (type.CompareTo(Game17Const.DragonType[1]) == 0)//red dragon
            {
                ani = m_DragonRedAni;
                fire = m_DragonFireRedPS;
                aniV = m_DragonRedAniV;
                fireV = m_DragonFireRedPSV;
            }
            else if (type.CompareTo(Game17Const.DragonType[2]) == 0)//black dragon
            {
                ani = m_DragonBlackAni;
                fire = m_DragonFireBlackPS;
                aniV = m_DragonBlackAniV;
                fireV = m_DragonFireBlackPSV;
            }
            else if (type.CompareTo(Game17Const.DragonType[4]) == 0)//yellow dragon
            {
                // Index 4 is tested before index 3. Each branch compares against a different
                // entry, so this order changes the result only if two entries are equal strings.
                ani = m_DragonYellowAni;
                fire = m_DragonFireYellowPS;
                aniV = m_DragonYellowAniV;
                fireV = m_DragonFireYellowPSV;
            }
            else if (type.CompareTo(Game17Const.DragonType[3]) == 0)//blue dragon
            {
                ani = m_DragonBlueAni;
                fire = m_DragonFireBluePS;
                aniV = m_DragonBlueAniV;
                fireV = m_DragonFireBluePSV;
            }

            // Only the horizontal run gets play_clip true and the callback, so the sound plays
            // once and action runs once. Starting a new pair overwrites the stored handles without
            // stopping any run still in progress.
            _curAniCor = StartCoroutine(DragonAni(ani, fire, action, true));
            _curAniCorV = StartCoroutine(DragonAni(aniV, fireV, null));
        }

        /// <summary>
        /// With both ani and particle set, func runs after DragonAniTime plus two DragonFireTime
        /// waits. With ani null, nothing yields, so func runs inside the StartCoroutine call
        /// itself. With only particle null, func runs after DragonAniTime.
        /// </summary>
        IEnumerator DragonAni(UISpriteAnimation ani, ParticleSystem particle, Action func, bool play_clip = false)
        {
            if (ani != null)
            {
                ani.setPlay(true);
                yield return new WaitForSeconds(Game17Const.DragonAniTime);

                if (particle != null)
                {
                    if (play_clip)
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_FREEGAME_FIRE));
                    }
                    particle.gameObject.SetActive(true);
                    particle.Play();
                    yield return new WaitForSeconds(Game17Const.DragonFireTime);

                    // Whichever run reaches this point hides both canvases, so the vertical run
                    // also hides the horizontal canvas; a second hide has no further effect.
                    if (m_DragonCanvas != null)
                        m_DragonCanvas.gameObject.SetActive(false);
                    if (m_DragonCanvasV != null)
                        m_DragonCanvasV.gameObject.SetActive(false);

                    // The particle keeps playing for a second DragonFireTime after the canvases
                    // are hidden, and only then is its object deactivated.
                    yield return new WaitForSeconds(Game17Const.DragonFireTime);
                    particle.gameObject.SetActive(false);
                }
            }

            // For the vertical run func is null, so only the horizontal callback runs here, once
            // its whole sequence has finished.
            if (func != null)
                func();
        }

        void ChangeParticleSystemOrderLayer()
        {
            // When the horizontal canvas is unassigned, this returns before touching any particle,
            // so the vertical ones are skipped as well.
            if (m_DragonCanvas == null)
                return;

            // Each fire system is passed to Game17Const.ChangeParticleSystemOrderLayer together
            // with the canvas of its own layout: horizontal systems with m_DragonCanvas, vertical
            // ones with m_DragonCanvasV.
            if (m_DragonFireWhitePS != null)
            {
                Game17Const.ChangeParticleSystemOrderLayer(m_DragonFireWhitePS, m_DragonCanvas);
            }
            if (m_DragonFireWhitePSV != null)
            {
                Game17Const.ChangeParticleSystemOrderLayer(m_DragonFireWhitePSV, m_DragonCanvasV);
            }
            if (m_DragonFireRedPS != null)
            {
                Game17Const.ChangeParticleSystemOrderLayer(m_DragonFireRedPS, m_DragonCanvas);
            }
            if (m_DragonFireRedPSV != null)
            {
                Game17Const.ChangeParticleSystemOrderLayer(m_DragonFireRedPSV, m_DragonCanvasV);
            }
            if (m_DragonFireBlackPS != null)
            {
                Game17Const.ChangeParticleSystemOrderLayer(m_DragonFireBlackPS, m_DragonCanvas);
            }
            if (m_DragonFireBlackPSV != null)
            {
                Game17Const.ChangeParticleSystemOrderLayer(m_DragonFireBlackPSV, m_DragonCanvasV);
            }
            if (m_DragonFireBluePS != null)
            {
                Game17Const.ChangeParticleSystemOrderLayer(m_DragonFireBluePS, m_DragonCanvas);
            }
            if (m_DragonFireBluePSV != null)
            {
                Game17Const.ChangeParticleSystemOrderLayer(m_DragonFireBluePSV, m_DragonCanvasV);
            }
            if (m_DragonFireYellowPS != null)
            {
                Game17Const.ChangeParticleSystemOrderLayer(m_DragonFireYellowPS, m_DragonCanvas);
            }
            if (m_DragonFireYellowPSV != null)
            {
                Game17Const.ChangeParticleSystemOrderLayer(m_DragonFireYellowPSV, m_DragonCanvasV);
            }

        }
        /// <summary>
        /// 設置可選數
        /// </summary>
        /// <param name="count">可選次數</param>
        internal void EffectAllowSelectTime(int count)
        {
            // Uses Unity's object-to-bool conversion, which is false for an unassigned or
            // destroyed component.
            if (m_FreeGameAllowTimeAtSelectText)
            {
                // A count of 0 or less hides the display. The text is still written, so it already
                // shows the current count if the display is made visible again.
                m_FreeGameAllowTimeAtSelectText.gameObject.SetActive(count > 0);
                m_FreeGameAllowTimeAtSelectText.text = count.ToString();
            }
            if (m_FreeGameAllowTimeAtSelectTextV)
            {
                m_FreeGameAllowTimeAtSelectTextV.gameObject.SetActive(count > 0);
                m_FreeGameAllowTimeAtSelectTextV.text = count.ToString();
            }
        }

        /// <summary>
        /// 設定可選次數資訊
        /// </summary>
        /// <param name="count"></param>
        internal void SetAllowSelectTime(int count)
        {
            // Stopping the animations first cuts off any DragonAni sequence still running,
            // including its pending callback, before the new count is shown.
            CloseDragonAni();
            EffectAllowSelectTime(count);
        }

        void ModeEffectCallBack(UIWhirlScp.UIWhirlScpEffectArgs e)
        {
            // Each time m_whirlScp invokes this callback, every fire system's sort order is
            // recomputed.
            ChangeParticleSystemOrderLayer();
        }

        private void OnEnable()
        {
            // Invoke calls the method by name after 0.01 seconds of scaled time, so it is held
            // back while Time.timeScale is 0. A rename of ChangeParticleSystemOrderLayer would
            // leave this call without a target.
            Invoke("ChangeParticleSystemOrderLayer", 0.01f);
        }
    }
}
