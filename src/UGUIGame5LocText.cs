/*
 * Fills the sibling Text component with a localized string on Start, on every enable, and whenever
 * a setter changes the key.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGUIGame5LocText : MonoBehaviour
{

	public int locID;
	public LocKey locType;

	public void ForceRefresh(int locid)
	{
		locID = locid;
		CheckLocText();
	}
	public void CheckLocText()
	{
        string tmpText = string.Empty;
        // A positive locID takes precedence and is cast to LocKey; zero or negative falls back to
        // locType, so ForceRefresh(0) shows locType's text.
        if (locID > 0)
            tmpText = LocManager.GetInstance().GetString((LocKey)locID);
        else
            tmpText = LocManager.GetInstance().GetString(locType);
        // A null or empty lookup clears the label; otherwise each "<br>" becomes a line break.
        if (tmpText != null && tmpText.Length > 0)
            GetComponent<Text>().text = tmpText.Replace("<br>", "\n");
        else
            GetComponent<Text>().text = string.Empty;
    }

    /// <summary>
    /// Repeats the CheckLocText lookup without changing locID.
    /// </summary>
    public void Force()
    {
        string tmpText = string.Empty;
        if (locID > 0)
            tmpText = LocManager.GetInstance().GetString((LocKey)locID);
        else
            tmpText = LocManager.GetInstance().GetString(locType);
        if (tmpText != null && tmpText.Length > 0)
            GetComponent<Text>().text = tmpText.Replace("<br>", "\n");
        else
            GetComponent<Text>().text = string.Empty;
    }

    public void ForceRefreshAlwaysAsTag(int strLoc)
    {
        locID = strLoc;
        CheckLocText();
    }
    void Start()
	{
		CheckLocText();
	}
    public void SetLocText(LocKey locTxt)
    {
        locID = (int)locTxt;
        CheckLocText();
    }

	void OnEnable()
	{
		CheckLocText();
	}
    public void ForceRefreshAlwaysAsTagz(LocKey strLoc)
    {
        locID = (int)strLoc;
        CheckLocText();
    }
}
