/*
 * Makes a hand card follow the pointer while dragged and reports the drag through callbacks:
 * onDragStart once at the start, onDrag with each new position, and onDragEnd with the final
 * position and rotation. _dragging gates OnDrag and OnEndDrag, so after ReInit the rest of the
 * current gesture is ignored.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Valravik
{
    /// <summary>
    /// 手牌的拖动: 牌跟着手指走, 把开始, 经过的位置, 结束的位置交给 UIGame42PlayerCard
    /// </summary>
    internal class UIGame42PlayerCardDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        internal Action onDragStart;
        internal Action<Vector3> onDrag;
        internal Action<Vector3, Quaternion> onDragEnd;

        private bool _dragging;

        public void OnBeginDrag(PointerEventData eventData)
        {
            _dragging = true;
            if (onDragStart != null)
            {
                onDragStart();
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!_dragging)
            {
                return;
            }
            transform.position = eventData.position;
            if (onDrag != null)
            {
                onDrag(transform.position);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!_dragging)
            {
                return;
            }
            _dragging = false;
            if (onDragEnd != null)
            {
                onDragEnd(transform.position, transform.rotation);
            }
        }

        /// <summary>
        /// 中断拖动
        /// </summary>
        internal void ReInit()
        {
            // Does not move the card back; it only stops further drag and end callbacks for this
            // gesture.
            _dragging = false;
        }
    }
}
