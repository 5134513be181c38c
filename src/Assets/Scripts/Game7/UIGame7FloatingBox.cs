/*
 * Floating box placed at a given world position. It shows a bet cell's limit range shortened by
 * GetKg and its odds as 1:n. Awake hides it until Show is called, and Close hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// 按住押注格时的浮框: 这一格的限红与赔率
    /// </summary>
    public class UIGame7FloatingBox : MonoBehaviour
    {
        [SerializeField]
        private Text mLimitText;
        [SerializeField]
        private Text mOddsText;

        private void Awake()
        {
            Close();
        }

        public void Show(Vector3 pos, long minValue, long maxValue, float odds, bool isHigh)
        {
            RectTransform rect = transform as RectTransform;
            if (rect != null)
            {
                // 上面的格子浮框在手指下面
                rect.pivot = new Vector2(0.5f, isHigh ? 1f : 0f);
            }
            transform.position = pos;
            mLimitText.text = UIGame7Config.GetKg(minValue) + "-" + UIGame7Config.GetKg(maxValue);
            // Negative odds leave the odds text empty; odds of 35 show as 1:35.
            mOddsText.text = odds < 0 ? string.Empty : "1:" + odds;
            gameObject.SetActive(true);
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
