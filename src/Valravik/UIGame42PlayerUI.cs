/*
 * Drives one seat's widgets at a card table: it toggles seated, dealer, pass, robot, wait and
 * next-round roots, and shows the nickname, head image, chip count, seat number and countdown. It
 * also plays DOTween animations for the win banner, the chip-delta text, the pass badge and the
 * chip counter. Each running tween is kept in a field so a new call can kill the old one, and
 * ResetAnimations can stop all of them at once. Head and seat button clicks play a click sound,
 * then raise the onHeadBtnClick or onNoSeatBtnClick delegates for the owner to handle. The
 * robot-cancel click goes straight to UIGame42Root.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Valravik
{
    internal class UIGame42PlayerUI : MonoBehaviour
    {
        [Header("Display Root")] [SerializeField]
        private GameObject m_SitdownRoot; //已经入座的物体

        [SerializeField]
        private GameObject m_NoSitdownRoot; //为入座的物体

        [SerializeField] private GameObject m_DRoot;

        [SerializeField]
        private GameObject m_PassRoot; //过

        [SerializeField]
        private GameObject m_WinTipRoot; //胜利提示

        [SerializeField]
        private GameObject m_WillLobbyRoot; //下局回大厅

        [SerializeField]
        private GameObject m_WillStandupRoot; //下局站起

        [Header("My Seat Only Root")] [SerializeField]
        private RectTransform m_ChipsRootRtf; //筹码根节点 rect

        [Header("Display info")] [SerializeField]
        private Text m_NicknameTxt; //昵称

        [SerializeField]
        private Text m_ChipsTxt; //筹码文本

        [SerializeField] private Text m_ChipsWinTxt; //筹码增加文本

        [SerializeField] private Text m_SeatNumTxt; //座位号文本

        [SerializeField] private Image m_HeadImg; //头像图像

        [Header("Seat Button")] [SerializeField]
        private Button m_HeadBtn; //头像按钮

        [SerializeField] private Button m_NoSeatBtn; //入座按钮

        [Header("Countdown")] [SerializeField] private GameObject m_CountdownRootGo; //倒计时根物体

        [SerializeField] private Image m_CountdownImg; //倒计时图像

        [SerializeField] private UIGame42ImageText m_CountdownTxt; //倒计时文本

        [Header("Robot")] [SerializeField] private GameObject m_RobotRootForWatch; //机器人已经代打根物体

        [SerializeField] private GameObject m_RobotRootForPlayer; //机器人未接管(给自己)

        [SerializeField] private Button m_RobortCancelBtn; //机器人取消按钮

        [Header("Wait")] [SerializeField] private GameObject m_WaitRoot; //等待根物体

        [Header("FlyChips")] [SerializeField] private Image[] m_FlyChips; //赢的筹码图像

        [Header("Effect")] [SerializeField] private ParticleSystem m_HeadExplosion; //爆炸效果

        /// <summary>
        /// Button listeners are wired here, not in the inspector. The chip-delta text stays active
        /// from the start and is only emptied, so ShowChipsWin can just set its text and alpha.
        /// </summary>
        private void Start()
        {
            if (m_HeadBtn != null)
            {
                m_HeadBtn.onClick.AddListener(BtnClick_HeadBtn);
            }

            if (m_NoSeatBtn != null)
            {
                m_NoSeatBtn.onClick.AddListener(BtnClick_NoSeatBtn);
            }

            if (m_RobortCancelBtn != null)
            {
                m_RobortCancelBtn.onClick.AddListener(BtnClick_RobortCancelBtn);
            }

            if (m_ChipsWinTxt != null)
            {
                m_ChipsWinTxt.gameObject.SetActive(true);
                m_ChipsWinTxt.text = string.Empty;
            }
        }

        internal Transform GetTransform()
        {
            return transform;
        }

        /// <summary>
        /// Hiding only deactivates the root and leaves any running sequence alone. Showing needs an
        /// Image on m_WinTipRoot and at least two child RectTransforms, which are used as the left
        /// and right texts.
        /// </summary>
        internal void ShowWinTip(bool show)
        {
            if (m_WinTipRoot != null)
            {
                m_WinTipRoot.SetActive(show);

                if (show)
                {
                    // A banner still running is killed without completing. The start state below
                    // is then set again by hand.
                    if (_winTipsTwSeq != null)
                    {
                        _winTipsTwSeq.Kill();
                    }

                    // _startCol is the image colour at full alpha and _endCol is the same colour
                    // at zero alpha. The image starts invisible, 66 units below its rest position.
                    var _winTipImg        = m_WinTipRoot.GetComponent<Image>();
                    var _startCol         = _winTipImg.color;
                    _startCol.a = 1f;
                    var _endCol           = _winTipImg.color;
                    _endCol.a = 0f;
                    _winTipImg.color = _endCol;
                    _winTipImg.rectTransform.anchoredPosition = new Vector2(0, -66);

                    var _tipTxtLeftRtf  = m_WinTipRoot.transform.GetChild(0).transform as RectTransform;
                    var _tipTxtRightRtf = m_WinTipRoot.transform.GetChild(1).transform as RectTransform;
                    _tipTxtLeftRtf.gameObject.SetActive(true);
                    _tipTxtRightRtf.gameObject.SetActive(true);
                    _tipTxtLeftRtf.anchoredPosition  = new Vector2(-170, 30);
                    _tipTxtRightRtf.anchoredPosition = new Vector2(170, -33);

                    // Timeline: the fade-in takes 0 to 0.3s and the rise to y=0 takes 0 to 1.5s.
                    // The texts cross from ±170 to ∓170 between 0.4 and 1.6s. AppendInterval adds
                    // 0.5s after the longest track, so the whole sequence runs about 2.1s.
                    _winTipsTwSeq = DOTween.Sequence();
                    _winTipsTwSeq.Append(_winTipImg.DOColor(_startCol, 0.3f))
                        .Insert(0, _winTipImg.rectTransform.DOAnchorPosY(0, 1.5f))
                        .Insert(0.4f, _tipTxtLeftRtf.DOAnchorPosX(170, 1.2f))
                        .Insert(0.4f, _tipTxtRightRtf.DOAnchorPosX(-170, 1.2f))
                        .AppendInterval(0.5f)
                        .OnComplete(() =>
                        {
                            // Puts the image back at rest, fully opaque, and hides the two texts.
                            // Clearing the field tells later calls that nothing is running.
                            _winTipImg.rectTransform.anchoredPosition = Vector2.zero;
                            _winTipImg.color                          = _startCol;
                            _tipTxtLeftRtf.gameObject.SetActive(false);
                            _tipTxtRightRtf.gameObject.SetActive(false);
                            _winTipsTwSeq                             = null;
                        });
                }
            }
        }

        internal void SetHeadColor(Color color)
        {
            if (m_HeadImg != null)
            {
                m_HeadImg.color = color;
            }
        }

        internal void SetSitdown(bool sitdown)
        {
            if (m_SitdownRoot != null)
            {
                m_SitdownRoot.gameObject.SetActive(sitdown);
            }

            if (m_NoSitdownRoot != null)
            {
                m_NoSitdownRoot.gameObject.SetActive(!sitdown);
            }
        }

        /// <summary>
        /// With isSelf, both robot roots follow show and the cancel button is made clickable again.
        /// This undoes the disabling done in BtnClick_RobortCancelBtn. For other seats, only the
        /// watch root follows show, and the cancel button stays disabled.
        /// </summary>
        internal void SetRobot(bool show, bool isSelf)
        {
            if (isSelf)
            {
                if (m_RobotRootForWatch != null)
                {
                    m_RobotRootForWatch.SetActive(show);
                }

                if (m_RobotRootForPlayer != null)
                {
                    m_RobotRootForPlayer.SetActive(show);
                }

                if (m_RobortCancelBtn != null)
                {
                    m_RobortCancelBtn.enabled = true;
                }
            }
            else
            {
                if (m_RobotRootForWatch != null)
                {
                    m_RobotRootForWatch.SetActive(show);
                }

                if (m_RobotRootForPlayer != null)
                {
                    m_RobotRootForPlayer.SetActive(false);
                }

                if (m_RobortCancelBtn != null)
                {
                    m_RobortCancelBtn.enabled = false;
                }
            }
        }

        /// <summary>
        /// Kill(true) completes each tween first, so its OnComplete restores the rest state and
        /// clears its field. The pass tween is killed without completing, so its scale may stay
        /// mid-pulse until ShowPass resets it to one. Every element of m_FlyChips must be assigned.
        /// </summary>
        internal void ResetAnimations()
        {
            if (_chipsTxtJumpTw != null)
            {
                _chipsTxtJumpTw.Kill(true);
            }

            if (_chipsWinTxtTwSeq != null)
            {
                _chipsWinTxtTwSeq.Kill(true);
            }

            if (_winTipsTwSeq != null)
            {
                _winTipsTwSeq.Kill(true);
            }

            if (_passTw != null)
            {
                _passTw.Kill();
            }

            for (var i = 0; i < m_FlyChips.Length; i++)
            {
                m_FlyChips[i].gameObject.SetActive(false);
            }

            if (m_HeadExplosion != null)
            {
                m_HeadExplosion.Stop();
                m_HeadExplosion.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Both fields are set back to null in their OnComplete handlers, so a non-null value marks
        /// a tween that is still running.
        /// </summary>
        private Tweener _chipsTxtJumpTw; //筹码文本跳动tw
        private Tweener _passTw; //过 tw

        private void OnPassTweenComplete()
        {
            _passTw = null;
        }

        internal void SetWait(bool show)
        {
            if (m_WaitRoot != null)
            {
                m_WaitRoot.SetActive(show);
            }
        }

        internal void SetHead(Sprite sprite, Color color)
        {
            if (m_HeadImg != null)
            {
                m_HeadImg.sprite = sprite;
                m_HeadImg.color  = color;
            }
        }

        /// <summary>
        /// Each fly-chip Image must carry a UISpriteAnimation component. Otherwise GetComponent
        /// returns null and setPlay throws.
        /// </summary>
        internal void PlayFlyChips()
        {
            for (var i = 0; i < m_FlyChips.Length; i++)
            {
                m_FlyChips[i].gameObject.SetActive(true);
                m_FlyChips[i].GetComponent<UISpriteAnimation>().setPlay(true);
            }
        }

        /// <summary>
        /// The start value is read back from the text on screen, so the count begins from whatever
        /// is shown, even mid-jump. Commas are stripped first, so "1,250" parses as 1250. If
        /// parsing fails, _valCache stays 0 and the count starts from zero.
        /// </summary>
        internal void SetChipsAnimated(long chips, bool animated)
        {
            if (m_ChipsTxt != null)
            {
                if (_chipsTxtJumpTw != null)
                {
                    _chipsTxtJumpTw.Kill();
                }

                long _valCache = 0;
                long.TryParse(m_ChipsTxt.text.Replace(",", string.Empty), out _valCache);

                // On completion the text is written with the same SetTextShowWithPoint arguments
                // as SetChips. This keeps the final display the same whether or not the change was
                // animated.
                _chipsTxtJumpTw = m_ChipsTxt.DoNumber(_valCache, chips, true).OnComplete(() =>
                {
                    _chipsTxtJumpTw = null;
                    m_ChipsTxt.SetTextShowWithPoint(chips, true, 22);
                });
            }
        }

        internal void SetWillStandup(bool show)
        {
            if (m_WillStandupRoot != null)
            {
                m_WillStandupRoot.SetActive(show);
            }
        }

        /// <summary>
        /// Your own seat hides the nickname and raises the chip root from y=-92 to y=-69, into the
        /// space the nickname used.
        /// </summary>
        internal void SetMySeatLayout(bool isMySeat)
        {
            if (m_NicknameTxt != null)
            {
                m_NicknameTxt.gameObject.SetActive(!isMySeat);
            }

            if (m_ChipsRootRtf != null)
            {
                m_ChipsRootRtf.anchoredPosition = new Vector2(6, isMySeat ? -69 : -92);
            }
        }

        /// <summary>
        /// A zero or negative remain or total hides the countdown. This also avoids dividing by a
        /// zero total.
        /// </summary>
        internal void SetCountdown(float remain, float total)
        {
            if (remain <= 0f || total <= 0f)
            {
                if (m_CountdownRootGo != null)
                {
                    m_CountdownRootGo.SetActive(false);
                }
            }
            else
            {
                // Clamping keeps fillAmount at or below 1. For example, remain 4.3 with total 10
                // gives a fill of 0.43 and the text shows 5. The +1 makes the last partial second
                // show as 1, not 0.
                remain = remain > total ? total : remain;
                if (m_CountdownRootGo != null)
                {
                    m_CountdownRootGo.SetActive(true);
                }

                var _fillAmount = remain / total;
                if (m_CountdownImg != null)
                {
                    m_CountdownImg.fillAmount = _fillAmount;
                }

                int _txt = (int) remain + 1;
                if (m_CountdownTxt != null)
                {
                    m_CountdownTxt.SetValue(_txt);
                }
            }
        }

        /// <summary>
        /// seatIndex is zero-based, so index 0 is shown as seat 1.
        /// </summary>
        internal void SetSeatNum(int seatIndex)
        {
            if (m_SeatNumTxt != null)
            {
                m_SeatNumTxt.SetTextShowWithPoint(seatIndex + 1, false, 30);
            }
        }

        private void BtnClick_NoSeatBtn()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundPath(SoundIndex.CLICK));
            if (onNoSeatBtnClick != null)
            {
                onNoSeatBtnClick();
            }
        }

        internal void SetDealer(bool show)
        {
            if (m_DRoot != null)
            {
                m_DRoot.SetActive(show);
            }
        }

        /// <summary>
        /// The button is disabled first so repeated clicks do nothing. SetRobot(…, true) re-enables
        /// it.
        /// </summary>
        private void BtnClick_RobortCancelBtn()
        {
            if (m_RobortCancelBtn != null)
            {
                m_RobortCancelBtn.enabled = false;
            }

            UIGame42Root.GetInstance().CancelRobot();
        }

        /// <summary>
        /// Scale is reset before every show or hide, so a pulse cut short by a kill or a hide never
        /// leaves the badge enlarged.
        /// </summary>
        internal void ShowPass(bool show)
        {
            if (m_PassRoot != null)
            {
                m_PassRoot.transform.localScale = Vector3.one;
                m_PassRoot.SetActive(show);

                if (show)
                {
                    if (_passTw != null)
                    {
                        _passTw.Kill();
                    }

                    // Two yoyo loops of 0.2s each scale the badge from 1 up to 1.2 and back to 1,
                    // for a 0.4s pulse.
                    _passTw = m_PassRoot.transform.DOScale(1.2f, 0.2f).SetLoops(2, LoopType.Yoyo).OnComplete(OnPassTweenComplete);
                }
            }
        }

        internal void HideFlyChips()
        {
            for (var i = 0; i < m_FlyChips.Length; i++)
            {
                m_FlyChips[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Gold is used for a gain or zero, grey for a loss. ShowChipsWin copies these colours and
        /// sets only the alpha.
        /// </summary>
        private Color _winTextWinCol  = new Color(255 / 255f, 193 / 255f, 90 / 255f, 1);
        private Color _winTextLoseCol = new Color(184 / 255f, 184 / 255f, 184 / 255f, 1);

        internal void StopHeadExplosion()
        {
            if (m_HeadExplosion != null)
            {
                m_HeadExplosion.Stop();
                m_HeadExplosion.gameObject.SetActive(false);
            }
        }

        internal void SetNickname(string nickname)
        {
            if (m_NicknameTxt != null)
            {
                m_NicknameTxt.SetText(nickname, 24);
            }
        }

        /// <summary>
        /// A zero result counts as a win: it gets a "+" prefix and the gold colour. Negative
        /// amounts get no prefix, so the sign comes from MoneyUtil.FormatMoney.
        /// </summary>
        internal void ShowChipsWin(long winChips)
        {
            if (_chipsWinTxtTwSeq != null)
            {
                _chipsWinTxtTwSeq.Kill();
            }

            if (m_ChipsWinTxt != null)
            {
                var _txt   = (winChips >= 0 ? "+" : string.Empty) + MoneyUtil.FormatMoney(winChips);
                var _color = winChips >= 0 ? _winTextWinCol : _winTextLoseCol;
                var _ccol  = _color;
                _ccol.a = 1;
                var _ecol = _color;
                _ecol.a = 0;
                m_ChipsWinTxt.SetText(_txt, 32);
                // The text starts transparent at y=-44. It fades in over 0.25s and rises to y=44
                // over 1.5s. It holds for 0.5s, then fades out over 0.25s, for 2.5s in total.
                m_ChipsWinTxt.rectTransform.anchoredPosition = new Vector2(0, -44);
                m_ChipsWinTxt.color                          = _ecol;
                _chipsWinTxtTwSeq = DOTween.Sequence();
                _chipsWinTxtTwSeq.Append(m_ChipsWinTxt.DOColor(_ccol, 0.25f))
                    .Append(m_ChipsWinTxt.rectTransform.DOAnchorPosY(44, 1.5f))
                    .AppendInterval(0.5f)
                    .Append(m_ChipsWinTxt.DOColor(_ecol, 0.25f))
                    .OnComplete(OnChipsWinTweenComplete);
            }
        }

        /// <summary>
        /// Emptying the text leaves the object active but showing nothing, which is the state Start
        /// sets up.
        /// </summary>
        private void OnChipsWinTweenComplete()
        {
            m_ChipsWinTxt.text = string.Empty;
            _chipsWinTxtTwSeq  = null;
        }

        private void BtnClick_HeadBtn()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundPath(SoundIndex.CLICK));
            if (onHeadBtnClick != null)
            {
                onHeadBtnClick();
            }
        }

        internal void SetWillLobby(bool show)
        {
            if (m_WillLobbyRoot != null)
            {
                m_WillLobbyRoot.SetActive(show);
            }
        }

        /// <summary>
        /// Returns the serialized array itself, not a copy, so callers that move or toggle these
        /// images change the same objects PlayFlyChips and HideFlyChips use.
        /// </summary>
        internal Image[] GetFlyChips()
        {
            return m_FlyChips;
        }

        internal void PlayHeadExplosion()
        {
            if (m_HeadExplosion != null)
            {
                m_HeadExplosion.gameObject.SetActive(true);
                m_HeadExplosion.Play();
            }
        }

        internal void SetChips(long chips)
        {
            if (m_ChipsTxt != null)
            {
                m_ChipsTxt.SetTextShowWithPoint(chips, true, 22);
            }
        }

        /// <summary>
        /// Like the tweener fields, these sequences are set to null in their completion handlers.
        /// ShowChipsWin and ShowWinTip kill any one still running before starting a new one.
        /// </summary>
        private Sequence _chipsWinTxtTwSeq; //筹码增加文本 tw
        private Sequence _winTipsTwSeq;
        /// <summary>
        /// Both delegates are invoked with no arguments, after the click sound has been played.
        /// </summary>
        internal Action onHeadBtnClick; //头像按钮点击事件
        internal Action onNoSeatBtnClick; //入座按钮点击事件
    }
}
