/// <summary>
/// 消息框按钮类型
/// </summary>
public enum MessageBoxType
{
    enMessageBoxType_OK,
    enMessageBoxType_OK_CACNEL,
}
