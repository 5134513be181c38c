/*
 * Loads avatar sprites by number from Resources/HeadIcon. Any id outside 0 to 7 falls back to
 * head_0. GetHeadIcons loads all eight in order, for example for a picker.
 */
using UnityEngine;

/// <summary>
/// 头像图片: Resources/HeadIcon/head_{id}
/// </summary>
public static class HeadIconUtil
{
    public const int HeadIconCount = 8;

    public static Sprite GetHeadIcon(int id)
    {
        if (id < 0 || id >= HeadIconCount)
        {
            id = 0;
        }
        return Resources.Load<Sprite>("HeadIcon/head_" + id);
    }

    public static Sprite[] GetHeadIcons()
    {
        Sprite[] icons = new Sprite[HeadIconCount];
        for (int i = 0; i < HeadIconCount; i++)
        {
            icons[i] = GetHeadIcon(i);
        }
        return icons;
    }
}
