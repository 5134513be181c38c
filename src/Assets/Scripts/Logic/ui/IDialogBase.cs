/// <summary>
/// 弹出页面: MLPanelMgr.Show(key, onShow) 打开后交给调用方
/// </summary>
public interface IDialogBase
{
    /// <summary>放到其它页面前面</summary>
    void ToFront();
}
