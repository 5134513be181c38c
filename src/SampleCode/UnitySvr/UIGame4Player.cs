/*
 * Drives one seat at a card table. Each call is forwarded to one of two serialized poker panels,
 * picked by mMode (game or watch), or it toggles the poker, invite and sit-down roots so the seat
 * looks either occupied or empty. The seat keeps shared state: chair, room, player id and name, a
 * running chip total for the current turn, a bet state stored as an int, and a playing flag. Call
 * SetMode or SetModeAndShow before SetPlayerInfo or InitPlayer, because those read mMode to decide
 * which panel to activate, and SetMode wipes the identity fields. The sit-down button checks the
 * account coin against a minimum parsed from the room's JSON, then opens a take-coin page.
 */
using System; 
using UnityEngine; 
using UnityEngine.UI; 
using Game4PlayerMode = PointGame.PlayerMode;
 
/// <summary>
/// One instance per seat. Almost every public method branches on mMode, so if mMode matches neither
/// enPlayerMode_Game nor enPlayerMode_Watch, those calls do nothing and getters return null or 0.
/// </summary>
public class UIGame4Player : MonoBehaviour  
{
    /// <summary>
    /// Panel that receives forwarded calls while mMode is enPlayerMode_Game. It may be the same
    /// object as mUIGame4PlayerPokerWatch, and several methods compare the two references for that
    /// reason.
    /// </summary>
    [SerializeField]
    private UIGame4PlayerPoker mUIGame4PlayerPokerGame;
    /// <summary>
    /// Panel that receives forwarded calls while mMode is enPlayerMode_Watch.
    /// </summary>
    [SerializeField]
    private UIGame4PlayerPoker mUIGame4PlayerPokerWatch;
	/// <summary>
	/// Root shown when a member occupies the seat (SetPlayerInfo with a member, or bIsSet true) and
	/// hidden for an empty seat.
	/// </summary>
	[SerializeField]
	private GameObject mPokerRootObj;
    /// <summary>
    /// Root shown for an empty seat in game mode. It takes turns with mSitdownRootObj, so at most
    /// one of the two is turned on by the reset paths.
    /// </summary>
    [SerializeField]
    private GameObject mInviteRootObj;
    /// <summary>
    /// Root shown for an empty seat in watch mode, through ShowSitDown. It must have a direct child
    /// named "jiantou", because ShowSitDown looks that child up by name.
    /// </summary>
    [SerializeField]
    private GameObject mSitdownRootObj;
    [SerializeField]
    private Button mInviteButton;
    [SerializeField]
    private Button mSitdownButton;
    [SerializeField]
    private UIGame4Talk mTalk;
    /// <summary>
    /// Chip widget beside the seat. UpdateTurnAllChip and AddTurnChip show a bet on it only while
    /// neither panel's GameObject is active, and the reset paths show iTurnJetton on it.
    /// </summary>
    [SerializeField]
    private UIGame4PlayerChip mPlayerStartUpChip;
    //当前玩家的椅子号
    private int mChairID = -1;
    //玩家的ID
    private string mID = string.Empty;
    //玩家名
    private string mName = string.Empty;

    /// <summary>
    /// Starts at the enum's default value until SetMode or SetModeAndShow assigns it.
    /// </summary>
    private Game4PlayerMode mMode;

    /// <summary>
    /// Stored by SetPlayerInfo or InitPlayer and passed to the take-coin page when sitting down.
    /// removePlayerInfo does not clear it.
    /// </summary>
    private string mRoomID;

    /// <summary>
    /// Running sum of chips this seat has put in during the current turn. AddTurnChip and
    /// UpdateTurnAllChip add to it, SetTurnAllChip and SetTurnChip overwrite it, and
    /// removePlayerInfo, ClearTurnAllChip and ResetTurnAllChip set it to 0.
    /// </summary>
    private Int64 mTurnAllChip = 0; 

    /// <summary>
    /// Integer copy of the last TPBetState. SetBetState and SetTurnAnimState write the same field,
    /// so GetBetState and GetTurnAnimState always return the same value.
    /// </summary>
    private int mBetState;

    /// <summary>
    /// Read by IsInTurn, IsInPlaying, IsSitDown and IsSeated, and passed to the panel's SetChips.
    /// The reset paths and removePlayerInfo set it to false.
    /// </summary>
    private bool mIsPlaying;

