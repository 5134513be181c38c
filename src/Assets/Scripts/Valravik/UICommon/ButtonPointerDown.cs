/*
 * Calls onPointDown with the event data as soon as the pointer goes down on this object; with no
 * callback set, nothing happens.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Valravik
{
    /// <summary>
    /// 按下即回调 (不等抬起)
    /// </summary>
    public class ButtonPointerDown : MonoBehaviour, IPointerDownHandler
    {
        public Action<PointerEventData> onPointDown;

        public void OnPointerDown(PointerEventData eventData)
        {
            if (onPointDown != null)
            {
                onPointDown(eventData);
            }
        }
    }
}
