/*
 * Shows a jackpot winners list for one of two games, split into four win-type tabs. Awake fills
 * the labels, wires the buttons and subscribes HandleQueryJackpotWinList to global event 15.
 * Picking a game marks its button, shows the wait circle, stores the game in mENCurGame and asks
 * LobbyManager for the list. The reply comes back through the event handler, which stores
 * mShowData, rebuilds the tab labels for the stored game and shows tab 0. SetWinTypeStrs must run
 * before ChargeTapBarTextUI and SelectBar, since both index mWinTypeStrs.
 */
using ClientProto;
using UnityEngine;
using UnityEngine.UI;

public class UIJackpotPage : MonoBehaviour
{
	/// <summary>
	/// DEFAULT gets the same tab labels as TEXAS in SetWinTypeStrs.
	/// </summary>
	private enum EN_CUR_GAME
	{
		DEFAULT = 0,
		TEXAS = 1,
		DOMINO = 2
	}

	[SerializeField]
	private Button mBackButton;

	[SerializeField]
	private GameObject mWaitCircle;

	[SerializeField]
	private Transform[] mTapBar;

	/// <summary>
	/// Row slots; each needs "date", "name", "prize", "win" and "roomId" children holding a Text.
	/// </summary>
	[SerializeField]
	private Transform[] mContent;

	[SerializeField]
	private Button mTexasItemButton;

	[SerializeField]
	private Button mDuominoButton;

	private EN_CUR_GAME mENCurGame;

	private string[] mWinTypeStrs;

	/// <summary>
	/// Null until a reply arrives; initUI clears it again.
	/// </summary>
	private SC_CMD_QUERY_JACKPOT_WINLIST mShowData;

	private Color mBarTextChooseColor = new Color(1f, 1f, 1f, 1f);

	private Color mBarTextNotChooseColor = new Color(95f / 255f, 142f / 255f, 222f / 255f, 1f);

	private void Start()
	{
	}

	private void OnEnable()
	{
		// Added here and removed in OnDisable, so repeated enabling does not stack listeners.
		mBackButton.onClick.AddListener(HandleBackButtonClick);
	}

	private void OnDisable()
	{
		mBackButton.onClick.RemoveListener(HandleBackButtonClick);
	}

	private void OnDestroy()
	{
		mBackButton = null;
		// Removes the subscription made in Awake, so the handler lives as long as this object.
		LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(15, HandleQueryJackpotWinList);
	}

	public void HandleQueryJackpotWinList(int rspId, object rsp)
	{
		Debug.LogError("HandleQueryJackpotWinList");
		// The cast throws InvalidCastException if the event carries any other type.
		mShowData = ((GCRspQueryJackpotWinList)rsp).info;
		mWaitCircle.gameObject.SetActive(false);
		// Labels follow mENCurGame, which the click handlers set before sending the request.
		SetWinTypeStrs();
		ChargeTapBarTextUI();
		SelectBar(0);
	}

