/*
 * Drives one bet row of a lottery screen. The player picks one of two type toggles and types an
 * amount on the pay-bet button, and the row turns that amount into a discount and a subtotal and
 * can build a LotteryProto.oneBet from it. State is shared across the methods: the typed digits
 * (curBet), the chosen toggle (typeLast), the multiplier, the two odds and the room discount. Call
 * SetItemId or SetItemIndex before SetOdds or SetRoomOdds, because the row index's parity decides
 * which bet-type codes apply. InputKey and InputDigit run the same steps, as do several other
 * pairs here.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Game11Item : MonoBehaviour
{
	/// <summary>
	/// SelectType calls writeOdds with no null check, so a handler must be assigned before any type
	/// toggle is clicked.
	/// </summary>
	public delegate void WriteOddsHandler();

	public Game11Item.WriteOddsHandler writeOdds;

	[SerializeField]
	private Button[] toogleType;

	[SerializeField]
	private Text[] txtOdds;

	[SerializeField]
	private Text txtDiscount;

	[SerializeField]
	private Text txtSubtotal;

	[SerializeField]
	private Button payBet;

	/// <summary>
	/// Holds the typed digits. The input methods never let it start with 0 and cap its length at
	/// UIGame40Root betCount. Empty means no amount.
	/// </summary>
	private string curBet = string.Empty;

	/// <summary>
	/// Is -1 when no type is chosen, otherwise 0 or 1 for the selected toggle.
	/// </summary>
	private int typeLast = -1;

	[HideInInspector]
	public int curItemId;

	/// <summary>
	/// Is the button that shows typed digits. While it is null, input updates only curBet, and the
	/// totals and labels stay as they are.
	/// </summary>
	private GameObject curBtn;

	/// <summary>
	/// Is in ten-thousandths: CalculateTotals divides it by 10000, so 500 means a 5% discount.
	/// </summary>
	private int curDisNum;

	private int multiple;

	/// <summary>
	/// Is the server odds divided by 10000, so a raw 19500 is stored as 1.95.
	/// </summary>
	private float oddsN;

	private float oddsO;

	/// <summary>
	/// discN and subtoN hold the last results of CalculateTotals. Their getters truncate them to
	/// long.
	/// </summary>
	private float discN;

	private float subtoN;

	/// <summary>
	/// Multiplies the parsed digits by multiple, so "25" with multiple 10 returns 250.
	/// </summary>
	public int GetBetAmount()
	{
		if (curBet == string.Empty)
		{
			return 0;
		}
		return int.Parse(curBet) * multiple;
	}

	/// <summary>
	/// Even row indexes map typeLast to 703 or 704, and odd ones map it to 701 or 702. For example,
	/// row 1 with typeLast 1 gives 702.
	/// </summary>
	public int GetCurrentBetType()
	{
		if (typeLast == -1)
		{
			return -1;
		}
		if (curItemId % 2 == 0)
		{
			return typeLast + 703;
		}
		return typeLast + 701;
	}

	public long GetDiscount()
	{
		return (long)discN;
	}

	/// <summary>
	/// A digit of -1 deletes the last character. A 0 typed into an empty amount is ignored, which
	/// prevents leading zeros, and digits beyond betCount are dropped. If a button is focused, the
	/// totals and its label are refreshed; if the amount becomes empty, the flashing placeholder
	/// starts again.
	/// </summary>
	public void InputKey(int digit)
	{
		if (digit == -1)
		{
			if (curBet != string.Empty)
			{
				curBet = curBet.Substring(0, curBet.Length - 1);
			}
		}
		else if (curBet == string.Empty && digit != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
		{
			curBet = string.Concat(curBet, digit);
		}
		else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
		{
			curBet = string.Concat(curBet, digit);
		}
		if (curBtn != null)
		{
			if (curBet != string.Empty)
			{
				CalculateTotals((float)curDisNum, int.Parse(curBet));
				// Stopping by name works because LoopFlash is always started by its name string.
				StopCoroutine("LoopFlash");
				curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
				curBtn.transform.Find("TextS").gameObject.SetActive(false);
				curBtn.transform.Find("TextNum").gameObject.SetActive(true);
			}
			else
			{
				StartCoroutine("LoopFlash");
				curBtn.transform.Find("TextNum").gameObject.SetActive(false);
				CalculateTotals(0f, 0);
			}
		}
	}

	/// <summary>
	/// Restores the large font that the "-" placeholder uses. SetOdds switches to the smaller
	/// numeric size.
	/// </summary>
	public void ClearOdds()
	{
		txtOdds[0].text = "-";
		txtOdds[1].text = "-";
		txtOdds[0].fontSize = 68;
		txtOdds[1].fontSize = 68;
	}

	public void SetItemId(int id)
	{
		curItemId = id;
		// Shows the title as a 1-based number, so id 0 displays "1.".
		transform.Find("TextTitle").GetComponent<Text>().text = curItemId + 1 + ".";
	}

	/// <summary>
	/// Switches the root to bet input mode, resets the focus visuals, and then either shows the
	/// current amount or flashes the placeholder while the amount is empty.
	/// </summary>
	private void SelectBetButton(Transform button)
	{
		UIGame40Root.GetInstance().btnData = UIGame40Root.BtnType.bet;
		RefreshButtons(button);
		curBtn = button.gameObject;
		if (curBet != string.Empty)
		{
			button.Find("TextS").gameObject.SetActive(false);
			button.Find("TextNum").gameObject.SetActive(true);
		}
		else
		{
			StartCoroutine("LoopFlash");
			button.Find("TextNum").gameObject.SetActive(false);
		}
	}

	public void SetDiscount(LotteryProto.roomDisc disc)
	{
		curDisNum = disc.disc_normal;
	}

	/// <summary>
	/// Shows the "Texth" hint again only when a ButtonBet is left with no amount.
	/// </summary>
	public void DeselectButton()
	{
		if (curBtn != null)
		{
			StopCoroutine("LoopFlash");
			curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
			if (curBet == string.Empty && curBtn.name == "ButtonBet")
			{
				curBtn.transform.Find("TextS").gameObject.SetActive(false);
				curBtn.transform.Find("Texth").gameObject.SetActive(true);
			}
			curBtn = null;
		}
	}

	public void ClearSelection()
	{
		if (curBtn != null)
		{
			StopCoroutine("LoopFlash");
			curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
			if (curBet == string.Empty && curBtn.name == "ButtonBet")
			{
				curBtn.transform.Find("TextS").gameObject.SetActive(false);
				curBtn.transform.Find("Texth").gameObject.SetActive(true);
			}
			curBtn = null;
		}
	}

	public void SetRoomDiscount(LotteryProto.roomDisc disc)
	{
		curDisNum = disc.disc_normal;
	}

	/// <summary>
	/// Takes only the two entries matching this row's parity and ignores all other bet types. Raw
	/// odds are divided by 10000.
	/// </summary>
	public void SetOdds(LotteryProto.roomOdds[] odds)
	{
		if (curItemId % 2 == 0)
		{
			Debug.Log("当前为第一个预制体");
			foreach (LotteryProto.roomOdds roomOdds in odds)
			{
				if (roomOdds.betType == 703)
				{
					oddsN = (float)roomOdds.odds / 10000f;
					WriteAllCoinData.ShowCoinText(txtOdds[0], roomOdds.odds);
				}
				else if (roomOdds.betType == 704)
				{
					oddsO = (float)roomOdds.odds / 10000f;
					WriteAllCoinData.ShowCoinText(txtOdds[1], roomOdds.odds);
				}
			}
		}
		else
		{
			LotteryProto.roomOdds[] array2 = odds;
			foreach (LotteryProto.roomOdds roomOdds2 in array2)
			{
				if (roomOdds2.betType == 701)
				{
					oddsN = (float)roomOdds2.odds / 10000f;
					WriteAllCoinData.ShowCoinText(txtOdds[0], roomOdds2.odds);
				}
				else if (roomOdds2.betType == 702)
				{
					oddsO = (float)roomOdds2.odds / 10000f;
					WriteAllCoinData.ShowCoinText(txtOdds[1], roomOdds2.odds);
				}
			}
		}
		txtOdds[0].fontSize = 25;
		txtOdds[1].fontSize = 25;
	}

	/// <summary>
	/// Does nothing when the PlayerPrefs "Screen" value is 1. Otherwise it shows the odds of the
	/// chosen type in the parent text of txtOdds[0] and labels the type: 701 to 704 map to indexes
	/// 0 to 3 of GetTypeName.
	/// </summary>
	private void ShowBetInfo(bool show, double rate = 0.0)
	{
		if (PlayerPrefs.GetInt("Screen") != 1)
		{
			txtDiscount.gameObject.SetActive(show);
			txtSubtotal.gameObject.SetActive(show);
			txtOdds[0].transform.parent.gameObject.SetActive(show);
			transform.Find("TextType").gameObject.SetActive(show);
			if (GetBetType() == 701 || GetBetType() == 703)
			{
				WriteAllCoinData.ShowCoinText(txtOdds[0].transform.parent.GetComponent<Text>(), (int)(oddsN * 10000f));
			}
			else
			{
				WriteAllCoinData.ShowCoinText(txtOdds[0].transform.parent.GetComponent<Text>(), (int)(oddsO * 10000f));
			}
			// With no type chosen, GetBetType returns -1, so num becomes 0 and GetTypeName(-701)
			// returns an empty string.
			int num = ((GetBetType() > 0) ? GetBetType() : 0);
			transform.Find("TextType").GetComponent<Text>().text = GetTypeName(num - 701);
		}
	}

	public int GetBetType()
	{
		if (typeLast == -1)
		{
			return -1;
		}
		if (curItemId % 2 == 0)
		{
			return typeLast + 703;
		}
		return typeLast + 701;
	}

	private void OnPayBetClick()
	{
		SelectBetButton(payBet.transform);
	}

	/// <summary>
	/// Receives null from SelectType. In that case focus moves to the root's send/confirm button
	/// and the pay button loses its highlight, with its hint shown again if no amount is entered.
	/// </summary>
	private void RefreshButtons(Transform button)
	{
		StopCoroutine("LoopFlash");
		payBet.transform.Find("TextS").gameObject.SetActive(false);
		// Focus is cleared across the whole root before this row is marked as the current bet
		// option.
		UIGame40Root.GetInstance().ClearAllFocus();
		UIGame40Root.GetInstance().SetCurSetBetOption(curItemId);
		if (button != null && button.name == "ButtonBet")
		{
			UIGame40Root.GetInstance().SetSelfBtnElsefocus();
			button.Find("ImageBg").gameObject.SetActive(true);
			button.Find("Texth").gameObject.SetActive(false);
		}
		else
		{
			UIGame40Root.GetInstance().SetSendSureBtnfocus();
			payBet.transform.Find("ImageBg").gameObject.SetActive(false);
			if (curBet == string.Empty)
			{
				payBet.transform.Find("Texth").gameObject.SetActive(true);
			}
		}
	}

	public void InputDigit(int digit)
	{
		if (digit == -1)
		{
			if (curBet != string.Empty)
			{
				curBet = curBet.Substring(0, curBet.Length - 1);
			}
		}
		else if (curBet == string.Empty && digit != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
		{
			curBet = curBet + digit;
		}
		else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
		{
			curBet = curBet + digit;
		}
		if (curBtn != null)
		{
			if (curBet != string.Empty)
			{
				CalculateTotals(curDisNum, int.Parse(curBet));
				StopCoroutine("LoopFlash");
				curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
				curBtn.transform.Find("TextS").gameObject.SetActive(false);
				curBtn.transform.Find("TextNum").gameObject.SetActive(true);
			}
			else
			{
				StartCoroutine("LoopFlash");
				curBtn.transform.Find("TextNum").gameObject.SetActive(false);
				CalculateTotals(0f, 0);
			}
		}
	}

	public void SetItemIndex(int id)
	{
		curItemId = id;
		transform.Find("TextTitle").GetComponent<Text>().text = curItemId + 1 + ".";
	}

	/// <summary>
	/// Removes the listeners added in OnEnable, so that each enable does not add duplicate
	/// handlers.
	/// </summary>
	private void OnDisable()
	{
		for (int i = 0; i < toogleType.Length; i++)
		{
			toogleType[i].onClick.RemoveAllListeners();
		}
		payBet.onClick.RemoveAllListeners();
	}

	/// <summary>
	/// curBet must not be empty, because long.Parse throws a FormatException on an empty string.
	/// roomType is curGameId when that is 4 or more, and otherwise falls back to speace4D.
	/// </summary>
	public LotteryProto.oneBet BuildBet()
	{
		LotteryProto.oneBet oneBet = new LotteryProto.oneBet();
		oneBet.countryType = UIGame40Root.GetInstance().curCountryId;
		if (UIGame40Root.GetInstance().curGameId >= 4)
		{
			oneBet.roomType = UIGame40Root.GetInstance().curGameId;
		}
		else
		{
			oneBet.roomType = UIGame40Root.GetInstance().speace4D;
		}
		oneBet.betType = GetBetType();
		oneBet.betNumber = "0";
		oneBet.betJetton = long.Parse(curBet) * multiple;
		oneBet.betType_2 = 0;
		return oneBet;
	}

	public long GetDiscountAmount()
	{
		return (long)discN;
	}

	public void ResetOdds()
	{
		txtOdds[0].text = "-";
		txtOdds[1].text = "-";
		txtOdds[0].fontSize = 68;
		txtOdds[1].fontSize = 68;
	}

	private void OnEnable()
	{
		for (int i = 0; i < toogleType.Length; i++)
		{
			// Copies the loop variable so each closure keeps its own index.
			int index = i;
			toogleType[i].onClick.AddListener(delegate
			{
				SelectType(index);
			});
		}
		payBet.onClick.AddListener(OnPayBetClick);
	}

	/// <summary>
	/// Clears the selection, the amount and the totals. Multiplier, odds, discount rate and row
	/// index are kept.
	/// </summary>
	public void ResetItem()
	{
		for (int i = 0; i < toogleType.Length; i++)
		{
			toogleType[i].transform.Find("Image").gameObject.SetActive(false);
		}
		payBet.transform.Find("ImageBg").gameObject.SetActive(false);
		payBet.transform.Find("TextS").gameObject.SetActive(false);
		payBet.transform.Find("TextNum").gameObject.SetActive(false);
		payBet.transform.Find("Texth").gameObject.SetActive(true);
		HideTotals();
		curBtn = null;
		curBet = string.Empty;
		typeLast = -1;
		discN = 0f;
		subtoN = 0f;
	}

	public void HideDiscount()
	{
		transform.Find("TextDis").GetComponent<Text>().enabled = false;
		transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
		transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
		transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
		ShowBetInfo(false, 0.0);
	}

	/// <summary>
	/// Runs a 2.1-second blink (0.7 s off, 0.7 s on, 0.7 s off) and restarts itself by name, so
	/// StopCoroutine("LoopFlash") ends the chain. curBtn must stay non-null while it runs.
	/// </summary>
	private IEnumerator LoopFlash()
	{
		yield return new WaitForSeconds(0.7f);
		curBtn.transform.Find("TextS").gameObject.SetActive(true);
		yield return new WaitForSeconds(0.7f);
		curBtn.transform.Find("TextS").gameObject.SetActive(false);
		yield return new WaitForSeconds(0.7f);
		StartCoroutine("LoopFlash");
	}

	/// <summary>
	/// Recomputes the totals after the odds, the discount or the multiplier change, using zero when
	/// no amount is entered.
	/// </summary>
	public void UpdateTotals()
	{
		if (curBet != string.Empty)
		{
			CalculateTotals((float)curDisNum, int.Parse(curBet));
		}
		else
		{
			CalculateTotals(0f, 0);
		}
	}

	public void SetRoomOdds(LotteryProto.roomOdds[] odds)
	{
		if (curItemId % 2 == 0)
		{
			Debug.Log("当前为第一个预制体");
			foreach (LotteryProto.roomOdds roomOdds in odds)
			{
				if (roomOdds.betType == 703)
				{
					oddsN = (float)roomOdds.odds / 10000f;
					WriteAllCoinData.ShowCoinText(txtOdds[0], roomOdds.odds);
				}
				else if (roomOdds.betType == 704)
				{
					oddsO = (float)roomOdds.odds / 10000f;
					WriteAllCoinData.ShowCoinText(txtOdds[1], roomOdds.odds);
				}
			}
		}
		else
		{
			LotteryProto.roomOdds[] array2 = odds;
			foreach (LotteryProto.roomOdds roomOdds2 in array2)
			{
				if (roomOdds2.betType == 701)
				{
					oddsN = (float)roomOdds2.odds / 10000f;
					WriteAllCoinData.ShowCoinText(txtOdds[0], roomOdds2.odds);
				}
				else if (roomOdds2.betType == 702)
				{
					oddsO = (float)roomOdds2.odds / 10000f;
					WriteAllCoinData.ShowCoinText(txtOdds[1], roomOdds2.odds);
				}
			}
		}
		txtOdds[0].fontSize = 25;
		txtOdds[1].fontSize = 25;
	}

	public void SetMultiplier(int value)
	{
		multiple = value;
	}

	private void Update()
	{
	}

	/// <summary>
	/// Multiplies the amount by multiple and applies the discount rate. Even bet types (702 and
	/// 704) use oddsO, and odd ones, including -1 for no type, use oddsN. Negative odds enlarge the
	/// base to num*(1+|odds|). For example, num 100, odds -0.5 and discount 1000 give a base of
	/// 150, a discount of 15 and a subtotal of 135; with positive odds the result is a discount of
	/// 10 and a subtotal of 90.
	/// </summary>
	private void CalculateTotals(float discount, int amount)
	{
		float num = amount * multiple;
		discN = discount / 10000f;
		subtoN = 0f;
		if (GetBetType() % 2 == 0)
		{
			if (oddsO < 0f)
			{
				discN = (num * oddsO * -1f + num) * discN;
				subtoN = num * oddsO * -1f + num - discN;
			}
			else
			{
				discN = num * discN;
				subtoN = num - discN;
			}
		}
		else if (oddsN < 0f)
		{
			discN = (num * oddsN * -1f + num) * discN;
			subtoN = num * oddsN * -1f + num - discN;
		}
		else
		{
			discN = num * discN;
			subtoN = num - discN;
		}
		// Casting to int drops the fractional part before formatting.
		txtSubtotal.text = MoneyUtil.FormatMoney((int)subtoN);
		txtDiscount.text = MoneyUtil.FormatMoney((int)discN);
		// With no type chosen or a zero amount, the numbers are hidden and the hint texts are
		// shown instead.
		if (typeLast < 0 || amount == 0)
		{
			transform.Find("TextDis").GetComponent<Text>().enabled = false;
			transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
			transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
			transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
		}
		else
		{
			transform.Find("TextDis").GetComponent<Text>().enabled = true;
			transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
			transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
			transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
			ShowBetInfo(true, discount / 100f);
		}
	}

	/// <summary>
	/// Clicking the toggle that is already selected clears it; clicking the other one clears the
	/// first one's highlight. Focus is then reset and the writeOdds handler is notified.
	/// </summary>
	private void SelectType(int type)
	{
		for (int i = 0; i < 2; i++)
		{
			if (type == i)
			{
				if (typeLast == type)
				{
					typeLast = -1;
					toogleType[type].transform.Find("Image").gameObject.SetActive(false);
				}
				else
				{
					typeLast = type;
					toogleType[type].transform.Find("Image").gameObject.SetActive(true);
				}
			}
			else
			{
				toogleType[i].transform.Find("Image").gameObject.SetActive(false);
			}
		}
		RefreshButtons(null);
		writeOdds();
	}

	public LotteryProto.oneBet CreateBet()
	{
		LotteryProto.oneBet oneBet = new LotteryProto.oneBet();
		oneBet.countryType = UIGame40Root.GetInstance().curCountryId;
		if (UIGame40Root.GetInstance().curGameId >= 4)
		{
			oneBet.roomType = UIGame40Root.GetInstance().curGameId;
		}
		else
		{
			oneBet.roomType = UIGame40Root.GetInstance().speace4D;
		}
		oneBet.betType = GetBetType();
		oneBet.betNumber = "0";
		oneBet.betJetton = long.Parse(curBet) * multiple;
		oneBet.betType_2 = 0;
		return oneBet;
	}

	private void Start()
	{
		ShowBetInfo(false, 0.0);
	}

	public void SetMultiple(int value)
	{
		multiple = value;
	}

	public void RefreshTotals()
	{
		if (curBet != string.Empty)
		{
			CalculateTotals((float)curDisNum, int.Parse(curBet));
		}
		else
		{
			CalculateTotals(0f, 0);
		}
	}

	public int GetBetTotal()
	{
		if (curBet == string.Empty)
		{
			return 0;
		}
		return int.Parse(curBet) * multiple;
	}

	public void HideTotals()
	{
		transform.Find("TextDis").GetComponent<Text>().enabled = false;
		transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
		transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
		transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
		ShowBetInfo(false, 0.0);
	}

	public long GetSubtotal()
	{
		return (long)subtoN;
	}

	/// <summary>
	/// Any index outside 0 to 3 returns an empty string.
	/// </summary>
	private string GetTypeName(int type)
	{
		string result = string.Empty;
		switch (type)
		{
		case 0:
			result = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAMETYPE_Big);
			break;
		case 1:
			result = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAMETYPE_Small);
			break;
		case 2:
			result = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAMETYPE_ODD);
			break;
		case 3:
			result = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAMETYPE_Even);
			break;
		}
		return result;
	}

	public long GetSubtotalAmount()
	{
		return (long)subtoN;
	}

	public void ClearItem()
	{
		for (int i = 0; i < toogleType.Length; i++)
		{
			toogleType[i].transform.Find("Image").gameObject.SetActive(false);
		}
		payBet.transform.Find("ImageBg").gameObject.SetActive(false);
		payBet.transform.Find("TextS").gameObject.SetActive(false);
		payBet.transform.Find("TextNum").gameObject.SetActive(false);
		payBet.transform.Find("Texth").gameObject.SetActive(true);
		HideTotals();
		curBtn = null;
		curBet = string.Empty;
		typeLast = -1;
		discN = 0f;
		subtoN = 0f;
	}
}
