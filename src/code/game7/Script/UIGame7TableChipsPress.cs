/*
 * Reports presses on a table chip area and drives the float box shown while a chip is held. On
 * pointer down, onTableChipsPress gets the stored chip id once per press. The pointer position is
 * then mapped onto the parent's RectTransform, and UIGame7Root is asked to open the float box at
 * that point with the id and both flags. On pointer up, the pressed state clears, onTableChipsExit
 * fires and the root closes the box. The id and flags come from the setters, so they must be set
 * before any press for the callbacks to carry real values.
 */
using Game7;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIGame7TableChipsPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
	/// <summary>
	/// chipsId is whatever SetChipsId or WriteChipsId last stored, or 0 if neither was ever called.
	/// </summary>
	public delegate void TableChipsDelegate(int chipsId);

	public TableChipsDelegate onTableChipsPress;

	public TableChipsDelegate onTableChipsExit;

	/// <summary>
	/// True from a press until the next release; it stops onTableChipsPress from firing twice for
	/// one press.
	/// </summary>
	private bool mIsPressed;

	/// <summary>
	/// Sent to both callbacks and to the float box.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int mChipsId;

	/// <summary>
	/// These two flags are only stored here and passed unchanged to OpenFLoatBoxWillChipsPressDown.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool mFirstFlag;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool mSecondFlag;

	/// <summary>
	/// GetChipsId and ReadChipsId read the same field, as SetChipsId and WriteChipsId write it; the
	/// flag accessor pairs below mirror each other the same way.
	/// </summary>
	public int GetChipsId()
	{
		return mChipsId;
	}

    public int ReadChipsId()
    {
        return this.mChipsId;
    }

	public void SetChipsId(int chipsId)
	{
		mChipsId = chipsId;
	}

    public void WriteChipsId(int chipsId)
    {
        this.mChipsId = chipsId;
    }

	internal bool GetFirstFlag()
	{
		return mFirstFlag;
	}

    internal bool ReadFirstFlag()
    {
        return this.mFirstFlag;
    }

	internal void WriteFirstFlag(bool value)
	{
		mFirstFlag = value;
	}

    internal void SetFirstFlag(bool value)
    {
        this.mFirstFlag = value;
    }

	internal bool GetSecondFlag()
	{
		return mSecondFlag;
	}

    internal bool ReadSecondFlag()
    {
        return this.mSecondFlag;
    }

	internal void WriteSecondFlag(bool value)
	{
		mSecondFlag = value;
	}

    internal void SetSecondFlag(bool value)
    {
        this.mSecondFlag = value;
    }

	public void OnPointerDown(PointerEventData eventData)
	{
		// A second down without an up skips the callback, but the float box request below still
		// runs.
		if (!mIsPressed)
		{
			if (this.onTableChipsPress != null)
			{
				this.onTableChipsPress(GetChipsId());
			}
			mIsPressed = true;
		}
		// The bool cast uses Unity's object test, so it is false for a null or destroyed root.
		if ((bool)Game7.UIGame7Root.Instance)
		{
			Vector3 vector = default(Vector3);
			// Projects the screen point through the event camera onto the parent rectangle's
			// plane; if the method returns false, no box is opened.
			if (RectTransformUtility.ScreenPointToWorldPointInRectangle(((Component)base.transform.parent).gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out vector))
			{
				Game7.UIGame7Root.Instance.OpenFLoatBoxWillChipsPressDown(GetChipsId(), GetFirstFlag(), GetSecondFlag(), vector);
			}
		}
	}

	/// <summary>
	/// Same steps as OnPointerUp, for callers outside the event system.
	/// </summary>
	public void HandlePointerUp(PointerEventData eventData)
	{
		// Cleared first, so the next down fires the press callback again; the exit callback runs
		// on every up, even without a matching press.
		mIsPressed = false;
		if (this.onTableChipsExit != null)
		{
			this.onTableChipsExit(GetChipsId());
		}
		if ((bool)Game7.UIGame7Root.Instance)
		{
			Game7.UIGame7Root.Instance.CloseFLoatBoxWillChipsPressUp();
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		mIsPressed = false;
		if (this.onTableChipsExit != null)
		{
			this.onTableChipsExit(GetChipsId());
		}
		if ((bool)Game7.UIGame7Root.Instance)
		{
			Game7.UIGame7Root.Instance.CloseFLoatBoxWillChipsPressUp();
		}
	}

	/// <summary>
	/// Same steps as OnPointerDown, for callers outside the event system.
	/// </summary>
	public void HandlePointerDown(PointerEventData eventData)
	{
		if (!mIsPressed)
		{
			if (this.onTableChipsPress != null)
			{
				this.onTableChipsPress(GetChipsId());
			}
			mIsPressed = true;
		}
		if ((bool)Game7.UIGame7Root.Instance)
		{
			Vector3 vector = default(Vector3);
			if (RectTransformUtility.ScreenPointToWorldPointInRectangle(((Component)base.transform.parent).gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out vector))
			{
				Game7.UIGame7Root.Instance.OpenFLoatBoxWillChipsPressDown(GetChipsId(), GetFirstFlag(), GetSecondFlag(), vector);
			}
		}
	}
}
