/*
 * Timed prompt that shows either a text or a sprite, never both at once, and hides itself in
 * Update once Time.time reaches the deadline set by Show.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// 桌上的提示: 一句话或一张艺术字, 显示几秒
    /// </summary>
    public class UIGame7Prompt : MonoBehaviour
    {
        [SerializeField]
        private Text mText;
        [SerializeField]
        private Image mImage;

        /// <summary>
        /// Deadline in Time.time seconds; -1 means no hide is pending, which is what Update checks.
        /// </summary>
        private float mHideTime = -1f;

        private void Awake()
        {
            Hide();
        }

        public void Show(string a, float b)
        {
            mImage.gameObject.SetActive(false);
            mText.text = a;
            mText.gameObject.SetActive(true);
            // Calling Show again replaces the deadline, so the newest prompt gets its full
            // duration.
            mHideTime = Time.time + b;
        }

        public void Show(Sprite a, float b)
        {
            mText.gameObject.SetActive(false);
            mImage.sprite = a;
            mImage.gameObject.SetActive(true);
            mHideTime = Time.time + b;
        }

        private void Update()
        {
            // Polled every frame. Time.time is scaled time, so the prompt stays up while timeScale
            // is 0.
            if (mHideTime > 0f && Time.time >= mHideTime)
            {
                Hide();
            }
        }

        private void Hide()
        {
            mHideTime = -1f;
            mText.gameObject.SetActive(false);
            mImage.gameObject.SetActive(false);
        }
    }
}
