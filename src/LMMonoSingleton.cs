/*
 * Lazily supplies one component of type T. GetInstance returns the cached instance if it is alive,
 * otherwise the first active one found, otherwise a new object named after T under a shared root
 * that is kept across scene loads. GetInstanceWithoutCreate never creates one.
 */
using UnityEngine;

/// <summary>
/// 单例基类: 每个管理器挂在 MonoSingletonRoot 下的一个对象上
/// </summary>
public class LMMonoSingleton<T> : MonoBehaviour where T : LMMonoSingleton<T>
{
    private static T mInstance;

    private static GameObject mRoot;

    public static T Instance
    {
        get { return GetInstance(); }
    }

    public static T GetInstance()
    {
        // 按 Object 比较: 已销毁的实例算作空
        if ((Object)mInstance == null)
        {
            T[] exists = Object.FindObjectsOfType<T>();
            if (exists != null && exists.Length > 0)
            {
                mInstance = exists[0];
            }
            else
            {
                // mRoot is static per closed type T, so each singleton type looks the root up by
                // name once, and all of them reuse the same object.
                if (mRoot == null)
                {
                    mRoot = GameObject.Find("MonoSingletonRoot");
                    if (mRoot == null)
                    {
                        mRoot = new GameObject("MonoSingletonRoot");
                        Object.DontDestroyOnLoad(mRoot);
                    }
                }
                GameObject go = new GameObject(typeof(T).Name);
                go.transform.SetParent(mRoot.transform);
                mInstance = go.AddComponent<T>();
            }
        }
        return mInstance;
    }

    public static T GetInstanceWithoutCreate()
    {
        return (Object)mInstance != null ? mInstance : null;
    }
}
