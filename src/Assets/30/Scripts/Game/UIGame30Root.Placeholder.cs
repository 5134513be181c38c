using UnityEngine;

/// <summary>
/// 占位: 心跳读取的成员, 引入该游戏时删除
/// </summary>
public partial class UIGame30Root : MonoBehaviour
{
    private static UIGame30Root mInstance;

    private int mLogicSeq;

    public int GetLogicSeq()
    {
        return mLogicSeq;
    }

    public static UIGame30Root GetInstance()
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
