using UnityEngine;

/// <summary>
/// 占位: 心跳读取的成员, 引入该游戏时删除
/// </summary>
public partial class UIGame4Root : MonoBehaviour
{
    private static UIGame4Root mInstance;

    public int LogicSeq { get; set; }

    public static UIGame4Root GetInstance()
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
