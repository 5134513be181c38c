/*
 * Static layout values for the table tilt. The vectors are static readonly because C# does not
 * allow const struct values, while the move time can be a float const.
 */
using UnityEngine;

namespace Game12
{
    /// <summary>
    /// 桌布倾斜 (开奖时) 的位置, 角度, 缩放和动画时间: 横屏桌布倾斜, 竖屏只移动缩放
    /// </summary>
    public static class Stuff
    {
        public static readonly Vector2 TABLE_H_POS = new Vector2(0f, 60f);
        public static readonly Vector2 TABLE_V_POS = new Vector2(0f, 120f);
        public static readonly Vector2 TABLE_H_ROT = new Vector2(35f, 0f);
        public static readonly Vector3 TABLE_H_SCALE = new Vector3(0.85f, 0.85f, 1f);
        public static readonly Vector3 TABLE_V_SCALE = new Vector3(0.9f, 0.9f, 1f);
        public const float TABLE_CHIPS_MOVE_TIME = 0.3f;
    }
}
