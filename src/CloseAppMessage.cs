using System;

/// <summary>
/// 关闭应用程序的通知
/// </summary>
[Serializable]
public class CloseAppMessage
{
    public string reason;
}
