using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Only holds serialized references to a close mask, a button template and a content parent.
/// </summary>
public class UIDropDownList : MonoBehaviour
{
    #region Unity function

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion
    [SerializeField]
    private Button mCloseMask;

    [SerializeField]
    private GameObject mButtonTemplate;
    [SerializeField]
    private Transform mButtonContent;
}
