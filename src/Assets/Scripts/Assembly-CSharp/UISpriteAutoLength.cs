/*
 * Keeps the object's y scale at its x scale times the screen's height-to-width ratio, recomputed
 * each frame; a 1080 by 1920 screen with x scale 1 gives y about 1.78.
 */
using UnityEngine;

public class UISpriteAutoLength : MonoBehaviour
{
    private void Start()
    {
    }
    private void Update()
    {
        base.transform.localScale = new Vector3(base.transform.localScale.x, (float)Screen.height / (float)Screen.width * base.transform.localScale.x, base.transform.localScale.z);
    }
    private void OnUpdateEvent()
    {
        base.transform.localScale = new Vector3(base.transform.localScale.x, (float)Screen.height / (float)Screen.width * base.transform.localScale.x, base.transform.localScale.z);
    }
    private void OnDestroyHandle()
    {
    }
}
