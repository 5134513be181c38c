/*
 * Lets code without its own MonoBehaviour run Unity coroutines. Coroutiner lazily creates one
 * GameObject that survives scene loads, parents it under MonoSingletonRoot when that object
 * exists, and starts each coroutine through its CoroutinerInstance component. CoroutineWrapper
 * steps another enumerator by hand, so that an exception or a yielded CoroutineResult ends it and
 * reports the outcome through a callback.
 */
using System;
using System.Collections;
using UnityEngine;

namespace w
{
    public class Coroutiner
    {
        private static CoroutinerInstance _instance;

        private static GameObject _singleton = null;

        /// <summary>
        /// The host object is created on the first call and reused afterwards; after
        /// DestroyCoroutiner, the next call builds a new one.
        /// </summary>
        public static Coroutine StartCoroutine(IEnumerator coroutine)
        {
            if (_singleton == null)
            {
                _singleton = new GameObject("Coroutiner");
                // 将当前实例生成的协程对象也指定为Root对象的子对象
                GameObject root = GameObject.Find("MonoSingletonRoot");
                if (null != root)
                {
                    _singleton.transform.parent = root.transform;
                }

                GameObject.DontDestroyOnLoad(_singleton);
                _instance = _singleton.AddComponent(typeof(CoroutinerInstance)) as CoroutinerInstance;
            }

            return _instance.StartLocalCoroutine(coroutine);
        }

        //资源清除
        public static void DestroyCoroutiner()
        {
            if (_singleton != null)
            {
                GameObject.Destroy(_singleton);
                _singleton = null;
            }
        }

        /// <summary>
        /// Needs a prior StartCoroutine call, since _instance is only assigned there. It must be
        /// given the same IEnumerator object that was passed to StartCoroutine.
        /// </summary>
        public static void StopCoroutine(IEnumerator coroutine)
        {
            _instance.StopLocalCoroutine(coroutine);
        }
    }
}

public class CoroutineWrapper<T>
{
    public class CoroutineResult
    {
        public T result;
        public string strErrMsg = null;
    }

    public delegate void CoroutineFinProc(CoroutineResult cr);

    /// <summary>
    /// C# forbids yield return inside a try block that has a catch clause, so each step's value is
    /// captured in the try and yielded after it. Exhaustion calls the delegate with an empty
    /// result, and an exception calls it with strErrMsg set. A yielded value whose exact type is
    /// CoroutineResult (subclasses do not match) is passed to the delegate as it is.
    /// </summary>
    public static IEnumerator wrapperCoroutine(IEnumerator co, CoroutineFinProc finishDelegate)
    {
        while (true)
        {
            object current = null;

            try
            {
                if (!co.MoveNext())
                {
                    if (finishDelegate != null)
                    {
                        CoroutineResult result = new CoroutineResult();
                        finishDelegate(result);
                    }

                    yield break;
                }

                current = co.Current;
                if (current != null && current.GetType() ==
                    typeof(CoroutineWrapper<T>.CoroutineResult))
                {
                    CoroutineResult result = (CoroutineResult) current;
                    if (finishDelegate != null)
                    {
                        finishDelegate(result);
                    }

                    yield break;
                }
            }
            catch (Exception ex)
            {
                if (finishDelegate != null)
                {
                    CoroutineResult result = new CoroutineResult();
                    result.strErrMsg = ex.Message;
                    Debug.LogError("Coroutine Exceprion:" + ex);

                    finishDelegate(result);
                }

                yield break;
            }

            // Other yielded values, such as wait instructions, pass through to Unity unchanged.
            yield return current;
        }
    }
}

public class CoroutinerInstance : MonoBehaviour
{
    private void OnDisable()
    {
    }

    public Coroutine StartLocalCoroutine(IEnumerator enumerator)
    {
        // Wraps the enumerator in an outer coroutine that starts it and waits on it, and returns
        // the outer coroutine's handle.
        return StartCoroutine(DelayedStartGameCoroutine(enumerator));
    }

    public IEnumerator DelayedStartGameCoroutine(IEnumerator enumerator)
    {
        yield return StartCoroutine(enumerator);
    }

    private void OnDestroy()
    {
    }

    public void StopLocalCoroutine(IEnumerator enumerator)
    {
        StopCoroutine(enumerator);
    }
}