    /// <summary>
    /// Sends the chip amount to SetPlayerChip on the panel for the current mode. SetChips below
    /// does exactly the same.
    /// </summary>
    public void Set(Int64 chip)
    {
        Debug.LogError("SetChips:" + GetChairID() + ":" + chip);
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetPlayerChip(chip);
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetPlayerChip(chip);
            }
        }
    }

    public void SetChips(Int64 chip)
    {
        Debug.LogError("SetChips:" + GetChairID() + ":" + chip);
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetPlayerChip(chip);
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetPlayerChip(chip);
            }
        }
    }

    /// <summary>
    /// Returns the seat to its empty look for the current mode: the poker root is hidden, then
    /// either the invite root (game mode) or the sit-down root (watch mode) is shown. It then hides
    /// results, clears identity and the turn total, shows iTurnJetton on the start-up chip, clears
    /// the panels, and finally hides the watch panel. ResetPlayer runs the same steps.
    /// </summary>
    public void PlayerCreated(long iTurnJetton)
    {
        // Set here and also inside removePlayerInfo a few lines below, so the playing flag is
        // false for the rest of this method.
        mIsPlaying = false;
        if (mPokerRootObj != null)
        {
            mPokerRootObj.gameObject.SetActive(false);
        }

        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(true);
            }
            if(mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(false);
            }
            if (mSitdownRootObj != null)
            {
                // ShowSitDown also decides whether the arrow child of the sit-down root is
                // visible, which is why it is called instead of a plain SetActive.
                ShowSitDown();
            }
        }
        ClearInfo();
        // Clears mID, mName and mTurnAllChip, but keeps mChairID and mRoomID, so the seat keeps
        // its chair after the reset.
        removePlayerInfo();
        Debug.LogError("iTurnJetton:" + iTurnJetton);
        // Only a positive amount is shown. For example, iTurnJetton 0 leaves the start-up chip
        // untouched, and 200 shows 200 with the last argument true.
        if (iTurnJetton > 0)
        {
            mPlayerStartUpChip.ShowChip(ChipType.FOLD, iTurnJetton, true);
        }
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.ClearAll();
        }
        // When both fields point at one component, it was already cleared just above, so this
        // check stops it being cleared a second time.
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
        {
            mUIGame4PlayerPokerGame.ClearAll();
        }

        // The watch panel is hidden last. The game panel's active state is not changed by this
        // reset.
        if(mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.transform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the stored running total, not the amount the panel displays. Compare with
    /// GetPlayerBetChip.
    /// </summary>
    public Int64 GetTurnAllChip()
    {
        return mTurnAllChip;
    }
	    //现在是哪个椅子是玩家
    public int GetChairID()
    {
        return mChairID;
    }

    public int GetChairIndex()
    {
        return mChairID;
    }

    private void 大盲注出现()
    {
        
    }

    /// <summary>
    /// Shows the sit-down root and picks the arrow's visibility from the account coin. If coin is
    /// below twice the table's pre-bet the arrow is hidden. For example, with a pre-bet of 50, a
    /// coin of 99 hides it and a coin of 100 shows it. The button is enabled in both branches.
    /// </summary>
    public void ShowSitDown()
    {
        if(mSitdownRootObj != null)
        {
            mSitdownRootObj.gameObject.SetActive(true);
            if (LoginManager.GetInstance().GetAccountBaseInfo().coin < UIGame4Root.GetInstance().GetPreBet() * 2 )
            {
                mSitdownButton.enabled = true;
                // Transform.Find with a plain name searches only direct children of the sit-down
                // root.
                mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(false);
            }
            else
            {
                mSitdownButton.enabled = true;
                mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(true);
            }

        }
    }

    //玩家自己翻牌
    public void ChangeCards()
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowHandCard();
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowHandCard();
            }
        }
    }

    public void TurnCards()
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowHandCard();
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowHandCard();
            }
        }
    }

    /// <summary>
    /// Hands the card indices to HandPoker on the active panel, with showAni passed through as
    /// given. The IsMySelf test only adds a log line and does not change what is sent.
    /// </summary>
    public void SetCards(int[] cardsIndex, bool showAni)
    {
        if (IsMySelf())
        {
            Debug.LogError("该Player是0的玩家:" + mChairID + ":" + mID + ":");
        } 
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HandPoker(cardsIndex, showAni);
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HandPoker(cardsIndex, showAni);
            }
        }
    }

    /// <summary>
    /// Packs the old and new index into a two-element array, old first, for SetOpenPoker.
    /// ChangeCardFacade builds the same array.
    /// </summary>
    public void ChangeCardIndex(int oldCardIndex, int newCardIndex)
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetOpenPoker(new int[] { oldCardIndex, newCardIndex });
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetOpenPoker(new int[] { oldCardIndex, newCardIndex });
            }
        }
    }

    public void ChangeCardFacade(int oldCardIndex, int newCardIndex)
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetOpenPoker(new int[] { oldCardIndex, newCardIndex });
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetOpenPoker(new int[] { oldCardIndex, newCardIndex });
            }
        }
    }

    /// <summary>
    /// Returns the anchor from GetZhuanJiaPos on the active panel, or null when no panel matches
    /// the mode or that panel is unassigned. GetHeadTransform returns the same anchor.
    /// </summary>
    public Transform GetFaceImageTransform()
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetZhuanJiaPos();
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetZhuanJiaPos();
            }
        }
        return null;
    }

    public Transform GetHeadTransform()
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetZhuanJiaPos();
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetZhuanJiaPos();
            }
        }
        return null;
    }


    /// <summary>
    /// Subscribes the click handlers each time the seat becomes enabled. OnDisable removes the same
    /// delegates, so enable/disable cycles keep one subscription per button.
    /// </summary>
    void OnEnable()
    {
        if (mInviteButton != null)
        {
            mInviteButton.onClick.AddListener(ClickInviteButton);
        }

        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.AddListener(ClickSitDownButton);
        }
    }

    /// <summary>
    /// Same subscriptions as OnEnable. RemoveButtonListeners is its counterpart.
    /// </summary>
    private void AddButtonListeners()
    {
        if (mInviteButton != null)
        {
            mInviteButton.onClick.AddListener(ClickInviteButton);
        }

        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.AddListener(ClickSitDownButton);
        }
    }

    public void SetBetState(int state)
    {
        mBetState = state;
    }

    /// <summary>
    /// Greys the head image on the active panel. UpdateAllLoseMoney does the same.
    /// </summary>
    public void GuCang()
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetHeadGray(true);
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetHeadGray(true);
            }
        }
    }

    /// <summary>
    /// Clears identity and the turn total first, so a seat that changes mode starts out anonymous.
    /// It then shows or hides the seat's GameObject. Which panel is visible does not change until
    /// SetPlayerInfo, InitPlayer or SetPopInfo runs. SetModeAndShow is the same.
    /// </summary>
    public void SetMode(Game4PlayerMode mode, bool show)
    {
        removePlayerInfo();
        mMode = mode;
        gameObject.SetActive(show);
    }

    public void SetIsPlaying(bool isPlaying)
    {
        mIsPlaying = isPlaying;
    }

    public void SetPlaying(bool isPlaying)
    {
        mIsPlaying = isPlaying;
    }

    private void InviteFriend()
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
        Debug.Log("邀请好友");
    }

    public void SetModeAndShow(Game4PlayerMode mode, bool show )
    {
		removePlayerInfo();
        mMode = mode;
		gameObject.SetActive(show);
    }

    /// <summary>
    /// Adds one bet to the running total and redraws it on the active panel. AddTurnChip runs the
    /// same steps.
    /// </summary>
    public void UpdateTurnAllChip(TPBetState lastbetstate, Int64 chip)
    {
        // Becomes false as soon as either panel's GameObject is itself active. The start-up chip
        // is used only when neither panel is showing.
        bool isOtherShow = true;
        if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
        {
            isOtherShow = false;
        }

        if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
        {
            isOtherShow = false;
        }

        if (isOtherShow && chip > 0)
        {
            // The start-up chip shows this single bet, not the running total.
            mPlayerStartUpChip.ShowChip(ChipType.FOLD, chip, false);
        }

        Debug.LogError("AddTurnChip：" + chip);
        // Adds without any sign check. For example, a total of 20 followed by chip 30 gives 50,
        // and a negative chip would lower the total.
        mTurnAllChip += chip;

        mBetState = (int)lastbetstate;
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                // The panel receives the new cumulative total (50 in the example above), not the
                // single bet.
                mUIGame4PlayerPokerGame.DealPlayerChip(lastbetstate, mTurnAllChip);
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.DealPlayerChip(lastbetstate, mTurnAllChip);
            }
        }
    }

    /// <summary>
    /// Returns the chips reported by the active panel's GetChips, or 0 when no panel matches.
    /// GetWinEarn returns the same figure.
    /// </summary>
    public Int64 GetPlayerBetChip()
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetChips();
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetChips();
            }
        }
        return 0;
    }

	//椅子默认的情况
	public void ResetPlayer(Int64 iTurnJetton)
	{
		mIsPlaying = false;
		if (mPokerRootObj != null)
		{
			mPokerRootObj.gameObject.SetActive(false);
		}
		
		if (mMode == Game4PlayerMode.enPlayerMode_Game)
		{
			if (mInviteRootObj != null)
			{
				mInviteRootObj.gameObject.SetActive(true);
			}
			if(mSitdownRootObj != null)
			{
				mSitdownRootObj.gameObject.SetActive(false);
			}
		}
		else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
		{
			if (mInviteRootObj != null)
			{
				mInviteRootObj.gameObject.SetActive(false);
			}
			if (mSitdownRootObj != null)
			{
				ShowSitDown();
			}
		}
		ClearInfo();
		removePlayerInfo();
		Debug.LogError("iTurnJetton:" + iTurnJetton);
		if (iTurnJetton > 0)
		{
			mPlayerStartUpChip.ShowChip(ChipType.FOLD, iTurnJetton, true);
		}
		if (mUIGame4PlayerPokerWatch != null)
		{
			mUIGame4PlayerPokerWatch.ClearAll();
		}
		if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
		{
			mUIGame4PlayerPokerGame.ClearAll();
		}
		
		if(mUIGame4PlayerPokerWatch != null)
		{
			mUIGame4PlayerPokerWatch.transform.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Calls ResetChipPos on the panel for the current mode. MoveChipAnim makes the same call.
	/// </summary>
	public void MoveChipToCenter(Single progress = 0f)
	{
		if (mMode == Game4PlayerMode.enPlayerMode_Game)
		{
			mUIGame4PlayerPokerGame.ResetChipPos();
		}
		else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
		{
			mUIGame4PlayerPokerWatch.ResetChipPos();
		}
	}

	public void MoveChipAnim(Single progress = 0f)
	{
		if (mMode == Game4PlayerMode.enPlayerMode_Game)
		{
			mUIGame4PlayerPokerGame.ResetChipPos();
		}
		else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
		{
			mUIGame4PlayerPokerWatch.ResetChipPos();
		}
	}

    /// <summary>
    /// Returns the playing flag as it stands. Only SetIsPlaying and SetPlaying turn it on.
    /// </summary>
    public bool IsInTurn()
    {
        return mIsPlaying;
    }

	/// <summary>
	/// Same flow as ClickSitDownButton: parse the room limits, refuse when coin is below the
	/// minimum, otherwise open the take-coin page for this chair.
	/// </summary>
	private void SitDown()
	{
        ClientProto.SC_CMD_ROOM_ENTER_body body = LobbyManager.GetInstance().GetRoomEnterBody();
        // The room limits arrive as a JSON string inside the room-enter message and are parsed
        // again on every call.
        ClientProto.FixRoomTexasInfo roomInfo = JsonUtility.FromJson<ClientProto.FixRoomTexasInfo>(body.roomInfo.fixRoomPrivate);
        // The check is strictly "less than". For example, with minGold 1000, a coin of 999 shows
        // the tip and stops, while exactly 1000 goes on.
        if (LoginManager.GetInstance().GetAccountBaseInfo().coin < roomInfo.minGold)
        {
            UIGame4Root.GetInstance().ShowTips(LocManager.GetInstance().GetString(LocKey.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
            return;
        }

        Debug.Log("坐下:" + mChairID);

        SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);

		Int64 coin = LoginManager.GetInstance().GetAccountBaseInfo().coin;
        // The panel may come back null, and its page component may be missing. Either case ends
        // the method without opening the page.
        GameObject go = MLPanelMgr.Show(MLPanelMgr.TakeCoin, false);
		if (go != null)
		{
			Valravik.UIGame42TakeCoinPage page = go.GetComponent<Valravik.UIGame42TakeCoinPage>();
			if (page != null)
			{
                // Passes the current coin together with the room's min and max gold, the game id,
                // this seat's room id and chair id, plus fixed arguments as written.
                page.OpenTakeCoinPage(coin, roomInfo.minGold,roomInfo.maxGold, body.gameid,mRoomID, 1 ,mChairID,true,0);
			}
		}
	}

    /// <summary>
    /// Shows a chat bubble through mTalk, with left choosing the side. ShowTalk does the same.
    /// </summary>
    public void SetPlayerTalk(bool left, string content, Sprite[] sprite)
    {
        mTalk.ShowTalk(left, content, sprite);
    }

    public void ShowTalk(bool left, string content, Sprite[] sprite)
    {
        mTalk.ShowTalk(left, content, sprite);
    }

    /// <summary>
    /// Resets identity, the turn total and the playing flag. mChairID, mRoomID and mBetState are
    /// left alone. ClearPlayerInfo does the same.
    /// </summary>
    private void removePlayerInfo()
    {
        mID = String.Empty;
        mName = String.Empty;
        mTurnAllChip = 0;
        mIsPlaying = false;
    }

    private void ClearPlayerInfo()
    {
        mID = String.Empty;
        mName = String.Empty;
        mTurnAllChip = 0;
        mIsPlaying = false;
    }


    /// <summary>
    /// Overwrites the total. The next AddTurnChip or UpdateTurnAllChip adds onto this value.
    /// </summary>
    public void SetTurnAllChip(long chip)
    {
        Debug.LogError("SetTurnChip：" + chip);
        mTurnAllChip = chip;
    }

    public bool IsWatcher()
    {
        return false;
    }

    /// <summary>
    /// Returns the send-card animation from the active panel, or null. StopSendCardAnim and
    /// ResetSendCardAnim rely on that null to skip the reset.
    /// </summary>
    public UIGame4SendCardAnimation GetSendCardAnim()
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetSendCardAnimation();
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetSendCardAnimation();
            }
        }
    
        return null;
    }

    public int GetBetState()
    {
        return mBetState;
    }

    public int GetTurnAnimState()
    {
        return mBetState;
    }

    /// <summary>
    /// Passes the pot comparison result to ShowWinPic on the active panel. PutCardsInRemark does
    /// the same.
    /// </summary>
    public void PotCmpRes(TexaspokerProto.PotCmpRes potCmpResMsg)
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowWinPic(potCmpResMsg);
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowWinPic(potCmpResMsg);
            }
        }
    }

    /// <summary>
    /// Hides the result on both panels whatever the mode, so a result drawn in the other mode
    /// cannot stay visible after a mode switch. ResetWinShow does the same.
    /// </summary>
    public void ClearInfo()
    {
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.HideResult();
        }
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.HideResult();
        }
    }

    //重置玩家赢取动态面板的状态
    public void ResetWinShow()
    {
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.HideResult();
        }
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.HideResult();
        }
    }

    /// <summary>
    /// Same logic as ShowSitDown: it shows the root and sets the arrow from coin compared with
    /// twice the pre-bet.
    /// </summary>
    public void ShowSitDownRoot()
    {
		if ( mSitdownRootObj != null)
         {
             mSitdownRootObj.gameObject.SetActive(true);
             if (LoginManager.GetInstance().GetAccountBaseInfo().coin <  UIGame4Root.GetInstance().GetPreBet() * 2 )
             {
                 mSitdownButton.enabled = true;
                 mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(false);
             }
             else
             {
                 mSitdownButton.enabled = true;
                 mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(true);
             }

         }
	}

    public Int64 GetWinEarn()
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetChips();
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetChips();
            }
        }
        return 0;
    }

    /// <summary>
    /// Sends the server's comparison data and card indices to SendUnOpenPokerByServerData on the
    /// active panel. CheckCards does the same.
    /// </summary>
    public void SetPopInfo(TexaspokerProto.CmpPlayer cmpPlayer, int[] cards)
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SendUnOpenPokerByServerData(cmpPlayer, cards);
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SendUnOpenPokerByServerData(cmpPlayer, cards);
            }
        }
    }

    public void CheckCards(TexaspokerProto.CmpPlayer cmpPlayer, int[] cards)
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SendUnOpenPokerByServerData(cmpPlayer, cards);
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SendUnOpenPokerByServerData(cmpPlayer, cards);
            }
        }
    }

    /// <summary>
    /// Ignores mMode and always uses the game panel: the watch panel is hidden and the game panel
    /// shown. bIsSet picks the occupied layout with the hand drawn, or the empty layout with the
    /// invite root visible and the panel cleared. ShowSetDynamicView is the same.
    /// </summary>
    public void SetPopInfo(TexaspokerProto.hisMemberInfo player, bool showPoker)
    {
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.gameObject.SetActive(true);
        }

        if (player.bIsSet)
        {
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(true);
            }
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(false);
            }
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }
            mUIGame4PlayerPokerGame.SetHandCard(player, showPoker);
        }
        else
        {
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(true);
            }
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }
            mUIGame4PlayerPokerGame.ClearAll();
        }
    }

	/// <summary>
	/// Resets the start-up chip, clears the game panel, clears the watch panel only when it is a
	/// separate object, then hides results. Identity and turn total are kept. ResetPlayerOfMine
	/// does the same.
	/// </summary>
	public void ClearPlayer()
	{
        InitStartUpChip();
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.ClearAll();
        }
        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.ClearAll();
        }
        ClearInfo();
	}

    /// <summary>
    /// Acts only when the two panels are separate objects and the mode is game. It passes the
    /// nickname and wait time to SetCardTypeAndFee. PlayerAllIn is the same.
    /// </summary>
    public void PlayerGuCang(string nickName, float waitCangTime)
    {
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
        {
            if (mMode == Game4PlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.SetCardTypeAndFee(nickName, waitCangTime);
            }
        }
    }

	public void PutCardsInRemark(TexaspokerProto.PotCmpRes msg)
	{
		if (mMode == Game4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.ShowWinPic(msg);
			}
		}
		else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.ShowWinPic(msg);
			}
		}
	}

    /// <summary>
    /// Swaps between the invite and sit-down roots, but only from the side that is currently
    /// visible. A true argument does nothing unless the invite root is active, and a false argument
    /// does nothing unless the sit-down root is active, so a repeated call is a no-op.
    /// SwitchSitDown is the same.
    /// </summary>
    public void ShowSitDownOrInvite(bool showSitDown)
    {
        if (showSitDown)
        {
            if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
            {
                mInviteRootObj.gameObject.SetActive(false);
                if (mSitdownRootObj != null)
                {
                    ShowSitDown();
                }
            }
        }
        else if (mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf)
        {
            mSitdownRootObj.gameObject.SetActive(false);
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(true);
            }
        }
    }

    public void SwitchSitDown(bool showSitDown)
    {
        if (showSitDown)
        {
            if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
            {
                mInviteRootObj.gameObject.SetActive(false);
                if (mSitdownRootObj != null)
                {
                    ShowSitDown();
                }
            }
        }
        else if (mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf)
        {
            mSitdownRootObj.gameObject.SetActive(false);
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Returns true whenever the two serialized panels are different objects. It does not look at
    /// mID, mChairID or mMode.
    /// </summary>
    public bool IsWatcher1()
    {
        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same reference comparison as IsWatcher1. SetCards, ShowCards, PreShowCard and ShowPreCards
    /// use it only to decide whether to log.
    /// </summary>
    public bool IsMySelf()
    {
        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
        {
            return true;
        }
        return false;
    }

    public void UpdateAllLoseMoney()
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetHeadGray(true);
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetHeadGray(true);
            }
        }
    }

    /// <summary>
    /// 每次点击下注都会调用此方法
    /// </summary>
    /// <param name="bs"></param>
    /// <param name="chip"></param>
    public void AddTurnChip(TPBetState bs, Int64 chip)
    {
        bool isOtherShow = true;
        if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
        {
            isOtherShow = false;
        }

        if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
        {
            isOtherShow = false;
        }

        if (isOtherShow && chip > 0)
        {
            mPlayerStartUpChip.ShowChip(ChipType.FOLD, chip, false);
        }
        Debug.LogError("AddTurnChip：" + chip);
        mTurnAllChip += chip;
        
        mBetState = (int) bs;
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.DealPlayerChip(bs, mTurnAllChip);
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.DealPlayerChip(bs, mTurnAllChip);
            }
        }
    }

    //邀请好友
    private void ClickInviteButton()
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
        Debug.Log("邀请好友");
    }

    public bool IsInPlaying()
    {
        return mIsPlaying;
    }

    //玩家坐下
    private void ClickSitDownButton()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body body = LobbyManager.GetInstance().GetRoomEnterBody();
        ClientProto.FixRoomTexasInfo roomInfo = JsonUtility.FromJson<ClientProto.FixRoomTexasInfo>(body.roomInfo.fixRoomPrivate);
        if (LoginManager.GetInstance().GetAccountBaseInfo().coin < roomInfo.minGold)
        {
            UIGame4Root.GetInstance().ShowTips(LocManager.GetInstance().GetString(LocKey.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
            return;
        }

        Debug.Log("坐下:" + mChairID);

        SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
		
        Int64 coin = LoginManager.GetInstance().GetAccountBaseInfo().coin;
        GameObject go = MLPanelMgr.Show(MLPanelMgr.TakeCoin, false);
        if (go != null)
        {
            Valravik.UIGame42TakeCoinPage page = go.GetComponent<Valravik.UIGame42TakeCoinPage>();
            if (page != null)
            {
                page.OpenTakeCoinPage(coin, roomInfo.minGold, roomInfo.maxGold, body.gameid, mRoomID, 1, mChairID, true,0);
            }
        }
    }

    /// <summary>
    /// Removes the same delegates OnEnable added. This keeps a disabled seat from reacting to
    /// clicks and stops enable cycles from stacking handlers.
    /// </summary>
    private void OnDisable()
    {
        if (mInviteButton != null)
        {
            mInviteButton.onClick.RemoveListener(ClickInviteButton);
        }

        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.RemoveListener(ClickSitDownButton);
        }
    }

    //清空注码池中的数据
    public void ClearTurnAllChip()
    {
        Debug.LogError("clearTurnChip");
        mTurnAllChip = 0;
    }

    public void ResetTurnAllChip()
    {
        Debug.LogError("clearTurnChip");
        mTurnAllChip = 0;
    }

    /// <summary>
    /// 已下筹码
    /// </summary>
    /// <returns></returns>
    public Int64 GetAddChipLogTotalAnim()
    {
        return mTurnAllChip;
    }

    /// <summary>
    /// Drops the serialized references on teardown. mTalk and mPlayerStartUpChip are not nulled
    /// here. ClearReferences does the same.
    /// </summary>
    private void OnDestroy()
    {
        mUIGame4PlayerPokerGame = null;
        mUIGame4PlayerPokerWatch = null;
        mPokerRootObj = null;
        mInviteRootObj = null;
        mSitdownRootObj = null;
        mInviteButton = null;
        mSitdownButton = null;
    }    

    private void ClearReferences()
    {
        mUIGame4PlayerPokerGame = null;
        mUIGame4PlayerPokerWatch = null;
        mPokerRootObj = null;
        mInviteRootObj = null;
        mSitdownRootObj = null;
        mInviteButton = null;
        mSitdownButton = null;
    }

    /// <summary>
    /// Writes the same field as SetBetState.
    /// </summary>
    public void SetTurnAnimState(int state)
    {
        mBetState = state;
    }

    /// <summary>
    /// Sets the bet state to 0. ClearBetState does the same.
    /// </summary>
    public void ResetBetState()
    {
        mBetState = 0;
    }

    public void ClearBetState()
    {
        mBetState = 0;
    }

    /// <summary>
    /// 是否主动亮牌
    /// </summary>
    public bool IsVsAwayShowCard()
    {
        return false;
    }

    private void RemoveButtonListeners()
    {
        if (mInviteButton != null)
        {
            mInviteButton.onClick.RemoveListener(ClickInviteButton);
        }

        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.RemoveListener(ClickSitDownButton);
        }
    }

    /// <summary>
    /// Same as SetCards: the card indices go to HandPoker on the active panel.
    /// </summary>
    public void ShowCards(int[] cardsIndex, bool showAni)
    {
        if (IsMySelf())
        {
            Debug.LogError("该Player是0的玩家:" + mChairID + ":" + mID + ":");
        } 
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HandPoker(cardsIndex, showAni);
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HandPoker(cardsIndex, showAni);
            }
        }
    }

    /// <summary>
    /// Overwrites the running total, like SetTurnAllChip.
    /// </summary>
    public void SetTurnChip(long chip)
    {
        Debug.LogError("SetTurnChip：" + chip);
        mTurnAllChip = chip;
    }

    /// <summary>
    /// Passes the indices, the animation flag and the delay in seconds to SetOpenPoker on the
    /// mode's panel. The IsMySelf test only logs. ShowPreCards is the same.
    /// </summary>
    public void PreShowCard(int[] cardsIndex, bool showAni =  false, float delay = 0f)
    {
        if (!IsMySelf())
        {
            Debug.LogError("该Player不是0的玩家:" + mChairID + ":" + mID + ":");
        }
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.SetOpenPoker(cardsIndex, showAni, delay);
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.SetOpenPoker(cardsIndex, showAni, delay);
        }
    }

    public void ShowPreCards(int[] cardsIndex, bool showAni =  false, float delay = 0f)
    {
        if (!IsMySelf())
        {
            Debug.LogError("该Player不是0的玩家:" + mChairID + ":" + mID + ":");
        }
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.SetOpenPoker(cardsIndex, showAni, delay);
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.SetOpenPoker(cardsIndex, showAni, delay);
        }
    }

    //是否坐好了，坐着就让当前玩家显示出来
    public bool IsSitDown()
    {
        bool ret = false;
        if(gameObject.activeSelf && mIsPlaying)
        {
            ret = true;
        }

        return ret;
    }

    public bool IsSeated()
    {
        bool ret = false;
        if(gameObject.activeSelf && mIsPlaying)
        {
            ret = true;
        }

        return ret;
    }

    /// <summary>
    /// With show true, it places the anchor under fatherContainer on the active panel and returns
    /// that panel's tween. With show false, it retracts the anchor on both panels and returns null,
    /// so callers must allow for a null tween. ShowHeadUI is the same.
    /// </summary>
    public DG.Tweening.Tween ShowFaceUI(bool show, Transform fatherContainer, bool enableWidget = false)
    {
        if (show)
        {
            if (mMode == Game4PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.DeployZhuanagJia(true, fatherContainer, enableWidget);
                }
            }
            else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.DeployZhuanagJia(true, fatherContainer, enableWidget);
                }
            }
        }
        else
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.DeployZhuanagJia(false, null, false);
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.DeployZhuanagJia(false, null, false);
            }
        }
        return null;
    }

    public DG.Tweening.Tween ShowHeadUI(bool show, Transform fatherContainer, bool enableWidget = false)
    {
        if (show)
        {
            if (mMode == Game4PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.DeployZhuanagJia(true, fatherContainer, enableWidget);
                }
            }
            else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.DeployZhuanagJia(true, fatherContainer, enableWidget);
                }
            }
        }
        else
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.DeployZhuanagJia(false, null, false);
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.DeployZhuanagJia(false, null, false);
            }
        }
        return null;
    }

    // 设置在座位上的当前玩家看牌 松开
    public void SetWatcher(bool playerWatcher)
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetWaitTextActive(playerWatcher);
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetWaitTextActive(playerWatcher);
            }
        }
    }

    public void SetPlayerWatcher(bool playerWatcher)
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetWaitTextActive(playerWatcher);
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetWaitTextActive(playerWatcher);
            }
        }
    }
    
    /// <summary>
    /// Grabbing indicator on.
    /// </summary>
    public void GrabIndicatorOn()
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowHand();
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowHand();
            }
        }
    }

    public void ShowGrabIndicator()
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowHand();
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowHand();
            }
        }
    }

    /// <summary>
    /// Clears only the panel for the current mode, unlike ClearPlayer, which clears both.
    /// HidePopInfo is the same.
    /// </summary>
    public void ClearPopInfo()
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ClearAll();
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch !=null)
            {
                mUIGame4PlayerPokerWatch.ClearAll();
            }
        }
    }

    public void HidePopInfo()
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ClearAll();
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch !=null)
            {
                mUIGame4PlayerPokerWatch.ClearAll();
            }
        }
    }

    //手牌倒计时
    public void CountdownHandCard(int leftTime, int totalTime)
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.countdownHandCard(leftTime, totalTime);
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.countdownHandCard(leftTime, totalTime);
            }
        }
    }

    /// <summary>
    /// Stops the countdown on the active panel. CancelCountDown is the same.
    /// </summary>
    public void StopCountDown()
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.StopCountdown();
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.StopCountdown();
            }
        }
    }

    public void CancelCountDown()
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.StopCountdown();
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.StopCountdown();
            }
        }
    }

    /// <summary>
    /// Resets the start-up chip only when its local Y scale equals exactly 1, then resets chip
    /// positions on the active panel. CloseChipRoot runs the same steps.
    /// </summary>
    public void OpenChipRoot()
    {
        // This is an exact float comparison, so a scale that is partway through a tween, such as
        // 0.98, skips the reset.
        if (mPlayerStartUpChip.transform.localScale.y == 1)
        {
            mPlayerStartUpChip.ResetChip();
        }

        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ResetChipPos();
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetChipPos();
            }
        }
    }

    public void CloseChipRoot()
    {
        if (mPlayerStartUpChip.transform.localScale.y == 1)
        {
            mPlayerStartUpChip.ResetChip();
        }

        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ResetChipPos();
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetChipPos();
            }
        }
    } 

    /// <summary>
    /// Passes the current playing flag along with the amount. If the panel's display should reflect
    /// a new flag, set it with SetIsPlaying first. UpdatePlayerChip is the same.
    /// </summary>
    public void SetPlayerChip(long chip)
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetChips(chip, mIsPlaying);
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetChips(chip, mIsPlaying);
            }
        }
    }

    public void UpdatePlayerChip(long chip)
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetChips(chip, mIsPlaying);
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetChips(chip, mIsPlaying);
            }
        }
    }

    /// <summary>
    /// Passes the three amounts, in order, to PlayChipAnimation on the active panel. ShowWinInfo is
    /// the same.
    /// </summary>
    public void SetWinInfo(long first, long second, long third)
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.PlayChipAnimation(first, second, third);
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.PlayChipAnimation(first, second, third);
            }
        }
    }

    public void ShowWinInfo(long first, long second, long third)
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.PlayChipAnimation(first, second, third);
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.PlayChipAnimation(first, second, third);
            }
        }
    }

    /// <summary>
    /// Returns an empty string after removePlayerInfo, until a member is assigned. GetPlayerID
    /// returns the same field.
    /// </summary>
    public string GetID()
    {
        return mID;
    }

    public string GetPlayerID()
    {
        return mID;
    }

    /// <summary>
    /// GetPlayerName returns the same field.
    /// </summary>
    public string GetName()
    {
        return mName;
    }

    public string GetPlayerName()
    {
        return mName;
    }

    /// <summary>
    /// Calls Init on the start-up chip widget. ResetStartUpChip is the same.
    /// </summary>
    public void InitStartUpChip()
    {
        mPlayerStartUpChip.Init();
    }

    public void ResetStartUpChip()
    {
        mPlayerStartUpChip.Init();
    }

    /// <summary>
    /// Resets the send-card animation when the active panel provides one. ResetSendCardAnim is the
    /// same.
    /// </summary>
    public void StopSendCardAnim()
    {
        UIGame4SendCardAnimation anim = GetSendCardAnim();
        if (anim != null)
        {
            anim.resetSendCardAnimation();
        }
    }

    public void ResetSendCardAnim()
    {
        UIGame4SendCardAnimation anim = GetSendCardAnim();
        if (anim != null)
        {
            anim.resetSendCardAnimation();
        }
    }

    /// <summary>
    /// Binds the seat to a chair and room, wipes the panels' visuals through ResetPlayerOfMine,
    /// then lays out the seat as occupied (member given) or empty (member null). mMode chooses
    /// which panel shows the member, and the empty case shows invite or sit-down depending on mode.
    /// InitPlayer is the same.
    /// </summary>
    public void SetPlayerInfo(ClientProto.RoomMember member, int chairID, string roomID)
    {
        mChairID = chairID;
        mRoomID = roomID;
        // Clears the panels and results but not mID or mName. With a null member those fields
        // therefore keep their old values, unless SetMode or a reset path has already cleared
        // them.
        ResetPlayerOfMine();
        if (member != null)
        {
            mID = member.id;
            mName = member.name;
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(true);
            }
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(false);
            }
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }
            // Exactly one panel is activated and given the member, and the other is hidden.
            if (mMode == Game4PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                    mUIGame4PlayerPokerGame.SetRoomMember(member);
                }
            }
            else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                    mUIGame4PlayerPokerWatch.SetRoomMember(member);
                }
            }
        }
        else
        {
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }
            // For an empty seat the game panel is left active and the watch panel hidden, whatever
            // the mode.
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
            if (mMode == Game4PlayerMode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    ShowSitDown();
                }
            }
        }
    }

    public void InitPlayer(ClientProto.RoomMember member, int chairID, string roomID)
    {
        mChairID = chairID;
        mRoomID = roomID;
        ResetPlayerOfMine();
        if (member != null)
        {
            mID = member.id;
            mName = member.name;
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(true);
            }
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(false);
            }
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }
            if (mMode == Game4PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                    mUIGame4PlayerPokerGame.SetRoomMember(member);
                }
            }
            else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                    mUIGame4PlayerPokerWatch.SetRoomMember(member);
                }
            }
        }
        else
        {
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
            if (mMode == Game4PlayerMode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    ShowSitDown();
                }
            }
        }
    }

    void Start()
    {
    }

    //发牌动画类型 
    public UIGame4SendCardAnimation GetSendCardAnimation()
    {
        if (mMode == Game4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetSendCardAnimation();
            }
        }
        else if (mMode == Game4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetSendCardAnimation();
            }
        }
        return null;
    }

    //显示下注上的动态面板
    public void ShowSetDynamicView(TexaspokerProto.hisMemberInfo player, bool showPoker)
    {
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.gameObject.SetActive(true);
        }

        if (player.bIsSet)
        {
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(true);
            }
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(false);
            }
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }
            mUIGame4PlayerPokerGame.SetHandCard(player, showPoker);
        }
        else
        {
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(true);
            }
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }
            mUIGame4PlayerPokerGame.ClearAll();
        }
    }

    /// <summary>
    /// 重置游戏View
    /// </summary>
    public void ResetPlayerOfMine()
    {
        InitStartUpChip();
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.ClearAll();
        }
        // The watch panel is cleared only when it is a separate object from the game panel, so one
        // shared component is not cleared twice.
        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.ClearAll();
        }
        ClearInfo();
    }

    //玩家的咕藏数据
    public void PlayerAllIn(string nickName, float waitCangTime)
    {
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
        {
            if (mMode == Game4PlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.SetCardTypeAndFee(nickName, waitCangTime);
            }
        }
    }
}
