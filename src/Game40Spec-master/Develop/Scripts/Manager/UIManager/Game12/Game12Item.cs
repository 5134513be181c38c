/*
 * Drives one betting row of a lottery screen. The player picks one of two bet options with the
 * toggle buttons, types an amount through ChangeCurItemData, and the row shows the discount and
 * subtotal for that amount. curItemId decides, in SetCurTypeData and ChangeCurOddsMsg, which pair
 * of bet events and which pair of room odds the row uses. The typed digits, the chosen option, the
 * multiplier and the discount rate are shared state read by CalculationPay, GetCurBetNum and
 * MsgTotal. The shared UIGame40Root instance receives focus changes and supplies limits, the bet
 * length cap and room data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game12Item : MonoBehaviour
{
    /// <summary>
    /// Invoked after every toggle click so the owner can refresh odds; it is called without a null
    /// check, so it must be assigned before the first click.
    /// </summary>
    public delegate void WriteOddsHandler();
    public WriteOddsHandler writeOdds;
    /// <summary>
    /// ClickToogle handles only the first two buttons; each button needs a child named "Image" that
    /// marks the selected state.
    /// </summary>
    [SerializeField]
    private Button[] toogleType;

    /// <summary>
    /// Index 0 shows the first option's odds and index 1 the second's, both written by
    /// ChangeCurOddsMsg; SetDisItems overwrites index 0 with a limit value when the Screen
    /// preference is not 1.
    /// </summary>
    [SerializeField]
    private Text[] txtOdds;

    [SerializeField]
    private Text txtDiscount;

    [SerializeField]
    private Text txtSubtotal;

    [SerializeField]
    private Button payBet;

    /// <summary>
    /// Set by ChangeCurSet. Ids below 4 select the 4D bet events and higher ids the 3D events,
    /// while the id modulo 4 selects the bet category.
    /// </summary>
    [HideInInspector]
    public int curItemId;

    /// <summary>
    /// Null when no box has focus; LoopFlash and ChangeCurItemData touch its TextS and TextNum
    /// children only while it is set.
    /// </summary>
    private GameObject curBtn;   //点击投注框

    /// <summary>
    /// Holds only digits, never with a leading zero, and its length is capped by betCount; it is
    /// parsed with int.Parse and long.Parse, and empty means no amount.
    /// </summary>
    private string curBet = string.Empty; //当前框下金钱总数量

    /// <summary>
    /// Passed to CalculationPay as a rate in ten-thousandths, so 250 means 2.5 percent; it is set
    /// by SetCurItemRateMsg.
    /// </summary>
    private int curDisNum = 0; //0普通会员折扣
    /// <summary>
    /// Bet event code of the chosen option from SetCurTypeData, or 0 when none is chosen; sent as
    /// betType by MsgTotal.
    /// </summary>
    private int typeNum = 0;
    /// <summary>
    /// Index of the selected toggle, or -1 for none; 0 picks the first event of each pair and 1
    /// picks the second.
    /// </summary>
    private int typeLast = -1;
    /// <summary>
    /// Set by SetCurItemMultiple; each typed unit is multiplied by it, so all totals stay 0 while
    /// it is 0.
    /// </summary>
    private int multiple;   //乘数

    /// <summary>
    /// Hides the amount figures and shows the placeholders before any input arrives.
    /// </summary>
    private void Start()
    {
        IntiPayInfo();
    }

    /// <summary>
    /// Listeners added here are all removed in OnDisable, so disabling and re-enabling the row does
    /// not stack duplicate handlers.
    /// </summary>
    private void OnEnable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            // A for loop shares one variable across iterations, so without this copy every lambda
            // would pass toogleType.Length instead of its own index.
            int _index = i;
            toogleType[i].onClick.AddListener(() => {
                ClickToogle(_index);
            });   
        }
        payBet.onClick.AddListener(delegate
        {
            ClickBet(payBet.transform);
        });
    }

    private void OnDisable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].onClick.RemoveAllListeners();
        }
        payBet.onClick.RemoveAllListeners();
    }

    private void Update()
    {      
    }

    /// <summary>
    /// Shows TextS for 0.7 seconds, hides it for 0.7 seconds, then restarts itself by name, giving
    /// an endless 1.4 second cycle. Starting it by its string name is what lets
    /// StopCoroutine("LoopFlash") stop it, and curBtn must stay set while it runs.
    /// </summary>
    private IEnumerator LoopFlash()  //文本输入框闪动
    {
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

    public int GetCurItemTypeNum()
    {
        return typeNum;
    }

    /// <summary>
    /// 选择投注方式
    /// </summary>
    private void ClickToogle(int type)
    {
        // Clicking the option that is already selected clears the selection and sets typeNum back
        // to 0. Clicking the other option selects it and resolves its bet event. The marker on
        // every other toggle is hidden.
        for (int i = 0; i < 2; i++)
        {
            if (type == i)
            {
                if (typeLast == type)
                {
                    typeLast = -1;
                    typeNum = 0;
                    toogleType[type].transform.Find("Image").gameObject.SetActive(false);
                }
                else
                {
                    typeLast = type;
                    toogleType[type].transform.Find("Image").gameObject.SetActive(true);
                    SetCurTypeData();
                }
            }
            else
            {
                toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }

        // Passing null takes the non-bet-box branch of Click, moving focus to the send button and
        // removing the pay box highlight.
        Click(null);

        writeOdds();
    }

    /// <summary>
    /// 点击投注框
    /// </summary>
    private void ClickBet(Transform _thisBtn)
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnType.bet;
        Click(_thisBtn);
        curBtn = _thisBtn.gameObject;
        // Click has already stopped any flash, so the flash restarts only when no amount has been
        // typed; otherwise the typed number is shown.
        if (curBet != string.Empty)
        {
            _thisBtn.Find("TextS").gameObject.SetActive(false);
            _thisBtn.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            _thisBtn.Find("TextNum").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 用户投注点击框
    /// </summary>
    private void Click(Transform _thisBtn)
    {
        // Stopping the flash and hiding its text first means a focus change never leaves a
        // flashing cursor behind.
        StopCoroutine("LoopFlash");
        payBet.transform.Find("TextS").gameObject.SetActive(false);

        // Clears focus from every row, then records this row as the one receiving input.
        UIGame40Root.GetInstance().ClearAllFocus();
        UIGame40Root.GetInstance().SetCurSetBetOption(curItemId);

        // Only an object named "ButtonBet" is highlighted. Any other argument, including null, is
        // treated as leaving the box, and the Texth placeholder reappears if nothing was typed.
        if (_thisBtn != null && _thisBtn.name == "ButtonBet")
        {
            UIGame40Root.GetInstance().SetSelfBtnElsefocus();

            _thisBtn.Find("ImageBg").gameObject.SetActive(true);
            _thisBtn.Find("Texth").gameObject.SetActive(false);
        }
        else
        {
            UIGame40Root.GetInstance().SetSendSureBtnfocus();

            payBet.transform.Find("ImageBg").gameObject.SetActive(false);
            if (curBet == string.Empty)
                payBet.transform.Find("Texth").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Resets the row to an unselected, empty state: markers hidden, placeholder shown, and the
    /// typed amount, selection, discount and subtotal cleared. The multiple, discount rate and
    /// stored odds are kept.
    /// </summary>
    public void ExchangeBtnPos()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].transform.Find("Image").gameObject.SetActive(false);
        }
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);

        IntiPayInfo();

        curBtn = null;
        curBet = string.Empty;

        typeLast = -1;
        typeNum = 0;

        discN = 0;
        subtoN = 0;
    }

    /// <summary>
    /// 初始化下注金额信息
    /// </summary>
    public void IntiPayInfo()
    {
        // CalculationPay toggles the same four Text components whenever the input changes.
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;

        SetDisItems(false, 0);
    }

    /// <summary>
    /// Last discount and subtotal from CalculationPay; GetCheapestNum and GetSubtotalNum read them
    /// back truncated to long.
    /// </summary>
    float discN;
    float subtoN;


    /// <summary>
    /// 计算下注金额
    /// </summary>
    private void CalculationPay(float dis, int su)
    {
        long partOne = su * multiple;

        // dis is in ten-thousandths. Example: dis 250, su 100 and multiple 10 give partOne 1000,
        // discN 0.025 × 1000 = 25 and subtoN 975; SetDisItems then shows 250/100 = 2.5%.
        discN = dis / 10000;
        subtoN = 0;

        // An even typeNum tests oddsO and an odd one tests oddsN. If the tested odds are negative,
        // subtoN stays 0 and discN keeps the bare rate, which the long cast below turns into 0 for
        // any rate under 10000.
        if (typeNum % 2 == 0)
        {
            if (oddsO >= 0)
            {
                discN = ((long)partOne) * discN;
                subtoN = partOne - discN;
            }
        }
        else
        {
            if (oddsN >= 0)
            {
                discN = ((long)partOne) * discN;
                subtoN = partOne - discN;
            }
        }

        txtSubtotal.text = System.Convert.ToString(MoneyUtil.FormatMoney((long)subtoN));
        txtDiscount.text = System.Convert.ToString(MoneyUtil.FormatMoney((long)discN));

        // When no option is selected or the amount is zero, the figures are hidden and the
        // placeholders restored, as in IntiPayInfo.
        if (typeLast == -1 || su == 0)
        {
            transform.Find("TextDis").GetComponent<Text>().enabled = false;
            transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
            transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
            transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;

            SetDisItems(false, 0);
        }
        else
        {
            transform.Find("TextDis").GetComponent<Text>().enabled = true;
            transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
            transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
            transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;

            SetDisItems(true, dis / 100);
        }
    }
    /// <summary>
    /// 根据下注类型设置种类及金额
    /// </summary>
    public int SetCurTypeData()
    {
        Debug.Log("当前的itemid为: " + curItemId);
        // The id modulo 4 picks the category, ids below 4 pick the 4D events, and typeLast 0 picks
        // the first event of the pair, while any other value, including -1, picks the second.
        // Example: curItemId 5 gives 5 % 4 = 1 with 3D, so GULOU_3D when typeLast is 0. A negative
        // id reaches default and leaves typeNum unchanged.
        switch (curItemId % 4)
        {
            case 0:  //大小单双
                if (curItemId < 4)
                {
                    if (typeLast == 0)
                    {
                        typeNum = (int)LotteryProto.BetEvent.DA_4D;
                    }
                    else
                    {
                        typeNum = (int)LotteryProto.BetEvent.XIAO_4D;
                    }
                }
                else
                {
                    if (typeLast == 0)
                    {
                        typeNum = (int)LotteryProto.BetEvent.DA_3D;
                    }
                    else
                    {
                        typeNum = (int)LotteryProto.BetEvent.XIAO_3D;
                    }
                }
                break;
            case 1:
                if (curItemId < 4)
                {
                    if (typeLast == 0)
                    {
                        typeNum = (int)LotteryProto.BetEvent.GULOU_4D;
                    }
                    else
                    {
                        typeNum = (int)LotteryProto.BetEvent.WEILOU_4D;
                    }
                }
                else
                {
                    if (typeLast == 0)
                    {
                        typeNum = (int)LotteryProto.BetEvent.GULOU_3D;
                    }
                    else
                    {
                        typeNum = (int)LotteryProto.BetEvent.WEILOU_3D;
                    }
                }
                break;
            case 2:
                if (curItemId < 4)
                {
                    if (typeLast == 0)
                    {
                        typeNum = (int)LotteryProto.BetEvent.SHUNZI_4D;
                    }
                    else
                    {
                        typeNum = (int)LotteryProto.BetEvent.DUIZI_4D;
                    }
                }
                else
                {
                    if (typeLast == 0)
                    {
                        typeNum = (int)LotteryProto.BetEvent.SHUNZI_3D;
                    }
                    else
                    {
                        typeNum = (int)LotteryProto.BetEvent.DUIZI_3D;
                    }
                }
                break;
            case 3:
                if (curItemId < 4)
                {
                    if (typeLast == 0)
                    {
                        typeNum = (int)LotteryProto.BetEvent.FENGHUANG_4D;
                    }
                    else
                    {
                        typeNum = (int)LotteryProto.BetEvent.TONGHUA_4D;
                    }
                }
                else
                {
                    if (typeLast == 0)
                    {
                        typeNum = (int)LotteryProto.BetEvent.FENGHUANG_3D;
                    }
                    else
                    {
                        typeNum = (int)LotteryProto.BetEvent.TONGHUA_3D;
                    }
                }
                break;
            default:
                break;
        }
        return typeNum;
    }

    /// <summary>
    /// Maps 0 to 3 to the localized Big, Small, Odd and Even labels; any other value yields an
    /// empty string.
    /// </summary>
    private string GetBetTypeName(int _num)
    {
        string str = string.Empty;
        switch (_num)
        {
            case 0:
                str = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAMETYPE_Big);
                break;
            case 1:
                str = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAMETYPE_Small);
                break;
            case 2:
                str = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAMETYPE_ODD);
                break;
            case 3:
                str = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAMETYPE_Even);
                break;
        }
        return str;
    }

    /// <summary>
    /// 清楚游戏信息
    /// </summary>
    private void SetDisItems(bool _isShow, double _disNum = 0)
    {
        // Runs only when the Screen preference is not 1; in that mode the type label, discount and
        // odds display are left untouched.
        if (PlayerPrefs.GetInt("Screen") != 1)
        {
            txtDiscount.gameObject.SetActive(_isShow);
            txtOdds[0].gameObject.SetActive(_isShow);
            transform.Find("TextType").gameObject.SetActive(_isShow);

            txtDiscount.text = _disNum.ToString() + "%";
            // In this mode txtOdds[0] shows the odds field of the limit data for the current bet
            // event, replacing the room odds written by ChangeCurOddsMsg.
            int betLimit = UIGame40Root.GetInstance().GetCurLimitData(GetCurItemTypeNum(), 10).odds;
            WriteAllCoinData.ShowCoinText(txtOdds[0], betLimit);
            // typeNum minus 801, clamped at 0 and then taken modulo 4, selects the label. For
            // example, 803 gives 2 (Odd), and typeNum 0 gives index 0 (Big).
            transform.Find("TextType").GetComponent<Text>().text = GetBetTypeName((typeNum - 801 <= 0 ? 0 : typeNum - 801) % 4);
        }
    }

    /// <summary>
    /// 更新遗留在js框梯文本数据
    /// </summary>
    public void ReLeaveTextData()
    {
        // Recomputes the figures from the typed amount so a changed rate, multiple or odds appears
        // without new input; with nothing typed it hides them.
        if (curBet != string.Empty)
        {
            CalculationPay(curDisNum, int.Parse(curBet));
        }
        else
        {
            CalculationPay(0, 0);
        }
    }

    /// <summary>
    /// 更改当前投注的赔率数据 
    /// </summary>
    float oddsN;
    /// <summary>
    /// Room odds of the first option (oddsN) and the second (oddsO), divided by 10000;
    /// CalculationPay only checks their sign.
    /// </summary>
    float oddsO;
    /// <summary>
    /// Scans every entry and keeps the odds whose betType matches this row's pair, chosen from
    /// curItemId as in SetCurTypeData. A later duplicate overwrites an earlier one, and an option
    /// with no entry keeps its previous value and text. Example: odds 19500 is stored as 1.95.
    /// </summary>
    public void ChangeCurOddsMsg(LotteryProto.roomOdds[] _roomOdds)
    {
        switch (curItemId % 4)
        {
            case 0:  //大小单双
                if (curItemId < 4)
                {
                    for (int j = 0; j < _roomOdds.Length; j++)
                    {
                        if (_roomOdds[j].betType == (int)ColorInfo.BetType.IN_DA_4D)
                        {
                            oddsN = _roomOdds[j].odds / 10000f;
                            WriteAllCoinData.ShowCoinText(txtOdds[0], _roomOdds[j].odds);
                        }
                        else if (_roomOdds[j].betType == (int)ColorInfo.BetType.IN_XIAO_4D)
                        {
                            oddsO = _roomOdds[j].odds / 10000f;
                            WriteAllCoinData.ShowCoinText(txtOdds[1], _roomOdds[j].odds);
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < _roomOdds.Length; j++)
                    {
                        if (_roomOdds[j].betType == (int)ColorInfo.BetType.IN_DA_3D)
                        {
                            oddsN = _roomOdds[j].odds / 10000f;
                            WriteAllCoinData.ShowCoinText(txtOdds[0], _roomOdds[j].odds);
                        }
                        else if (_roomOdds[j].betType == (int)ColorInfo.BetType.IN_XIAO_3D)
                        {
                            oddsO = _roomOdds[j].odds / 10000f;
                            WriteAllCoinData.ShowCoinText(txtOdds[1], _roomOdds[j].odds);
                        }
                    }
                }
                break;
            case 1:
                if (curItemId < 4)
                {
                    for (int j = 0; j < _roomOdds.Length; j++)
                    {
                        if (_roomOdds[j].betType == (int)ColorInfo.BetType.IN_GULOU_4D)
                        {
                            WriteAllCoinData.ShowCoinText(txtOdds[0], _roomOdds[j].odds);
                            oddsN = _roomOdds[j].odds / 10000f;
                        }
                        else if (_roomOdds[j].betType == (int)ColorInfo.BetType.IN_WEILOU_4D)
                        {
                            WriteAllCoinData.ShowCoinText(txtOdds[1], _roomOdds[j].odds);
                            oddsO = _roomOdds[j].odds / 10000f;
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < _roomOdds.Length; j++)
                    {
                        if (_roomOdds[j].betType == (int)ColorInfo.BetType.IN_GULOU_3D)
                        {
                            WriteAllCoinData.ShowCoinText(txtOdds[0], _roomOdds[j].odds);
                            oddsN = _roomOdds[j].odds / 10000f;
                        }
                        else if (_roomOdds[j].betType == (int)ColorInfo.BetType.IN_WEILOU_3D)
                        {
                            WriteAllCoinData.ShowCoinText(txtOdds[1], _roomOdds[j].odds);
                            oddsO = _roomOdds[j].odds / 10000f;
                        }
                    }
                }
                break;
            case 2:
                if (curItemId < 4)
                {
                    for (int j = 0; j < _roomOdds.Length; j++)
                    {
                        if (_roomOdds[j].betType == (int)ColorInfo.BetType.IN_SHUNZI_4D)
                        {
                            WriteAllCoinData.ShowCoinText(txtOdds[0], _roomOdds[j].odds);
                            oddsN = _roomOdds[j].odds / 10000f;
                        }
                        else if (_roomOdds[j].betType == (int)ColorInfo.BetType.IN_DUIZI_4D)
                        {
                            WriteAllCoinData.ShowCoinText(txtOdds[1], _roomOdds[j].odds);
                            oddsO = _roomOdds[j].odds / 10000f;
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < _roomOdds.Length; j++)
                    {
                        if (_roomOdds[j].betType == (int)ColorInfo.BetType.IN_SHUNZI_3D)
                        {
                            WriteAllCoinData.ShowCoinText(txtOdds[0], _roomOdds[j].odds);
                            oddsN = _roomOdds[j].odds / 10000f;
                        }
                        else if (_roomOdds[j].betType == (int)ColorInfo.BetType.IN_DUIZI_3D)
                        {
                            WriteAllCoinData.ShowCoinText(txtOdds[1], _roomOdds[j].odds);
                            oddsO = _roomOdds[j].odds / 10000f;
                        }
                    }
                }
                break;
            case 3:
                if (curItemId < 4)
                {
                    for (int j = 0; j < _roomOdds.Length; j++)
                    {
                        if (_roomOdds[j].betType == (int)ColorInfo.BetType.IN_FENGHUANG_4D)
                        {
                            WriteAllCoinData.ShowCoinText(txtOdds[0], _roomOdds[j].odds);
                            oddsN = _roomOdds[j].odds / 10000f;
                        }
                        else if (_roomOdds[j].betType == (int)ColorInfo.BetType.IN_TONGHUA_4D)
                        {
                            WriteAllCoinData.ShowCoinText(txtOdds[1], _roomOdds[j].odds);
                            oddsO = _roomOdds[j].odds / 10000f;
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < _roomOdds.Length; j++)
                    {
                        if (_roomOdds[j].betType == (int)ColorInfo.BetType.IN_FENGHUANG_3D)
                        {
                            WriteAllCoinData.ShowCoinText(txtOdds[0], _roomOdds[j].odds);
                            oddsN = _roomOdds[j].odds / 10000f;
                        }
                        else if (_roomOdds[j].betType == (int)ColorInfo.BetType.IN_TONGHUA_3D)
                        {
                            WriteAllCoinData.ShowCoinText(txtOdds[1], _roomOdds[j].odds);
                            oddsO = _roomOdds[j].odds / 10000f;
                        }
                    }
                }
                break;
            default:
                break;
        }
        //用来排除横屏模式下无法显示小数赔率问题
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            // ClearOddsFont puts the size back to 68 when the odds are reset to a dash.
            txtOdds[0].fontSize = 25;
            txtOdds[1].fontSize = 25;
        }
    }

    //用来排除横屏模式下无法显示小数赔率问题
    public void ClearOddsFont()
    {
        // Only in Screen mode 1, both odds return to a dash at the large font, undoing the size
        // set by ChangeCurOddsMsg.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            txtOdds[0].text = "-";
            txtOdds[1].text = "-";
            txtOdds[0].fontSize = 68;
            txtOdds[1].fontSize = 68;
        }
    }

    /// <summary>
    /// 当前鼠标发生框的数据更改
    /// </summary>
    /// <param name="dataNum"></param>
    public void ChangeCurItemData(int dataNum)
    {
        //输入框内有数字才能被删除
        if (dataNum == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else if (curBet == string.Empty && dataNum != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
        {
            // A first digit of 0 is rejected, so the amount never has a leading zero. Digits are
            // ignored once the length reaches betCount; with betCount 3, "125" takes no more
            // digits.
            curBet += dataNum;
        }
        else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
        {
            curBet += dataNum;
        }

        // Digits are kept even without a focused box, but the display and figures refresh only
        // while a box has focus.
        if (curBtn != null)
        {
            if (curBet != string.Empty)
            {
                StopCoroutine("LoopFlash");
                // Recomputes with the current discount rate and shows the number in place of the
                // cursor. Emptying the box restarts the flash and hides the figures.
                CalculationPay(curDisNum, int.Parse(curBet));
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            }
            else
            {
                StartCoroutine("LoopFlash");
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);

                CalculationPay(0, 0);
            }
        }
    }

    public void SetCurItemRateMsg(LotteryProto.roomDisc _data)
    {
        // Stores only disc_normal and does not recompute; the figures change on the next input or
        // on ReLeaveTextData.
        curDisNum = _data.disc_normal;
    }

    /// <summary>
    /// 清楚输入框的数据
    /// </summary>
    public void ClearCurItemMsg()
    {
        // Stops the flash before clearing curBtn, because LoopFlash reads curBtn. After this,
        // input changes only curBet until a box is clicked again.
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

    public void ChangeCurSet(int _curItemId)
    {
        curItemId = _curItemId;
        // The title is 1-based, so id 0 shows "1.".
        transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";
    }

    /// <summary>
    /// 获取当前下注的金额 最终获取
    /// </summary>
    /// <returns></returns>
    public int GetCurBetNum()
    {
        // Returns the typed amount times the multiple as an int; for example, "50" with multiple
        // 10 gives 500.
        if (curBet == string.Empty)
        {
            return 0;
        }
        else
            return int.Parse(curBet) * multiple;
    }

    /// <summary>
    /// 获得最终汇龙片的数量和调杯子数量
    /// </summary>
    /// <returns></returns>
    public LotteryProto.oneBet MsgTotal()
    {
        // Builds the bet message for this row, with betNumber "0" and betType_2 0.
        LotteryProto.oneBet _oneBet = new LotteryProto.oneBet();
        _oneBet.countryType = UIGame40Root.GetInstance().curCountryId;
        // Game ids of 4 and above are sent as the room type directly; lower ids use the root's
        // speace4D value.
        if (UIGame40Root.GetInstance().curGameId >= 4)
            _oneBet.roomType = UIGame40Root.GetInstance().curGameId;
        else
            _oneBet.roomType = UIGame40Root.GetInstance().speace4D;
        _oneBet.betType = GetCurItemTypeNum();
        _oneBet.betNumber = "0";
        // long.Parse throws a FormatException on an empty curBet, so this needs an amount to have
        // been typed; the product is computed in long.
        _oneBet.betJetton = long.Parse(curBet) * multiple;
        _oneBet.betType_2 = 0;

        return _oneBet;
    }

    /// <summary>
    /// Does not recompute the figures; ReLeaveTextData or the next input applies the new multiple.
    /// </summary>
    public void SetCurItemMultiple(int num)
    {
        this.multiple = num;
    }

    /// <summary>
    /// Truncated subtotal from the last CalculationPay; 0 after ExchangeBtnPos.
    /// </summary>
    public long GetSubtotalNum()
    {
        return (long)subtoN;
    }

    /// <summary>
    /// Truncated discount from the last CalculationPay; 0 after ExchangeBtnPos.
    /// </summary>
    public long GetCheapestNum()
    {
        return (long)discN;
    }
}
