/*
 * Lists bank deposit and withdrawal records and the detail lines for one record. OpenRecordPage
 * remembers whether lobby or number-game records were asked for and sends the query. The reply
 * comes back later as a BANK_QUERY event, which rebuilds the record list. Each new row's detail
 * button is told the same source. A BANK_RECORD_DETAIL event fills the detail list and its date,
 * or shows the server's error. Listeners exist only between OnEnable and OnDisable, so a hidden
 * page ignores replies.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 银行存取记录: 列出记录, 点一行的明细按钮 (UIBankRecordPageWlClick) 查看那天的明细
/// </summary>
public class UIBankRecordPage : MonoBehaviour
{
    [SerializeField] private Button mCloseButton;

    // 一行记录: time, depositWithdraw, amount, status, detail (明细按钮)
    [SerializeField] private GameObject mRecordItemTemplate;
    [SerializeField] private GameObject mRecordItemContent;

    // 一行明细: time, depositWithdraw, amount, status
    [SerializeField] private GameObject mDetailItemTemplate;
    [SerializeField] private GameObject mDetailItemContent;
    [SerializeField] private Text mDetailDateText;

    /// <summary>
    /// Defaults to lobby records; it is kept so that rows built later hand the same source to their
    /// detail buttons.
    /// </summary>
    private UIBankRecordPageWlClick.RecordSource mRecordSource = UIBankRecordPageWlClick.RecordSource.Lobby;

    /// <summary>
    /// 打开记录页: 大厅或数字游戏的记录
    /// </summary>
    internal void OpenRecordPage(UIBankRecordPageWlClick.RecordSource source)
    {
        mRecordSource = source;
        // The second argument is true only for lobby records; nothing is drawn here, because the
        // rows are built when BANK_QUERY arrives.
        LobbyManager.GetInstance().QueryBankList(3, source == UIBankRecordPageWlClick.RecordSource.Lobby, string.Empty);
    }

    private void OnEnable()
    {
        mCloseButton.onClick.AddListener(OnCloseClick);
        GlobalEventNotify.GetInstance().AddEventListener(EventKey.BANK_QUERY, OnQueryBank);
        GlobalEventNotify.GetInstance().AddEventListener(EventKey.BANK_RECORD_DETAIL, OnRecordDetail);
    }

    private void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(OnCloseClick);
        GlobalEventNotify.GetInstance().RemoveEventListener(EventKey.BANK_QUERY, OnQueryBank);
        GlobalEventNotify.GetInstance().RemoveEventListener(EventKey.BANK_RECORD_DETAIL, OnRecordDetail);
    }

    private void OnQueryBank(int eventId, object data)
    {
        ClientProto.SC_CMD_QUERY_BANK_STATUS status = ((QueryGroupResult)data).queryBankStatus;
        // When the grouped result carries no bank status, the current rows stay as they are.
        if (status == null)
        {
            return;
        }
        // Old rows are cleared first so that repeated queries don't stack duplicates.
        ClearItems(mRecordItemContent);
        for (int i = 0; i < status.body.trans.Length; i++)
        {
            GameObject itemObj = AddItem(mRecordItemTemplate, mRecordItemContent, status.body.trans[i], i);
            // Every row template must have a "detail" child carrying UIBankRecordPageWlClick for
            // this lookup.
            itemObj.transform.Find("detail").GetComponent<UIBankRecordPageWlClick>().SetRecordSource(mRecordSource);
        }
    }

    private void OnRecordDetail(int eventId, object data)
    {
        ClientProto.SC_CMD_QUERY_BANK_RECORD_DETAIL detail = (ClientProto.SC_CMD_QUERY_BANK_RECORD_DETAIL)data;
        // On a failed detail reply only a message box appears; the previous date and detail rows
        // stay.
        if (!detail.body.result)
        {
            GameManager.ShowMessage(detail.body.errmsg, GameManager.MessageType.enType_Box);
            return;
        }
        mDetailDateText.text = detail.body.date;
        ClearItems(mDetailItemContent);
        for (int i = 0; i < detail.body.trans.Length; i++)
        {
            AddItem(mDetailItemTemplate, mDetailItemContent, detail.body.trans[i], i);
        }
    }

    /// <summary>
    /// Clones the template under content and names the clone by its index. Each Text child is
    /// filled from one transfer field; the ket field goes into depositWithdraw and nominal into
    /// amount.
    /// </summary>
    private GameObject AddItem(GameObject template, GameObject content, ClientProto.bankTransInfo trans, int index)
    {
        GameObject itemObj = GameObject.Instantiate(template, content.transform);
        itemObj.name = index.ToString();
        // The clone takes the template's active state, so it is switched on explicitly.
        itemObj.SetActive(true);
        itemObj.transform.Find("time").GetComponent<Text>().text = trans.time;
        itemObj.transform.Find("depositWithdraw").GetComponent<Text>().text = trans.ket;
        itemObj.transform.Find("amount").GetComponent<Text>().text = trans.nominal;
        itemObj.transform.Find("status").GetComponent<Text>().text = trans.status;
        return itemObj;
    }

    private void ClearItems(GameObject content)
    {
        // Destroy takes effect at the end of the frame, so the old rows briefly sit beside the new
        // ones added in the same call.
        for (int i = content.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(content.transform.GetChild(i).gameObject);
        }
    }

    private void OnCloseClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.CloseClick);
        MLPanelMgr.Close(MLPanelMgr.BankRecord);
    }
}
