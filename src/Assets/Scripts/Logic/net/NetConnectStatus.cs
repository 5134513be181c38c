/// <summary>
/// 长连接状态
/// </summary>
public enum NetConnectStatus
{
    /// <summary>
    /// First member, so it is the default zero value of the enum.
    /// </summary>
    enConnectStatus_DisConnected,
    enConnectStatus_Connecting,
    enConnectStatus_Connected,
}
