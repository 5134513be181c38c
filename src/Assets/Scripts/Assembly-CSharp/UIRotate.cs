/*
 * Spins the object one degree about z per frame, about 60 degrees a second at 60 fps.
 */
using UnityEngine;

public class UIRotate : MonoBehaviour
{
    public Space rotateSpace;
    private void Update()
    {
        base.transform.Rotate(new Vector3(0f, 0f, 1f), this.rotateSpace);
    }
    private void OnUpdate()
    {
        base.transform.Rotate(new Vector3(0f, 0f, 1f), this.rotateSpace);
    }
}
