/*
 * Confirmation box built on UIMessageBoxPage. OpenBox shows an OK/Cancel message and activates the
 * box; any answer closes it, and only OK runs onOk.
 */
using System;

namespace Game7
{
    /// <summary>
    /// 桌上的确认框 (桌上的消息框): 确定时关闭并回调, 取消时关闭
    /// </summary>
    public class UIGame7Box : UIMessageBoxPage
    {
        public bool IsOpen { get; private set; }

        private void Awake()
        {
            // Awake runs on the first activation, which can happen inside OpenBox. IsOpen is
            // already true at that point, so the box is not hidden again.
            if (!IsOpen)
            {
                gameObject.SetActive(false);
            }
        }

        public void OpenBox(string title, string content, Action onOk)
        {
            ShowMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, title, content, result =>
            {
                // The box is closed before onOk runs, so onOk can open this box again without the
                // close undoing that.
                CloseBox();
                if (result == MessageBoxResult.enMessageBoxResult_OK && onOk != null)
                {
                    onOk();
                }
            });
            IsOpen = true;
            gameObject.SetActive(true);
        }

        public void CloseBox()
        {
            IsOpen = false;
            gameObject.SetActive(false);
        }
    }
}