	private void HandleBackButtonClick()
	{
		Debug.Log("关闭 Jackpot");
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.CloseClick);
		MLPanelMgr.Close(MLPanelMgr.Jackpot);
	}

	private void Awake()
	{
		mTexasItemButton.gameObject.transform.Find("Value").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_TITLE);
		mDuominoButton.gameObject.transform.Find("Value").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5_TITLE);
		// Subscribed here rather than in OnEnable, so replies are handled even while the page is
		// disabled.
		LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(15, HandleQueryJackpotWinList);
		mTapBar[0].GetComponent<Button>().onClick.AddListener(SelectBar0);
		mTapBar[1].GetComponent<Button>().onClick.AddListener(SelectBar1);
		mTapBar[2].GetComponent<Button>().onClick.AddListener(SelectBar2);
		mTapBar[3].GetComponent<Button>().onClick.AddListener(SelectBar3);
		mTexasItemButton.onClick.AddListener(HandleTexasItemButtonClick);
		mDuominoButton.onClick.AddListener(HandleDominoItemButtonClick);
		SetWinTypeStrs();
		ChargeTapBarTextUI();
		ChargeItemButtonMarkUI(mTexasItemButton.gameObject);
	}

	private void SelectBar0()
	{
		SelectBar(0);
	}

	private void SelectBar1()
	{
		SelectBar(1);
	}

	private void SelectBar2()
	{
		SelectBar(2);
	}

	private void SelectBar3()
	{
		SelectBar(3);
	}

	/// <summary>
	/// Tab index barType selects the group whose jackPotType is barType + 1. bForceRefreshUI lets
	/// the tab highlight change when no data has arrived yet.
	/// </summary>
	private void SelectBar(int barType, bool bForceRefreshUI = false)
	{
		Debug.LogError("SelectBar：" + barType + ":" + mShowData);
		if (!bForceRefreshUI && mShowData == null)
		{
			return;
		}
		for (int i = 0; i < mTapBar.Length; i++)
		{
			Transform transform = mTapBar[i];
			if (i == barType)
			{
				transform.Find("Image").gameObject.SetActive(true);
				transform.Find("Text").GetComponent<Text>().color = mBarTextChooseColor;
			}
			else
			{
				transform.Find("Image").gameObject.SetActive(false);
				transform.Find("Text").GetComponent<Text>().color = mBarTextNotChooseColor;
			}
		}
		// Stops here when forced without data, after only the highlight has changed.
		if (mShowData == null)
		{
			return;
		}
		int num = 0;
		JackPotGroup jackPotGroup = null;
		if (mShowData.body != null && mShowData.body.jackpotGroupList != null)
		{
			// There is no break, so if several groups share a type, the last one is used.
			for (int j = 0; j < mShowData.body.jackpotGroupList.Length; j++)
			{
				if (mShowData.body.jackpotGroupList[j].jackPotType == barType + 1)
				{
					jackPotGroup = mShowData.body.jackpotGroupList[j];
					num = ((mShowData.body.jackpotGroupList[j].itemList != null) ? mShowData.body.jackpotGroupList[j].itemList.Length : 0);
				}
			}
		}
		int num2 = 0;
		string text = mWinTypeStrs[barType];
		if (jackPotGroup != null)
		{
			// The item list is read as a ring: nextSaveIndex - 1 is the newest entry, and rows go
			// backwards from it. With 5 items and nextSaveIndex 2, rows show indices 1, 0, 4, 3,
			// 2. With nextSaveIndex 0 the start wraps to 4.
			num2 = jackPotGroup.nextSaveIndex - 1;
			if (num2 < 0)
			{
				num2 = num - 1;
			}
		}
		for (int k = 0; k < mContent.Length; k++)
		{
			// Only as many rows as there are items get filled; the remaining rows are hidden.
			if (num > k)
			{
				JackPotItem jackPotItem = jackPotGroup.itemList[num2];
				mContent[k].Find("date").GetComponent<Text>().text = jackPotItem.date;
				mContent[k].Find("name").GetComponent<Text>().text = jackPotItem.name;
				// The prize column shows the tab's win-type label, not a field of the item.
				mContent[k].Find("prize").GetComponent<Text>().text = text;
				mContent[k].Find("win").GetComponent<Text>().text = jackPotItem.win.ToString();
				mContent[k].Find("roomId").GetComponent<Text>().text = jackPotItem.roomId.ToString();
				mContent[k].gameObject.SetActive(true);
				num2--;
				if (num2 < 0)
				{
					num2 = num - 1;
				}
			}
			else
			{
				mContent[k].gameObject.SetActive(false);
			}
		}
	}

	private void SetWinTypeStrs()
	{
		// A new array is built on each call; all four slots are filled on every path.
		mWinTypeStrs = new string[4];
		switch (mENCurGame)
		{
		case EN_CUR_GAME.TEXAS:
			mWinTypeStrs[0] = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_CARDTYPE_ROYAL_FLUSH);
			mWinTypeStrs[1] = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_CARDTYPE_STRAIGHT_FLUSH);
			mWinTypeStrs[2] = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_CARDTYPE_4KIND);
			mWinTypeStrs[3] = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_CARDTYPE_FULL_HOUSE);
			break;
		case EN_CUR_GAME.DOMINO:
			mWinTypeStrs[0] = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5_WIN_TYPE_SIX_GOD);
			mWinTypeStrs[1] = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
			mWinTypeStrs[2] = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5_WIN_TYPE_BIG_SERIES);
			mWinTypeStrs[3] = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
			break;
		default:
			mWinTypeStrs[0] = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_CARDTYPE_ROYAL_FLUSH);
			mWinTypeStrs[1] = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_CARDTYPE_STRAIGHT_FLUSH);
			mWinTypeStrs[2] = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_CARDTYPE_4KIND);
			mWinTypeStrs[3] = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_CARDTYPE_FULL_HOUSE);
			break;
		}
	}

	/// <summary>
	/// Clears the data, highlights tab 0 with nothing to show, hides every row and shows the wait
	/// circle until the reply arrives.
	/// </summary>
	private void initUI()
	{
		Debug.LogError("initUI");
		mShowData = null;
		SelectBar(0, true);
		for (int i = 0; i < mContent.Length; i++)
		{
			mContent[i].gameObject.SetActive(false);
		}
		mWaitCircle.gameObject.SetActive(true);
	}

	public void HandleBackButtonClickTmp()
	{
		initUI();
		// Texas is set before the request so the reply's labels match it.
		mENCurGame = EN_CUR_GAME.TEXAS;
		ChargeItemButtonMarkUI(mTexasItemButton.gameObject);
		LMMonoSingleton<LobbyManager>.GetInstance().GetJackpotWinList("4");
	}

	private void ChargeTapBarTextUI()
	{
		// Assumes mWinTypeStrs has been built and is at least as long as mTapBar.
		for (int i = 0; i < mTapBar.Length; i++)
		{
			mTapBar[i].Find("Text").GetComponent<Text>().text = mWinTypeStrs[i];
		}
	}

	private void HandleTexasItemButtonClick()
	{
		doTexasButtonClick(mTexasItemButton.gameObject);
	}

	private void HandleDominoItemButtonClick()
	{
		doDominoButtonClick(mDuominoButton.gameObject);
	}

	private void doTexasButtonClick(GameObject go)
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.UIOpen);
		ChargeItemButtonMarkUI(go);
		// The wait circle stays on until HandleQueryJackpotWinList hides it.
		mWaitCircle.gameObject.SetActive(true);
		// Must be set before the request so SetWinTypeStrs in the reply handler picks the Texas
		// labels.
		mENCurGame = EN_CUR_GAME.TEXAS;
		LMMonoSingleton<LobbyManager>.GetInstance().GetJackpotWinList("4");
	}

	private void doDominoButtonClick(GameObject go)
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.UIOpen);
		ChargeItemButtonMarkUI(go);
		mWaitCircle.gameObject.SetActive(true);
		// Set before the request so the reply handler builds the domino labels.
		mENCurGame = EN_CUR_GAME.DOMINO;
		LMMonoSingleton<LobbyManager>.GetInstance().GetJackpotWinList("5");
	}

	private void ChargeItemButtonMarkUI(GameObject target)
	{
		// Any target other than the Texas button marks the domino button, so exactly one mark is
		// shown.
		if (target == mTexasItemButton.gameObject)
		{
			mTexasItemButton.transform.Find("Mark").gameObject.SetActive(true);
			mDuominoButton.transform.Find("Mark").gameObject.SetActive(false);
		}
		else
		{
			mTexasItemButton.transform.Find("Mark").gameObject.SetActive(false);
			mDuominoButton.transform.Find("Mark").gameObject.SetActive(true);
		}
	}
}
