/*
 * Fills the attached UGUI Text from LocManager. A positive locID is cast to BaseLocType and used
 * as the key; otherwise the serialized locType is used. Start, OnEnable and every setter rerun the
 * lookup.
 */
using UnityEngine;
using UnityEngine.UI;


public class UGUIGame30LocText : MonoBehaviour
{
    public int locID;
    public BaseLocType locType;

    public void UpdateText()
    {
        string text = string.Empty;
        // A zero or negative locID falls back to locType, so setting locID to 0 hands control back
        // to the inspector choice.
        if (locID > 0)
        {
            text = LocManager.GetInstance().GetString((BaseLocType)locID);
        }
        else
        {
            text = LocManager.GetInstance().GetString(locType);
        }

        // Null or empty results clear the Text; otherwise "<br>" markers become newlines, so
        // "A<br>B" shows on two lines.
        if (text != null && text.Length > 0)
        {
            this.GetComponent<Text>().text = text.Replace("<br>", "\n");
        }
        else
        {
            this.GetComponent<Text>().text = string.Empty;
        }
    }

    public void SetLocId(int id)
    {
        locID = id;
        UpdateText();
    }


    /// <summary>
    /// Stores the enum as its integer, so a BaseLocType value of 0 or less leaves locType in
    /// charge.
    /// </summary>
    public void SetLocId1(BaseLocType _type)
    {
        locID = (int)_type;
        UpdateText();
    }

    void OnEnable()
    {
        UpdateText();
    }


    public void SetLocType3(int _locID)
    {
        locID = _locID;
        UpdateText();
    }

    public UGUIGame30LocText()
    {
    }

    void Start()
    {
        UpdateText();
    }

    private void Refresh()
    {
        UpdateText();
    }

    public void UpdateText1()
    {
        string text = string.Empty;
        if (locID > 0)
        {
            text = LocManager.GetInstance().GetString((BaseLocType)locID);
        }
        else
        {
            text = LocManager.GetInstance().GetString(locType);
        }

        if (text != null && text.Length > 0)
        {
            this.GetComponent<Text>().text = text.Replace("<br>", "\n");
        }
        else
        {
            this.GetComponent<Text>().text = string.Empty;
        }
    }

    private void Refresh2()
    {
        UpdateText();
    }

    public void SetLocId2(BaseLocType _type)
    {
        locID = (int)_type;
        UpdateText();
    }
}
