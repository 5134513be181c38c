/*
 * Init must run before clicks do anything; until then _onClick is null and a click is ignored.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Evrolia
{
    /// <summary>
    /// 翻页列表的一页: 点它告诉列表点了第几页; 拖动时按离当前页的远近缩放
    /// </summary>
    internal sealed class ViewForDragonsItem : MonoBehaviour, IPointerClickHandler
    {
        private int _index;

        private Action<int> _onClick;

        internal void Init(int index, Action<int> onClick)
        {
            _index = index;
            _onClick = onClick;
        }

        internal void SmoothDrag(int curIndex, float offset)
        {
            // The distance combines the page gap and the drag offset: index 3, current 2 and
            // offset 0.5 give 0.5 and a scale of 0.9; 1 or more gives 0.8.
            float distance = Mathf.Abs(_index - curIndex - offset);
            transform.localScale = Vector3.one * Mathf.Lerp(1f, 0.8f, Mathf.Clamp01(distance));
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (_onClick != null)
            {
                _onClick(_index);
            }
        }
    }
}
