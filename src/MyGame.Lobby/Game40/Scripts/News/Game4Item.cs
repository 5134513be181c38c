/*
 * Fills one row of a 2D bet list from a room's odds data and lets the row ask its owner to remove
 * it. A caller passes an index, bet amount, two-digit number, position type and room to
 * InstanceData or InstanceData2. These derive an odds type, show the base odds, discount and
 * subtotal through initData, and then overwrite the odds through initData3D when the number has
 * its own special entry. They finish by placing the two digits on the number buttons. While the
 * object is enabled, the clear button reports curItemId through clearD.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game4Item : MonoBehaviour {
    /// <summary>
    /// Receives the row's curItemId when its clear button is pressed.
    /// </summary>
    public delegate void ClearHandler(int itemId);

    [SerializeField]
    UnityEngine.UI.Button[] numsBtn;

    [SerializeField]
    Text txtType;
    [SerializeField]
    Text txtOdds;
    [SerializeField]
    Text txtDiscount;
    [SerializeField]
    Text txtSubtotal;

    [SerializeField]
    Button payBet;
    [SerializeField]
    UnityEngine.UI.Button btnClear;

    /// <summary>
    /// 当前编号下标
    /// </summary>
    [HideInInspector]
    public int curItemId;
    int index = -1;
    int[] numBet = new int[] { -1, -1, -1, -1 };
    bool openFlash;
    GameObject curBtn;
    string curBet = string.Empty;
    int curLuckNum;
    int targetLuckNum = 9;
    string numType = string.Empty;
    int multiple;
    /// <summary>
    /// Must be assigned before the clear button is clicked, because clearDele invokes it without a
    /// null check.
    /// </summary>
    public Game4Item.ClearHandler clearD;

    private void clearDele() {
        clearD(curItemId);
    }

    /// <summary>
    /// Finds the first special-odds group whose betType equals oddType, then the first detail in it
    /// whose specalNum equals numStr, and writes those odds to targetTxt. Only that first matching
    /// group is searched; if no detail matches, targetTxt keeps whatever it showed before, which is
    /// why the base odds are written first.
    /// </summary>
    private void initData3D(LotteryProto.oneRoom roomDete, int oddType, string numStr, UnityEngine.UI.Text targetTxt) {
        for (int i = 0; i < roomDete.specailOdds.Length; i++) {
            if (roomDete.specailOdds[i].betType == oddType) {
                for (int j = 0; j < roomDete.specailOdds[i].detail.Length; j++) {
                    if (roomDete.specailOdds[i].detail[j].specalNum == numStr) {
                        WriteAllCoinData.ShowCoinText(targetTxt, roomDete.specailOdds[i].detail[j].odds);
                        break;
                    }
                }
                break;
            }
        }
    }

    void Update() {
        
    }
    /// <summary>
    /// Paired with the removal in OnDisable so that re-enabling the row does not subscribe
    /// clearDele a second time.
    /// </summary>
    void OnEnable() {
        btnClear.onClick.AddListener(clearDele);
    }
    /// <summary>
    /// Uses the first odds entry whose betType equals targetType; with no match, the odds, discount
    /// and subtotal texts stay unchanged. curBet must already be set, since it is parsed here.
    /// </summary>
    private void initData(LotteryProto.oneRoom roomDete, int targetType) {

        for (int i = 0; i < roomDete.odds.Length; i++) {
            if (roomDete.odds[i].betType == targetType) {
                Debug.Log("当前我的钱为 ：" + curBet + " 当前的DISC ：" + roomDete.disc.disc_2d);
                WriteAllCoinData.ShowCoinText(txtOdds, roomDete.odds[i].odds);
                // disc_2d is scaled by 10000, so the discount is bet × room multiple ×
                // disc_2d/10000, cut to a whole number by the long cast; bet "100", multiple 2 and
                // disc_2d 1500 give 30. long.Parse throws if curBet is not an integer string.
                txtDiscount.text = MoneyUtil.FormatMoney((long)(long.Parse(curBet) * roomDete.multiple * (roomDete.disc.disc_2d / 10000f)));
                // The subtotal is the part left after the discount: with the same numbers, 100 × 2
                // × 0.85 = 170, so discount plus subtotal equals the full stake apart from
                // rounding and truncation.
                txtSubtotal.text = MoneyUtil.FormatMoney((long)(long.Parse(curBet) * roomDete.multiple * (1 - roomDete.disc.disc_2d / 10000f)));
                break;
            }
        }
    }

    void Start() {

    }
    void OnDisable() {
        btnClear.onClick.RemoveListener(clearDele);
    }


    /// <summary>
    /// 选择类型
    /// </summary>
    public void InstanceData(int index, string curBet, string targetNum, int targetType, LotteryProto.oneRoom roomDete) {
        // index becomes curItemId, the value the clear button later reports; the debug log shows
        // it one-based.
        curItemId = index;
        multiple = roomDete.multiple;
        Debug.Log("当前ID为: " + (index + 1) + " 当前数字为：" + targetNum);
        // When the "Screen" preference is 1, the type label moves to a fixed anchored position;
        // otherwise it keeps its laid-out position.
        if (PlayerPrefs.GetInt("Screen") == 1) {
            txtType.GetComponent<RectTransform>().anchoredPosition = new Vector2(-130f, 16);
        }
        txtType.transform.Find("TYPEM").gameObject.SetActive(true);
        txtType.text = "2D";
        this.curBet = curBet;
        payBet.transform.Find("TextNum").GetComponent<Text>().text = curBet;
        // The odds type is built as an offset: 20 when speace4D equals 2, otherwise 0, plus 3, 4
        // or 5 for targetType 0, 1 or 2. For example, speace4D 2 with targetType 1 gives 24.
        int oddType = 0;
        if (UIGame40Root.GetInstance().speace4D == 2) {
            oddType += 20;
        }
        switch (targetType) {
            case 0:
                txtType.transform.Find("TYPEM").GetComponent<Text>().text = (LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAMETYPE_FRONT));
                oddType += 3;
                break;
            case 1:
                txtType.transform.Find("TYPEM").GetComponent<Text>().text = (LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAMETYPE_MIDDLE1));
                oddType += 4;
                break;
            case 2:
                txtType.transform.Find("TYPEM").GetComponent<Text>().text = (LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAMETYPE_REAR));
                oddType += 5;
                break;
            // Any other targetType leaves the offset at 0 or 20 and the position label unchanged.
            // The digit loop below then indexes numsBtn at targetType and targetType+1, so only 0
            // to 2 fit the four buttons.
            default:
                Debug.LogError("当前选择的类型不对");
                break;
        }
        // The base odds and money figures are written first, so the special-odds lookups below
        // overwrite only the odds text, and only when targetNum has its own entry.
        initData(roomDete, oddType);
        // Same lookup as initData3D on txtOdds; the call after it repeats the search, so a
        // matching special entry wins either way.
        for (int i = 0; i < roomDete.specailOdds.Length; i++) {
            if (roomDete.specailOdds[i].betType == oddType) {
                for (int j = 0; j < roomDete.specailOdds[i].detail.Length; j++) {
                    if (roomDete.specailOdds[i].detail[j].specalNum == targetNum) {
                        WriteAllCoinData.ShowCoinText(txtOdds, roomDete.specailOdds[i].detail[j].odds);
                        break;
                    }
                }
                break;
            }
        }
        initData3D(roomDete, oddType, targetNum, txtOdds);
        // For odds type 21 or 22, two extra child texts are shown and filled from special-odds
        // groups 28 and 29, or 26 and 27, for the same number. They keep their previous text when
        // no entry matches.
        if (oddType == 21) {
            txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
            initData3D(roomDete, 28, targetNum, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
            initData3D(roomDete, 29, targetNum, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());
        } else if (oddType == 22) {
            txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
            initData3D(roomDete, 26, targetNum, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
            initData3D(roomDete, 27, targetNum, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());
        }
        // All four digit labels are hidden first, so digits from an earlier call do not stay on
        // buttons outside the new position.
        for (int i = 0; i < 4; i++) {
            numsBtn[i].transform.Find("TextNum").gameObject.SetActive(false);
        }
        // The two characters of targetNum go on adjacent buttons starting at targetType:
        // targetType 1 with "47" puts 4 on button 1 and 7 on button 2. targetNum needs at least
        // two characters.
        for (int i = 0; i < 2; i++) {
            numsBtn[i + targetType].transform.Find("TextNum").GetComponent<Text>().text = targetNum[i].ToString();
            numsBtn[i + targetType].transform.Find("TextNum").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 可以输入类型
    /// </summary>
    public void InstanceData2(int index, string curBet, string targetNum, int targetType, LotteryProto.oneRoom roomDete) {
        // Runs the same steps in the same order as InstanceData and gives identical results for
        // identical arguments, so a change to either method needs the same change in the other.
        curItemId = index;
        multiple = roomDete.multiple;
        Debug.Log("当前ID为: " + (index + 1) + " 当前数字为：" + targetNum);
        if (PlayerPrefs.GetInt("Screen") == 1) {
            txtType.GetComponent<RectTransform>().anchoredPosition = new Vector2(-130f, 16);
        }
        txtType.transform.Find("TYPEM").gameObject.SetActive(true);
        txtType.text = "2D";
        this.curBet = curBet;
        payBet.transform.Find("TextNum").GetComponent<Text>().text = curBet;
        int oddType = 0;
        if (UIGame40Root.GetInstance().speace4D == 2) {
            oddType += 20;
        }
        switch (targetType) {
            case 0:
                txtType.transform.Find("TYPEM").GetComponent<Text>().text = (LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAMETYPE_FRONT));
                oddType += 3;
                break;
            case 1:
                txtType.transform.Find("TYPEM").GetComponent<Text>().text = (LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAMETYPE_MIDDLE1));
                oddType += 4;
                break;
            case 2:
                txtType.transform.Find("TYPEM").GetComponent<Text>().text = (LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAMETYPE_REAR));
                oddType += 5;
                break;
            default:
                Debug.LogError("当前选择的类型不对");
                break;
        }
        initData(roomDete, oddType);
        for (int i = 0; i < roomDete.specailOdds.Length; i++) {
            if (roomDete.specailOdds[i].betType == oddType) {
                for (int j = 0; j < roomDete.specailOdds[i].detail.Length; j++) {
                    if (roomDete.specailOdds[i].detail[j].specalNum == targetNum) {
                        WriteAllCoinData.ShowCoinText(txtOdds, roomDete.specailOdds[i].detail[j].odds);
                        break;
                    }
                }
                break;
            }
        }
        initData3D(roomDete, oddType, targetNum, txtOdds);
        if (oddType == 21) {
            txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
            initData3D(roomDete, 28, targetNum, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
            initData3D(roomDete, 29, targetNum, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());
        } else if (oddType == 22) {
            txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
            initData3D(roomDete, 26, targetNum, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
            initData3D(roomDete, 27, targetNum, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());
        }
        for (int i = 0; i < 4; i++) {
            numsBtn[i].transform.Find("TextNum").gameObject.SetActive(false);
        }
        for (int i = 0; i < 2; i++) {
            numsBtn[i + targetType].transform.Find("TextNum").GetComponent<Text>().text = targetNum[i].ToString();
            numsBtn[i + targetType].transform.Find("TextNum").gameObject.SetActive(true);
        }
    }
}
