/*
 * Shows one localized short chat message as a button; a click passes the displayed text to
 * UIGame42ChatPage.OnClickShorctMsg.
 */
using UnityEngine;
using UnityEngine.UI;

using LMGame;

namespace Valravik
{
    internal class UIGame42ChatShortMsgItem : MonoBehaviour
    {
        [SerializeField] Text mItemText;
        [SerializeField] Button mItemButton;

        internal UIGame42ChatPage mFather;

        ChatCommonItem mChatCommonItem;

        void Start()
        {
            ;
        }

        void OnDestroy()
        {
            ;
        }

        void OnEnable()
        {
            mItemButton.onClick.AddListener(OnItemClick);
        }

        void OnDisable()
        {
            mItemButton.onClick.RemoveListener(OnItemClick);
        }

		/// <summary>
		/// Clicks are ignored until OnSetInfo has stored an item and the page set mFather.
		/// </summary>
		private void OnItemClick()
		{
			if (mChatCommonItem != null && mFather != null)
			{
				string itemStr  = mItemText.text;
				mFather.OnClickShorctMsg(gameObject, itemStr);
			}
		}

		public void OnSetInfo(ChatCommonItem chatCommonItem)
		{
			mChatCommonItem = chatCommonItem;
			// The item's mLocID is cast to LocKey and looked up through LocManager.
			string commonStr = LMMonoSingleton<LocManager>.GetInstance().GetString((LocKey)mChatCommonItem.mLocID);
			mItemText.text = commonStr;
		}
    }
}
