/*
 * Copies the text of one set of Text components (m_TxtFrom) into a second set (m_TxtShow) a tenth
 * of a second after the object is enabled. Only as many display slots as there are source strings
 * are shown, and the rest are hidden. The first child stays hidden unless EnterPage runs before
 * Start. The download page clones this object and calls EnterPage on the copy, which also resets
 * the copy to sit at the origin of its new parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDoItemDownpageDispayItem : MonoBehaviour
{

    [Header("Data From")]
    [SerializeField]
    private Text[] m_TxtFrom;

    [Header("Data Show")]
    [SerializeField]
    private Text[] m_TxtShow;

    /// <summary>
    /// Set only by EnterPage; because the download page calls EnterPage right after Instantiate,
    /// the flag is already true when the clone's Start runs.
    /// </summary>
    private bool _isInPage = false;


    public UIDoItemDownpageDispayItem()
    {
    }

    void Start()
    {
        if (!_isInPage)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }

    }

    void SetShowTexts(string[] _txtFrom)
    {
        // Example: 3 source strings and 5 show slots fill and activate slots 0–2 and hide slots 3
        // and 4.
        int len = Mathf.Min(_txtFrom.Length, m_TxtShow.Length);
        for (int i = 0; i < len; i++)
        {
            m_TxtShow[i].text = _txtFrom[i];
            m_TxtShow[i].gameObject.SetActive(true);
        }

        for (int i = len; i < m_TxtShow.Length; i++)
        {
            m_TxtShow[i].gameObject.SetActive(false);
        }
    }

    internal void EnterPage()
    {
        _isInPage = true;
        (transform as RectTransform).anchoredPosition3D = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        transform.GetChild(0).gameObject.SetActive(true);

    }

    internal GameObject GetDisplayObject()
    {
        return gameObject;

    }

    string[] GetFromTexts()
    {
        string[] _txtFrom = new string[m_TxtFrom.Length];
        for (int i = 0; i < m_TxtFrom.Length; i++)
        {
            // A disabled source, or one whose object is inactive, gives an empty string, so its
            // slot is still shown but blank.
            _txtFrom[i] = (m_TxtFrom[i].enabled && m_TxtFrom[i].gameObject.activeSelf) ? m_TxtFrom[i].text : string.Empty;
        }

        return _txtFrom;
    }

    UIDoItemDownpageDispayItem.DisplayData GetDisplayData()
    {
        DisplayData _data;

        _data.texts = GetFromTexts();

        return _data;
    }

    void UpdateDataDisplay()
    {
        DisplayData _data;

        _data = GetDisplayData();

        SetShowTexts(_data.texts);
    }


    public struct DisplayData
    {
        public string[] texts;

    }


    void OnEnable()
    {
        // Called by name after a 0.1 s delay, not in the same frame; renaming UpdateDataDisplay
        // would silently stop the update.
        Invoke("UpdateDataDisplay", 0.1f);
    }
}
