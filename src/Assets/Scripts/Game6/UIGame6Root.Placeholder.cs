using UnityEngine;

/// <summary>
/// 占位: 心跳和广播条读取的成员, 引入该游戏时删除
/// </summary>
public class UIGame6Root : MonoBehaviour
{
    private static UIGame6Root mInstance;

    public int LogicSeq { get; set; }

    internal void PlayJappySoundByKey(string key)
    {
    }

    public static UIGame6Root GetInstance()
    {
        return mInstance;
    }

    private void Awake()
    {
        mInstance = this;
    }

    private void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }
}
