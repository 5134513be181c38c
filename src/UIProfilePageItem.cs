/*
 * Single head icon in the profile grid. UpAllData gives it a sprite, an index and a click
 * callback; it switches between a plain icon and a masked icon with a mark, and passes itself to
 * the callback when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIProfilePageItem : MonoBehaviour
{
    public delegate void HeadItemClickHandler(UIProfilePageItem item);

    [SerializeField] private Button mHeadItemButton;
    [SerializeField] private Image mIconImage;
    [SerializeField] private Image mIconMaskImage;
    [SerializeField] private Image mMarkImage;


    /// <summary>
    /// Index assigned by UpAllData; it stays 0 until then.
    /// </summary>
    private int mID = 0;
    public HeadItemClickHandler onHeadItemEvent;
    public int GetIDNum()
    {
        return mID;
    }

    private void OnDisable()
    {
        mHeadItemButton.onClick.RemoveListener(OnClickButton);
    }
    /// <summary>
    /// The click listener is tied to the enable state, so it is registered once per enable cycle.
    /// </summary>
    private void OnEnable()
    {
        mHeadItemButton.onClick.AddListener(OnClickButton);
    }
    //显示选中标示
    public void ShowMark()
    {
        // The selected look hides the plain icon and shows the masked copy and the mark; CloseMark
        // does the reverse.
        mIconImage.gameObject.SetActive(false);
        mIconMaskImage.gameObject.SetActive(true);
        mMarkImage.gameObject.SetActive(true);
    }
    public void CloseMark()
    {
        mIconImage.gameObject.SetActive(true);
        mIconMaskImage.gameObject.SetActive(false);
        mMarkImage.gameObject.SetActive(false);
    }
    public void UpAllData(Sprite iconSprite, int num, HeadItemClickHandler callback)
    {
        onHeadItemEvent = callback;
        mID = num;
        mIconImage.sprite = iconSprite;
        // Both images get the same sprite, so the icon appears in either state.
        mIconMaskImage.sprite = iconSprite;
    }
    private void OnDestroy()
    {
        mHeadItemButton = null;
        mIconImage = null;
        mIconMaskImage = null;
        mMarkImage = null;
        onHeadItemEvent = null;
    }
    private void OnClickButton()
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.UIOpen);
        // With no callback set, a click only plays the sound.
        if (onHeadItemEvent != null)
        {
            onHeadItemEvent(this);
        }
    }
}
