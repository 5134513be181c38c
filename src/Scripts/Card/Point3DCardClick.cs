/*
 * Detects a double click on this object and invokes the onDoubleClick callback. Clicks count only
 * while the component is active, and every activate, deactivate, enable or disable call also
 * clears any pending first click. A second click within 0.2 seconds fires the callback.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System;
using DG.Tweening;

namespace PointGame {
    sealed class Point3DCardClick : MonoBehaviour, IPointerClickHandler {
        internal Action onDoubleClick;

        #region Private Fields
        /// <summary>
        /// Whether the click is active or not.
        /// </summary>
        bool isActive = false;

        /// <summary>
        /// Time window to receive second click.
        /// </summary>
        float timeWindow = 0.2f;

        /// <summary>
        /// Time when first click has happen.
        /// </summary>
        float firstClickTime = -1f;
        #endregion

        internal void Activate()
		{
            isActive = true;
            firstClickTime = -1f;
        }

        public void HandleClick(UnityEngine.EventSystems.PointerEventData eventData)
		{
            if (isActive)
			{
                if (firstClickTime == -1f)
				{
                    firstClickTime = UnityEngine.Time.time;
                } else if (UnityEngine.Time.time - firstClickTime <= timeWindow)
				{
                    FireDoubleClick();
                    firstClickTime = -1f;
                } else
				{
                    firstClickTime = UnityEngine.Time.time;
                }
            }
        }

        public void OnPointerClick(PointerEventData eventData)
		{
            if (isActive) {
                // The value -1 marks that no first click is pending, and Time.time counts up from
                // zero, so a real click time cannot equal it.
                if (firstClickTime == -1f) {
                    firstClickTime = Time.time;
                } else if (Time.time - firstClickTime <= timeWindow) {
                    FireDoubleClick();
                    // Clearing here makes a third quick click start a new pair instead of firing
                    // again.
                    firstClickTime = -1f;
                } else {
                    firstClickTime = Time.time;
                }
            }
        }

        internal void Deactivate()
		{
            isActive = false;
            firstClickTime = -1f;
        }

        private void FireDoubleClick()
		{
            if (onDoubleClick != null)
                onDoubleClick();
        }

        internal void Disable()
		{
            isActive = false;
            firstClickTime = -1f;
        }

        internal void Enable()
		{
            isActive = true;
            firstClickTime = -1f;
        }

        private void RaiseDoubleClick()
		{
            if (onDoubleClick != null)
                onDoubleClick();
        }
    }
}
