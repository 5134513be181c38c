using UnityEngine;
using UnityEngine.UI;

namespace Game14
{
    /// <summary>
    /// 座位上的聊天气泡: 一句话或一个表情, 过几秒消失
    /// </summary>
    public class UIGame14Talk : MonoBehaviour
    {
        private const float SHOW_TIME = 3f;

        [SerializeField]
        private Text mText;
        [SerializeField]
        private Image mExpression;

        /// <summary>
        /// isExp 为 true 时 chat 是表情序号 (mChatData 里的图), 否则是文字
        /// </summary>
        public void show(bool isExp, string chat, Sprite[] mChatData)
        {
            gameObject.SetActive(true);
            mText.gameObject.SetActive(!isExp);
            mExpression.gameObject.SetActive(isExp);
            if (isExp)
            {
                mExpression.sprite = mChatData[int.Parse(chat)];
            }
            else
            {
                mText.text = chat;
            }
            CancelInvoke("Hide");
            Invoke("Hide", SHOW_TIME);
        }

        private void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
