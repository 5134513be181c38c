/*
 * Displays one player's bet marker: a type icon picked from mTypeArray, a formatted amount in
 * mValueText, and a background image that grows in vertically and can slide to a table point. Init
 * or ResetChip hide everything and flatten the image to zero Y scale. ShowChip or SetChip then
 * record the type and amount, size the box to the text, place the icon and scale the image back
 * up. MoveToTable or FlyToTable later tween the image to mTableChipRootTrans and hide it, and each
 * of these entry points first stops the tween held in chipTween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class UIGame4PlayerChip : MonoBehaviour
{
	[SerializeField]
	private GameObject[] mTypeArray;

	[SerializeField]
	private Text mValueText;

	[SerializeField]
	private Transform mTableChipRootTrans;

	[SerializeField]
	private Image mPlayerChipRootImage;

	/// <summary>
	/// Resting anchored position of the image, captured on the first move; Vector3.zero means not
	/// yet captured, so a resting position of exactly zero is read again on every move.
	/// </summary>
	private Vector3 mCachePos = Vector3.zero;

	/// <summary>
	/// One handle for whichever tween is running, either the scale-in or the move, so a new
	/// animation can stop the old one.
	/// </summary>
	private Tween chipTween;

	private ChipType mChipType;

	private long mChipCount;

	/// <summary>
	/// Kill(false) stops the tween without completing it, so its OnComplete never runs; the restore
	/// below does that callback's work, returning an image caught mid-flight to its resting place.
	/// </summary>
	private void KillChipTween()
	{
		if (chipTween != null)
		{
			chipTween.Kill(false);
			chipTween = null;
			if (mCachePos != Vector3.zero)
			{
				mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
			}
		}
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
		mTypeArray = null;
		mValueText = null;
		mTableChipRootTrans = null;
		mPlayerChipRootImage = null;
	}

	public void ResetChip()
	{
		KillChipTween();
		for (int i = 0; i < mTypeArray.Length; i++)
		{
			mTypeArray[i].gameObject.SetActive(false);
		}
		// A Y scale of zero flattens the image so ShowChip or SetChip can grow it back to 1.
		mPlayerChipRootImage.rectTransform.localScale = new Vector3(1f, 0f, 1f);
		mValueText.gameObject.SetActive(false);
		base.gameObject.SetActive(false);
	}

	private void OnEnable()
	{
	}

	/// <summary>
	/// Sizes the text box and the whole chip to the amount, with 66 as the text's minimum width.
	/// For preferredWidth 80 the text becomes 125 wide and the chip 124; for 50 the text stays 66
	/// and the chip 100.
	/// </summary>
	private void RefreshSize()
	{
		if (mValueText.preferredWidth > 66f)
		{
			mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(44f + mValueText.preferredWidth + 1f, mValueText.GetComponent<RectTransform>().sizeDelta.y);
			base.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(44f + mValueText.preferredWidth, base.transform.GetComponent<RectTransform>().sizeDelta.y);
		}
		else
		{
			mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(66f, mValueText.GetComponent<RectTransform>().sizeDelta.y);
			base.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, base.transform.GetComponent<RectTransform>().sizeDelta.y);
		}
	}

	public void MoveToTable()
	{
		KillChipTween();
		if (mCachePos == Vector3.zero)
		{
			mCachePos = mPlayerChipRootImage.rectTransform.anchoredPosition3D;
		}
		// CHECK, or FOLD with zero chips, has nothing to move, so the image is hidden at once with
		// no tween.
		if (mChipType == ChipType.CHECK || (mChipCount == 0L && mChipType == ChipType.FOLD))
		{
			mPlayerChipRootImage.gameObject.SetActive(false);
			mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
		}
		else
		{
			// Resetting first makes every 0.6s flight start from the resting spot even after an
			// interrupted move; the target is the table root's world position.
			mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
			chipTween = mPlayerChipRootImage.rectTransform.DOMove(mTableChipRootTrans.position, 0.6f, false).SetEase(Ease.InQuad).OnComplete(delegate
			{
				mPlayerChipRootImage.gameObject.SetActive(false);
				mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
			});
		}
	}

	/// <summary>
	/// Runs the same steps as MoveToTable.
	/// </summary>
	public void FlyToTable()
	{
		KillChipTween();
		if (mCachePos == Vector3.zero)
		{
			mCachePos = mPlayerChipRootImage.rectTransform.anchoredPosition3D;
		}
		if (mChipType == ChipType.CHECK || (mChipCount == 0L && mChipType == ChipType.FOLD))
		{
			mPlayerChipRootImage.gameObject.SetActive(false);
			mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
		}
		else
		{
			mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
			chipTween = mPlayerChipRootImage.rectTransform.DOMove(mTableChipRootTrans.position, 0.6f, false).SetEase(Ease.InQuad).OnComplete(delegate
			{
				mPlayerChipRootImage.gameObject.SetActive(false);
				mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
			});
		}
	}

	public void ShowType(ChipType chipType)
	{
		// The enum value is used as an index, so mTypeArray needs an entry for each ChipType
		// passed; other icons stay as they are.
		mTypeArray[(int)chipType].gameObject.SetActive(true);
	}

	private void OnDisable()
	{
	}

	public void ShowAllIn()
	{
		Debug.LogError("StartUp:" + mValueText.gameObject.activeSelf);
		// The icon is swapped to the one at index 3, hiding all others, only while the amount text
		// is showing, which after ShowChip means a nonzero amount.
		if (mValueText.gameObject.activeSelf)
		{
			for (int i = 0; i < mTypeArray.Length; i++)
			{
				mTypeArray[i].gameObject.SetActive(false);
			}
			mTypeArray[3].gameObject.SetActive(true);
		}
	}

	public void ShowChip(ChipType chipType, long chipCount, bool immediate = false)
	{
		mChipType = chipType;
		mChipCount = chipCount;
		for (int i = 0; i < mTypeArray.Length; i++)
		{
			mTypeArray[i].gameObject.SetActive(false);
		}
		mTypeArray[(int)chipType].gameObject.SetActive(true);
		if (chipCount == 0L)
		{
			mValueText.gameObject.SetActive(false);
		}
		else
		{
			mValueText.gameObject.SetActive(true);
		}
		// The text is set and the object activated before RefreshSize so preferredWidth reflects
		// the new string.
		mValueText.text = MoneyUtil.FormatMoney(chipCount);
		base.gameObject.SetActive(true);
		RefreshSize();
		// A zero amount centres the icon and makes the image nearly transparent; a nonzero one
		// shifts the icon left by half the chip width minus 6, so a width of 100 gives x = -44.
		if (chipCount == 0L)
		{
			mTypeArray[(int)chipType].transform.transform.localPosition = new Vector3(0f, mTypeArray[(int)chipType].transform.transform.localPosition.y, mTypeArray[(int)chipType].transform.transform.localPosition.z);
			mPlayerChipRootImage.color = new Color(1f, 1f, 1f, 0.003921569f);
			mValueText.gameObject.SetActive(false);
		}
		else
		{
			mTypeArray[(int)chipType].transform.transform.localPosition = new Vector3(-1f * (base.transform.GetComponent<RectTransform>().sizeDelta.x / 2f - 6f), mTypeArray[(int)chipType].transform.transform.localPosition.y, mTypeArray[(int)chipType].transform.transform.localPosition.z);
			mPlayerChipRootImage.color = new Color(1f, 1f, 1f, 1f);
			mValueText.gameObject.SetActive(true);
		}
		KillChipTween();
		if (immediate)
		{
			mPlayerChipRootImage.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		else
		{
			// Grows the Y scale from its current value, 0 after Init, to 1 over 0.4s.
			chipTween = mPlayerChipRootImage.rectTransform.DOScaleY(1f, 0.4f);
		}
	}

	/// <summary>
	/// Behaves the same as ShowAllIn.
	/// </summary>
	public void MarkAllIn()
	{
		Debug.LogError("StartUp:" + mValueText.gameObject.activeSelf);
		if (mValueText.gameObject.activeSelf)
		{
			for (int i = 0; i < mTypeArray.Length; i++)
			{
				mTypeArray[i].gameObject.SetActive(false);
			}
			mTypeArray[3].gameObject.SetActive(true);
		}
	}

	public void ActivateType(ChipType chipType)
	{
		// Turns on the icon without hiding the others.
		mTypeArray[(int)chipType].gameObject.SetActive(true);
	}

	/// <summary>
	/// Runs the same steps as ResetChip.
	/// </summary>
	public void Init()
	{
		KillChipTween();
		for (int i = 0; i < mTypeArray.Length; i++)
		{
			mTypeArray[i].gameObject.SetActive(false);
		}
		mPlayerChipRootImage.rectTransform.localScale = new Vector3(1f, 0f, 1f);
		mValueText.gameObject.SetActive(false);
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Runs the same steps as ShowChip.
	/// </summary>
	public void SetChip(ChipType chipType, long chipCount, bool immediate = false)
	{
		mChipType = chipType;
		mChipCount = chipCount;
		for (int i = 0; i < mTypeArray.Length; i++)
		{
			mTypeArray[i].gameObject.SetActive(false);
		}
		mTypeArray[(int)chipType].gameObject.SetActive(true);
		if (chipCount == 0L)
		{
			mValueText.gameObject.SetActive(false);
		}
		else
		{
			mValueText.gameObject.SetActive(true);
		}
		mValueText.text = MoneyUtil.FormatMoney(chipCount);
		base.gameObject.SetActive(true);
		RefreshSize();
		if (chipCount == 0L)
		{
			mTypeArray[(int)chipType].transform.transform.localPosition = new Vector3(0f, mTypeArray[(int)chipType].transform.transform.localPosition.y, mTypeArray[(int)chipType].transform.transform.localPosition.z);
			mPlayerChipRootImage.color = new Color(1f, 1f, 1f, 0.003921569f);
			mValueText.gameObject.SetActive(false);
		}
		else
		{
			mTypeArray[(int)chipType].transform.transform.localPosition = new Vector3(-1f * (base.transform.GetComponent<RectTransform>().sizeDelta.x / 2f - 6f), mTypeArray[(int)chipType].transform.transform.localPosition.y, mTypeArray[(int)chipType].transform.transform.localPosition.z);
			mPlayerChipRootImage.color = new Color(1f, 1f, 1f, 1f);
			mValueText.gameObject.SetActive(true);
		}
		KillChipTween();
		if (immediate)
		{
			mPlayerChipRootImage.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		else
		{
			chipTween = mPlayerChipRootImage.rectTransform.DOScaleY(1f, 0.4f);
		}
	}
}
