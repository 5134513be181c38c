/*
 * Routes pointer clicks on a GameObject to the onClick delegate. Get reuses an existing listener
 * component, so repeated calls share one component, and a click with no delegate set does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 把物体的点击交给委托: Get 只加一次
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    public delegate void VoidDelegate(GameObject go, PointerEventData eventData);

    public VoidDelegate onClick;

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null) listener = go.AddComponent<EventTriggerListener>();
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null) onClick(gameObject, eventData);
    }
}
