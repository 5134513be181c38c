using UnityEngine;

/// <summary>
/// 房间根节点: 心跳读取它的逻辑序号
/// </summary>
public class UIGame8Root : MonoBehaviour
{
    private static UIGame8Root mInstance;

    public int LogicSeq { get; set; }

    public static UIGame8Root GetInstance()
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
