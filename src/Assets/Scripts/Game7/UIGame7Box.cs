using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// 桌上的确认框: 确定时回调, 取消时关闭
    /// </summary>
    public class UIGame7Box : MonoBehaviour
    {
        [SerializeField]
        private Text mTitleText;
        [SerializeField]
        private Text mContentText;
        [SerializeField]
        private Button mOkButton;
        [SerializeField]
        private Button mCancelButton;

        private Action mOnOk;

        public bool IsOpen { get; private set; }

        private void Awake()
        {
            mOkButton.onClick.AddListener(HandleOkClick);
            mCancelButton.onClick.AddListener(CloseBox);
            if (!IsOpen)
            {
                gameObject.SetActive(false);
            }
        }

        public void OpenBox(string title, string content, Action onOk)
        {
            mTitleText.text = title;
            mContentText.text = content;
            mOnOk = onOk;
            IsOpen = true;
            gameObject.SetActive(true);
        }

        public void CloseBox()
        {
            IsOpen = false;
            gameObject.SetActive(false);
        }

        private void HandleOkClick()
        {
            Action onOk = mOnOk;
            mOnOk = null;
            CloseBox();
            if (onOk != null)
            {
                onOk();
            }
        }
    }
}
