namespace Game18
{
    /// <summary>
    /// 图片数字: 数字显示成一串数字图片 (在这里就是它的文本)
    /// </summary>
    internal class UIGame18ImageNumberText : UnityEngine.UI.Text
    {
    }
}
