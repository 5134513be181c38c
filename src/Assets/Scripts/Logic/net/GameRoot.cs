/*
 * Gives each room-root subclass its own static instance, set on Awake and cleared on destroy only
 * if it still points here, plus a LogicSeq number.
 */
using UnityEngine;

/// <summary>
/// 房间根节点: 打开的房间页挂着它, 心跳读取它的逻辑序号
/// </summary>
public class GameRoot<T> : MonoBehaviour where T : GameRoot<T>
{
    private static T mInstance;

    public int LogicSeq { get; set; }

    public static T GetInstance()
    {
        return mInstance;
    }

    protected virtual void Awake()
    {
        mInstance = (T)this;
    }

    protected virtual void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }
}
