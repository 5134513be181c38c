/// <summary>
/// 消息框点击结果
/// </summary>
public enum MessageBoxResult
{
    enMessageBoxResult_OK,
    enMessageBoxResult_Cancel,
}

/// <summary>
/// Called by UIMessageBoxPage with the button the user clicked.
/// </summary>
public delegate void MessageBoxCallback(MessageBoxResult result);
