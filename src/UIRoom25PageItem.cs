/*
 * A Unity list row for one room: it shows the room number and, when the room is taken, the
 * occupant's name; the join and view buttons both play a button sound and ask the lobby to enter
 * that room. Setup or SetData fills the row and stores the game id and room number that the click
 * handler later sends. Init or BindButtons attaches the click handler, and OnDestroy detaches it.
 * Selection is the enabled flag of the Image on this object.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIRoom25PageItem : MonoBehaviour
{
	public UIRoom25Page.Room CurrentRoom { get; set; }

	public UIRoom25Page.Room Room
	{
		get
		{
			return this.CurrentRoom;
		}
		set
		{
			this.CurrentRoom = value;
		}
	}

	public int[] Cards { get; private set; }

	public int[] CardList
	{
		get
		{
			return this.Cards;
		}
	}

	public bool IsSelected()
	{
		// Reads the Image on this same transform, so the row needs an Image component or this call
		// fails.
		return base.transform.GetComponent<Image>().enabled;
	}

	public bool GetSelected()
	{
		return base.transform.GetComponent<Image>().enabled;
	}

	public void SetSelected(bool a)
	{
		base.transform.GetComponent<Image>().enabled = a;
	}

	public void SetSelectedState(bool selected)
	{
		base.transform.GetComponent<Image>().enabled = selected;
	}

	private void OnJoinClicked()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.NostrumGems_GAME_BTN));
		// The ids come from the last Setup or SetData call, so a click before either sends zeros.
		LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(this.mGameId.ToString(), this.mRoomId.ToString(), -1L);
	}

	private void RemoveListeners()
	{
		// A new UnityAction over the same method still matches the one added in AddListeners, so
		// the listener is removed.
		this.mJoinButton.onClick.RemoveListener(new UnityAction(this.OnJoinClicked));
		this.mViewButton.onClick.RemoveListener(new UnityAction(this.OnJoinClicked));
	}

	internal void Init()
	{
		this.AddListeners();
	}

	private void AddListeners()
	{
		this.mJoinButton.onClick.AddListener(new UnityAction(this.OnJoinClicked));
		this.mViewButton.onClick.AddListener(new UnityAction(this.OnJoinClicked));
	}

	internal void BindButtons()
	{
		this.AddListeners();
	}

	public void SetData(int a, UIRoom25Page.Room croom)
	{
		this.mCurTextCount = 0;
		this.mGameId = a;
		this.mRoomId = croom.RoomNo;
		this.mNoText.text = croom.RoomNo.ToString();
		// A free room hides the lock image, enables join, hides view and clears the name. A taken
		// room does the reverse and shows the player's name.
		if (croom.IsFree)
		{
			this.mJoinButton.transform.Find("Image").gameObject.SetActive(false);
			this.mJoinButton.GetComponent<Button>().enabled = true;
			this.mViewButton.gameObject.SetActive(false);
			this.mNameText.text = string.Empty;
		}
		else
		{
			this.mJoinButton.transform.Find("Image").gameObject.SetActive(true);
			this.mJoinButton.GetComponent<Button>().enabled = false;
			this.mViewButton.gameObject.SetActive(true);
			this.mNameText.text = croom.PlayerName;
		}
		this.CurrentRoom = croom;
	}

	public void Setup(int gameId, UIRoom25Page.Room room)
	{
		this.mCurTextCount = 0;
		this.mGameId = gameId;
		this.mRoomId = room.RoomNo;
		this.mNoText.text = room.RoomNo.ToString();
		// Gives the same result as SetData, with the branch written as a single flag.
		bool unlocked = room.IsFree;
		this.mJoinButton.transform.Find("Image").gameObject.SetActive(!unlocked);
		this.mJoinButton.GetComponent<Button>().enabled = unlocked;
		this.mViewButton.gameObject.SetActive(!unlocked);
		this.mNameText.text = unlocked ? string.Empty : room.PlayerName;
		this.CurrentRoom = room;
	}

	private void OnDestroy()
	{
		this.RemoveListeners();
		this.mNoText = null;
		this.mNameText = null;
		this.mJoinButton = null;
		this.Cards = null;
	}

	[SerializeField]
	private Text mNoText;

	[SerializeField]
	private Text mNameText;

	[SerializeField]
	private Button mJoinButton;

	[SerializeField]
	private Button mViewButton;

	private int mGameId;

	private int mRoomId;

	private int mCurTextCount;

	private string[] cardType = new string[]
	{
		"FUL",
		"FUL",
		"4K",
		"STR",
		"5K",
		"ROYAL",
		"HROYAL"
	};
}
