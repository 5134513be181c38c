/*
 * Handles one numbered bet row: the player types a stake digit by digit, and the row multiplies it
 * by a multiplier and applies a discount rate given out of 10000. It shows the resulting discount
 * and subtotal, then packs the stake into a LotteryProto.oneBet. The UIGame40Root singleton
 * supplies shared state: the digit limit, the country and room ids, and which row is the current
 * bet option. A typical sequence is SetItemId, SetMultiplier and SetDiscount, then key input while
 * the row is selected, then BuildBet, and ClearItem to reset. Several short-named public methods
 * repeat the bodies of the named ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game6Item : MonoBehaviour
{
    [SerializeField]
    private Text numsTit;
    [SerializeField]
    private Text numsBtn;
    [SerializeField]
    private Text txtOdds;
    [SerializeField]
    private Text txtDiscount;
    [SerializeField]
    private Text txtSubtotal;
    [SerializeField]
    private Button payBet;

    [HideInInspector]
    public int curItemId = 0;

    private int curLuckNum = 0;
    /// <summary>
    /// The stake as typed digits. Empty means no stake, and it never starts with 0 because the
    /// first digit may not be 0.
    /// </summary>
    private string curBet = string.Empty;
    private int targetLuckNum = 9;
    private string numType = string.Empty;
    /// <summary>
    /// Discount rate out of 10000, taken from roomDisc.disc_normal; 500 means 5%.
    /// </summary>
    private float curDisNum = 0;
    /// <summary>
    /// Multiplier applied to the typed stake in every amount; ClearItem does not reset it.
    /// </summary>
    private int multiple = 0;
    LotteryProto.roomDisc discT = new LotteryProto.roomDisc();

    /// <summary>
    /// Gross stake before discount, or 0 with no stake. Example: curBet "25" with multiple 3 gives
    /// 75.
    /// </summary>
    public int GetBetAmount()
    {
        if (curBet == string.Empty) return 0;
        return int.Parse(curBet) * multiple;
    }

    /// <summary>
    /// Discount amount, truncated toward zero: stake 25, multiple 3 and curDisNum 500 give 75 *
    /// 0.05 = 3.75, which becomes 3. Needs a typed stake, since there is no empty check before
    /// int.Parse.
    /// </summary>
    public long iaw()
    {
        return (long)(int.Parse(curBet) * multiple * (curDisNum / 10000));
    }

    private void Update()
    {

    }

    private void OnPayBetClicked()
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnType.bet;
        UIGame40Root.GetInstance().SetSelfBtnElsefocus();
        UIGame40Root.GetInstance().ClearAllFocus();
        UIGame40Root.GetInstance().SetCurSetBetOption(curItemId);
        payBet.transform.Find("ImageBg").gameObject.SetActive(true);
        payBet.transform.Find("Texth").gameObject.SetActive(false);
        // With a stake, show its digits; without one, blink the TextS cursor until a digit
        // arrives.
        if (curBet != string.Empty)
        {
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            payBet.transform.Find("TextNum").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The button shows the raw id and the title shows it one-based: id 0 gives "0" and "1.".
    /// </summary>
    public void SetItemId(int itemId)
    {
        curItemId = itemId;
        numsBtn.text = itemId.ToString();
        numsTit.text = (curItemId + 1) + ".";
    }

    /// <summary>
    /// Digit -1 deletes the last digit. Other digits are appended only while the length is below
    /// root betCount, and 0 is refused as the first digit. With betCount 3, "12" then 5 gives
    /// "125", and a further digit is ignored.
    /// </summary>
    public void InputKey(int digit)
    {
        if (digit == -1)
        {
            if (curBet != string.Empty) curBet = curBet.Substring(0, curBet.Length - 1);
        }
        else if (curBet == string.Empty && digit != 0 && curBet.Length < UIGame40Root.GetInstance().betCount) curBet += digit;
        else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount) curBet += digit;

        // A non-empty stake stops the blinking cursor and shows the digits with refreshed totals.
        // An emptied stake restarts blinking and hides the totals through UpdateAmounts(0, 0).
        if (curBet != string.Empty)
        {
            StopCoroutine("LoopFlash");

            UpdateAmounts(curDisNum, int.Parse(curBet));
            payBet.transform.Find("TextNum").GetComponent<Text>().text = curBet;
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            payBet.transform.Find("TextNum").gameObject.SetActive(false);
            StartCoroutine("LoopFlash");
            UpdateAmounts(0, 0);
        }
    }

    /// <summary>
    /// Blinks TextS 0.7 s on and 0.7 s off, then starts a fresh copy of itself by name, so
    /// StopCoroutine("LoopFlash") is how it is ended.
    /// </summary>
    private IEnumerator LoopFlash()
    {
        payBet.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);

        payBet.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);

        StartCoroutine("LoopFlash");
    }

    /// <summary>
    /// Writes the odds through WriteAllCoinData and swaps the Texth placeholder for the value; bggp
    /// does the same.
    /// </summary>
    public void SetOdds(int odds)
    {
        WriteAllCoinData.ShowCoinText(txtOdds, odds);
        txtOdds.GetComponent<Text>().enabled = true;
        txtOdds.transform.Find("Texth").gameObject.SetActive(false);
    }

    public void bggp(int odds)
    {
        WriteAllCoinData.ShowCoinText(txtOdds, odds);
        txtOdds.GetComponent<Text>().enabled = true;
        txtOdds.transform.Find("Texth").gameObject.SetActive(false);
    }

    public void SetMultiplier(int value)
    {
        multiple = value;
    }

    /// <summary>
    /// Same calculation as iaw.
    /// </summary>
    public long bggw()
    {
        return (long)(int.Parse(curBet) * multiple * (curDisNum / 10000));
    }

    /// <summary>
    /// Paired with the RemoveListener in OnDisable, so disabling and re-enabling the row leaves one
    /// click handler.
    /// </summary>
    private void OnEnable()
    {
        payBet.onClick.AddListener(OnPayBetClicked);
    }

    /// <summary>
    /// Packs the stake for sending. roomType is the current game id when it is 4 or more, otherwise
    /// the root speace4D value. betJetton uses long arithmetic, whereas GetBetAmount multiplies as
    /// int. An empty stake makes long.Parse throw, so call this only for rows that have a stake.
    /// </summary>
    public LotteryProto.oneBet BuildBet()
    {
        LotteryProto.oneBet betT = new LotteryProto.oneBet();
        betT.countryType = UIGame40Root.GetInstance().curCountryId;
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            betT.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            betT.roomType = UIGame40Root.GetInstance().speace4D;
        }
        betT.betType = 201;
        // The bet number sent is the row's item id, not the typed digits.
        betT.betNumber = curItemId.ToString();
        betT.betJetton = long.Parse(curBet) * multiple;

        return betT;
    }

    private void Start()
    {

    }

    /// <summary>
    /// Ends the blink and the highlight when selection moves away. An empty row returns to its
    /// placeholder, while a row with a stake keeps showing its digits. bggn is identical.
    /// </summary>
    public void DeselectButton()
    {
        StopCoroutine("LoopFlash");

        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        if (curBet == string.Empty)
        {
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("Texth").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Discount is gross times discount/10000 and subtotal is gross minus that, each truncated to
    /// int. Stake 25, multiple 3 and discount 500 give a discount of 3 and a subtotal of 71 (from
    /// 71.25). A bet of 0 hides both values and shows their placeholders.
    /// </summary>
    private void UpdateAmounts(float discount, int bet)
    {
        txtSubtotal.text = MoneyUtil.FormatMoney((int)(bet * multiple - bet * multiple * (discount / 10000)));
        txtDiscount.text = MoneyUtil.FormatMoney((int)(bet * multiple * (discount / 10000)));
        if (bet == 0)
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
        }
    }

    public void bggn()
    {
        StopCoroutine("LoopFlash");

        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        if (curBet == string.Empty)
        {
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("Texth").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Returns the row to its empty look and clears the typed stake. Multiple, discount and item id
    /// are kept, so the row can take a new stake at once. bggz is identical.
    /// </summary>
    public void ClearItem()
    {
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);

        HideTotals();

        curBet = string.Empty;
        curLuckNum = 0;
        targetLuckNum = 9;
        numType = string.Empty;
    }

    /// <summary>
    /// Same as HideTotals.
    /// </summary>
    public void bggs()
    {
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
    }

    public void HideTotals()
    {
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
    }

    /// <summary>
    /// Returns the item id, as iax does.
    /// </summary>
    public int bggx()
    {
        return curItemId;
    }

    /// <summary>
    /// Same as SetMultiplier.
    /// </summary>
    public void bggt(int value)
    {
        multiple = value;
    }

    /// <summary>
    /// Only the normal discount field is read.
    /// </summary>
    public void SetDiscount(LotteryProto.roomDisc disc)
    {
        curDisNum = disc.disc_normal;
    }

    /// <summary>
    /// Same as SetItemId.
    /// </summary>
    public void bggo(int itemId)
    {
        curItemId = itemId;
        numsBtn.text = itemId.ToString();
        numsTit.text = (curItemId + 1) + ".";
    }

    public int iax()
    {
        return curItemId;
    }

    /// <summary>
    /// Same digit handling as InputKey.
    /// </summary>
    public void bggl(int digit)
    {
        if (digit == -1)
        {
            if (curBet != string.Empty) curBet = curBet.Substring(0, curBet.Length - 1);
        }
        else if (curBet == string.Empty && digit != 0 && curBet.Length < UIGame40Root.GetInstance().betCount) curBet += digit;
        else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount) curBet += digit;

        if (curBet != string.Empty)
        {
            StopCoroutine("LoopFlash");

            UpdateAmounts(curDisNum, int.Parse(curBet));
            payBet.transform.Find("TextNum").GetComponent<Text>().text = curBet;
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            payBet.transform.Find("TextNum").gameObject.SetActive(false);
            StartCoroutine("LoopFlash");
            UpdateAmounts(0, 0);
        }
    }

    /// <summary>
    /// Net amount after discount, truncated: stake 25, multiple 3 and discount 500 give 71. Needs a
    /// typed stake. iav is the same.
    /// </summary>
    public long bggv()
    {
        return (long)(int.Parse(curBet) * multiple - int.Parse(curBet) * multiple * (curDisNum / 10000));
    }

    /// <summary>
    /// Same as GetBetAmount.
    /// </summary>
    public int iau()
    {
        if (curBet == string.Empty) return 0;
        return int.Parse(curBet) * multiple;
    }

    public long iav()
    {
        return (long)(int.Parse(curBet) * multiple - int.Parse(curBet) * multiple * (curDisNum / 10000));
    }

    /// <summary>
    /// Same bet packing as BuildBet.
    /// </summary>
    public LotteryProto.oneBet iay()
    {
        LotteryProto.oneBet betT = new LotteryProto.oneBet();
        betT.countryType = UIGame40Root.GetInstance().curCountryId;
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            betT.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            betT.roomType = UIGame40Root.GetInstance().speace4D;
        }
        betT.betType = 201;
        betT.betNumber = curItemId.ToString();
        betT.betJetton = long.Parse(curBet) * multiple;

        return betT;
    }

    /// <summary>
    /// Same as SetDiscount.
    /// </summary>
    public void iaq(LotteryProto.roomDisc disc)
    {
        curDisNum = disc.disc_normal;
    }

    private void OnDisable()
    {
        payBet.onClick.RemoveListener(OnPayBetClicked);
    }

    public void bggz()
    {
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);

        HideTotals();

        curBet = string.Empty;
        curLuckNum = 0;
        targetLuckNum = 9;
        numType = string.Empty;
    }
}
