using UnityEngine;

/// <summary>
/// 占位: 心跳读取的成员, 引入该游戏时删除
/// </summary>
public partial class RootForPointGame : MonoBehaviour
{
    private static RootForPointGame mInstance;

    public int LogicSeq { get; set; }

    public static RootForPointGame GetInstance()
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
