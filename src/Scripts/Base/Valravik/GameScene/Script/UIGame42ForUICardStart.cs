/*
 * Plays a match-start effect in which table cards fly from one shared start point into two
 * staggered rows, one for a horizontal and one for a vertical layout. Start gathers the Image
 * children of each content, hides the contents and computes 28 target positions once. bebi later
 * shows the contents, builds one DOTween sequence per layout and waits for both to finish. bebg
 * kills the sequences and hides the contents, while bebh hides the last shown card of each row on
 * every call.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
namespace Valravik
{
	internal class UIGame42ForUICardStart : MonoBehaviour
	{
		[SerializeField]
		private float m_SpaceTime = 0.02f;
		[SerializeField]
		private float m_FlyTime = 0.15f;

		[Header("Horizontal")]
		[SerializeField]
		private RectTransform m_ContentH = null;

		[Header("Vertical")]
		[SerializeField]
		private RectTransform m_ContentV = null;

		 /// <summary>
		 /// Filled in Start with every Image under the content, inactive ones included; stays null
		 /// when the content is unassigned.
		 /// </summary>
		 Image[] m_TableCardH = null;
		 Image[] m_TableCardV = null;

		private Vector2 _startPst = new Vector2(19, 118);
		/// <summary>
		/// Target anchored positions in card order; CreateAnimation reads entry i for card i, so a
		/// row may hold at most as many cards as are computed in Start.
		/// </summary>
		private List<Vector2> _cardLocalPst = new List<Vector2>();

		private Sequence _flySeqH;
		private Sequence _flySeqV;
		void Start()
		{
			if (m_ContentH == null && m_ContentV == null)
			{
				return;
			}
			Image img = null;
			RectTransform rectTf = null;
			if (m_ContentH != null)
			{
				m_TableCardH = m_ContentH.GetComponentsInChildren<Image>(true);
				m_ContentH.gameObject.SetActive(false);
				if (m_TableCardH.Length > 0)
				{
					img = m_TableCardH[0];
					rectTf = m_ContentH as RectTransform;
				}
			}
			if (m_ContentV != null)
			{
				m_TableCardV = m_ContentV.GetComponentsInChildren<Image>(true);
				m_ContentV.gameObject.SetActive(false);
				if (m_TableCardV.Length > 0)
				{
					// When both contents are set, the vertical card and rect replace the
					// horizontal ones, so both rows share positions sized from the vertical
					// layout.
					img = m_TableCardV[0];
					rectTf = m_ContentV as RectTransform;
				}
			}
			if (img == null && rectTf == null)
			{
				return;
			}

			int _startNum = 28;
			float defY = 0;
			float standardY = 4;
			float width = img.rectTransform.sizeDelta.x;
			float rectW = rectTf.sizeDelta.x;
			float addX = width;
			// Centers the columns: 28 cards form 14 columns, so there are 13 column widths from
			// the first column to the last. For example, rectW 700 and width 40 give defX = (700 -
			// 520) / 2 = 90.
			float defX = (rectW -addX * ((_startNum / 2) - 1)) / 2;
			for (int i = 0; i < _startNum; i++)
			{
				Vector2 pst = Vector2.zero;
				// Even cards sit at y 0 and odd cards at y 4, so each pair shares a column with a
				// small offset; in the example, cards 0 and 1 sit at x 90 and cards 2 and 3 at x
				// 130.
				pst.y = i % 2 == 0 ? defY : standardY;
				pst.x = (i / 2) * addX + defX;
				_cardLocalPst.Add(pst);
			}
		}

		//  マッチ開始演出
		 internal IEnumerator bebi()
		 {
		     if (m_ContentH != null)
		     {
		         m_ContentH.gameObject.SetActive(true);
		     }
		     if (m_ContentV != null)
		     {
		         m_ContentV.gameObject.SetActive(true);
		     }
		     // 横
		     if (m_TableCardH != null && m_TableCardH.Length > 0)
		     {
		         // OnComplete clears the field, so the waits below can treat null as a sequence
		         // that has already finished.
		         _flySeqH = CreateAnimation(m_TableCardH).OnComplete(delegate () { _flySeqH = null; });
		     }
		     // 縦
		     if (m_TableCardV != null && m_TableCardV.Length > 0)
		     {
		         _flySeqV = CreateAnimation(m_TableCardV).OnComplete(delegate () { _flySeqV = null; });
		     }

		     UnityEngine.Debug.Log("start");
		     // Both sequences run at once, so waiting on one and then the other ends when the
		     // longer one finishes; a sequence that has already finished is skipped because its
		     // field was cleared.
		     if (this._flySeqH != null)
		     {                 
		     	yield return this._flySeqH.WaitForCompletion();    
		     }
		     if (this._flySeqV != null)
		     {
		         yield return this._flySeqV.WaitForCompletion();
		     }
		     UnityEngine.Debug.Log("end");
		 }

		//  マッチ開始演出
		 internal IEnumerator PlayMatchStart()
		 {
		     return bebi();
		 }

		//  演出の停止
		 internal void bebg()
		 {
		     if (this._flySeqH != null)
		     {
		         // Kill(false) stops the sequence without jumping to its end values, so the cards
		         // stay wherever the tween left them before the contents are hidden.
		         this._flySeqH.Kill(false);
		     }
		     if (this._flySeqV != null)
		     {
		         this._flySeqV.Kill(false);
		     }
		     if (this.m_ContentH != null)
		     {
		         this.m_ContentH.gameObject.SetActive(false);
		     }
		     if (this.m_ContentV != null)
		     {
		         this.m_ContentV.gameObject.SetActive(false);
		     }
		 }

		//  演出の停止
		 internal void StopAnimation()
		 {
		     bebg();
		 }

		// hides and returns the last active card of each row
		 internal Transform[] bebh()
		 {
		     Transform[] lastCards = new Transform[2];
		     if (m_TableCardH != null)
		     {
		         // Stops at the first inactive card, so the result is the last card of the leading
		         // run of active cards; each call therefore hides one more card from the end of
		         // each row.
		         for (int i = 0; i < m_TableCardH.Length; i++)
		         {
		             if (!m_TableCardH[i].gameObject.activeSelf)
		             {
		                 break;
		             }
		             lastCards[0] = m_TableCardH[i].rectTransform;
		         }
		     }
		     if (m_TableCardV != null)
		     {
		         for (int i = 0; i < m_TableCardV.Length; i++)
		         {
		             if (!m_TableCardV[i].gameObject.activeSelf)
		             {
		                 break;
		             }
		             lastCards[1] = m_TableCardV[i].rectTransform;
		         }
		     }
		     if (lastCards[0] != null)
		     {
		         lastCards[0].gameObject.SetActive(false);
		     }
		     if (lastCards[1] != null)
		     {
		         lastCards[1].gameObject.SetActive(false);
		     }
		     // Slot 0 holds the horizontal card and slot 1 the vertical card; a slot stays null
		     // when its array is null or empty, or when it starts with an inactive card.
		     return lastCards;
		 }

		 internal Transform[] HideLastCards()
		 {
		     return bebh();
		 }

		Sequence CreateAnimation(Image[] cards)
		{
		    Sequence sequence = DOTween.Sequence();
		    for (int i = 0; i < cards.Length; i++)
		    {
		        Image image = cards[i];
		        // Resets each card to the start point at scale 0.6 and full transparency, keeping
		        // its RGB, so every replay starts from the same state.
		        image.gameObject.SetActive(true);
		        image.rectTransform.anchoredPosition = _startPst;
		        image.rectTransform.localScale = Vector3.one * 0.6f;
		        Color originColor = image.color;
		        originColor.a = 1;
		        Color startColor = originColor;
		        startColor.a = 0;
		        image.color = startColor;
		        // Card i starts at i * m_SpaceTime, moves over m_FlyTime, scales to 1 in 75% of
		        // that time and fades in within half of it; with the defaults, card 27 starts at
		        // 0.54 s and ends at 0.69 s.
		        sequence.Insert(i * m_SpaceTime, image.rectTransform.DOAnchorPos(this._cardLocalPst[i], m_FlyTime));
		        sequence.Insert(i * m_SpaceTime, image.rectTransform.DOScale(1, m_FlyTime * 0.75f));
		        sequence.Insert(i * m_SpaceTime, image.DOColor(originColor, m_FlyTime * 0.5f));
		    }
		    return sequence;
		}

	}
}
