using UnityEngine;

/// <summary>
/// 自己下注的先后: 0 先手, 1 后手, 2 超时
/// </summary>
public class UIGame4UserBar : MonoBehaviour
{
    [SerializeField]
    private GameObject[] mStateObjs;

    /// <summary>
    /// Only the object whose index equals state is shown; a state outside the array hides them all.
    /// </summary>
    public void ShowState(int state)
    {
        gameObject.SetActive(true);
        for (int i = 0; i < mStateObjs.Length; i++)
        {
            mStateObjs[i].SetActive(i == state);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
