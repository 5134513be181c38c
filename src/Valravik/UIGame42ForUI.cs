/*
 * Drives the game's on-screen HUD in two parallel layouts, a horizontal set and a vertical set of
 * texts and buttons, writing each update to both. Room label, round number and bind amount are
 * formatted here and handed to UITools.SetTextFit. The countdown is a DOTween sequence held in
 * _countdownTwSeq, which the countdown, stop and reset methods each kill before taking over the
 * countdown panels. Card calls forward to the card start animation component, and the coroutine
 * methods wait on its PlayMatchStart. Start wires the back and chat buttons to handlers that play
 * the click sound first.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Valravik
{
/// <summary>
/// Скрипт управляет визуальной составляющей игры для UI.
/// </summary>
internal class UIGame42ForUI : MonoBehaviour
{
    #region private members

    /// <summary>
    /// Optional; every use is null-checked, so without it the card methods fall back to this
    /// object's transform or do nothing.
    /// </summary>
    [Header("Child Scp")] [SerializeField] private UIGame42ForUICardStart m_CardStartAni;

    [Header("Horizontal")]
    [SerializeField] private Text m_RoomIdTxtH;
    [SerializeField] private Text m_BindTxtH;
    [SerializeField] private Text m_PeriodeTxtH;
    [SerializeField] private Text m_WaitCountdownTxtH;

    [SerializeField] private Button m_ChatBtnH;
    [SerializeField] private Button m_BackBtnH;

    [Header("Vertical")]
    [SerializeField] private Text m_RoomIdTxtV;
    [SerializeField] private Text m_BindTxtV;
    [SerializeField] private Text m_PeriodeTxtV;
    [SerializeField] private Text m_WaitCountdownTxtV;

    [SerializeField] private Button m_ChatBtnV;
    [SerializeField] private Button m_BackBtnV;

    /// <summary>
    /// Shared by both countdown methods and both stop/reset methods; each kills the previous
    /// sequence first, so only one countdown writes to the texts at a time.
    /// </summary>
    private Sequence _countdownTwSeq;

    /// <summary>
    /// Возвращает координаты для летящих карточек
    /// </summary>
    /// <returns></returns>
    internal Transform[] GetTransforms()
    {
        // Pre-sized to two so the slot checks below still work when m_CardStartAni is not
        // assigned.
        var cardsTransforms = new Transform[2];
        if (m_CardStartAni != null) {
            cardsTransforms = m_CardStartAni.HideLastCards();
        }

        // An empty slot falls back to this component's own transform, so the first two slots
        // always hold a target for the flying cards.
        if (cardsTransforms[0] == null) {
            cardsTransforms[0] = transform;
        }

        if (cardsTransforms[1] == null) {
            cardsTransforms[1] = transform;
        }

        return cardsTransforms;

    }

    /// <summary>
    /// Возвращает координаты для летящих карточек
    /// </summary>
    /// <returns></returns>
    internal Transform[] GetCardsTransforms()
    {
        // Same result as GetTransforms: the two transforms from HideLastCards, with any empty slot
        // replaced by this object's transform.
        var cardsTransforms = new Transform[2];
        if (m_CardStartAni != null) {
            cardsTransforms = m_CardStartAni.HideLastCards();
        }

        if (cardsTransforms[0] == null) {
            cardsTransforms[0] = transform;
        }

        if (cardsTransforms[1] == null) {
            cardsTransforms[1] = transform;
        }

        return cardsTransforms;
    }

    /// <summary>
    /// Управляет кнопкой чата
    /// </summary>
    /// <param name="on"></param>
    internal void DisplayChatBtn(bool on)
    {
        if (m_ChatBtnH != null) {
            m_ChatBtnH.gameObject.SetActive(on);
        }

        if (m_ChatBtnV != null) {
            m_ChatBtnV.gameObject.SetActive(on);
        }
    }

    internal void DispDataSpin(bool a)
    {

    }

    internal void DisplaySpinData(bool on)
    {
    }

    private void ClickChatBtn()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
        LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundPath(SoundIndex.CLICK));

        UIGame42ChatPage.InitChatPage();
    }

    /// <summary>
    /// Отображает обратный отсчет до закрытия столов.
    /// </summary>
    /// <param name="num">Количество секунд отсчета</param>
    internal void DisplayRoundNum(int num)
    {
        // Clamped to 0..255 because the loop counter is a byte; 300 becomes 255, and -5 becomes 0,
        // so the loop adds no steps.
        var round = (byte)Mathf.Clamp(num, 0, 255);

        // Stops any running countdown so two sequences never write to the same texts.
        _countdownTwSeq?.Kill();

        if (m_WaitCountdownTxtH != null) {
            // The parent of each text is shown here and hidden again in OnComplete.
            m_WaitCountdownTxtH.transform.parent.gameObject.SetActive(true);
        }

        if (m_WaitCountdownTxtV != null) {
            m_WaitCountdownTxtV.transform.parent.gameObject.SetActive(true);
        }

        _countdownTwSeq = DOTween.Sequence();

        // Counts from round down to 1. For round = 3: the pulses showing 3, 2 and 1 start at 0s,
        // 1s and 2s; each lasts 0.3s, the sound plays at 0.3s, 1.3s and 2.3s, and the sequence
        // ends at 3.1s.
        for (var i = round; i > 0; i--) {
            // Copy taken so each lambda keeps its own value; the for variable is a single variable
            // shared across iterations.
            var index = i;

            if (m_WaitCountdownTxtH != null) {
                // Insert places the pulse at an absolute time of round - index seconds. Scaling to
                // 1.2 over 0.15s with two yoyo loops grows and shrinks the text in 0.3s, and
                // OnStart writes the number just as the pulse begins.
                _countdownTwSeq.Insert(round - index,
                                       m_WaitCountdownTxtH.rectTransform.DOScale(1.2f, 0.15f).SetLoops(2, LoopType.Yoyo).OnStart(() =>
                                           m_WaitCountdownTxtH.SetTextShowWithPoint(index, false)));
            }

            if (m_WaitCountdownTxtV != null) {
                _countdownTwSeq.Insert(round - index,
                                        m_WaitCountdownTxtV.rectTransform.DOScale(1.2f, 0.15f).SetLoops(2, LoopType.Yoyo).OnStart(() =>
                                                               m_WaitCountdownTxtV.SetTextShowWithPoint(index, false)));
            }

            // Appended at the current end of the sequence, which is just after this step's pulse.
            _countdownTwSeq.AppendCallback(() => {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundPath(SoundIndex.START_COUNTDOWN));
            });
            // Pads the step so the sequence ends 0.8s after the sound, which places the next
            // step's sound one second after this one.
            _countdownTwSeq.AppendInterval(0.8f);
        }

        // Hides the panels once the last step has run; a plain Kill does not fire OnComplete, so
        // the stop methods hide them themselves.
        _countdownTwSeq.OnComplete(() => {
            if (m_WaitCountdownTxtH != null) {
                m_WaitCountdownTxtH.transform.parent.gameObject.SetActive(false);
            }

            if (m_WaitCountdownTxtV != null) {
                m_WaitCountdownTxtV.transform.parent.gameObject.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Отображает номер игрового поля и номер комнаты.
    /// </summary>
    /// <param name="level"></param>
    /// <param name="idComn"></param>
    internal void DisplayPeriode(int level, string idComn)
    {
        // level is cast to RoomType for its display name; idComn must not be null and is
        // zero-padded to at least three characters, e.g. "7" gives "007", while "1234" stays as it
        // is.
        var text = UITools.GetRoomTypeName((RoomType)level) + " " + idComn.PadLeft(3, '0');

        UITools.SetTextFit(m_RoomIdTxtH, text);
        UITools.SetTextFit(m_RoomIdTxtV, text);
    }

    /// <summary>
    /// Отображает номер игрового поля и номер комнаты.
    /// </summary>
    /// <param name="level"></param>
    /// <param name="idComn"></param>
    internal void DisplayRoomId(int level, string idComn)
    {
        var text = UITools.GetRoomTypeName((RoomType)level) + " " + idComn.PadLeft(3, '0');

        UITools.SetTextFit(m_RoomIdTxtH, text);
        UITools.SetTextFit(m_RoomIdTxtV, text);
    }

    /// <summary>
    /// Отображает обратный отсчет до закрытия столов.
    /// </summary>
    /// <param name="num"></param>
    internal void DisplayCountDown(int num)
    {
        // Builds the same timeline as DisplayRoundNum: with num = 2, the pulses show 2 at 0s and 1
        // at 1s, the sounds play at 0.3s and 1.3s, and the panels are hidden at 2.1s.
        var round = (byte)Mathf.Clamp(num, 0, 255);

        // Killing the previous sequence prevents an older countdown from overwriting the new
        // numbers.
        _countdownTwSeq?.Kill();

        if (m_WaitCountdownTxtH != null) {
            m_WaitCountdownTxtH.transform.parent.gameObject.SetActive(true);
        }

        if (m_WaitCountdownTxtV != null) {
            m_WaitCountdownTxtV.transform.parent.gameObject.SetActive(true);
        }

        _countdownTwSeq = DOTween.Sequence();

        // Each pass adds one second of timeline for the value index, inserted at round - index.
        for (var i = round; i > 0; i--) {
            var index = i;

            if (m_WaitCountdownTxtH != null) {
                _countdownTwSeq.Insert(round - index,
                                        m_WaitCountdownTxtH.rectTransform.DOScale(1.2f, 0.15f).SetLoops(2, LoopType.Yoyo).OnStart(() =>
                                            m_WaitCountdownTxtH.SetTextShowWithPoint(index, false)));
            }

            if (m_WaitCountdownTxtV != null) {
                _countdownTwSeq.Insert(round - index,
                                        m_WaitCountdownTxtV.rectTransform.DOScale(1.2f, 0.15f).SetLoops(2, LoopType.Yoyo).OnStart(() =>
                                                               m_WaitCountdownTxtV.SetTextShowWithPoint(index, false)));
            }




            // The sound for each step is queued after that step's pulse, so it plays 0.3s into its
            // second.
            _countdownTwSeq.AppendCallback(() => {
                                               LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                                                                                                   LMMonoSingleton<
                                                                                                   Game42LocManager>.GetInstance(
                                                                                                                                 ).
                                                                                                   GetSoundPath(
                                                                                                            SoundIndex
                                                                                                                .START_COUNTDOWN));
                                           });
            _countdownTwSeq.AppendInterval(0.8f);
        }

        // When the timeline finishes, the countdown panels are hidden in both layouts.
        _countdownTwSeq.OnComplete(() => {
            if (m_WaitCountdownTxtH != null) {
                m_WaitCountdownTxtH.transform.parent.gameObject.SetActive(false);
            }

            if (m_WaitCountdownTxtV != null) {
                m_WaitCountdownTxtV.transform.parent.gameObject.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Отображает биндинг.
    /// </summary>
    /// <param name="cash"></param>
    internal void DisplayBind(int cash)
    {
        // The colour tag shows only on Text components with rich text enabled; the amount itself
        // is formatted by MoneyUtil.FormatMoney.
        var value = "<color=#ECABFFFF>Bind: </color>" + MoneyUtil.FormatMoney(cash);

        UITools.SetTextFit(m_BindTxtH, value);
        UITools.SetTextFit(m_BindTxtV, value);
    }

    /// <summary>
    /// Отображает сохраненные выборы игрока.
    /// Отображает карточки, которых не хватило в предыдущих раундах.
    /// </summary>
    /// <returns></returns>
    internal IEnumerator AddNotEnoughCard()
    {
        //Добавляем предыдущие карточки, которых не хватило для доигрывания.
        if (m_CardStartAni != null) {
            // The caller's coroutine waits on what PlayMatchStart returns; without the component,
            // this coroutine ends at once.
            yield return m_CardStartAni.PlayMatchStart();
        }
    }

    /// <summary>
    /// Отображает номер раунда.
    /// </summary>
    /// <param name="num"></param>
    internal void DisplayPeriodeNum(int num)
    {
        // e.g. 5 gives "P : 5".
        var text = "P : " + num;

        UITools.SetTextFit(m_PeriodeTxtH, text);
        UITools.SetTextFit(m_PeriodeTxtV, text);
    }

    /// <summary>
    /// Отображает кнопку чата.
    /// </summary>
    /// <param name="on"></param>
    internal void DisplayBtns(bool on)
    {
        // Toggles both chat buttons, whichever are assigned, together.
        if (m_ChatBtnH != null) {
            m_ChatBtnH.gameObject.SetActive(on);
        }

        if (m_ChatBtnV != null) {
            m_ChatBtnV.gameObject.SetActive(on);
        }
    }

    /// <summary>
    /// Отображает биндинг.
    /// </summary>
    /// <param name="cash"></param>
    internal void DisplayBet(int cash)
    {
        // Writes to the same bind texts as DisplayBind, so the later call wins.
        var value = "<color=#ECABFFFF>Bind: </color>" + MoneyUtil.FormatMoney(cash);

        UITools.SetTextFit(m_BindTxtH, value);
        UITools.SetTextFit(m_BindTxtV, value);
    }

    /// <summary>
    /// Отображает номер раунда.
    /// </summary>
    /// <param name="num"></param>
    internal void DisplayPeriodeID(int num)
    {
        // Writes to the same texts as DisplayPeriodeNum.
        var text = "P : " + num;

        UITools.SetTextFit(m_PeriodeTxtH, text);
        UITools.SetTextFit(m_PeriodeTxtV, text);
    }

    private void ClickBackBtn()
    {
        // The click sound plays before the back page opens.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
        LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundPath(SoundIndex.CLICK));

        UIGame42BackPage.OpenValravik();
    }

    /// <summary>
    /// Отображает сохраненные выборы игрока.
    /// </summary>
    internal IEnumerator ReadyForPlay()
    {
        if (m_CardStartAni != null) {
            // The caller's coroutine waits until PlayMatchStart's result finishes.
            yield return m_CardStartAni.PlayMatchStart();
        }
    }

    /// <summary>
    /// Задает исходное положение для всех карточек.
    /// </summary>
    internal void CalsCardFinalPosition()
    {
        if (m_CardStartAni != null) {
            // Only the card animation is stopped here; the countdown keeps running.
            m_CardStartAni.StopAnimation();
        }
    }

    /// <summary>
    /// Задает исходное положение для всех карточек.
    /// </summary>
    internal void ResetCardFinalPosition()
    {
        if (m_CardStartAni != null) {
            m_CardStartAni.StopAnimation();
        }
    }

    /// <summary>
    /// Останавливает обратный отсчет таймера.
    /// </summary>
    internal void StopTimerCountdown()
    {
        // The kill does not run OnComplete, so both countdown panels are hidden explicitly below.
        _countdownTwSeq?.Kill();

        if (m_WaitCountdownTxtH != null) {
            m_WaitCountdownTxtH.transform.parent.gameObject.SetActive(false);
        }

        if (m_WaitCountdownTxtV != null) {
            m_WaitCountdownTxtV.transform.parent.gameObject.SetActive(false);
        }


        //Вычисляет положение для полетов карточек.
        if (m_CardStartAni != null) {
            // Stopping the card animation also happens here, so one call ends both the countdown
            // and the card motion.
            m_CardStartAni.StopAnimation();
        }

    }

    /// <summary>
    /// Останавливает обратный отсчет таймера.
    /// </summary>
    internal void ResetTimerCountdown()
    {
        // Same steps as StopTimerCountdown: kill the sequence, hide both panels, and stop the card
        // animation.
        _countdownTwSeq?.Kill();

        if (m_WaitCountdownTxtH != null) {
            m_WaitCountdownTxtH.transform.parent.gameObject.SetActive(false);
        }

        if (m_WaitCountdownTxtV != null) {
            m_WaitCountdownTxtV.transform.parent.gameObject.SetActive(false);
        }

        //Вычисляет положение для полетов карточек.
        if (m_CardStartAni != null) {
            m_CardStartAni.StopAnimation();
        }
    }

    /// <summary>
    /// Подписывает кнопки.
    /// </summary>
    private void Start()
    {
        // Listeners are added once; both buttons of each pair share the same handler, and
        // unassigned buttons are skipped.
        if (m_BackBtnH != null) {
            m_BackBtnH.onClick.AddListener(ClickBackBtn);
        }

        if (m_BackBtnV != null) {
            m_BackBtnV.onClick.AddListener(ClickBackBtn);
        }



        if (m_ChatBtnH != null) {
            m_ChatBtnH.onClick.AddListener(ClickChatBtn);
        }

        if (m_ChatBtnV != null) {
            m_ChatBtnV.onClick.AddListener(ClickChatBtn);
        }
    }

    #endregion
}
}
