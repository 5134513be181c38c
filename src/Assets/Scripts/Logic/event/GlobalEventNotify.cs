/*
 * Stores one multicast delegate per event id. Notify calls its handlers in the order they were
 * added.
 */
using System.Collections.Generic;

/// <summary>
/// 全局事件: 按事件号注册监听, Notify 时依次回调
/// </summary>
public class GlobalEventNotify : LMMonoSingleton<GlobalEventNotify>
{
    public delegate void GlobalDelegate(int eventId, object data);

    private Dictionary<int, GlobalDelegate> mListeners = new Dictionary<int, GlobalDelegate>();

    public void AddEventListener(int eventId, GlobalDelegate handler)
    {
        GlobalDelegate cur;
        mListeners.TryGetValue(eventId, out cur);
        // An absent id yields null, and null plus a handler is just that handler. Adding the same
        // handler twice makes it run twice.
        mListeners[eventId] = cur + handler;
    }

    public void RemoveEventListener(int eventId, GlobalDelegate handler)
    {
        GlobalDelegate cur;
        if (mListeners.TryGetValue(eventId, out cur))
        {
            // Removes the last matching handler. Once none remain, the entry holds null, which
            // Notify skips.
            mListeners[eventId] = cur - handler;
        }
    }

    public void Notify(int eventId, object data)
    {
        GlobalDelegate cur;
        if (mListeners.TryGetValue(eventId, out cur) && cur != null)
        {
            cur(eventId, data);
        }
    }
}
