/*
 * Keeps the device identifier read from Unity's SystemInfo and shows a boxed connection-error
 * message through GameManager.
 */
using UnityEngine;

public partial class Boot
{
    /// <summary>
    /// Stays empty until SetExEquipmentId copies SystemInfo.deviceUniqueIdentifier into it.
    /// </summary>
    private string _exEquipmentId = string.Empty;

    /// <summary>
    /// 设备号
    /// </summary>
    public string ExEquipmentId
    {
        get { return _exEquipmentId; }
    }

    private void SetExEquipmentId()
    {
        _exEquipmentId = SystemInfo.deviceUniqueIdentifier;
    }

    // 没有服务器地址时
    public void OnNetError()
    {
        GameManager.ShowMessage(LocManager.GetInstance().GetString(LocKey.KEY_LOGINPAGE_CONNECT_ERROR), GameManager.MessageType.enType_Box);
    }
}
