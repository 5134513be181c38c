/*
 * Manages a single download-progress panel, loaded through MLPanelMgr and held in the static _ptr.
 * Open loads the panel if needed and finds the caller's UIDoItemDownpageDispayItem. It places a
 * clone under the horizontal or vertical display area, chosen from the caller's ancestors' names.
 * UpdateProgress drives both sliders and labels. UnloadPage closes the panel and clears _ptr, so
 * the next Open or UpdateProgress loads it again.
 */
using UnityEngine;
using UnityEngine.UI;

internal class UIDoItemDownPageScp : MonoBehaviour
{
    #region load resource
    /// <summary>
    /// Null means the panel is not loaded; the static entry points all reach the instance through
    /// this pointer.
    /// </summary>
    private static UIDoItemDownPageScp _ptr = null;
    private static string _path = MLPanelMgr.DownloadPage;

    [SerializeField]
    private RectTransform m_DisareaTfH;
    [SerializeField]
    private Slider m_SliderH;
    [SerializeField]
    private Text m_ProcessTxtH;
    [SerializeField]
    private RectTransform m_DisareaTfV;
    [SerializeField]
    private Slider m_SliderV;
    [SerializeField]
    private Text m_ProcessTxtV;


    /// <summary>
    /// The nearest ancestor whose name ends in "_h" or "_v" decides, starting from the parent
    /// rather than uiobj itself and checking at most 50 levels. With no match the result is
    /// Horizontal; for example, a parent named "Root_v" gives Vertical.
    /// </summary>
    UIWhirlScp.Type GetWhirlMode(GameObject uiobj)
    {
        Transform _tf_obj = uiobj.transform.parent;
        int _iLoop = 0;
        int _iMaxLoop = 50;

        UIWhirlScp.Type _wa = UIWhirlScp.Type.Horizontal;

        while (_tf_obj != null && _iLoop++ < _iMaxLoop)
        {
            if (_tf_obj.name.EndsWith("_h"))
            {
                _wa = UIWhirlScp.Type.Horizontal;
                break;
            }
            else if (_tf_obj.name.EndsWith("_v"))
            {
                _wa = UIWhirlScp.Type.Vertical;
                break;
            }
            else
                _tf_obj = _tf_obj.parent;
        }

        return _wa;
    }


    //加载
    internal static bool LoadPage()
    {
        if (_ptr == null)
        {
            GameObject _o = MLPanelMgr.Show(_path, false);
            if (_o != null)
                _ptr = _o.GetComponent<UIDoItemDownPageScp>();
        }

        // False when Show returns null or the loaded object lacks this component; Open and
        // UpdateProgress then do nothing.
        return _ptr != null;
    }

    //自毁
    internal static void UnloadPage()
    {
        if (_ptr != null)
        {
            MLPanelMgr.Close(_path);
            _ptr = null;
        }
    }

    void SetProgress(float f)
    {
        // Example: 0.456 sets the sliders to 0.456 and the labels to "45% loading...", because the
        // int cast truncates; an input of 1.3 is clamped to 100%.
        f = Mathf.Clamp01(f);

        if (m_SliderH != null)
            m_SliderH.value = f;
        if (m_SliderV != null)
            m_SliderV.value = f;

        string _proc = "" + (int)(f * 100f) + "% loading...";

        if (m_ProcessTxtH != null)
            m_ProcessTxtH.text = _proc;
        if (m_ProcessTxtV != null)
            m_ProcessTxtV.text = _proc;
    }

    internal static void Open(GameObject uiobj)
    {
        if (uiobj == null)
            return;

        if (!LoadPage())
            return;

        _ptr.ShowDisplayItem(uiobj);
    }

    void ShowDisplayItem(GameObject uiobj)
    {
        RectTransform _parentTf = null;

        UIWhirlScp.Type mode = GetWhirlMode(uiobj);
        if (mode == UIWhirlScp.Type.Horizontal)
           
        {
            _parentTf = m_DisareaTfH;
        }
        else if (mode == UIWhirlScp.Type.Vertical)
        {
            _parentTf = m_DisareaTfV;
        }
        else
            _parentTf = null;
           
        

        if (_parentTf == null)
            return;

        // An area that already has a child keeps it, so a later Open shows nothing new until that
        // area is emptied.
        if (_parentTf.childCount > 0)
            return;

        GameObject _uiobj = null;
        try
        {
            UIDoItemDownpageDispayItem _displayer = uiobj.GetComponentInChildren<UIDoItemDownpageDispayItem>();

            // If uiobj has no UIDoItemDownpageDispayItem, this line throws; the catch below logs
            // the exception message.
            _uiobj = Instantiate(_displayer.GetDisplayObject(), _parentTf) as GameObject;
            _uiobj.SetActive(true);
            UIDoItemDownpageDispayItem doitemComp = _uiobj.GetComponent<UIDoItemDownpageDispayItem>();
            doitemComp.EnterPage();

            // Each newly shown item starts at 0%.
            SetProgress(0f);
        }
        catch (System.Exception e)
        {
            // A failure after Instantiate destroys the partial clone, leaving the area empty so a
            // later Open can try again.
            if (_uiobj != null)
                Destroy(_uiobj);

            Debug.LogError("download page : " + e.Message);
        }
    }

    internal static void UpdateProgress(float _time)
    {
        // Calling this while the panel is unloaded loads it first, with no item in its display
        // areas.
        if (!LoadPage())
            return;

        _ptr.SetProgress(_time);
    }

    #endregion 
}
