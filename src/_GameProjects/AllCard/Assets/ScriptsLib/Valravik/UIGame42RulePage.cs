/*
 * Shows the rule panel for game 42 in two layouts, a horizontal and a vertical one, which always
 * animate together. Oper_OpenRule shows the panel through MLPanelMgr, keeps its component in a
 * static pointer and slides both roots in from below while the masks fade in. ClosePage runs the
 * reverse, then clears the pointer and closes the panel. OnEnable hooks up the close buttons and
 * resets both paged views to page 0. A rotation callback then copies the current page from the
 * view being left to the one being shown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Collections.Generic;
using Evrolia;

namespace Valravik
{
	public class UIGame42RulePage : MonoBehaviour
	{
		/// <summary>
		/// Set only by Oper_OpenRule and cleared when the close animation completes, so
		/// Oper_RefreshRule does nothing when no page is open.
		/// </summary>
		static UIGame42RulePage _myPointer = null;

		[SerializeField] Image m_Mask;
		[SerializeField] RectTransform m_Root;
		[SerializeField] Button m_RuleCloseButton;
		[SerializeField] ViewForDragons m_ViewForDragon;
		[SerializeField] Image m_MaskV;
		[SerializeField] RectTransform m_RootV;
		[SerializeField] Button m_RuleCloseButtonV;
		[SerializeField] ViewForDragons m_ViewForDragonV;
		[SerializeField] UIWhirlScp m_whirlScp;

		Sequence _moveSeq;
		void OnEnable()
		{
			if (m_RuleCloseButton != null)
				m_RuleCloseButton.onClick.AddListener(OnClickClose);
			if (m_RuleCloseButtonV != null)
				m_RuleCloseButtonV.onClick.AddListener(OnClickClose);
			if (m_ViewForDragon != null)
			{
				m_ViewForDragon.MyStart();
				m_ViewForDragon.ScrollToIndex(0);
			}
			if (m_ViewForDragonV != null)
			{
				m_ViewForDragonV.MyStart();
				m_ViewForDragonV.ScrollToIndex(0);
			}
			if (m_whirlScp != null)
				m_whirlScp.AddHandFunction((page) => { ReFresh(page); });
		}
		/// <summary>
		/// Shrinks every text by count, then asks UITools.FitFontSize how much more each one needs;
		/// any positive amount is applied to all texts so they keep one size, and those amounts are
		/// summed. Example: count 2 and diffs of 0 then 3 shrink all texts by 5 in total and return
		/// 3.
		/// </summary>
		int FitText(Text[] uis, int count)
		{
			if (uis == null || uis.Length == 0) //长度为0则直接返回
				return 0;
			int diffCount = 0; //需调整的大小
			int minCount = 0; //以最小弊端文的调整为准
			for (int i = 0; i < uis.Length; i++)
			{
				uis[i].fontSize -= count; //大小
				diffCount = UITools.FitFontSize(uis[i], uis[i].fontSize);
				if (diffCount > 0) //需调整大小
				{
					for (int k = 0; k < uis.Length; k++)
						uis[k].fontSize -= diffCount; //文本大小调整
					minCount += diffCount; //最小调整文本大小
				}
			}
			return minCount;
		}

		/// <summary>
		/// Pairs with OnEnable so that enabling the page again does not add OnClickClose twice.
		/// </summary>
		void OnDisable()
		{
			if (m_RuleCloseButton != null)
				m_RuleCloseButton.onClick.RemoveAllListeners();
			if (m_RuleCloseButtonV != null)
				m_RuleCloseButtonV.onClick.RemoveAllListeners();
		}
		/// <summary>
		/// ori is the layout now in use; its view scrolls to the page the other view was showing.
		/// </summary>
		void ReFresh(UIWhirlScp.Type ori)
		{
			if (ori == UIWhirlScp.Type.Horizontal)
				m_ViewForDragon.ScrollToIndex(m_ViewForDragonV.GetCurIndex());
			else if (ori == UIWhirlScp.Type.Vertical)
				m_ViewForDragonV.ScrollToIndex(m_ViewForDragon.GetCurIndex());
		}
		public static void Oper_RefreshRule()
		{
			if (_myPointer == null)
				return;
			_myPointer.ClosePage();
		}
		public static void Oper_OpenRule()
		{
			GameObject rulerPage = MLPanelMgr.Show(MLPanelMgr.Game42Rule, false);
			if (rulerPage == null)
				return;
			UIGame42RulePage rulerPageScp = rulerPage.GetComponent<UIGame42RulePage>();
			if (rulerPageScp == null)
				return;
			_myPointer = rulerPageScp;
			_myPointer.MoveOut();
		}
		void OnClickClose()
		{
			SoundManager.GetInstance().PlaySound(Game42LocManager.GetInstance().GetSoundPath(SoundIndex.UICLOSE));
			ClosePage();
		}
		/// <summary>
		/// Killing the old sequence first keeps an open and a close tween from running at once.
		/// After a 0.3 s wait, both roots rise from -666 and -1122 over 0.4 s, and the masks fade
		/// in during the first 0.2 s.
		/// </summary>
		void MoveOut()
		{
			if (_moveSeq != null)
				_moveSeq.Kill(false);
			_moveSeq = DOTween.Sequence();
			Color showColor = m_Mask.color;
			showColor.a = 1;
			Color hideColor = m_Mask.color;
			hideColor.a = 0;
			m_Mask.color = hideColor;
			m_MaskV.color = hideColor;
			_moveSeq.AppendInterval(0.3f);
			m_Root.anchoredPosition = new Vector2(0, -666);
			m_RootV.anchoredPosition = new Vector2(0, -1122);
			_moveSeq.Append(m_Root.DOAnchorPosY(0, 0.4f));
			_moveSeq.Join(m_RootV.DOAnchorPosY(0, 0.4f));
			_moveSeq.Join(m_Mask.DOColor(showColor, 0.2f));
			_moveSeq.Join(m_MaskV.DOColor(showColor, 0.2f));
		}
		/// <summary>
		/// The masks snap to opaque, the roots drop over 0.4 s, then the masks fade out over 0.2 s
		/// before the panel closes.
		/// </summary>
		void ClosePage()
		{
			Color showColor = m_Mask.color;
			showColor.a = 1;
			Color targetColor = m_Mask.color;
			targetColor.a = 0;
			m_Mask.color = showColor;
			m_MaskV.color = showColor;
			if (_moveSeq != null)
				_moveSeq.Kill(false);
			_moveSeq = DOTween.Sequence();
			_moveSeq.Append(m_Root.DOAnchorPosY(-666, 0.4f));
			_moveSeq.Join(m_RootV.DOAnchorPosY(-1122, 0.4f));
			_moveSeq.Append(m_Mask.DOColor(targetColor, 0.2f));
			_moveSeq.Join(m_MaskV.DOColor(targetColor, 0.2f))
					.OnComplete(() =>
					{
						Debug.Log("pop");
						_myPointer = null;
						MLPanelMgr.Close(MLPanelMgr.Game42Rule);
					});
		}
		/// <summary>
		/// The first two children must each carry a Canvas.
		/// </summary>
		IEnumerator Start()
		{
			yield return new WaitForSeconds(0.1f);
			transform.GetChild(0).GetComponent<Canvas>().sortingOrder = 555;
			transform.GetChild(1).GetComponent<Canvas>().sortingOrder = 555;
		}
	}
}
