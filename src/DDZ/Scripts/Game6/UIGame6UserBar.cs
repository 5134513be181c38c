/*
 * Drives the player's control bar at a Game6 table: the bet, fold and save actions, the
 * chip-conversion and coin-out buttons, the full-house button and the cash label. Start adds the
 * fixed listeners once. ShowBetFoldButton, ChangeBetButtonEvent and ChangeCardAsBetBtnClick
 * rebuild the bet, fold and card handlers each time the visible state changes, so each call starts
 * those buttons with no handlers. Clicks are passed to the UIGame6Root singleton, which decides
 * whether a bet or coin request goes through. Button slides are DOTween tweens tracked by object
 * name, and Init cancels them together with any pending coroutine, while Update polls for a
 * one-second delayed reveal of bet and fold.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
namespace Game6
{
	/// <summary>
	/// Every serialized reference must be assigned in the Inspector, because Start and the Show
	/// methods use them without null checks.
	/// </summary>
	public class UIGame6UserBar : MonoBehaviour
	{
		/// <summary>
		/// Card images that act as extra bet triggers; ChangeCardAsBetBtnClick keeps their handler
		/// in step with the main bet button's.
		/// </summary>
		[SerializeField]
		private Button[] mCardAsBetButton;
		/// <summary>
		/// Clicking it, like the convert and coin-in buttons, starts a chip conversion through
		/// HandleConvertEvent.
		/// </summary>
		[SerializeField]
		private Button mCrditAsCoinButton;

		[SerializeField]
		private Button mLogoAsBetButton;

		[SerializeField]
		private Button mFullHouseBtn;

		[SerializeField]
		private Button mBetButton;
		[SerializeField]
		private Button mFoldButton;
		[SerializeField]
		private Button mConvertButton;
		[SerializeField]
		private Button mCoinInButton;
		[SerializeField]
		private Button mCoinOutButton;
		[SerializeField]
		private Button mCashRefreshButton;
		[SerializeField]
		private Animator mBetAni;
		[SerializeField]
		private Animator mFoldAni;
		[SerializeField]
		private GameObject mCoinBtnRoot;
		[SerializeField]
		private GameObject mBetFoldRoot;
		[SerializeField]
		private GameObject mFullCahRoot;
		[SerializeField]
		private Sprite mFULBtnSprite;
		[SerializeField]
		private Sprite mGrayBtnSprite;
		[SerializeField]
		private Text mCashText;

		/// <summary>
		/// Local x distance used to park buttons out of view; ShowCoinButton moves hidden coin
		/// buttons to -600 and shown ones to 0.
		/// </summary>
		private int mOffsetCount=600;


		private Color fulTextColor = new Color (0, 0, 0, 1);
		/// <summary>
		/// Running slide tweens keyed by GameObject name, so a new slide on the same object
		/// replaces the old one; DoButtonLocalMovexX creates it on first use.
		/// </summary>
		private Dictionary<string,Tween> mButtonFlyDic;

		/// <summary>
		/// The last bet and fold enabled flags written by ShowBetFoldButton; ShowBFButton reuses
		/// IsShowFold, and Update requires IsShowBet before the delayed reveal.
		/// </summary>
		private bool IsShowBet = true;
		private bool IsShowFold = true;
		private bool IsShowSave;

		/// <summary>
		/// Relabels the main button as Bet and keeps fold as it was last set; ChangeBetButtonEvent
		/// then clears and re-adds the bet handler, so the bet and card buttons end with exactly
		/// one HandleBetEvent listener.
		/// </summary>
		public void ShowBFButton()
		{
			mBetButton.GetComponentInChildren<Text> ().text = LMMonoSingleton<LocManager>.GetInstance().GetString (LocalKeyStringGame6.KEY_GAME6_BUTTON_BET);
			ShowBetFoldButton (false,true,true,IsShowFold);
			ChangeBetButtonEvent (true);
		}
		/// <summary>
		/// Relabels the main button as Save and dims fold with no handler. ChangeBetButtonEvent
		/// must come second, because ShowBetFoldButton with IsShowBet true has just wired bet and
		/// cards to HandleBetEvent and this call replaces that with HandleSaveEvent.
		/// </summary>
		public void ShowSaveButton()
		{
			mBetButton.GetComponentInChildren<Text> ().text = LMMonoSingleton<LocManager>.GetInstance().GetString (LocalKeyStringGame6.KEY_GAME6_BUTTON_SAVE);
			ShowBetFoldButton (false,false,true,false);
			ChangeBetButtonEvent (false);
		}
		/// <summary>
		/// 动画完成之后的事件
		/// </summary>
		private delegate void OnCompleteDo ();
		private event OnCompleteDo onCompletDo;

		/// <summary>
		/// Resets the bar for a new state: it cancels slides and the delayed coroutine, hides every
		/// player control for a Watcher and shows them otherwise. Passing isFindCashText false
		/// leaves the cash label's visibility untouched.
		/// </summary>
		public void Init(UIGame6Root.enGameState type, bool isFindCashText = true)
		{
			
			StopAllTween ();
			this.mBetButton.gameObject.SetActive (type != UIGame6Root.enGameState.Watcher);
			this.mFoldButton.gameObject.SetActive (type != UIGame6Root.enGameState.Watcher);
			this.mCoinBtnRoot.SetActive (type != UIGame6Root.enGameState.Watcher);
			this.mFullCahRoot.SetActive (type != UIGame6Root.enGameState.Watcher);
			if (isFindCashText == true) {
				this.mCashText.gameObject.SetActive (type != UIGame6Root.enGameState.Watcher);
			}
			mBetButton.GetComponentInChildren<Text> ().text = LMMonoSingleton<LocManager>.GetInstance().GetString (LocalKeyStringGame6.KEY_GAME6_BUTTON_BET);
		}

		void Start()
		{
			// The fixed listeners are added once here, the logo button getting a permanent bet
			// handler; bet, fold and card handlers come later from the Show methods.
			AddButtonListener ();
		}

		private Coroutine ShowBetBtnCor;

		/// <summary>
		/// Shows the fol button after send card.
		/// </summary>
		public void ShowBetFoldButtonAfterSendCard()
		{
			IsShowBet = true;
			WillShowBetTime = Time.realtimeSinceStartup;
		}

		/// <summary>
		/// -1 means nothing is scheduled; any other value is the real-time moment the request was
		/// made.
		/// </summary>
		private float WillShowBetTime = -1.0f;

		private void Update()
		{
			// Unscaled real time is used, so a paused or slowed Time.timeScale does not delay the
			// reveal. If IsShowBet is turned off in the meantime, the request stays pending and
			// fires as soon as it is turned back on after the second has passed.
			if ( WillShowBetTime != -1 && IsShowBet && Time.realtimeSinceStartup>=WillShowBetTime+1f) {
				// Clearing the sentinel first means each request reveals the buttons only once.
				WillShowBetTime = -1;
				ShowBetFoldButton (false, true, IsShowBet, true);
			}
		}

		/// <summary>
		/// 结束比牌时执行的方法
		/// </summary>
		private void AfterClick()
		{
			if (ShowBetBtnCor != null) {
				StopCoroutine (ShowBetBtnCor);
				ShowBetBtnCor = null;
			}
			ShowBetBtnCor = StartCoroutine (ENAfterClick ());
		}
		IEnumerator ENAfterClick()
		{
			// Dimming removes all bet, fold and card handlers, so clicks do nothing during the
			// wait; the restore reattaches them from the remembered flags. WaitForSeconds uses
			// scaled time, unlike the reveal in Update.
			ShowBetFoldButton (true, false, IsShowBet, IsShowFold);
			yield return new WaitForSeconds (1.0f);
			ShowBetFoldButton (false, false, IsShowBet, IsShowFold);

		}
		/// <summary>
		/// Kills every tracked slide; with a true, the default, each tween jumps to its end before
		/// dying. The table is then emptied and the pending coroutine stopped.
		/// </summary>
		private void StopAllTween(bool a=true)
		{
			if (mButtonFlyDic != null && mButtonFlyDic.Count > 0) {
				for (int i = 0; i < mButtonFlyDic.Count; i++) {
					mButtonFlyDic.ElementAt (i).Value.Kill (a);
				}
				mButtonFlyDic.Clear ();
			}
			if (ShowBetBtnCor != null) {
				StopCoroutine (ShowBetBtnCor);
				ShowBetBtnCor = null;
			}
		}
		#region 显示Betbutton的动画
		/// <summary>
		/// Moves each given object to local x targetOffset, keeping its y and setting z to 0. With
		/// animation, only active objects are tweened, after delay, and timeScale 6 plays each six
		/// times faster than TWEEN_BUTTON_FLY_TIME; without animation every object, active or not,
		/// is placed at once.
		/// </summary>
		private void DoButtonLocalMovexX(float targetOffset, bool needAnimation, float delay, params GameObject[] targetGo)
		{
			if (mButtonFlyDic == null)
				mButtonFlyDic = new Dictionary<string, Tween> ();
			Tween tempTween = null;
			if (needAnimation) {
				for (int i = 0; i < targetGo.Length; i++) {
					// The loop counter is copied so each completion callback sees its own object,
					// not the final value of i.
					int index = i;
					if(targetGo[i].activeSelf)
					{
						// A slide already running on an object of this name is killed without
						// completing, so the newer target wins.
						if (this.mButtonFlyDic.ContainsKey (targetGo [i].name)) {
							this.mButtonFlyDic [targetGo [i].name].Kill ();
							this.mButtonFlyDic [targetGo [i].name] = null;
						}
						// On completion the entry is dropped and the position snapped exactly to
						// the target.
						tempTween = targetGo[i].transform.DOLocalMoveX (targetOffset, UIGame6Config.TWEEN_BUTTON_FLY_TIME, false).SetDelay (delay).OnComplete (delegate {
							this.mButtonFlyDic.Remove (targetGo [index].name);
							tempTween = null;
							targetGo [index].transform.localPosition = new Vector3 (targetOffset, targetGo [index].transform.localPosition.y);
						});
						tempTween.timeScale = 6;
						if (!this.mButtonFlyDic.ContainsKey (targetGo [i].name)) {
							this.mButtonFlyDic.Add (targetGo [index].name, tempTween);
						} else {
							this.mButtonFlyDic [targetGo [i].name] = tempTween;
						}
					}
				}
			} else {

				for (int i = 0; i < targetGo.Length; i++) {
					targetGo [i].transform.localPosition = new Vector3 (targetOffset,targetGo [i].transform.localPosition.y);
				}
			}
		}
		#endregion
		#region 按钮的点击事件
		/// <summary>
		/// Cash refresh is bound straight to UIGame6Root.RefreshBalance, so the root singleton must
		/// already exist when Start runs.
		/// </summary>
		private void AddButtonListener()
		{
			this.mConvertButton.onClick.AddListener (HandleConvertEvent);
			this.mCoinInButton.onClick.AddListener (HandleConvertEvent);
			this.mCrditAsCoinButton.onClick.AddListener (HandleConvertEvent);

			this.mCoinOutButton.onClick.AddListener (HandleCoinOutEvent);
			this.mLogoAsBetButton.onClick.AddListener(HandleBetEvent);
			this.mCashRefreshButton.onClick.AddListener(UIGame6Root.GetInstance().RefreshBalance);
		}

		/// <summary>
		/// Changes the card as bet button click.
		/// </summary>
		private void ChangeCardAsBetBtnClick(UnityAction act)
		{
			for (int i = 0; i < mCardAsBetButton.Length; i++) {
				mCardAsBetButton [i].onClick.RemoveAllListeners();
			}
			if (act != null)
			{
				for (int i = 0; i < mCardAsBetButton.Length; i++) {
					mCardAsBetButton [i].onClick.AddListener (act);
				}
			}
		}
				
		/// <summary>
		/// Removes the button listener.
		/// </summary>
		private void RemoveButtonListener()
		{
			this.mFullHouseBtn.onClick.RemoveListener (HandleFullHouseOpenEvent);
			this.mFullHouseBtn = null;
			this.mBetButton.onClick.RemoveAllListeners();
			this.mBetButton = null;

			this.mFoldButton.onClick.RemoveListener (HandleFlodEvent);
			this.mFoldButton = null;

			this.mConvertButton.onClick.RemoveListener (HandleConvertEvent);
			this.mConvertButton = null;
			this.mCoinInButton.onClick.RemoveListener (HandleConvertEvent);
			this.mCoinInButton = null;

			this.mCrditAsCoinButton.onClick.RemoveAllListeners();
			this.mCrditAsCoinButton = null;

			this.mCoinOutButton.onClick.RemoveListener (HandleCoinOutEvent);
			this.mCoinOutButton = null;

			ChangeCardAsBetBtnClick (null);
			this.mCardAsBetButton = null;
			this.mLogoAsBetButton = null;
			this.mCashRefreshButton.onClick.RemoveAllListeners();
			this.mCashRefreshButton = null;
		}

		/// <summary>
		/// Handles the flod event.
		/// </summary>
		private void HandleFlodEvent()
		{
			// Fold passes 1 to SendBet; a false result shows the no-chips tip instead of playing
			// the fold sound.
			if (UIGame6Root.GetInstance().SendBet(1) == true) {
				SoundManager.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_GAME_FOLD));
			}
			else{
				UIGame6Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_INFO_NOCHIPS));
			}
		}

		/// <summary>
		/// Handles the bet event.
		/// </summary>
		private void HandleBetEvent()
		{
			// Bet passes 5 to SendBet and handles its result the same way fold does.
			if (UIGame6Root.GetInstance().SendBet(5) == true) {
				SoundManager.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_GAME_BET));			
			}
			else{
				UIGame6Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_INFO_NOCHIPS));
			}

		}

		/// <summary>
		/// Handles the save event.
		/// </summary>
		private void HandleSaveEvent()
		{
			SoundManager.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_CLICK));
			UIGame6Root.GetInstance().SendSave();
		}

		/// <summary>
		/// Handles the convert event.
		/// </summary>
		private void HandleConvertEvent()
		{
			SoundManager.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_CHIPS_REDEEM));
			// The convert, coin-in and credit buttons all request CallCoin(1), while coin-out
			// requests CallCoin(2).
			UIGame6Root.GetInstance().CallCoin(1);
		}

		/// <summary>
		/// Handles the coin out event.
		/// </summary>
		private void HandleCoinOutEvent()
		{
			SoundManager.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_CLICK));
			UIGame6Root.GetInstance().CallCoin(2);
		}

		/// <summary>
		/// Handles the full house open event.
		/// </summary>
		private void HandleFullHouseOpenEvent()
		{
			SoundManager.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_CLICK));
			UIGame6Root.GetInstance().OpenEditFulPage();
		}
		#endregion
		/// <summary>
		/// Shows the coin button.
		/// </summary>
		public void ShowCoinButton(bool isFly,bool NeedAni,int type)
		{
			mConvertButton.gameObject.SetActive(type!=0);
			mCoinInButton.gameObject.SetActive(type!=0);
			mCoinOutButton.gameObject.SetActive(type!=0);
			if (type == 1) {
				DoButtonLocalMovexX (0f,NeedAni, 0.0f, mConvertButton.gameObject);
				DoButtonLocalMovexX (0-mOffsetCount, NeedAni, 0.0f, mCoinInButton.gameObject, mCoinOutButton.gameObject);
			} else if (type == 2) {
				DoButtonLocalMovexX (0-mOffsetCount, NeedAni, 0.0f, mConvertButton.gameObject);
				DoButtonLocalMovexX (0f, NeedAni, 0.0f, mCoinInButton.gameObject, mCoinOutButton.gameObject);
			}
			else if(type == 3){
				DoButtonLocalMovexX (0 - mOffsetCount, NeedAni, 0.0f, mConvertButton.gameObject);
				DoButtonLocalMovexX (0f, NeedAni, 0.0f, mCoinInButton.gameObject, mCoinOutButton.gameObject);
				mCoinOutButton.gameObject.SetActive (false);
			} else {
				DoButtonLocalMovexX (0f,false, 0.0f, mConvertButton.gameObject,mCoinInButton.gameObject,mCoinOutButton.gameObject);

			}
		}

		/// <summary>
		/// Shows the fol button.
		/// </summary>
		public void ShowBetFoldButton(bool IsColorGray,bool NeedAni,bool IsShowBet = true,bool IsShowFold = true)
		{
				this.mBetButton.onClick.RemoveAllListeners ();
				this.mFoldButton.onClick.RemoveAllListeners ();
				ChangeCardAsBetBtnClick (null);
				this.IsShowBet = IsShowBet;
				this.IsShowFold = IsShowFold;
			float showBetOffsetX = 0.0f;
			showBetOffsetX = IsColorGray == true ? mOffsetCount : 0;
			if (IsColorGray == true) {
				Color tempColor = this.mBetButton.GetComponent<Image> ().color;
				Color tempTextColor = this.mBetButton.GetComponentInChildren<Text> ().color;
				this.mBetButton.GetComponent<Image> ().color = new Color (tempColor.r, tempColor.g, tempColor.b, 0.5f);
				this.mBetButton.GetComponentInChildren<Text> ().color = new Color (tempTextColor.r, tempTextColor.g, tempTextColor.b, 0.5f);

				tempColor = this.mFoldButton.GetComponent<Image> ().color;
				tempTextColor = this.mFoldButton.GetComponentInChildren<Text> ().color;
				this.mFoldButton.GetComponent<Image> ().color = new Color (tempColor.r, tempColor.g, tempColor.b, 0.5f);
				this.mFoldButton.GetComponentInChildren<Text> ().color = new Color (tempTextColor.r, tempTextColor.g, tempTextColor.b, 0.5f);
			} else {
				if (IsShowBet) {
					this.mBetButton.onClick.AddListener (HandleBetEvent);
					ChangeCardAsBetBtnClick (HandleBetEvent);
				}
				if (IsShowFold) {
					this.mFoldButton.onClick.AddListener (HandleFlodEvent);
				}
				Color tempColor = this.mBetButton.GetComponent<Image> ().color;
				Color tempTextColor = this.mBetButton.GetComponentInChildren<Text> ().color;
				this.mBetButton.GetComponent<Image> ().color = new Color (tempColor.r, tempColor.g, tempColor.b, IsShowBet?1f:0.5f);
				this.mBetButton.GetComponentInChildren<Text> ().color = new Color (tempTextColor.r, tempTextColor.g, tempTextColor.b,IsShowBet?1f:0.5f);

				tempColor = this.mFoldButton.GetComponent<Image> ().color;
				tempTextColor = this.mFoldButton.GetComponentInChildren<Text> ().color;
				this.mFoldButton.GetComponent<Image> ().color = new Color (tempColor.r, tempColor.g, tempColor.b,IsShowFold?1f:0.5f);
				this.mFoldButton.GetComponentInChildren<Text> ().color = new Color (tempTextColor.r, tempTextColor.g, tempTextColor.b,IsShowFold?1f:0.5f);
			}
		}

		/// <summary>
		/// Hides the bet button.
		/// </summary>
		public void HideBetButton()
		{
		}

		/// <summary>
		/// Hides the bet and fold buttons.
		/// </summary>
		public void HideBFButton()
		{
			// With every flag false, both buttons are dimmed and have no handlers, and IsShowBet
			// false also holds back any pending Update reveal.
			ShowBetFoldButton (false, false, false, false);
		}

		/// <summary>
		/// Shows the full house button as active or gray.
		/// </summary>
		/// <param name="isFly">If set to <c>true</c> the button is active.</param>
		public void ShowFulButton(bool isFly)
		{
			if (!isFly)
			{
				this.mFullHouseBtn.GetComponent<Image>().sprite = mGrayBtnSprite;
				this.mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);

			}
			else
			{
				this.mFullHouseBtn.GetComponent<Image>().sprite = mFULBtnSprite;
				this.mFullHouseBtn.onClick.AddListener(HandleFullHouseOpenEvent);
			}
			this.mCoinOutButton.gameObject.SetActive (isFly);
		}

		/// <summary>
		/// Changes the bet button event.
		/// </summary>
		private void ChangeBetButtonEvent(bool handle)
		{
			this.mBetButton.onClick.RemoveAllListeners ();
			if (handle)
			{
				this.mBetButton.onClick.AddListener (HandleBetEvent);
				ChangeCardAsBetBtnClick (HandleBetEvent);
			}
			else
			{
				this.mBetButton.onClick.AddListener (HandleSaveEvent);
				ChangeCardAsBetBtnClick (HandleSaveEvent);
			}
		}

		/// <summary>
		/// Destroies the gameobject.
		/// </summary>
		private void DestoryGameObject()
		{
			this.mCoinBtnRoot = null;
			this.mBetFoldRoot = null;
			this.mFullCahRoot = null;
		}

		/// <summary>
		/// Destroies the animator.
		/// </summary>
		private void DestoryAnimator()
		{
			this.mBetAni = null;
			this.mFoldAni = null;
		}

		/// <summary>
		/// Sets the game start.
		/// </summary>
		public void SetGameStart()
		{
		}
		/// <summary>
		/// Listeners are detached first, then the root object references are cleared.
		/// </summary>
		void OnDestroy () {
			RemoveButtonListener ();
			DestoryGameObject ();
		}
	}
}
