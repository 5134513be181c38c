/*
 * Numeric keypad panel for entering a chip amount. Init or Setup wires the digit buttons through
 * EventTriggerListener and the close, OK and delete buttons through onClick. OpenPage or ResetPage
 * then clears the typed value. Each digit press appends to mNowNum, delete drops its last digit,
 * and the text is redrawn from mNowNum after every change. OK hides the panel and passes the value
 * to onInputOk only when it is above zero; otherwise a tip is shown. Close hides the panel and
 * passes 0 to onInputClose. OnDestroy detaches the handlers and clears references.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game7
{
	public class UIGame7TableInputChips : MonoBehaviour
	{
		/// <summary>
		/// The long carries the entered amount for onInputOk; onInputClose is always given 0.
		/// </summary>
		public delegate void InputOk_Delegate(long a);

		public InputOk_Delegate onInputOk;

		public InputOk_Delegate onInputClose;

		[SerializeField]
		private Button mCloseBtn;

		[SerializeField]
		private Button mOkBtn;

		[SerializeField]
		private Button mDeleteBtn;

		[SerializeField]
		private Button[] mNumberButton;

		[SerializeField]
		private Text mNumText;

		/// <summary>
		/// The typed amount; 0 means nothing has been entered yet.
		/// </summary>
		private long mNowNum;

		/// <summary>
		/// Init and Setup do the same wiring; each call adds the handlers again, so calling both,
		/// or either twice, runs every handler once per call.
		/// </summary>
		public void Init()
		{
			for (int i = 0; i < mNumberButton.Length; i++)
			{
				EventTriggerListener.Get(((Component)mNumberButton[i]).gameObject).onClick += HandNumberEvent;
			}
			((UnityEvent)mCloseBtn.onClick).AddListener(HandCloseEvent);
			((UnityEvent)mOkBtn.onClick).AddListener(HandOKEvent);
			((UnityEvent)mDeleteBtn.onClick).AddListener(HandDeleteEvent);
			mNumText.text = string.Empty;
		}

		public void OpenPage()
		{
			mNowNum = 0L;
			SetNumShow();
		}

		private void Start()
		{
		}

		private void Update()
		{
		}

		public void Setup()
		{
			for (int i = 0; i < mNumberButton.Length; i++)
			{
				EventTriggerListener.Get(((Component)mNumberButton[i]).gameObject).onClick += HandNumberEvent;
			}
			((UnityEvent)mCloseBtn.onClick).AddListener(HandCloseEvent);
			((UnityEvent)mOkBtn.onClick).AddListener(HandOKEvent);
			((UnityEvent)mDeleteBtn.onClick).AddListener(HandDeleteEvent);
			mNumText.text = string.Empty;
		}

	    public void ResetPage()
	    {
	        this.mNowNum = 0L;
	        this.SetNumShow();
	    }

	    private void SetNumShow()
	    {
	        // Zero shows as blank rather than as a formatted 0.
	        if (this.mNowNum == 0)
	        {
	            this.mNumText.text = string.Empty;
	        }
	        else
	        {
	            this.mNumText.text = MoneyUtil.FormatMoney(this.mNowNum);
	        }
	    }

		private void HandCloseEvent()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetAssetAudioPath(DefaultAssetName.ROULETTE_CLICK2));
			base.gameObject.SetActive(false);
			if (this.onInputClose != null)
			{
				this.onInputClose(0L);
			}
		}

		private void HandDeleteEvent()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetAssetAudioPath(DefaultAssetName.ROULETTE_CLICK2));
			// Integer division drops the last digit: 1234 becomes 123, and 0 stays 0.
			mNowNum /= 10L;
			SetNumShow();
		}

		private void HandOKEvent()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetAssetAudioPath(DefaultAssetName.ROULETTE_CLICK2));
			// With zero, the panel stays open and the error tip shows for 2 seconds.
			if (mNowNum > 0)
			{
				base.gameObject.SetActive(false);
				if (onInputOk != null)
				{
					onInputOk(mNowNum);
				}
			}
			else
			{
				UIGame7Root.Instance.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME7_INPUT_ERROR), 2f);
			}
		}

	    private void OnDestroy()
	    {
	        ((UnityEvent)this.mCloseBtn.onClick).RemoveAllListeners();
	        ((UnityEvent)this.mOkBtn.onClick).RemoveAllListeners();
	        ((UnityEvent)this.mDeleteBtn.onClick).RemoveAllListeners();
	        for (int i = 0; i < this.mNumberButton.Length; i++)
	        {
	            // Setting onClick to null removes every handler on these listeners, not only
	            // HandNumberEvent.
	            EventTriggerListener.Get(this.mNumberButton[i].gameObject).onClick = null;
	        }
	        this.onInputOk = null;
	        this.onInputClose = null;
	        this.mCloseBtn = null;
	        this.mOkBtn = null;
	        this.mDeleteBtn = null;
	        this.mNumberButton = null;
	        this.mNumText = null;
	    }

		private void HandNumberEvent(GameObject a, UnityEngine.EventSystems.PointerEventData b)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetAssetAudioPath(DefaultAssetName.ROULETTE_CLICK2));
			// The limit counts characters of the shown text, so any characters FormatMoney adds
			// use up the 17 allowed before a digit can be added.
			if (mNumText.text.Length < 18)
			{
				// The digit comes from the button object's name, so each digit button must be
				// named with an integer; for example, "5" pressed with 12 entered gives 12 * 10 +
				// 5 = 125.
				int num = int.Parse(a.name);
				mNowNum = mNowNum * 10 + num;
				SetNumShow();
			}
		}
	}
}
