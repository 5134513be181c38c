/*
 * Keeps a string and copies it to the Text component on the same object each time it is set; null
 * is stored as empty.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>
    /// 图片数字: 把数字显示成一串数字图片 (同一物体上的文本显示这串数字)
    /// </summary>
    internal sealed class UIGame17ImageNumberText : MonoBehaviour
    {
        private string mText = string.Empty;

        internal string text
        {
            get { return mText; }
            set
            {
                mText = value ?? string.Empty;
                GetComponent<Text>().text = mText;
            }
        }
    }
}
