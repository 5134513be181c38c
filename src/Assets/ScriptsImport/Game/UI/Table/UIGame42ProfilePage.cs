/*
 * Shows a player profile popup with a head icon, name, current chips and, optionally, total chips.
 * It fills two parallel sets of widgets (the H and V groups) on every call. The static Show reuses
 * the live instance held in _ptr, or opens the panel through MLPanelMgr and caches its component.
 * Hide, or a click on any close or mask button, plays a sound, slides both roots back, fades the
 * masks, and closes the panel once the horizontal mask fade completes. Listeners are added in
 * OnEnable and removed in OnDisable, so re-enabling the object does not stack duplicate handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
namespace Valravik
{
    public class UIGame42ProfilePage : MonoBehaviour
    {
        /// <summary>
        /// Non-null means the panel is open, and Show refills it instead of opening a second copy;
        /// it is cleared by Hide and again when the exit fade completes.
        /// </summary>
        public static UIGame42ProfilePage _ptr;

        [Header ("Horizontal")]
        [SerializeField] private Image m_HeadImgH;
        [SerializeField] private Text m_PlayerNameTxtH;
        [SerializeField] private Text m_CurChipsTxtH;
        [SerializeField] private Text m_TotalChipsTxtH;
        [SerializeField] private Button m_CloseBtnH;
        [SerializeField] private Button m_CloseMaskBtnH;
        [SerializeField] private RectTransform m_RootH;
        [SerializeField] private RectTransform m_CurChipsRootH;
        [SerializeField] private RectTransform m_TotalChipsRootH;
        
        [Header ("Vertical")]
        [SerializeField] private Image m_HeadImgV;
        [SerializeField] private Text m_PlayerNameTxtV;
        [SerializeField] private Text m_CurChipsTxtV;
        [SerializeField] private Text m_TotalChipsTxtV;
        [SerializeField] private Button m_CloseBtnV;
        [SerializeField] private Button m_CloseMaskBtnV;
        [SerializeField] private RectTransform m_RootV;
        [SerializeField] private RectTransform m_CurChipsRootV;
        [SerializeField] private RectTransform m_TotalChipsRootV;
        
        /// <summary>
        /// If MLPanelMgr returns null or the object lacks this component, nothing is shown and _ptr
        /// stays null, so the next call tries to open the panel again.
        /// </summary>
        public static void Show(int headId, string playerName, long curChips, long totalChips, bool showTotal)
        {
            if (_ptr != null)
            {
                _ptr.InnerShow(headId, playerName, curChips, totalChips, showTotal);
            }
            else
            {
                GameObject prefab = MLPanelMgr.Show(MLPanelMgr.Game42Profile, false);
                if (prefab != null)
                {
                    _ptr = prefab.GetComponent<UIGame42ProfilePage>();
                    if (_ptr != null)
                    {
                        _ptr.InnerShow(headId, playerName, curChips, totalChips, showTotal);
                    }
                }
            }
        }

        /// <summary>
        /// The two mask buttons and the two roots are used without null checks, so they must be
        /// assigned for the entrance animation to run; every other widget is optional.
        /// </summary>
        private void InnerShow(int headId, string playerName, long curChips, long totalChips, bool showTotal)
        {
            var headSpt = HeadIconUtil.GetHeadIcon(headId);
            if (m_HeadImgH != null)
            {
                m_HeadImgH.sprite = headSpt;
            }
            if (m_HeadImgV != null)
            {
                m_HeadImgV.sprite = headSpt;
            }
            if (m_PlayerNameTxtH != null)
            {
                UITools.SetTextFit(m_PlayerNameTxtH, playerName, 32);
            }
            if (m_PlayerNameTxtV != null)
            {
                UITools.SetTextFit(m_PlayerNameTxtV, playerName, 32);
            }
            if (m_CurChipsTxtH != null)
            {
                UITools.SetNumberText(m_CurChipsTxtH, curChips, true, 18);
            }
            if (m_CurChipsTxtV != null)
            {
                UITools.SetNumberText(m_CurChipsTxtV, curChips, true, 18);
            }
            if (m_TotalChipsTxtH != null)
            {
                UITools.SetNumberText(m_TotalChipsTxtH, totalChips, true, 18);
            }
            if (m_TotalChipsTxtV != null)
            {
                UITools.SetNumberText(m_TotalChipsTxtV, totalChips, true, 18);
            }
            if (m_TotalChipsRootH != null)
            {
                m_TotalChipsRootH.gameObject.SetActive(showTotal);
            }
            if (m_TotalChipsRootV != null)
            {
                m_TotalChipsRootV.gameObject.SetActive(showTotal);
            }
            // The current-chips row keeps y -315 in both layouts; with the total row visible it
            // moves to x -120, otherwise it sits at x 0.
            if (m_CurChipsRootV != null)
            {
                m_CurChipsRootV.anchoredPosition = showTotal ? new Vector2(-120, -315) : new Vector2(0, -315);
            }

            // Both colours copy the horizontal mask's RGB, so the vertical mask also takes that
            // tint; alpha snaps to 0 and then tweens to 1 over 0.2s.
            Color maskColor = m_CloseMaskBtnH.image.color;
            maskColor.a = 0;

            Color toColor = m_CloseMaskBtnH.image.color;
            toColor.a = 1;
            
            m_CloseMaskBtnH.image.color = maskColor;
            m_CloseMaskBtnV.image.color = maskColor;
            m_CloseMaskBtnH.image.DOColor(toColor, 0.2f);
            m_CloseMaskBtnV.image.DOColor(toColor, 0.2f);
            
            // The roots are reset to their start positions first, so a repeated Show replays the
            // entrance from the same place; each slide waits 0.2s for the mask fade, then runs for
            // 0.4s.
            m_RootH.anchoredPosition = new Vector2(555, 0);
            m_RootV.anchoredPosition = new Vector2(0, -888);
            m_RootH.DOAnchorPosX(25, 0.4f).SetDelay(0.2f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                
            });
            m_RootV.DOAnchorPosY(0, 0.4f).SetDelay(0.2f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                
            });
        }
        
        /// <summary>
        /// _ptr is cleared at once, before the exit animation ends, so a Show made during that
        /// animation goes through MLPanelMgr instead of reusing this instance.
        /// </summary>
        public static void Hide()
        {
            if (_ptr != null)
            {
                _ptr.InnerHide();
                _ptr = null;
            }
        }

        private void InnerHide()
        {
            SoundManager.GetInstance().PlaySound(Game42LocManager.GetInstance().GetSoundPath(SoundIndex.UICLOSE));
            // The roots slide back to the same start values the entrance used. Slides run from
            // 0.1s to 0.5s and the mask fades run from 0.3s to 0.5s, so everything finishes
            // together.
            m_RootH.DOAnchorPosX(555, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                
            });
            m_RootV.DOAnchorPosY(-888, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                
            });
            
            Color maskColor = m_CloseMaskBtnH.image.color;
            maskColor.a = 0;
            // Only the horizontal fade's completion closes the panel. This also covers the
            // close-button path, which calls InnerHide directly and never goes through Hide.
            m_CloseMaskBtnH.image.DOColor(maskColor, 0.2f).SetDelay(0.3f).OnComplete(() =>
            {
                _ptr = null;
                MLPanelMgr.Close(MLPanelMgr.Game42Profile);
            });
            m_CloseMaskBtnV.image.DOColor(maskColor, 0.2f).SetDelay(0.3f);
        }

        /// <summary>
        /// All four buttons route to the same handler, and each binding is skipped if its field is
        /// unassigned.
        /// </summary>
        private void OnEnable()
        {
            if (m_CloseBtnH != null)
            {
                m_CloseBtnH.onClick.AddListener(OnClosePageBtnClicked);
            }
            if (m_CloseBtnV != null)
            {
                m_CloseBtnV.onClick.AddListener(OnClosePageBtnClicked);
            }
            if (m_CloseMaskBtnH != null)
            {
                m_CloseMaskBtnH.onClick.AddListener(OnClosePageBtnClicked);
            }
            if (m_CloseMaskBtnV != null)
            {
                m_CloseMaskBtnV.onClick.AddListener(OnClosePageBtnClicked);
            }
        }

        /// <summary>
        /// Plays its click sound in addition to the close sound that InnerHide plays.
        /// </summary>
        private void OnClosePageBtnClicked()
        {
            SoundManager.GetInstance().PlaySound(SoundDefine.CloseClick);
            InnerHide();
        }

        private void OnDisable()
        {
            if (m_CloseBtnH != null)
            {
                m_CloseBtnH.onClick.RemoveListener(OnClosePageBtnClicked);
            }
            if (m_CloseBtnV != null)
            {
                m_CloseBtnV.onClick.RemoveListener(OnClosePageBtnClicked);
            }
            if (m_CloseMaskBtnH != null)
            {
                m_CloseMaskBtnH.onClick.RemoveListener(OnClosePageBtnClicked);
            }
            if (m_CloseMaskBtnV != null)
            {
                m_CloseMaskBtnV.onClick.RemoveListener(OnClosePageBtnClicked);
            }
        }
    }
}
