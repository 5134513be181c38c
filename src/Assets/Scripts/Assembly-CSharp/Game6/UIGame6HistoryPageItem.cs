/*
 * Fills one row of a Game6 history list: SetHistoryItem copies the item's card values into a list
 * and, only when the item has cards, calls SetInfo to write localized labels and values into the
 * row's text fields. SetCard maps card values onto the row's fixed set of card images.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Game6;

namespace Game6
{
	public class UIGame6HistoryPageItem : MonoBehaviour
	{
		[SerializeField]
		private Sprite[] mCardSprite;
		[SerializeField]
		private Image[] mCardImage;
		[SerializeField]
		private Text mPlayerText;
		[SerializeField]
		private Text mTypeText;
		[SerializeField]
		private Text mBetText;
		[SerializeField]
		private Text mScoreText;
		[SerializeField]
		private Text mDateText;

		/// <summary>
		/// Rebuilt on each SetHistoryItem call; its values serve as indexes into mCardSprite.
		/// </summary>
		private List<int> mCardList;

		void OnDestroy ()
		{
			// Drops the sprite, image and card list references when the component is destroyed.
			mCardSprite = null;
			mCardImage = null;
			mCardList = null;
		}

		public void SetHistoryItem (UIGame6HistoryPage.HistoryItem i)
		{
			mCardList = new List<int> ();
			// A null Card leaves the list empty and skips SetInfo, so the texts keep their
			// previous values.
			if (i.Card != null)
			{
				for (int j = 0; j < i.Card.Length; j++)
				{
					mCardList.Add (i.Card [j]);
				}
				SetInfo ();
			}
		}

		void Start ()
		{

		}

		private void SetCard (List<int> cardList)
		{
			for (int i = 0; i < mCardImage.Length; i++)
			{
				// Slots beyond the card count are hidden; e.g. three cards with five images shows
				// slots 0–2 and hides 3–4.
				if (i < cardList.Count)
				{
					mCardImage [i].gameObject.SetActive (true);
					// Each card value must be a valid index into mCardSprite.
					mCardImage [i].sprite = mCardSprite [cardList [i]];
				} else
				{
					mCardImage [i].gameObject.SetActive (false);
				}
			}
		}

		private void SetInfo ()
		{
			mPlayerText.text = "我dsankdjlsndjksahcxznnfosia";
			mTypeText.text = LMMonoSingleton<LocManager>.GetInstance ().GetString (LocalKeyStringGame6.KEY_GAME6_HISTORYPAGE_TIPE) + LMMonoSingleton<LocManager>.GetInstance ().GetString (LocalKeyStringGame6.KEY_GAME6_HISTORY_24);
			mBetText.text = LMMonoSingleton<LocManager>.GetInstance ().GetString (LocalKeyStringGame6.KEY_GAME6_HISTORYPAGE_BET) + MoneyUtil.FormatMoney (20181123);
			mScoreText.text = LMMonoSingleton<LocManager>.GetInstance ().GetString (LocalKeyStringGame6.KEY_GAME6_HISTORYPAGE_SCORE) + MoneyUtil.FormatMoney (2200);
			mDateText.text = LMMonoSingleton<LocManager>.GetInstance ().GetString (LocalKeyStringGame6.KEY_GAME6_HISTORYPAGE_DATE) + "8102/9/28";
			// Sets the player label's width to its text's preferred width and keeps its current
			// height.
			mPlayerText.GetComponent<RectTransform> ().sizeDelta = new Vector2 (mPlayerText.preferredWidth, mPlayerText.GetComponent<RectTransform> ().sizeDelta.y);
		}
	}
}
