/*
 * Drives a quick-seat panel where the player picks a table limit, a player count and a speed, then
 * asks the lobby to seat them. OpenQuickSeatPage wires the button clicks, subscribes to event 19
 * and either requests quick-seat info for the game type or filters at once with the cached info.
 * RemoveSomeLimit shows only the player and speed buttons that the server info offers for the
 * chosen table, and moves a selection that is not offered to the lowest offered one. The three
 * selections are static, so they are shared by all instances and survive closing the page.
 */
using ClientProto;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIQuickSeatPage : MonoBehaviour
{
	[SerializeField]
	private Button mSearchBtn;

	[SerializeField]
	private Button[] mTableLimitTapBar;

	[SerializeField]
	private Button[] mPlayerLimitTapBar;

	[SerializeField]
	private Button[] mSpeedLimitTapBar;

	[SerializeField]
	private Button mCloseButton;

	/// <summary>
	/// The table and player indexes are offset by 2 against roomType and maxPlayer. For example,
	/// table index 0 matches roomType 2 and player index 0 matches 2 players.
	/// </summary>
	public static int sTableLimitIndex = 0;

	public static int sPlayerLimitIndex = 0;

	public static int sSpeedLimitIndex = 0;

	private Color mTextChooseBlack = new Color(0f, 0f, 0f, 1f);

	private Color mTextUnChooseWhite = new Color(1f, 1f, 1f, 1f);

	private string mGameId = string.Empty;

	/// <summary>
	/// A value of -1 means no re-enable is pending. Otherwise it is the realtime at which Update
	/// turns the search button back on.
	/// </summary>
	private float mNextShowSearchButtonTime = -1f;

	private void OnDestroy()
	{
		// Checked first so removal only runs when a notifier instance already exists.
		if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
		{
			GlobalEventNotify.GetInstance().RemoveEventListener(19, new GlobalEventNotify.GlobalDelegate(this.ReceiveSC_CMD_QUICKSEAT_INFO));
		}
	}

	/// <summary>
	/// A selected button shows its child "Image" and gets black text. An unselected one hides the
	/// image and gets white text. Children that are absent are skipped.
	/// </summary>
	private void UpdateButtonState(Button bTn, bool bIsCurLimitType)
	{
		Transform imageTransform = bTn.transform.Find("Image");
		if (imageTransform != null)
		{
			if (bIsCurLimitType)
			{
				imageTransform.gameObject.SetActive(true);
			}
			else
			{
				imageTransform.gameObject.SetActive(false);
			}
		}
		Transform textTransform = bTn.transform.Find("Text");
		if (textTransform != null)
		{
			if (bIsCurLimitType)
			{
				textTransform.GetComponent<Text>().color = this.mTextChooseBlack;
			}
			else
			{
				textTransform.GetComponent<Text>().color = this.mTextUnChooseWhite;
			}
		}
	}

	private void Update()
	{
		// Uses realtimeSinceStartup, so the one-second lockout is not affected by Time.timeScale.
		if (this.mNextShowSearchButtonTime > 0f && Time.realtimeSinceStartup > this.mNextShowSearchButtonTime)
		{
			this.mNextShowSearchButtonTime = -1f;
			this.mSearchBtn.enabled = true;
		}
	}

	/// <summary>
	/// Runs two passes over openThings for the current table: first players, then speed. The speed
	/// pass depends on the player index the first pass may have corrected, so the order must stay.
	/// </summary>
	private void RemoveSomeLimit()
	{
		SC_CMD_QUICKSEAT_INFO_body quickSeatInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetQuickSeatInfo();
		if (quickSeatInfo != null)
		{
			bool playerLimitFound = false;
			// 10000 is a sentinel. If it is still above 100 after the loop, nothing matched and
			// the index falls back to 0.
			int minPlayerIndex = 10000;
			for (int i = 0; i < this.mPlayerLimitTapBar.Length; i++)
			{
				this.mPlayerLimitTapBar[i].gameObject.SetActive(false);
			}
			for (int j = 0; j < this.mSpeedLimitTapBar.Length; j++)
			{
				this.mSpeedLimitTapBar[j].gameObject.SetActive(false);
			}
			for (int k = 0; k < quickSeatInfo.openThings.Length; k++)
			{
				// Only entries with maxPlayer from 2 to 9 count, giving button indexes 0 to 7. For
				// example, maxPlayer 6 enables player button 4.
				if (UIQuickSeatPage.sTableLimitIndex + 2 == quickSeatInfo.openThings[k].roomType && quickSeatInfo.openThings[k].maxPlayer < 10 && quickSeatInfo.openThings[k].maxPlayer > 1)
				{
					if (quickSeatInfo.openThings[k].maxPlayer - 2 == UIQuickSeatPage.sPlayerLimitIndex)
					{
						playerLimitFound = true;
					}
					if (minPlayerIndex > quickSeatInfo.openThings[k].maxPlayer - 2)
					{
						minPlayerIndex = quickSeatInfo.openThings[k].maxPlayer - 2;
					}
					if (!this.mPlayerLimitTapBar[quickSeatInfo.openThings[k].maxPlayer - 2].gameObject.activeSelf)
					{
						this.mPlayerLimitTapBar[quickSeatInfo.openThings[k].maxPlayer - 2].gameObject.SetActive(true);
					}
				}
			}
			Debug.LogError(string.Concat(new object[]
			{
				"player:",
				UIQuickSeatPage.sPlayerLimitIndex,
				":",
				playerLimitFound,
				":",
				minPlayerIndex
			}));
			// Example: offered maxPlayer values 4 and 7 give indexes 2 and 5. A current selection
			// of 3 is not found, so it becomes 2.
			if (!playerLimitFound)
			{
				if (minPlayerIndex > 100)
				{
					UIQuickSeatPage.sPlayerLimitIndex = 0;
				}
				else
				{
					UIQuickSeatPage.sPlayerLimitIndex = minPlayerIndex;
				}
			}
			bool speedLimitFound = false;
			int minSpeedIndex = 10000;
			for (int l = 0; l < quickSeatInfo.openThings.Length; l++)
			{
				if (UIQuickSeatPage.sTableLimitIndex + 2 == quickSeatInfo.openThings[l].roomType && UIQuickSeatPage.sPlayerLimitIndex + 2 == quickSeatInfo.openThings[l].maxPlayer)
				{
					// A fast entry maps to speed button 1 and a slow entry to button 0.
					int speedIndex = (!quickSeatInfo.openThings[l].isFast) ? 0 : 1;
					if (UIQuickSeatPage.sSpeedLimitIndex == speedIndex)
					{
						speedLimitFound = true;
					}
					if (minSpeedIndex > speedIndex)
					{
						minSpeedIndex = speedIndex;
					}
					if (!this.mSpeedLimitTapBar[speedIndex].gameObject.activeSelf)
					{
						this.mSpeedLimitTapBar[speedIndex].gameObject.SetActive(true);
					}
				}
			}
			if (!speedLimitFound)
			{
				if (minSpeedIndex > 100)
				{
					UIQuickSeatPage.sSpeedLimitIndex = 0;
				}
				else
				{
					UIQuickSeatPage.sSpeedLimitIndex = minSpeedIndex;
				}
			}
			// Redraws the highlights, since the selections may have been corrected above.
			this.ReFreshPlayerLimitView();
			this.ReFreshSpeedLimitView();
		}
	}

	private void Start()
	{
	}

	private void OnDisable()
	{
	}

	private void OnSpeedChangeClick(int inputIndex)
	{
		Debug.LogError("onClick:" + inputIndex);
		SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
		UIQuickSeatPage.sSpeedLimitIndex = inputIndex;
		this.ReFreshSpeedLimitView();
	}

	private void OnTableLimitChangeClick(int inputIndex)
	{
		Debug.LogError("onClick:" + inputIndex);
		SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
		UIQuickSeatPage.sTableLimitIndex = inputIndex;
		this.ReFreshTableLimitView();
		// Available player counts and speeds depend on the table, so the filtering reruns after a
		// table change.
		this.RemoveSomeLimit();
	}

	private void ReFreshTableLimitView()
	{
		for (int i = 0; i < this.mTableLimitTapBar.Length; i++)
		{
			this.UpdateButtonState(this.mTableLimitTapBar[i], i == UIQuickSeatPage.sTableLimitIndex);
		}
	}

	private void ReFreshSpeedLimitView()
	{
		for (int i = 0; i < this.mSpeedLimitTapBar.Length; i++)
		{
			this.UpdateButtonState(this.mSpeedLimitTapBar[i], i == UIQuickSeatPage.sSpeedLimitIndex);
		}
	}

	private void OnPlayerLimitChangeClick(int inputIndex)
	{
		Debug.LogError("onClick:" + inputIndex);
		SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
		UIQuickSeatPage.sPlayerLimitIndex = inputIndex;
		this.ReFreshPlayerLimitView();
		// Reruns the filtering because the offered speeds depend on the chosen player count.
		this.RemoveSomeLimit();
	}

	private void OnEnable()
	{
	}

	private void OnSearchBtnClkBtnClick()
	{
		// Disabling the Button component blocks clicks for one second. Update restores it, which
		// stops repeated quick-seat requests.
		this.mSearchBtn.enabled = false;
		this.mNextShowSearchButtonTime = Time.realtimeSinceStartup + 1f;
		SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
		// Sends the table index plus 2 as the room type and the player index plus 2 as the player
		// count. The speed index is sent as is (0 slow, 1 fast).
		LMMonoSingleton<LobbyManager>.GetInstance().QuickSeat(this.mGameId, UIQuickSeatPage.sTableLimitIndex + 2, UIQuickSeatPage.sPlayerLimitIndex + 2, UIQuickSeatPage.sSpeedLimitIndex);
	}

	private void ReceiveSC_CMD_QUICKSEAT_INFO(int stag, object t)
	{
		// The event payload is ignored. The info is read from the LobbyManager cache instead.
		SC_CMD_QUICKSEAT_INFO_body quickSeatInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetQuickSeatInfo();
		if (quickSeatInfo != null)
		{
			this.RemoveSomeLimit();
		}
	}

	private void _onCloseBtnClicked()
	{
		SoundManager.GetInstance().PlaySound(SoundDefine.CloseClick);
		MLPanelMgr.Close(MLPanelMgr.QuickSeat);
	}

	private void ReFreshPlayerLimitView()
	{
		Debug.LogError("UIQuickSeatPage.sPlayerLimitIndex" + UIQuickSeatPage.sPlayerLimitIndex);
		for (int i = 0; i < this.mPlayerLimitTapBar.Length; i++)
		{
			this.UpdateButtonState(this.mPlayerLimitTapBar[i], i == UIQuickSeatPage.sPlayerLimitIndex);
		}
	}

	public void OpenQuickSeatPage(string gameType)
	{
		this.mGameId = gameType;
		// Added on every call to this method. OnDestroy removes one registration.
		GlobalEventNotify.GetInstance().AddEventListener(19, new GlobalEventNotify.GlobalDelegate(this.ReceiveSC_CMD_QUICKSEAT_INFO));
		for (int i = 0; i < this.mTableLimitTapBar.Length; i++)
		{
			Button tableButton = this.mTableLimitTapBar[i];
			// Each button's GameObject name must parse as an integer. That name, not the array
			// position, becomes the selection index.
			tableButton.onClick.AddListener(delegate()
			{
				this.OnTableLimitChangeClick(int.Parse(tableButton.gameObject.name));
			});
		}
		for (int j = 0; j < this.mPlayerLimitTapBar.Length; j++)
		{
			Button playerButton = this.mPlayerLimitTapBar[j];
			playerButton.onClick.AddListener(delegate()
			{
				this.OnPlayerLimitChangeClick(int.Parse(playerButton.gameObject.name));
			});
		}
		for (int k = 0; k < this.mSpeedLimitTapBar.Length; k++)
		{
			Button speedButton = this.mSpeedLimitTapBar[k];
			speedButton.onClick.AddListener(delegate()
			{
				this.OnSpeedChangeClick(int.Parse(speedButton.gameObject.name));
			});
		}
		this.mSearchBtn.onClick.AddListener(new UnityAction(this.OnSearchBtnClkBtnClick));
		this.mCloseButton.onClick.AddListener(new UnityAction(this._onCloseBtnClicked));
		Debug.LogError("OpenQuickSeatPage");
		this.ReFreshTableLimitView();
		this.ReFreshPlayerLimitView();
		this.ReFreshSpeedLimitView();
		// Requests fresh info when none is cached or the cache belongs to a different game type.
		// The reply arrives through event 19, which runs RemoveSomeLimit. Otherwise the cached
		// info is filtered immediately.
		if (LMMonoSingleton<LobbyManager>.GetInstance().GetQuickSeatInfo() == null || LMMonoSingleton<LobbyManager>.GetInstance().GetCurrentQuickSeatGameType().CompareTo(gameType) != 0)
		{
			LMMonoSingleton<LobbyManager>.GetInstance().ReqestQuickFastSeatInfo(gameType);
			LMMonoSingleton<LobbyManager>.GetInstance().SetCurrentQuickSeatGameType(this.mGameId);
		}
		else
		{
			this.RemoveSomeLimit();
		}
	}
}
