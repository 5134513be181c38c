/*
 * Drives a bank panel with a withdraw tab and a history tab: tab taps and refreshes send bank
 * queries through LobbyManager, and the replies come back through GlobalEventNotify events 20 and
 * 21. The handlers for those events fill either the withdraw form or the history list and show
 * only that page. The withdraw reply is cached so that a later submit can be checked against its
 * balance. OpenBankPage must run for the events to be received, and OnDestroy unregisters them.
 */
using ClientProto;
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIBankGartaroPage : MonoBehaviour
{
	/// <summary>
	/// Passed to every QueryBankList call together with tbcode; both are set by OpenBankPage.
	/// </summary>
	protected bool isLobby = true;

	protected string tbcode = string.Empty;

	[SerializeField]
	protected Button mBackButton;

	[SerializeField]
	protected Button[] mBankTapArray;

	[SerializeField]
	protected GameObject mWithdrawPage;

	[SerializeField]
	protected GameObject mHistoryPage;

	[SerializeField]
	protected UITakeCoinInputNumPage mInputNumPage;

	[SerializeField]
	protected Button mWithdrawSubmit;

	[SerializeField]
	protected Text mWithdrawBalance;

	[SerializeField]
	protected InputField mWithdrawPassword;

	[SerializeField]
	protected Text mWithdrawAmount;

	/// <summary>
	/// Last withdraw query reply, stored by handleQueryWithdraw; the submit handler compares the
	/// requested amount with its balance.
	/// </summary>
	protected SC_CMD_QUERY_BANK_WITHDRAW mQueryWithdrawCache;

	[SerializeField]
	protected GameObject mHistoryItemTemplate;

	[SerializeField]
	protected GameObject mHistoryItemContent;

	[SerializeField]
	protected Button mHistoryRefreshBtn;

	protected string mDepositValueCache = string.Empty;

	protected string mWithdrawValueCache = string.Empty;

	/// <summary>
	/// Minimum number of seconds between two withdraw submits, enforced by TimeCountdown.
	/// </summary>
	protected long m_LIntervalsTime = 60L;

	protected virtual void OnEnable()
	{
		for (Transform transform = base.transform.parent; transform != null; transform = transform.parent)
		{
			UnityEngine.Debug.LogError((object)("parent:" + transform.name));
		}
		// Added here and removed in OnDisable, so each enable and disable cycle leaves exactly one
		// handler on each button.
		mBackButton.onClick.AddListener(OnCloseBtnPress);
		UnityEngine.Debug.LogError((object)"addClick");
		for (int i = 0; i < mBankTapArray.Length; i++)
		{
			EventTriggerListener.Get(mBankTapArray[i].gameObject).onClick += OnGetOrDepositOrDespoitRecordTap;
		}
	}

	protected virtual void Start()
	{
		mHistoryRefreshBtn.onClick.AddListener(OnRefreshBtnPress);
		((Component)((Component)mWithdrawAmount).transform.parent).GetComponent<Button>().onClick.AddListener(OnWithdrawAmountFieldClick);
		mWithdrawSubmit.onClick.AddListener(OnWithdrawSubmitBtnClick);
		// The first query at startup uses type 2, the same type a tab named "1" requests. Values
		// set by OpenBankPage are used here only if it runs before Start.
		LMMonoSingleton<LobbyManager>.GetInstance().QueryBankList(2, isLobby, tbcode);
		mInputNumPage.Init();
	}

	private void OnWithdrawSubmitBtnClick()
	{
		string text = null;
		// Checks run in order and only the first failure sets text: empty amount, then an amount
		// that does not parse (Number returns -1), then an empty password.
		if (!CheckStringNotNull(mWithdrawAmount.text))
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_CHECK_STRING_NOT_NULL);
		}
		else if (Number(mWithdrawAmount.text) < 0)
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_CHECK_STRING_MUST_NUMBER);
		}
		else if (!CheckStringNotNull(mWithdrawPassword.text))
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocManager.Locs.LOGIN_PASSWORD) + LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_CHECK_STRING_NOT_NULL);
		}
		if (text == null)
		{
			long num = Number(mWithdrawAmount.text);
			// Example: with a cached balance of 500, an amount of "1,000" parses to 1000, so the
			// submit is rejected with an "amount > balance" tip.
			if (num > mQueryWithdrawCache.body.balance)
			{
				text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + " > " + LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BANK_WITHDRAW_BALANCE);
			}
			else if (TimeCountdown("TIME_CLICL_WITHDRAW_GARTARO"))
			{
				LMMonoSingleton<LobbyManager>.GetInstance().DoingWithdraw(num, mWithdrawPassword.text);
			}
		}
		if (text != null)
		{
			GameObject gameObject = MLPanelMgr.Show(MLPanelMgr.Tips, false);
			if ((bool)gameObject)
			{
				UITipsPage component = gameObject.GetComponent<UITipsPage>();
				if ((bool)component)
				{
					component.ShowTips(text, 1f);
				}
			}
		}
	}

	private void OnCloseBtnPress()
	{
		UnityEngine.Debug.Log((object)"关闭银行");
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
		MLPanelMgr.Close(MLPanelMgr.BankGartaro);
		LMMonoSingleton<LobbyManager>.GetInstance().OnBankPageClose();
	}

	/// <summary>
	/// The key stores the last accepted click as seconds counted from 1970-01-01 in the current
	/// clock's kind. The default "0" makes the first call pass. Example: stored 1000 and now 1070
	/// gives 70 &gt; 60, so the new time is saved and the method returns true. At 1050 the gap is
	/// 50, so a wait box is shown and the method returns false without updating the stored time.
	/// </summary>
	private bool TimeCountdown(string key)
	{
		long num = long.Parse(PlayerPrefs.GetString(key, "0"));
		DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind).AddSeconds((double)num);
		if (Convert.ToInt64((DateTime.Now - dateTime).TotalSeconds) > m_LIntervalsTime)
		{
			DateTime d = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind);
			long num2 = Convert.ToInt64((DateTime.Now - d).TotalSeconds);
			PlayerPrefs.SetString(key, num2.ToString());
			return true;
		}
		string content = "The interval between two clicks of the button is one minute.";
		GameObject gameObject = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
		if ((bool)gameObject)
		{
			UIMessageBoxPage component = gameObject.GetComponent<UIMessageBoxPage>();
			component.ShowMessageBox(MessageBoxType.enMessageBoxType_OK, "Please wait", content, CloseModalCanvas);
		}
		return false;
	}

	private static void CloseModalCanvas(MessageBoxResult err)
	{
		MLPanelMgr.Close(MLPanelMgr.MessageBox);
	}

	/// <summary>
	/// Callback for the withdraw notices; it only closes the message box.
	/// </summary>
	private void mQueryBankWithdrawBack(MessageBoxResult err)
	{
		MLPanelMgr.Close(MLPanelMgr.MessageBox);
	}

	private bool CheckStringNotNull(string mString)
	{
		if (mString == null)
		{
			return false;
		}
		if (mString.Trim().Length < 1)
		{
			return false;
		}
		return true;
	}

	protected virtual void OnDisable()
	{
		UnityEngine.Debug.LogError((object)"removeClick");
		mBackButton.onClick.RemoveListener(OnCloseBtnPress);
		for (int num = 0; num < mBankTapArray.Length; num++)
		{
			EventTriggerListener.Get(mBankTapArray[num].gameObject).onClick -= OnGetOrDepositOrDespoitRecordTap;
		}
	}

	protected virtual void OnDestroy()
	{
		mBackButton = null;
		mBankTapArray = null;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(20, handQueryBankEvent);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(21, insertBackEvent);
	}

	/// <summary>
	/// Trims the text and removes commas before parsing, so grouped text like "12,500" yields
	/// 12500. Any text that doesn't parse returns -1, which the submit check treats as invalid.
	/// </summary>
	private long Number(string str)
	{
		string str2 = str.Trim().Replace(",", string.Empty);
		long result = -1L;
		if (long.TryParse(str2, out result))
		{
			return result;
		}
		return result;
	}

	private bool IsNumber(string str)
	{
		string pattern = "^[0-9]+$";
		Regex regex = new Regex(pattern);
		return regex.IsMatch(str);
	}

	/// <summary>
	/// Sender is cast to QueryGroupResult. Only the first non-null part is handled, in the order
	/// withdraw, status, general bank. Deposit and bonus parts are logged only.
	/// </summary>
	protected void handQueryBankEvent(int eventid, object sender)
	{
		MLPanelMgr.Close(MLPanelMgr.Wait);
		QueryGroupResult messageHandle = (QueryGroupResult)sender;
		UnityEngine.Debug.LogError((object)("handQueryBankEvent" + (messageHandle.queryBankBonus != null) + ":" + (messageHandle.queryBankDeposit != null) + ":" + (messageHandle.queryBankWithdraw != null) + ":" + (messageHandle.queryBankStatus != null) + ":" + (messageHandle.queryBank != null)));
		if (messageHandle.queryBankWithdraw != null)
		{
			handleQueryWithdraw(messageHandle.queryBankWithdraw);
		}
		else if (messageHandle.queryBankStatus != null)
		{
			handleQueryHistory(messageHandle.queryBankStatus);
		}
		else if (messageHandle.queryBank != null)
		{
			handleQueryBankResult(messageHandle.queryBank);
		}
	}

	/// <summary>
	/// Only the withdraw result is acted on. On success, a success notice is shown and the history
	/// tab is re-selected so that a fresh query is sent. On failure, the server's errmsg is shown
	/// through GameManager, and text is left empty so no second box appears.
	/// </summary>
	protected virtual void insertBackEvent(int eventid, object sender)
	{
		MLPanelMgr.Close(MLPanelMgr.Wait);
		InsertGroupResult messageHandle = (InsertGroupResult)sender;
		string text = string.Empty;
		UnityEngine.Debug.LogError((object)string.Concat(new object[] { "insertBack:", messageHandle.insertBank, ":", messageHandle.doingDeposit, ":", messageHandle.doingWithdraw }));
		if (messageHandle.doingWithdraw != null)
		{
			if (messageHandle.doingWithdraw.body.result)
			{
				text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BANK_DOING_WITHDRAW_OK);
				OnGetOrDepositOrDespoitRecordTap(((Component)mBankTapArray[1]).gameObject, null);
			}
			else
			{
				text = string.Empty;
				GameManager.ShowMessage(messageHandle.doingWithdraw.body.errmsg, GameManager.MessageType.enType_Box, string.Empty);
			}
		}
		if (!string.IsNullOrEmpty(text))
		{
			GameObject gameObject = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
			if ((bool)gameObject)
			{
				UIMessageBoxPage component = gameObject.GetComponent<UIMessageBoxPage>();
				if ((bool)component)
				{
					component.ShowMessageBox(MessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE), text, mQueryBankWithdrawBack);
				}
			}
		}
	}

	private bool CheckPasswordLength(string mString, int passwordLength)
	{
		if (mString.Length == passwordLength)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// A general bank reply produces visible output only when its result is false; the server's
	/// error message is then shown.
	/// </summary>
	private void handleQueryBankResult(SC_CMD_QUERY_BANK body)
	{
		if (!body.body.result)
		{
			MLPanelMgr.Close(MLPanelMgr.Wait);
			GameManager.ShowMessage(body.body.errmsg, GameManager.MessageType.enType_Box, string.Empty);
		}
	}

	private void handleQueryWithdraw(SC_CMD_QUERY_BANK_WITHDRAW body)
	{
		// Stores the reply before any submit can read it, shows the formatted balance, clears both
		// inputs and makes the withdraw page the only visible page.
		ClearWithdrawInputs();
		mQueryWithdrawCache = body;
		mWithdrawBalance.text = MoneyUtil.FormatMoney(body.body.balance);
		mWithdrawPassword.text = string.Empty;
		mWithdrawAmount.text = string.Empty;
		mWithdrawPage.gameObject.SetActive(true);
		mHistoryPage.gameObject.SetActive(false);
	}

	private void handleQueryHistory(SC_CMD_QUERY_BANK_STATUS body)
	{
		// Old rows are removed before the new ones are built. An empty trans array leaves the list
		// empty, but the history page is still shown.
		ClearAllHistory();
		GameObject gameObject = null;
		for (int i = 0; i < body.body.trans.Length; i++)
		{
			// Each row is a clone of the template under the content object. The clone must have
			// children named time, depositWithdraw, amount and status, each with a Text component.
			gameObject = UnityEngine.Object.Instantiate<GameObject>(mHistoryItemTemplate);
			gameObject.SetActive(true);
			gameObject.transform.SetParent(mHistoryItemContent.transform);
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.Find("time").GetComponent<Text>().text = body.body.trans[i].time;
			gameObject.transform.Find("depositWithdraw").GetComponent<Text>().text = body.body.trans[i].ket;
			gameObject.transform.Find("amount").GetComponent<Text>().text = body.body.trans[i].nominal;
			gameObject.transform.Find("status").GetComponent<Text>().text = body.body.trans[i].status;
		}
		mWithdrawPage.gameObject.SetActive(false);
		mHistoryPage.gameObject.SetActive(true);
	}

	private void ClearWithdrawInputs()
	{
		mWithdrawBalance.text = string.Empty;
		mWithdrawPassword.text = string.Empty;
		mWithdrawAmount.text = string.Empty;
	}

	private void OnRefreshBtnPress()
	{
		// Refresh re-selects the second tab, which re-highlights it and sends its query again.
		OnGetOrDepositOrDespoitRecordTap(((Component)mBankTapArray[1]).gameObject, null);
	}

	private void OnInputFinish(long value)
	{
		// The formatted value goes into the label, and Number strips commas from it before
		// parsing.
		mWithdrawAmount.text = MoneyUtil.FormatMoney(value);
	}

	private void OnWithdrawAmountFieldClick()
	{
		// The callback is reassigned on every open, so the input pad always reports back to this
		// page.
		mInputNumPage.onInputOk = OnInputFinish;
		mInputNumPage.OpenPage();
		((Component)mInputNumPage).gameObject.SetActive(true);
	}

	/// <summary>
	/// b and c become isLobby and tbcode for later queries. When a is true, both tabs, the tab
	/// bar's background image and the submit button are hidden. This is also where the reply
	/// listeners are registered.
	/// </summary>
	public virtual void OpenBankPage(bool a, bool b = true, string c = "")
	{
		UnityEngine.Debug.LogError((object)"OpenBankPage");
		isLobby = b;
		tbcode = c;
		if (a)
		{
			((Component)mBankTapArray[0]).gameObject.SetActive(false);
			((Component)mBankTapArray[1]).gameObject.SetActive(false);
			((Behaviour)((Component)((Component)mBankTapArray[0]).transform.parent).GetComponent<Image>()).enabled = false;
			((Component)mWithdrawSubmit).gameObject.SetActive(false);
		}
		LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(20, handQueryBankEvent);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(21, insertBackEvent);
	}

	/// <summary>
	/// Shows a notice box with the localized notice title and the given text as its message;
	/// closing it only closes the box.
	/// </summary>
	private void OkWithdraw(string title)
	{
		string content = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE);
		GameObject gameObject = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
		if ((bool)gameObject)
		{
			UIMessageBoxPage component = gameObject.GetComponent<UIMessageBoxPage>();
			if ((bool)component)
			{
				component.ShowMessageBox(MessageBoxType.enMessageBoxType_OK, content, title, mQueryBankWithdrawBack);
			}
		}
	}

	/// <summary>
	/// The tab's GameObject name must parse as an integer: a tab named "0" requests type 1, and one
	/// named "1" requests type 2. Every sibling tab first has its Image hidden and its Text turned
	/// black, and then the tapped tab gets its Image shown and its Text turned white.
	/// </summary>
	private void OnGetOrDepositOrDespoitRecordTap(GameObject go, PointerEventData eventData)
	{
		UnityEngine.Debug.Log((object)"银行切页");
		int num = int.Parse(go.name);
		Transform parent = go.transform.parent;
		for (int i = 0; i < parent.childCount; i++)
		{
			GameObject gameObject = ((Component)parent.GetChild(i).Find("Image")).gameObject;
			if (gameObject != null)
			{
				gameObject.SetActive(false);
			}
			GameObject gameObject2 = ((Component)parent.GetChild(i).Find("Text")).gameObject;
			if (gameObject2 != null)
			{
				Text component = gameObject2.GetComponent<Text>();
				if (component != null)
				{
					((Graphic)component).color = Color.black;
				}
			}
		}
		GameObject gameObject3 = ((Component)go.transform.Find("Image")).gameObject;
		if (gameObject3 != null)
		{
			gameObject3.SetActive(true);
		}
		GameObject gameObject4 = ((Component)go.transform.Find("Text")).gameObject;
		if (gameObject4 != null)
		{
			Text component2 = gameObject4.GetComponent<Text>();
			if (component2 != null)
			{
				((Graphic)component2).color = Color.white;
			}
		}
		LMMonoSingleton<LobbyManager>.GetInstance().QueryBankList(1 + num, isLobby, tbcode);
	}

	/// <summary>
	/// Returns yyyy-MM-dd only when the string both parses as a date and contains a d/m/yyyy-style
	/// slash pattern; otherwise it returns null.
	/// </summary>
	public string DateTimeConvert(string dateStr)
	{
		if (DateTime.TryParse(dateStr, out var result))
		{
			string pattern = "(\\d{1,2})/(\\d{1,2})/(\\d{4})";
			Regex regex = new Regex(pattern);
			if (regex.IsMatch(dateStr))
			{
				return result.ToString("yyyy-MM-dd");
			}
			return null;
		}
		return null;
	}

	private void ClearAllHistory()
	{
		// Walks the children from last to first by index, destroying each one.
		for (int num = mHistoryItemContent.transform.childCount - 1; num >= 0; num--)
		{
			UnityEngine.Object.Destroy(((Component)mHistoryItemContent.transform.GetChild(num)).gameObject);
		}
	}
}
