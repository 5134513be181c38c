/*
 * Shows a string from the LocManager singleton in this object's Text component, refreshing it on
 * Start, on each enable, and after SetLoc.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UGUIGame10LocText : MonoBehaviour
{
	public int locID;

	public LocKey locType;

	public void UpdateLocText()
	{
		string text = string.Empty;
		// A positive locID overrides locType, so locID 0 falls back to locType.
		if (this.locID > 0)
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetString((LocKey)this.locID);
		}
		else
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetString(this.locType);
		}
		// A null or empty lookup result clears the text.
		if (text != null && text.Length > 0)
		{
			base.GetComponent<Text>().text = text.Replace("<br>", "\n");
		}
		else
		{
			base.GetComponent<Text>().text = string.Empty;
		}
	}

	private void Start()
	{
		this.UpdateLocText();
	}

	private void OnEnable()
	{
		this.UpdateLocText();
	}

	public void SetLoc(LocKey locKey)
	{
		// Because this is stored in locID, it only takes effect when its numeric value is
		// positive.
		this.locID = (int)locKey;
		this.UpdateLocText();
	}

	public void SetLoc(int id)
	{
		this.locID = id;
		this.UpdateLocText();
	}
}
