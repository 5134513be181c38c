/// <summary>
/// 消息包基类
/// </summary>
public class ShadowInfo
{
    public ProtoIndexes mProto;
    public string mString;
    public ShadowInfo()
    {
    }

    /// <summary>
    /// Parse reads mString as JSON with Unity's JsonUtility and returns a new T built from it.
    /// </summary>
    public T Parse<T>()
    {
        return UnityEngine.JsonUtility.FromJson<T>(mString);
    }
}
