/*
 * Builds and runs a slide-in chat panel with two tabs: one lists emoticons and short text
 * messages, the other shows a history of game moves. InitChatPage opens the panel once and calls
 * OnSetPageInfo on every UIGame42ChatPage under its "Gaple" child. OnSetPageInfo creates one
 * UIGame42ChatEmotionItem or UIGame42ChatShortMsgItem per configured entry and links each back to
 * the page through mFather. A click on an item goes back to the page, which closes the panel and
 * sends the chat. Slot 0 of the move list holds an UnDone/Done flag that Update polls to rebuild
 * the history text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using LMGame;

namespace Valravik
{
    class UIGame42ChatEmotionItem : MonoBehaviour
    {
        /// <summary>
        /// Set by UIGame42ChatPage.OnSetPageInfo after instantiating; while it is null, clicks are
        /// ignored.
        /// </summary>
        internal UIGame42ChatPage mFather;

        [SerializeField] Image mIconImage;
        [SerializeField] Button mItemButton;

        string mSpriteName;

        List<Sprite> mEmotionLists = new List<Sprite>();

        void Start()
        {
            ;
        }

        void OnDestroy()
        {
            mIconImage = null;
            mItemButton = null;
        }

        /// <summary>
        /// Listener is added here and removed in OnDisable, so repeated enable/disable never stacks
        /// duplicate handlers.
        /// </summary>
        void OnEnable()
        {
            mItemButton.onClick.AddListener(OnItemClick);
        }

        void OnDisable()
        {
            mItemButton.onClick.RemoveListener(OnItemClick);
        }

        /// <summary>
        /// Takes the first sprite whose name equals the item's emoji name; if none matches, the
        /// prefab's sprite stays but the name is still stored, so a click sends that name anyway.
        /// </summary>
        public void OnSetItemInfo(ChatEmojItem item, Sprite[] emotionSprites)
        {
            string emojName = item.mEmojName;

            Sprite emojSprite = null;

            for (int i = 0; i < emotionSprites.Length; i++)
            {
                if (emotionSprites[i].name == emojName)
                {
                    emojSprite = emotionSprites[i];
                    break;
                }
            }

            mSpriteName = emojName;
            
            if (emojSprite != null)
            {
                mIconImage.sprite = emojSprite;
            }
        }

        private void OnItemClick()
        {
            if (mFather != null)
            {
                mFather.OnClickEmotion(gameObject, mSpriteName);
            }
        }
    }

    class UIGame42ChatPage : MonoBehaviour
    {
        /// <summary>
        /// Caches the pages found by InitChatPage; while it is non-null, InitChatPage returns at
        /// once, and OnDestroy clears it so the next call rebuilds the panel.
        /// </summary>
        private static UIGame42ChatPage[] _ptr;

        [SerializeField] Image mRootImage;
        [SerializeField] Button mCloseButton;
        [SerializeField] Button mCloseMask;
        [SerializeField] GameObject mEmotionRootObj;
        [SerializeField] GameObject mEmotionPrefabObj;
        [SerializeField] GameObject mShorMsgRootObj;
        [SerializeField] GameObject mShorMsgPrefabObj;
        [SerializeField] GameObject mChatTransFather;
        [SerializeField] GameObject mGameMoveTransFather;
        [SerializeField] Toggle mTapBarChat;
        [SerializeField] Toggle mTapBarGameMove;
        [SerializeField] Text mGameMoveText;
        [SerializeField] ScrollRect mGameMoveScroll;
        [SerializeField] Sprite[] mEmojItemSprite;
        [SerializeField] GameObject mOnlyChatText;

        /// <summary>
        /// Static, so the last chosen tab is remembered across instances and across openings of the
        /// panel.
        /// </summary>
        private static bool PageIsChat = true;

		public static string[] CARD_TYPE_SHOW = new string[] { "♦", "♥", "♣", "♠" };

        List<string> mShowContentList = new List<string>();
        List<string> mOriginalGameMoveList;

        public enum EGameMoveState
        {
            UnDone,
            Done
        }

        private float mGameMoveTextHeight;

        void OnDestroy()
        {
            mRootImage = null;
            mCloseButton = null;
            mCloseMask = null;
            mEmotionRootObj = null;
            mEmotionPrefabObj = null;
            mShorMsgRootObj = null;
            mShorMsgPrefabObj = null;
            mTapBarChat = null;
            mTapBarGameMove = null;
            mGameMoveText = null;

            _ptr = null;
        }

        void Start()
        {
            ;
        }

        void OnEnable()
        {
            mCloseMask.onClick.AddListener(OnClosePage);
            mCloseButton.onClick.AddListener(OnClosePage);
            mTapBarChat.onValueChanged.AddListener(OnTapToggleStateChange);
        }

        void OnDisable()
        {
            mCloseMask.onClick.RemoveListener(OnClosePage);
            mCloseButton.onClick.RemoveListener(OnClosePage);
        }

        /// <summary>
        /// Runs only after OnSetPageInfo has assigned the list; a rebuild happens once per change
        /// because UpdateGameMove sets the flag back to Done.
        /// </summary>
        void Update()
        {
            if (mOriginalGameMoveList[0] == EGameMoveState.UnDone.ToString())
            {
                UpdateGameMove();
            }
        }

        /// <summary>
        /// When LoginManager disallows chat, both tab toggles are hidden, mOnlyChatText is shown
        /// and the move tab is forced. Panels whose name ends in "v" slide in on Y to 244, others
        /// on X to -358, each after 0.1 s over 0.4 s.
        /// </summary>
        public void OnSetPageInfo()
        {
            if (!LMMonoSingleton<LoginManager>.GetInstance().IsShowChat())
            {
                PageIsChat = false;
                mTapBarChat.gameObject.SetActive(false);
                mOnlyChatText.SetActive(true);
                mTapBarGameMove.gameObject.SetActive(false);
            }
            else
            {
                mOnlyChatText.SetActive(false);
                mTapBarGameMove.gameObject.SetActive(true);
            }

            if (PageIsChat)
            {
                mTapBarChat.isOn = true;
                mTapBarGameMove.isOn = false;
            }
            else
            {
                mTapBarChat.isOn = false;
                mTapBarGameMove.isOn = true;
            }

            mOriginalGameMoveList = UIGame42MoveHistory._Move_History;

            UpdateGameMove(false);

            // Emoticons and short messages are both fetched for group "4".
            List<ChatEmojItem> emoticons = LMMonoSingleton<LobbyManager>.GetInstance().GetChatEmojList("4");

            for (int i = 0; i < emoticons.Count; ++i)
            {
                GameObject emotIconObj = GameObject.Instantiate(mEmotionPrefabObj) as GameObject;
                
                if (emotIconObj != null)
                {
                    emotIconObj.transform.SetParent(mEmotionRootObj.transform);
                    emotIconObj.transform.localScale = new Vector3(1, 1, 1);
                    emotIconObj.transform.localPosition = Vector3.zero;

                    UIGame42ChatEmotionItem emotItem = emotIconObj.GetComponent<UIGame42ChatEmotionItem>();
                    
                    if (emotItem != null)
                    {
                        emotItem.mFather = this;
                        emotItem.OnSetItemInfo(emoticons[i], mEmojItemSprite);
                    }
                }
            }

            List<ChatCommonItem> shortText = LMMonoSingleton<LobbyManager>.GetInstance().GetChatComList("4");

            for (int i = 0; i < shortText.Count; ++i)
            {
                GameObject shorMsgObj = GameObject.Instantiate(mShorMsgPrefabObj) as GameObject;
                
                if (shorMsgObj != null)
                {
                    shorMsgObj.transform.SetParent(mShorMsgRootObj.transform);
                    shorMsgObj.transform.localScale = new Vector3(1, 1, 1);
                    shorMsgObj.transform.localPosition = Vector3.zero;

                    UIGame42ChatShortMsgItem shorMsgItem = shorMsgObj.GetComponent<UIGame42ChatShortMsgItem>();
                    
                    if (shorMsgItem != null)
                    {
                        shorMsgItem.mFather = this;
                        shorMsgItem.OnSetInfo(shortText[i]);
                    }
                }
            }

            if (name.ToLower().EndsWith("v"))
            {
                mRootImage.rectTransform.DOAnchorPosY(244, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad)
                .OnComplete(() =>
                {
                    ;
                });
            }
            else
            {
                mRootImage.rectTransform.DOAnchorPosX(-358, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad)
                .OnComplete(() =>
                {
                    ;
                });
            }
            SetTapContentShow();
        }

		/// <summary>
		/// The update argument is not read; both calls mark the list Done before laying out the
		/// text.
		/// </summary>
		private void UpdateGameMove(bool update = true)
		{
			mOriginalGameMoveList[0] = EGameMoveState.Done.ToString();
			LayoutGameMove();
			LayoutGameText();
		}

		/// <summary>
		/// Resizes the text to its preferred height, then shifts it up by any overflow. Example:
		/// preferred 900, scroll view 600, so local y becomes 300 and the last lines line up with
		/// the view's bottom.
		/// </summary>
		private void LayoutGameText()
		{
			mGameMoveText.rectTransform.sizeDelta = new Vector2(mGameMoveText.rectTransform.sizeDelta.x, mGameMoveText.preferredHeight);

			float textPrefferHeitht = mGameMoveText.preferredHeight;
			float scrollViewHeitht  = mGameMoveScroll.GetComponent<RectTransform>().sizeDelta.y;
			mGameMoveTextHeight     = textPrefferHeitht - scrollViewHeitht;

			if (mGameMoveTextHeight > 0)
			{
				mGameMoveText.rectTransform.localPosition = new Vector3(mGameMoveText.rectTransform.localPosition.x, mGameMoveTextHeight);
			}
		}

		/// <summary>
		/// Slot 0 is the state flag, so entries start at 1. Up to MOVE_LEN entries, only lines past
		/// the count shown last time are appended. Example: 3 shown before, list now holds flag
		/// plus 5, so start 3, end 5, and two lines are appended.
		/// </summary>
		private void LayoutGameMove()
		{
			int preLength = mShowContentList.Count;

			mShowContentList.Clear();

			int start = preLength;
			int end = 0;

			if (mOriginalGameMoveList.Count <= UIGame42SubMatchResultPage.MOVE_LEN)
			{
				for (int i = 1; i < mOriginalGameMoveList.Count; ++i)
				{
					mShowContentList.Add(mOriginalGameMoveList[i]);
				}

				end = mShowContentList.Count;
			}
			else
			{
				int index = int.Parse(mOriginalGameMoveList[UIGame42SubMatchResultPage.MOVE_LEN]);

				for (int i = index; i <= UIGame42SubMatchResultPage.MOVE_LEN; ++i)
				{
					mShowContentList.Add(mOriginalGameMoveList[i]);
				}

				for (int i = 1; i < index; ++i)
				{
					mShowContentList.Add(mOriginalGameMoveList[i]);
				}

				start = 0;
				end = UIGame42SubMatchResultPage.MOVE_LEN;
			}

			string str = string.Empty;

			for (int i = start; i < end; ++i)
			{
				str += mShowContentList[i] + "\n";
			}

			if (mOriginalGameMoveList.Count <= UIGame42SubMatchResultPage.MOVE_LEN)
			{
				mGameMoveText.text += str;
			}
			else
			{
				mGameMoveText.text = str;
			}
		}

        /// <summary>
        /// The panel is closed in OnComplete, so it stays open until the slide-out tween ends; the
        /// vertical variant takes 0.4 s, the horizontal 0.25 s.
        /// </summary>
        private void OnClosePage()
        {
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundPath(SoundIndex.UICLOSE));
            if (name.ToLower().EndsWith("v"))
            {
                mRootImage.rectTransform.DOAnchorPosY(-244, 0.4f).SetEase(Ease.OutQuad)
                .OnComplete(() =>
                {
                    MLPanelMgr.Close(MLPanelMgr.Game42Chat);
                });
            }
            else
            {
                mRootImage.rectTransform.DOAnchorPosX(-778, 0.25f).SetEase(Ease.OutQuad)
                .OnComplete(() =>
                {
                    MLPanelMgr.Close(MLPanelMgr.Game42Chat);
                });
            }
        }

        internal static void InitChatPage()
        {
            if (_ptr != null)
            {
                return;
            }

            // Show returns the panel root; the pages are searched under its "Gaple" child.
            GameObject ptr = MLPanelMgr.Show(MLPanelMgr.Game42Chat, false).transform.Find("Gaple").gameObject;

            if (ptr != null)
            {
                _ptr = ptr.GetComponentsInChildren<UIGame42ChatPage>();

                if (_ptr != null)
                {
                    for (int i = 0; i < _ptr.Length; i++)
                    {
                        _ptr[i].OnSetPageInfo();
                    }
                }
            }
        }

        public void OnClickEmotion(GameObject obj, string emotionName)
        {
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundPath(SoundIndex.UICLOSE));
            MLPanelMgr.Close(MLPanelMgr.Game42Chat);
            // The true flag marks an emoticon; OnClickShorctMsg sends false with the message text.
            LMMonoSingleton<LobbyManager>.GetInstance().SendChatLink(true, emotionName);
        }

        public void OnClickShorctMsg(GameObject obj, string shortMsgS)
        {
            MLPanelMgr.Close(MLPanelMgr.Game42Chat);
            LMMonoSingleton<LobbyManager>.GetInstance().SendChatLink(false, shortMsgS);
        }

        /// <summary>
        /// Assumes the page and its twin are the only siblings, at indexes 0 and 1; SendMessage
        /// makes the twin refresh its tab content too, keeping both variants on the same tab.
        /// </summary>
        public void OnTapToggleStateChange(bool select)
        {
            int index = gameObject.transform.GetSiblingIndex();

            transform.parent.GetChild(1 - index).SendMessage("SetTapContentShow");

            SetTapContentShow();
        }

        private void SetTapContentShow()
        {
            if (mTapBarChat.isOn)
            {
                PageIsChat = true;
                mChatTransFather.gameObject.SetActive(true);
                mGameMoveTransFather.gameObject.SetActive(false);
            }
            else
            {
                PageIsChat = false;
                mChatTransFather.gameObject.SetActive(false);
                mGameMoveTransFather.gameObject.SetActive(true);
                // Normalized position 0 scrolls to the bottom, where the latest moves are.
                mGameMoveScroll.verticalNormalizedPosition = 0;
            }
        }
    }
}
