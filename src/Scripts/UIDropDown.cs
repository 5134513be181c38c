/*
 * A self-built drop-down. The toggle buttons open or close a list view, which is filled by
 * instantiating one item prefab per entry in valueLists. Picking an item copies its label into
 * mCurText, raises onValueChange with that text and onItemEvent with its index, then destroys the
 * items again. The displayed text doubles as the selection state, so it drives both the checkmark
 * and the index lookup. AddItem and CService edit the entries, and two static helpers map the
 * saved or system language to a locale code.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class UIDropDown : MonoBehaviour
{
	public delegate void OnItemEvent(int index);
	public OnItemEvent onItemEvent;
	
	public delegate void OnValueChange(string value); 
	public OnValueChange onValueChange;

	[SerializeField]
	private Button mDropDownBtn;
	[SerializeField]
	private Button mDropDownImgBtn;
	[SerializeField]
	private GameObject mListViewGo;
	[SerializeField]
	private GameObject mItemPrefab;
	[SerializeField]
	public Text mCurText;
	[SerializeField]
	private Button hideImageBtn;
	[SerializeField]
	private List<string> valueLists;
	/// <summary>
	/// Row spacing in pixels: items are stacked downward at y = 0, -32, -64, and the list is sized
	/// to 32 per entry, so three entries give a height of 96.
	/// </summary>
	private const int mItemHeight = 32;
	/// <summary>
	/// Height given to the list view when there are no entries, so an empty list still shows a
	/// small strip.
	/// </summary>
	private const int mListViewEmptyHeight = 8;
	
	private void OnToggleBtnClick()
	{
		ToggleListView ();
	}

	private void CreateListView()
	{
		// The hide button is shown while the list is open; it is wired to the toggle, so clicking
		// it closes the list.
		hideImageBtn.gameObject.SetActive (true);
		if (valueLists.Count == 0) 
		{
			mListViewGo.GetComponent<RectTransform> ().sizeDelta = new Vector2 (mListViewGo.GetComponent<RectTransform> ().sizeDelta.x, mListViewEmptyHeight);
		} 
		else 
		{
			for (int i = 0; i < valueLists.Count; i++) 
			{
				Transform item = Instantiate (mItemPrefab, mListViewGo.transform).transform;
				item.localPosition = new Vector3(0, mItemHeight * i * -1, 0);
				SetDropDownItemDataFunc (item, i);
			}
			mListViewGo.GetComponent<RectTransform> ().sizeDelta = new Vector2 (mListViewGo.GetComponent<RectTransform> ().sizeDelta.x, mItemHeight*valueLists.Count);
		}

		mListViewGo.SetActive (true);
	}

	/// <summary>
	/// ItemClick events
	/// </summary>
	/// <param name="obj">Clicked item</param>
	private void OnItemBtnClick(GameObject obj)
	{
		mCurText.text = obj.transform.Find ("Item_Text").GetComponent<Text> ().text;
		if (onValueChange != null) {
			onValueChange (mCurText.text);
		}


		DestroyListView ();
		// The index lookup matches by text and stops at the first hit, so with duplicate entries
		// the earliest index is reported.
		if (onItemEvent == null)
			return;
		for (int i = 0; i < valueLists.Count; i++) {
			if (mCurText.text == valueLists [i]) {
				onItemEvent (i);
				break;
			}
		}
	}

	private void OnDestroy()
	{
		mDropDownBtn = null;
		mDropDownImgBtn = null;
		mListViewGo = null;
		mItemPrefab = null;
		mCurText = null;
		hideImageBtn = null;
	}
	/// <summary>
	/// Maps the code from getCurrentLocalization to a LocaleType; any code other than EN, TH or IN
	/// falls back to KEY_IN.
	/// </summary>
	public static LocaleType checkLanguageID() 
	{
		string language = getCurrentLocalization ();
		LocaleType curLang = LocaleType.KEY_IN;
		switch (language) {
		case "EN":
			curLang = LocaleType.KEY_EN;
			break;
		case "TH":
			curLang = LocaleType.KEY_TH;
			break;
		case "IN":
			curLang = LocaleType.KEY_IN;
			break;
		}
		return curLang;
	}
	private void OnEnable()
	{
		mDropDownBtn.onClick.AddListener(OnToggleBtnClick);
		mDropDownImgBtn.onClick.AddListener(OnToggleBtnClick);
		hideImageBtn.onClick.AddListener(OnToggleBtnClick);
		hideImageBtn.gameObject.SetActive (false);
	}
	private void Awake(){}
	public static string getCurrentLocalization()
	{
		// A saved preference takes precedence; only when none is stored is the system language
		// consulted, and anything besides Indonesian or Thai gives EN.
		string localizationStr = PlayerPrefs.GetString (Config.PROPERTY_GAME_LANGUAGE, string.Empty);
		if (string.IsNullOrEmpty (localizationStr)) 
		{
			if (Application.systemLanguage == SystemLanguage.Indonesian) {
				localizationStr = "IN";
			} else if (Application.systemLanguage == SystemLanguage.Thai) {
				localizationStr = "TH";
			} else {
				localizationStr = "EN";
			}
		}
		return localizationStr;
	}


	/// <summary>
	/// AddData
	/// </summary>
	/// <param name="value">Value.</param>
	public void AddItem(string value)
	{
		if (valueLists == null)
			valueLists = new List<string> ();
		if (valueLists != null)
			valueLists.Add (value);

		// The first item added while nothing is shown becomes the displayed value.
		if(mCurText.text == string.Empty)
			mCurText.text = value;
	}
	/// <summary>
	/// CleadData
	/// </summary>
	public void CService()
	{
		if (valueLists == null)
			valueLists = new List<string> ();
		valueLists.Clear();
		// Emptying the text lets the next AddItem become the displayed value.
		mCurText.text = string.Empty;
	}
	/// <summary>
	/// Sets up one drop-down item
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="dd">Dd.</param>
	private void SetDropDownItemDataFunc(Transform obj,int dd)
	{
		//Image 
		Image imgOpen = obj.Find ("Item_Checkmark").GetComponent<Image> ();
		obj.GetComponentInChildren<Text> ().text = valueLists[dd];
		// The checkmark shows only on the entry whose text equals the current display.
		if (valueLists [dd] == mCurText.text) {
			imgOpen.enabled = true;
		} else {
			imgOpen.enabled = false;
		}
		obj.GetComponent<Button> ().onClick.AddListener (()=>OnItemBtnClick(obj.gameObject));
		obj.name = dd + string.Empty;
		obj.gameObject.SetActive (true);
	}

	void OnDisable()
	{
		mDropDownBtn.onClick.RemoveListener(OnToggleBtnClick);
		mDropDownImgBtn.onClick.RemoveListener(OnToggleBtnClick);
		hideImageBtn.onClick.RemoveListener(OnToggleBtnClick);
	}

	private void ToggleListView()
	{
		if (mListViewGo.activeSelf)
			DestroyListView ();
		else
			CreateListView ();
	}


	private void DestroyListView()
	{
		hideImageBtn.gameObject.SetActive (false);
		// The count is taken first; Destroy is deferred until the end of the frame, so child
		// indices stay valid through the loop.
		int childCount = mListViewGo.transform.childCount;
		for (int i = 0; i < childCount; i++) 
		{
			int index = i;
			mListViewGo.transform.GetChild (i).GetComponent<Button> ().onClick.RemoveListener (()=>OnItemBtnClick (mListViewGo.transform.GetChild (index).gameObject));

			Destroy (mListViewGo.transform.GetChild (i).gameObject);
		}

		// Hiding the list view makes the next toggle rebuild it from valueLists.
		mListViewGo.SetActive (false);
	}
}
