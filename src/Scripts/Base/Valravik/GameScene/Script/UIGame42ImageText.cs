/*
 * Shows an integer as a row of digit sprites centered in this RectTransform. bebn and SetValue do
 * the same work: each picks one sprite per character, gives each image its native size, hides
 * spare images and then lays out the digits.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Valravik
{
	internal class UIGame42ImageText : MonoBehaviour
	{
		[SerializeField]
		private Image[] m_ImgTextAry;

		[SerializeField]
		private Sprite[] m_ImgSptAry;

		internal void bebn(int value)
		{
		    string num = value.ToString();
		    // Extra digits are cut from the right, so 12345 shown on three images reads 123.
		    int dispCount = Mathf.Min(num.Length, m_ImgTextAry.Length);
		    for (int i = 0; i < dispCount; i++)
		    {
		        m_ImgTextAry[i].sprite = GetDigitSprite(num[i]);
		        m_ImgTextAry[i].SetNativeSize();
		        m_ImgTextAry[i].gameObject.SetActive(true);
		    };
		    for (int i = dispCount; i < m_ImgTextAry.Length; i++)
		    {
		        m_ImgTextAry[i].gameObject.SetActive(false);
		    };
		    LayoutDigits(dispCount);
		}

		internal void SetValue(int value )
		{
		    string num = value.ToString();
		    int dispCount = Mathf.Min(num.Length, m_ImgTextAry.Length);
		    for (int i = 0; i < dispCount; i++)
		    {
		        m_ImgTextAry[i].sprite = GetDigitSprite(num[i]);
		        m_ImgTextAry[i].SetNativeSize();
		        m_ImgTextAry[i].gameObject.SetActive(true);
		    };
		    for (int i = dispCount; i < m_ImgTextAry.Length; i++)
		    {
		        m_ImgTextAry[i].gameObject.SetActive(false);
		    };
		    LayoutDigits(dispCount);
		}

		private Sprite GetDigitSprite(char digit)
		{
		    // Maps '0'..'9' to sprite indices 0..9; a minus sign, or an index past the end of the
		    // sprite array, gives a null sprite.
		    int num = (int)digit - (int)'0';
		    if (num < 0 || m_ImgSptAry.Length <= num)
		    {
		         return null;
		     };
		    return m_ImgSptAry[num];
		}

		private void LayoutDigits(int count)
		{
		    float length = 0f;
		    for (int i = 0; i < count; i++)
		    {
		         length += m_ImgTextAry[i].rectTransform.sizeDelta.x;
		     };
		    float parentLength = (transform as RectTransform).sizeDelta.x;
		    Vector2 local = Vector2.zero;
		    // Starts at half the leftover width; for example, a parent 200 wide and digits 30 and
		    // 40 wide place the digits at x 65 and x 95.
		    local.x = (parentLength - length) / 2;
		    for (int i = 0; i < count; i++)
		    {
		        m_ImgTextAry[i].rectTransform.anchoredPosition = local;
		        local.x += m_ImgTextAry[i].rectTransform.sizeDelta.x;
		    };
		}
	}
}
