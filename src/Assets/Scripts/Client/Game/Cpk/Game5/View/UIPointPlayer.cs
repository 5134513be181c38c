/*
 * Drives one seat of the point card table. It is a MonoBehaviour that switches between a
 * seated-player layout and empty-seat prompts, and forwards game events to a child poker view. The
 * serialized mode picks which of two UIPointPlayerPoker children receives each dispatched call:
 * the game view for enPlayerMode_Game, the watch view for enPlayerMode_Watch, and neither for any
 * other value. Per-seat state kept here is the member id and name, the chair and room ids, the
 * running bet total for the turn, the last bet state, and the playing and fold flags.
 * InitPlayerData or InitPlayer set the mode, SetPlayerMember or SetPlayerData then fill or empty
 * the seat, and CoolDown returns it to the empty layout. Many public methods come in pairs with
 * identical bodies, so a change to one usually has to be mirrored in its twin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ClientProto;
using DG.Tweening;
using DominoProto;
using EPlayerMode = PointGame.PlayerMode;
using ETurnBetType = TPBetState;
using FixRoomTexasInfo = DominoProto.FixRoomTexasInfo;


namespace PointGame
{
    public class UIPointPlayer : MonoBehaviour
    {
        /// <summary>
        /// Two poker views share one seat: the game view shows a seated player and the watch view
        /// serves observer mode. Several methods compare these two references, so pointing both
        /// fields at the same object makes IsGamePlayer, IsGamePlay and the send-card methods treat
        /// the seat as having no separate game view.
        /// </summary>
        [SerializeField]
        private UIPointPlayerPoker mUIGame4PlayerPokerGame;
        [SerializeField]
        private UIPointPlayerPoker mUIGame4PlayerPokerWatch;
        /// <summary>
        /// Root of the occupied-seat layout. It is shown when a member is set and hidden when the
        /// seat empties, always opposite to the invite and sit-down prompts.
        /// </summary>
        [SerializeField]
        private GameObject mPokerRootObj;

        /// <summary>
        /// Empty-seat prompt for game mode, shown in place of the player when nobody sits here.
        /// </summary>
        [SerializeField]
        private GameObject mInviteRootObj;

        /// <summary>
        /// Empty-seat prompt for watch mode. It is normally raised through OnShowSitdownRootObj so
        /// that its button is enabled at the same time.
        /// </summary>
        [SerializeField]
        private GameObject mSitdownRootObj;

        [SerializeField]
        private Button mInviteButton;

        [SerializeField]
        private Button mSitdownButton;

        [SerializeField]
        private UIPointTalk mTalk;

        [SerializeField]
        private UIPointPlayerChip mPlayerStartUpChip;

        /// <summary>
        /// Serialized default, overwritten by InitPlayerData and InitPlayer. Every dispatching
        /// method checks only the two enPlayerMode values, so any other value makes them do nothing
        /// and makes the getters return null or 0.
        /// </summary>
        [SerializeField]
        private EPlayerMode mMode;

        /// <summary>
        /// -1 marks a seat with no chair. SetPlayerMember and SetPlayerData overwrite it with the
        /// sitdown state they receive, and it is sent to the take-coin page when the local user
        /// sits down.
        /// </summary>
        private int mChairID = -1;

        /// <summary>
        /// Member id and name copied from RoomMember. They are cleared by OnInitData, which runs in
        /// InitPlayerData, InitPlayer, CoolDown and OnPlayerCoolDown.
        /// </summary>
        private string mID = string.Empty;
        private string mName = string.Empty;

        private string mRoomID;
        /// <summary>
        /// Running chip total for the current betting turn. UpdateTurnScore and UpdateTurnChipScore
        /// add to it, SetTurnChip and SetTurnChipNumber overwrite it, and OnInitData,
        /// ResetPlayerTurnChip and the parameterless OnShowStartUpChip set it to 0.
        /// </summary>
        private long mTurnAllChip;
        /// <summary>
        /// Last bet state, held as the integer value of a TPBetState. UpdateTurnScore writes it
        /// from its showType, and ResetBetState and ClearBetState set it to 0.
        /// </summary>
        private int mBetState;

        /// <summary>
        /// Serialized, so the flag shows in the inspector. It is passed to the poker views when
        /// card positions and scores refresh, and it gates GetGamePlayerState.
        /// </summary>
        [SerializeField]
        private bool mIsPlaying;

        /// <summary>
        /// Backing field for both PlayerFlod and PlayerFold, so writing either property changes
        /// both.
        /// </summary>
        [SerializeField]
        private bool isPlayerFold;

        /// <summary>
        /// Room size and seat index from the last placement call; both are -1 before any call.
        /// </summary>
        private int mCurRoomCount = -1;
        private int mCurPosition = -1;
        /// <summary>
        /// Anchors for this seat in the five-seat and seven-seat layouts. If the anchor for the
        /// current room size is null, the placement methods deactivate the whole seat object.
        /// </summary>
        [SerializeField]
        private Transform playerFivePosition;
        [SerializeField]
        private Transform playerSevenPosition;

        private float PLAYER_MOVE_TIME = 0.5f;
        /// <summary>
        /// Handle of a move coroutine. OnClearPlayGameState and CleanPlayGameState stop it when it
        /// is set.
        /// </summary>
        private Coroutine mPlayerMoveCor;

        /// <summary>
        /// Shares its backing field with PlayerFold. It is set to false when a member is placed in
        /// game mode, and to true by OnShowCmpState, RestartGame and OnShowFirstHand.
        /// </summary>
        public bool PlayerFlod
        {
            get
            {
                return isPlayerFold;
            }
            set
            {
                isPlayerFold = value;
            }
        }

        /// <summary>
        /// Fills or empties the seat. OnClearPlayGameState runs first, so cards, state markers and
        /// any move coroutine from the previous occupant are gone before the new layout is chosen.
        /// A non-null member shows the poker root, hides both prompts and hands the member to the
        /// view matching mode. A null member hides every poker view and shows the invite prompt in
        /// game mode or the sit-down prompt in watch mode. mID and mName are only written in the
        /// non-null branch, so a null member leaves them unchanged. SetPlayerData(RoomMember, ...)
        /// has the same body.
        /// </summary>
        public void SetPlayerMember(RoomMember player, int iSitdownStat, string iRoomID)
        {
            mChairID = iSitdownStat;
            mRoomID = iRoomID;
            OnClearPlayGameState();
            if (player != null)
            {
                mID = player.id;
                mName = player.name;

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

                // Only the view for the current mode is activated; the other one is explicitly
                // hidden so that just one of them is visible.
                if (mMode == EPlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.SetPlayerData(player);
                        // The fold flag is reset only when the game view exists, so a seat without
                        // one keeps its previous value.
                        PlayerFlod = false;
                    }
                }
                else if (mMode == EPlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        mUIGame4PlayerPokerWatch.SetPlayerData(player);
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
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }

                // Which empty-seat prompt appears depends on mode: game mode shows the invite
                // prompt, watch mode shows the sit-down prompt.
                if (mMode == EPlayerMode.enPlayerMode_Game)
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
                else if (mMode == EPlayerMode.enPlayerMode_Watch)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                    }

                    if (mSitdownRootObj != null)
                    {
                        // Goes through OnShowSitdownRootObj rather than a bare SetActive, so the
                        // sit-down button is enabled together with its root.
                        OnShowSitdownRootObj();
                    }
                }
            }
        }

        /// <summary>
        /// Forwards only to the view matching mode. OnStopShuffleAnimation has the same body.
        /// </summary>
        public void StopShuffleAnimation()
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.StopShuffleAnimation();
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.StopShuffleAnimation();
                }
            }
        }

        public void OnStopShuffleAnimation()
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.StopShuffleAnimation();
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.StopShuffleAnimation();
                }
            }
        }

        /// <summary>
        /// Returns the raw integer bet state. GetBetState returns the same field.
        /// </summary>
        public int BetState()
        {
            return mBetState;
        }

        public long TurnAllChipNumber()
        {
            return mTurnAllChip;
        }


        /// <summary>
        /// Adding listeners here and removing them in OnDisable keeps one registration per enabled
        /// period, so toggling the seat object on and off does not stack click handlers.
        /// </summary>
        private void OnEnable()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.AddListener(OnClickInvite);
            }

            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.AddListener(OnClickSitdown);
            }
        }

        private void AddButtonListeners()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.AddListener(OnClickInvite);
            }

            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.AddListener(OnClickSitdown);
            }
        }

        /// <summary>
        /// True when the two poker-view references point at different objects, including when
        /// exactly one of them is null. It looks neither at mode nor at whether a member is seated.
        /// IsGamePlay gives the same result.
        /// </summary>
        public bool IsGamePlayer()
        {
            return mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame;
        }

        /// <summary>
        /// DOTween.Kill with a string kills every tween carrying that id, not just tweens on this
        /// seat. Calling it on one seat therefore also stops Move0 to Move6 tweens started
        /// elsewhere. StopMoveActions is identical.
        /// </summary>
        public void StopActions()
        {
            DOTween.Kill("Move1");
            DOTween.Kill("Move2");
            DOTween.Kill("Move3");
            DOTween.Kill("Move4");
            DOTween.Kill("Move5");
            DOTween.Kill("Move6");
            DOTween.Kill("Move0");
        }

        /// <summary>
        /// Only zeroes the turn chip total. The overload taking a ChipType reads the total instead
        /// of clearing it.
        /// </summary>
        public void OnShowStartUpChip()
        {
            mTurnAllChip = 0;
        }

        public void OnHideStartUpChip()
        {
        }

        public void LetPlayerFirstHand()
        {
        }

        /// <summary>
        /// CanPlaying and IsPlaying both read mIsPlaying, and SetCanPlay and SetPlaying both write
        /// it.
        /// </summary>
        public bool CanPlaying()
        {
            return mIsPlaying;
        }

        public bool IsPlaying()
        {
            return mIsPlaying;
        }

        /// <summary>
        /// mTalk is used without a null check, so the seat must have its talk component assigned
        /// before chat is routed here. OnShowTalk is identical.
        /// </summary>
        public void ShowTalk(bool bCustomizeEmoji, string text, Sprite[] emojiSprite)
        {
            mTalk.OnShowTalk(bCustomizeEmoji, text, emojiSprite);
        }

        /// <summary>
        /// PlayerChairID and chairID return the same field; -1 means no chair has been set.
        /// </summary>
        public int PlayerChairID
        {
            get
            {
                return mChairID;
            }
        }

        /// <summary>
        /// 发牌动画
        /// </summary>
        public void PlaySendCardIfIsSelf(string cards, float speed = -1)
        {
            // The deal plays only when the seat has a distinct game view and is in game mode.
            // Watch mode, and a seat whose two view fields hold the same object, skip it.
            // PlaySendCard has the same body.
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                if (mMode == EPlayerMode.enPlayerMode_Game)
                {
                    mUIGame4PlayerPokerGame.PlaySendCardIfIsSelf(cards, speed);
                }
            }
        }

        public int chairID
        {
            get
            {
                return mChairID;
            }
        }

        /// <summary>
        /// Places the seat for a five-seat or seven-seat room. A roomPlayerCount of -1 takes the
        /// count from RootForPointGame, and a postionId of -1 uses this seat's own anchor instead
        /// of a shared seat point. Example: count -1 with CurRoomPlayerCount 7 and postionId 2
        /// moves the seat to GetSevenSeatPoint(2) and skips the card refresh. postionId -1 moves it
        /// to playerSevenPosition and refreshes both views' cards for 7. SetInitPosition has the
        /// same body.
        /// </summary>
        public void SetCurRoomTurntable(int postionId = -1, int roomPlayerCount = -1)
        {
            mCurRoomCount = (roomPlayerCount == -1) ? RootForPointGame.GetInstance().CurRoomPlayerCount : roomPlayerCount;
            mCurPosition = postionId;
            switch (mCurRoomCount)
            {
                case 5:
                    if (playerFivePosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        // The shared seat point is looked up through RootForPointGame only when a
                        // real index is given; -1 keeps the seat on its own serialized anchor.
                        transform.position = postionId == -1 ? playerFivePosition.position : RootForPointGame.GetInstance().GetFiveSeatPoint(postionId).transform.position;
                    }
                    break;
                case 7:
                    if (playerSevenPosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = postionId == -1 ? playerSevenPosition.position : RootForPointGame.GetInstance().GetSevenSeatPoint(postionId).transform.position;
                    }
                    break;
                // Any other room size only logs. The seat keeps its current position, but when
                // postionId is -1 the card refresh below still runs with that size.
                default:
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }
            // Card layout is refreshed only on the anchor path, with the current playing flag. A
            // seat moved to a shared seat point keeps its previous card layout.
            if (postionId == -1)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.RefreshCardPos(mCurRoomCount, mIsPlaying);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.RefreshCardPos(mCurRoomCount, mIsPlaying);
                }
            }
        }

        /// <summary>
        /// Shows the sit-down prompt with its button enabled. mSitdownButton is used without a null
        /// check, so it must be assigned whenever the sit-down root is. OnShowSitdownRootObject has
        /// the same body.
        /// </summary>
        public void OnShowSitdownRootObj()
        {
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(true);
                if (LoginManager.GetInstance().GetAccountBaseInfo().coin < RootForPointGame.GetInstance().MinSitdownMon * 2)
                {
                    mSitdownButton.enabled = true;
                }
                else
                {
                    mSitdownButton.enabled = true;
                }
            }
        }

        /// <summary>
        /// Only the local seat's active game view reacts to a click; other seats and watch-mode
        /// seats ignore it. OnClickThis has the same body.
        /// </summary>
        public void OnClickThisPlayer()
        {
            if (mUIGame4PlayerPokerGame != null
                && mUIGame4PlayerPokerGame.gameObject.activeSelf
                && IsSelfPlayer)
            {
                mUIGame4PlayerPokerGame.OnClickThisPlayer();
            }
        }

        /// <summary>
        /// SetBetState and UpdateBetState both overwrite the stored state. ResetBetState and
        /// ClearBetState both set it to 0.
        /// </summary>
        public void SetBetState(int state)
        {
            mBetState = state;
        }

        public void UpdateBetState(int state)
        {
            mBetState = state;
        }

        public void ResetBetState()
        {
            mBetState = 0;
        }

        public void ClearBetState()
        {
            mBetState = 0;
        }

        public long GetAllChipNumber()
        {
            return mTurnAllChip;
        }

        /// <summary>
        /// Starts the chip-return animation on both views regardless of mode. OnHideOutIcon is
        /// identical.
        /// </summary>
        public void OnHideChip()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.StartBackChipToPoolActioin();
            }

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.StartBackChipToPoolActioin();
            }
        }

        /// <summary>
        /// Forwards the score, the current mIsPlaying flag and the force flag to the view for the
        /// current mode.
        /// </summary>
        public void UpdatePlayerScore(long aScore, bool bForceUpdateMyScore = false)
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UpdatePlayerScore(aScore, mIsPlaying, bForceUpdateMyScore);
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UpdatePlayerScore(aScore, mIsPlaying, bForceUpdateMyScore);
                }
            }
        }

        /// <summary>
        /// Hides the state marker on both views regardless of mode. OnHideFalg does the same.
        /// </summary>
        public void HidePlayerState()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HidePlayerState();
            }

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HidePlayerState();
            }
        }

        /// <summary>
        /// ShowPlayerCmpResult and FastGetAllCard both end in UpdatePlayerCmp on the view for the
        /// current mode.
        /// </summary>
        public void ShowPlayerCmpResult(CmpPlayer mCmpPlayer, int[] mCmpPokerArr)
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UpdatePlayerCmp(mCmpPlayer, mCmpPokerArr);
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UpdatePlayerCmp(mCmpPlayer, mCmpPokerArr);
                }
            }
        }

        /// <summary>
        /// PlayerPotCompare and ShowPotCompare forward the same pot comparison result to the view
        /// for the current mode.
        /// </summary>
        public void PlayerPotCompare(DominoProto.PotCmpRes go)
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UpdatePlayerPotCmpResult(go);
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UpdatePlayerPotCmpResult(go);
                }
            }
        }

        public void ShowPotCompare(DominoProto.PotCmpRes go)
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UpdatePlayerPotCmpResult(go);
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UpdatePlayerPotCmpResult(go);
                }
            }
        }

        IEnumerator IEResetPlayerTurnChipCoroutine()
        {
            yield return new WaitForSeconds(1f);
        }

        /// <summary>
        /// Removes exactly the handlers OnEnable added, balancing each registration.
        /// </summary>
        private void OnDisable()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.RemoveListener(OnClickInvite);
            }

            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.RemoveListener(OnClickSitdown);
            }
        }

        private void RemoveButtonListeners()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.RemoveListener(OnClickInvite);
            }

            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.RemoveListener(OnClickSitdown);
            }
        }

        /// <summary>
        /// Zeroes the turn total without touching the views; the shown chip value changes only on
        /// the next update sent to them.
        /// </summary>
        public void ResetPlayerTurnChip()
        {
            mTurnAllChip = 0;
        }

        public int GetBetState()
        {
            return mBetState;
        }

        /// <summary>
        /// Unlike UpdateTurnScore, this leaves mTurnAllChip alone. It sends the given value to the
        /// view's UpdatePlayerScore, with isAdd in the argument slot that UpdatePlayerScore fills
        /// from bForceUpdateMyScore.
        /// </summary>
        public void SetTurnAllChipNumber(long aTurnAllJettonNum, bool isAdd = false)
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UpdatePlayerScore(aTurnAllJettonNum, mIsPlaying, isAdd);
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UpdatePlayerScore(aTurnAllJettonNum, mIsPlaying, isAdd);
                }
            }
        }

        /// <summary>
        /// Overwrites the turn total instead of adding to it, and writes the new value to the error
        /// log. SetTurnChipNumber is identical.
        /// </summary>
        public void SetTurnChip(long turnChip)
        {
            Debug.LogError("SetTurnChip：" + turnChip);
            mTurnAllChip = turnChip;
        }

        public void SetTurnChipNumber(long turnChip)
        {
            Debug.LogError("SetTurnChip：" + turnChip);
            mTurnAllChip = turnChip;
        }

        public void SetCanPlay(bool a)
        {
            mIsPlaying = a;
        }

        public void SetPlaying(bool a)
        {
            mIsPlaying = a;
        }


        /// <summary>
        /// Switches the view for the current mode to its compare state and sets the fold flag, but
        /// only when that view exists. RestartGame has the same body.
        /// </summary>
        public void OnShowCmpState()
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UpdateTurnCmpState(true);
                    PlayerFlod = true;
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UpdateTurnCmpState(true);
                    PlayerFlod = true;
                }
            }
        }

        public void OnShowSitdownRootObject()
        {
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(true);
                if (LoginManager.GetInstance().GetAccountBaseInfo().coin < RootForPointGame.GetInstance().MinSitdownMon * 2)
                {
                    mSitdownButton.enabled = true;
                }
                else
                {
                    mSitdownButton.enabled = true;
                }
            }
        }

        /// <summary>
        /// Clears member data, then changes mode, then shows or hides the whole seat. If the object
        /// was inactive, activating it runs OnEnable, which registers the button handlers.
        /// InitPlayer has the same body.
        /// </summary>
        public void InitPlayerData(EPlayerMode mode, bool isShow)
        {
            OnInitData();
            mMode = mode;
            gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Callers get null when the view for the current mode is missing or the mode is neither
        /// value. GetPlayerShowPosition is identical.
        /// </summary>
        public Transform GetPlayerCardsShowPosition()
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetPlayerCardShowPostion();
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetPlayerCardShowPostion();
                }
            }
            return null;
        }


        /// <summary>
        /// Returns the member id, not a chair or room id. GetStringID returns the same field.
        /// </summary>
        public string GetChairIDRoomID()
        {
            return mID;
        }

        public void udpateCalcPos()
        {
        }

        public void InitPlayer(EPlayerMode mode, bool isShow)
        {
            OnInitData();
            mMode = mode;
            gameObject.SetActive(isShow);
        }

        /// <summary>
        /// activeSelf reads only this object's own flag, so a seat under an inactive parent can
        /// still report true. IsGamePlayerActive is identical.
        /// </summary>
        public bool GetGamePlayerState()
        {
            bool isState = false;
            if (gameObject.activeSelf && mIsPlaying)
            {
                isState = true;
            }

            return isState;
        }

        public bool IsGamePlayerActive()
        {
            bool isState = false;
            if (gameObject.activeSelf && mIsPlaying)
            {
                isState = true;
            }

            return isState;
        }

        /// <summary>
        /// Fills the seat from a history record. It always shows the game view and hides the watch
        /// view without checking mode, and it never shows the sit-down prompt. A set record shows
        /// the poker root and passes the record to SetData; an unset record shows the invite prompt
        /// and resets the game view. The game view is used without a null check in both branches.
        /// SetPlayerData(hisMemberInfo, ...) is identical.
        /// </summary>
        public void SetHisPlayerData(hisMemberInfo setInfo, bool isFirsetPlayer, bool turnAnimation = true)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            if (setInfo.bIsSet)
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


                mUIGame4PlayerPokerGame.SetData(setInfo, isFirsetPlayer, turnAnimation);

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
                mUIGame4PlayerPokerGame.ResetPlayerUI();
            }
        }


        /// <summary>
        /// 不在游戏中了CoolDown
        /// </summary>
        /// <param name="iTurnJetton"></param>
        public void CoolDown(long iTurnJetton)
        {
            // Returns the seat to its empty layout once the player is out of play. The prompt
            // shown follows mode as in SetPlayerMember. OnInitData then clears id, name, turn
            // total and playing flag, and both views are hidden, with the watch view also
            // deactivated. iTurnJetton appears only in the log line. OnPlayerCoolDown has the same
            // body.
            mIsPlaying = false;
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }

            if (mMode == EPlayerMode.enPlayerMode_Game)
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
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    OnShowSitdownRootObj();
                }
            }
            OnHideFalg();
            OnInitData();
            Debug.LogError("iTurnJetton:" + iTurnJetton);
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HideView();
            }
            // The game view is hidden only when it is a different object from the watch view, so
            // HideView does not run twice on one object.
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                mUIGame4PlayerPokerGame.HideView();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 发牌动画
        /// </summary>
        public UIPointSendCardAnimation GetSendCardAnimation()
        {
            // Returns the send-card animation of the view for the current mode, or null.
            // GetSendCardAnimationUI is identical.
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetSendAnimation();
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetSendAnimation();
                }
            }
            return null;
        }

        /// <summary>
        /// Forwards the dealing chair and the seat count to the view for the current mode.
        /// StartSendCard is identical.
        /// </summary>
        public void StartSnedCard(int aChairID, int aMaxGameSeat)
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.PlaySendCard(aChairID, aMaxGameSeat);
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.PlaySendCard(aChairID, aMaxGameSeat);
                }
            }
        }

        /// <summary>
        /// Reads the score held by the view for the current mode, or 0 when there is none.
        /// GetMyTruesScore is identical.
        /// </summary>
        public long GetRoomScore()
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetTruesScore();
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetTruesScore();
                }
            }
            return 0;
        }

        public string GetPlayerName()
        {
            return mName;
        }

        public void FastGetAllCard(CmpPlayer mCmpPlayer, int[] mCmpPokerArr)
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UpdatePlayerCmp(mCmpPlayer, mCmpPokerArr);
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UpdatePlayerCmp(mCmpPlayer, mCmpPokerArr);
                }
            }
        }

        /// <summary>
        /// Replays the fast deal through the send-card animation and does nothing when the lookup
        /// returns null. RePlayStartUpFastSendCard is identical.
        /// </summary>
        public void OnRePlayStartUpFastSendCard()
        {
            UIPointSendCardAnimation cardAnimation = GetSendCardAnimation();
            if (cardAnimation != null)
            {
                cardAnimation.OnRePlayStartUpFastSendCard();
            }
        }

        public void RePlayStartUpFastSendCard()
        {
            UIPointSendCardAnimation cardAnimation = GetSendCardAnimation();
            if (cardAnimation != null)
            {
                cardAnimation.OnRePlayStartUpFastSendCard();
            }
        }

        /// <summary>
        /// Runs the post-init fast deal on the send-card animation when one is found.
        /// OnFastSendCardAfterInitFinish is identical.
        /// </summary>
        public void FastSendOnceCardAfterInitFinish()
        {
            UIPointSendCardAnimation cardAnimation = GetSendCardAnimation();
            if (cardAnimation != null)
            {
                cardAnimation.OnFastSendCardAfterInitFinish();
            }
        }


        /// <summary>
        /// Picks the view by which one is active rather than by mode, and tries the game view
        /// first. Only the game view can pass true as the self flag, and only on the local seat;
        /// the watch view always passes false. ReFreshPokerShape makes the same OnRefreshPokerColor
        /// call.
        /// </summary>
        internal void RefreshPokerColor(int iPokerID)
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerGame.OnRefreshPokerColor(IsSelfPlayer, iPokerID);
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerWatch.OnRefreshPokerColor(false, iPokerID);
            }
        }

        internal void ReFreshPokerShape(int iPokerID)
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerGame.OnRefreshPokerColor(IsSelfPlayer, iPokerID);
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerWatch.OnRefreshPokerColor(false, iPokerID);
            }
        }

        /// <summary>
        /// Hides both views, stops the move coroutine and hides state markers, but keeps member
        /// data, chair and turn total. The watch view is skipped when it is the same object as the
        /// game view. OnClearPlayGameState is identical.
        /// </summary>
        public void CleanPlayGameState()
        {
            OnHideStartUpChip();
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HideView();
            }
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HideView();
            }
            if (mPlayerMoveCor != null)
            {
                StopCoroutine(mPlayerMoveCor);
            }
            OnHideFalg();
        }

        /// <summary>
        /// Sets only the fold flag, and only when the view for the current mode exists.
        /// ShowOpenPokerCard calls this.
        /// </summary>
        public void OnShowFirstHand()
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    PlayerFlod = true;
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    PlayerFlod = true;
                }
            }
        }

        /// <summary>
        /// Only plays the click sound and writes a log line.
        /// </summary>
        private void OnClickInvite()
        {
            SoundManager.GetInstance().PlaySound(SoundDefine.DominoClick);
            Debug.Log("邀请好友");
        }

        public void OnRePlayStartUpSendCards()
        {
        }

        public void OnReShowDealerSendCard()
        {
        }

        public void OnFastSendCardAfterInitFinish()
        {
            UIPointSendCardAnimation cardAnimation = GetSendCardAnimation();
            if (cardAnimation != null)
            {
                cardAnimation.OnFastSendCardAfterInitFinish();
            }
        }


        /// <summary>
        /// Handles the sit-down button, which OnEnable registers. It parses the room's private
        /// settings from the JSON in fixRoomPrivate to get minGold and maxGold. With a balance
        /// below minGold it shows a tip and stops. Otherwise it opens the take-coin panel with the
        /// balance, limits, game id, room id and this chair, and then stores the seat number taken
        /// from the object name.
        /// </summary>
        private void OnClickSitdown()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = LobbyManager.GetInstance().GetRoomEnterBody();
            DominoProto.FixRoomTexasInfo fixExInfo = JsonUtility.FromJson<FixRoomTexasInfo>(roomInfo.roomInfo.fixRoomPrivate);
            // The check compares the account balance directly against minGold. The same balance is
            // read again below as the amount offered on the take-coin page.
            if (LoginManager.GetInstance().GetAccountBaseInfo().coin < fixExInfo.minGold)
            {
                RootForPointGame.GetInstance().ShowTips(LocManager.GetInstance().GetString(LocKey.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            Debug.Log("坐下:" + mChairID);
            SoundManager.GetInstance().PlaySound(SoundDefine.DominoClick);
            long currentBalance = LoginManager.GetInstance().GetAccountBaseInfo().coin;
            // The page is set up only if the panel and its UIGame42TakeCoinPage component are both
            // found, but the seat-number parse below runs either way.
            GameObject take = MLPanelMgr.Show(MLPanelMgr.TakeCoin, false);
            if (take != null)
            {
                Valravik.UIGame42TakeCoinPage takeCoin = take.GetComponent<Valravik.UIGame42TakeCoinPage>();
                if (takeCoin != null)
                {
                    takeCoin.OpenTakeCoinPage(currentBalance, fixExInfo.minGold, fixExInfo.maxGold, roomInfo.gameid, mRoomID, 1, mChairID, true, 0);
                }
            }
            // The seat number is the second space-separated token of the object name with its
            // parentheses stripped, so "PlayerInfo_0 (0)" gives "(0)", then "0", then 0. A name
            // without a space makes index [1] throw after the panel is already open. A token that
            // does not parse leaves mCurSitNum at 0, because TryParse writes 0 to its out argument
            // on failure.
            if (int.TryParse(gameObject.name.Split(' ')[1].Replace("(", string.Empty).Replace(")", string.Empty), out RootForPointGame.GetInstance().mCurSitNum))
            {
                print("cur Click is " + RootForPointGame.GetInstance().mCurSitNum);
            }

        }

        /// <summary>
        /// Continues only when the turn total is nonzero. AddPlayerStartUpChip has the same body.
        /// </summary>
        public void OnShowStartUpChip(UIPointPlayerChip.ChipType startupType)
        {
            if (mTurnAllChip != 0)
            {
                OnInitStartUpChip(startupType, true);
            }
        }

        public void StopMoveActions()
        {
            DOTween.Kill("Move1");
            DOTween.Kill("Move2");
            DOTween.Kill("Move3");
            DOTween.Kill("Move4");
            DOTween.Kill("Move5");
            DOTween.Kill("Move6");
            DOTween.Kill("Move0");
        }

        public void OnHideOutIcon()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.StartBackChipToPoolActioin();
            }

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.StartBackChipToPoolActioin();
            }
        }

        public UIPointSendCardAnimation GetSendCardAnimationUI()
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetSendAnimation();
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetSendAnimation();
                }
            }
            return null;
        }

        /// <summary>
        /// Updates the shown score without animation, always passing true as the second argument.
        /// UpdateScoreNoAni is identical.
        /// </summary>
        public void UpdatePlayerScoreNoAnimation(long aScore)
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UpdePlayerScoreNoAni(aScore, true);
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UpdePlayerScoreNoAni(aScore, true);
                }
            }
        }

        public long GetMyTruesScore()
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetTruesScore();
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetTruesScore();
                }
            }
            return 0;
        }

        /// <summary>
        /// Despite its name, this only sets the compare state and the fold flag, as OnShowCmpState
        /// does; chips and member data are untouched.
        /// </summary>
        public void RestartGame()
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UpdateTurnCmpState(true);
                    PlayerFlod = true;
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UpdateTurnCmpState(true);
                    PlayerFlod = true;
                }
            }
        }


        /// <summary>
        /// Plays the click sound and logs the same message as OnClickInvite. OnEnable does not
        /// register it.
        /// </summary>
        private void OnClickSitdownBtn()
        {
            SoundManager.GetInstance().PlaySound(SoundDefine.DominoClick);
            Debug.Log("邀请好友");
        }

        public string GetPlayerNameS()
        {
            return mName;
        }


        /// <summary>
        /// Clears the same four fields as OnInitData, leaving chair id, room id, bet state and fold
        /// flag as they were.
        /// </summary>
        private void ResetPlayerUIStat()
        {
            mID = string.Empty;
            mName = string.Empty;
            mTurnAllChip = 0;
            mIsPlaying = false;
        }

        /// <summary>
        /// The local seat is recognised only by object name: it must be in game mode and named
        /// exactly "PlayerInfo_0 (0)". Renaming that object removes self handling for clicks and
        /// card colour. IsSelf is identical.
        /// </summary>
        public bool IsSelfPlayer
        {
            get
            {
                return mMode == EPlayerMode.enPlayerMode_Game && this.gameObject.name == "PlayerInfo_0 (0)";
            }
        }

        public bool IsSelf
        {
            get
            {
                return mMode == EPlayerMode.enPlayerMode_Game && this.gameObject.name == "PlayerInfo_0 (0)";
            }
        }

        public void OnInitStartUpChip(UIPointPlayerChip.ChipType betType, bool bPlayAni = false)
        {
        }

        public void InitStartUpChip(UIPointPlayerChip.ChipType betType, bool bPlayAni = false)
        {
        }

        /// <summary>
        /// Same body as SetPlayerMember: it clears play state first, then shows either the member's
        /// view or the empty-seat prompt for the current mode.
        /// </summary>
        public void SetPlayerData(RoomMember setMember, int iSitdownStat, string iRoomID)
        {
            mChairID = iSitdownStat;
            mRoomID = iRoomID;
            OnClearPlayGameState();
            if (setMember != null)
            {
                mID = setMember.id;
                mName = setMember.name;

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

                if (mMode == EPlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.SetPlayerData(setMember);
                        PlayerFlod = false;
                    }
                }
                else if (mMode == EPlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        mUIGame4PlayerPokerWatch.SetPlayerData(setMember);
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
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }

                if (mMode == EPlayerMode.enPlayerMode_Game)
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
                else if (mMode == EPlayerMode.enPlayerMode_Watch)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                    }

                    if (mSitdownRootObj != null)
                    {
                        OnShowSitdownRootObj();
                    }
                }
            }
        }

        public bool IsGamePlay()
        {
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 不在游戏中了CoolDown
        /// </summary>
        /// <param name="iTurnJetton"></param>
        public void OnPlayerCoolDown(long iTurnJetton)
        {
            mIsPlaying = false;
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }

            if (mMode == EPlayerMode.enPlayerMode_Game)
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
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    OnShowSitdownRootObj();
                }
            }
            OnHideFalg();
            OnInitData();
            Debug.LogError("iTurnJetton:" + iTurnJetton);
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HideView();
            }
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                mUIGame4PlayerPokerGame.HideView();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// 发牌动画
        /// </summary>
        public void PlaySendCard(string strLocalCards, float speed = -1)
        {
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                if (mMode == EPlayerMode.enPlayerMode_Game)
                {
                    mUIGame4PlayerPokerGame.PlaySendCardIfIsSelf(strLocalCards, speed);
                }
            }
        }

        /// <summary>
        /// Clears member identity, turn total and playing flag, and keeps chair id, room id, bet
        /// state and fold flag. InitPlayerData calls it before the mode changes; CoolDown calls it
        /// after hiding the state markers.
        /// </summary>
        private void OnInitData()
        {
            mID = string.Empty;
            mName = string.Empty;
            mTurnAllChip = 0;
            mIsPlaying = false;
        }

        /// <summary>
        /// ResetChairID and ClearChairID both restore -1, the no-chair value.
        /// </summary>
        private void ResetChairID()
        {
            mChairID = -1;
        }

        private void ClearChairID()
        {
            mChairID = -1;
        }

        public void SetInitPosition(int postionId = -1, int roomPlayerCount = -1)
        {
            mCurRoomCount = (roomPlayerCount == -1) ? RootForPointGame.GetInstance().CurRoomPlayerCount : roomPlayerCount;
            mCurPosition = postionId;
            switch (mCurRoomCount)
            {
                case 5:
                    if (playerFivePosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = postionId == -1 ? playerFivePosition.position : RootForPointGame.GetInstance().GetFiveSeatPoint(postionId).transform.position;
                    }
                    break;
                case 7:
                    if (playerSevenPosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = postionId == -1 ? playerSevenPosition.position : RootForPointGame.GetInstance().GetSevenSeatPoint(postionId).transform.position;
                    }
                    break;
                default:
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }
            if (postionId == -1)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.RefreshCardPos(mCurRoomCount, mIsPlaying);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.RefreshCardPos(mCurRoomCount, mIsPlaying);
                }
            }
        }

        public void OnClickThis()
        {
            if (mUIGame4PlayerPokerGame != null
                && mUIGame4PlayerPokerGame.gameObject.activeSelf
                && IsSelfPlayer)
            {
                mUIGame4PlayerPokerGame.OnClickThisPlayer();
            }
        }



        public void UpdateScoreNoAni(long aScore)
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UpdePlayerScoreNoAni(aScore, true);
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UpdePlayerScoreNoAni(aScore, true);
                }
            }
        }

        public void ShowAbility()
        {

        }

        public void UpdateChipInfo(long first, long second, long third)
        {
        }

        public void RefreshChipInfo(long first, long second, long third)
        {
        }

        /// <summary>
        /// Swaps the two empty-seat prompts, but only when the prompt being replaced is currently
        /// active. With true, a visible invite prompt is hidden and the sit-down prompt is shown
        /// through OnShowSitdownRootObj. With false, a visible sit-down prompt is hidden and the
        /// invite prompt is shown. If the prompt being replaced is already hidden, as on an
        /// occupied seat, nothing changes. ShowSitdownRoot is identical.
        /// </summary>
        public void ShowSitDownRootObj(bool bFalg)
        {
            if (bFalg)
            {
                if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                    if (mSitdownRootObj != null)
                    {
                        OnShowSitdownRootObj();
                    }
                }
            }
            else
            {
                if (mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }
                }
            }
        }

        public void ShowSitdownRoot(bool bFalg)
        {
            if (bFalg)
            {
                if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                    if (mSitdownRootObj != null)
                    {
                        OnShowSitdownRootObj();
                    }
                }
            }
            else
            {
                if (mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }
                }
            }
        }

        public void StartSendCard(int aChairID, int aMaxGameSeat)
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.PlaySendCard(aChairID, aMaxGameSeat);
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.PlaySendCard(aChairID, aMaxGameSeat);
                }
            }
        }

        #region 选庄动画

        /// <summary>
        /// Opening uses only the view for the current mode and returns its tween, so callers can
        /// chain or wait on it. Closing is applied to both views and returns null, as does opening
        /// with no matching view. Callers must handle a null tween. PlaypOpenCards is identical.
        /// </summary>
        public Tween PlayerOpenCard(bool open, Transform target, bool hitToCenter = false)
        {
            if (open)
            {
                if (mMode == EPlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.OpenCards(true, target, hitToCenter);
                    }
                }
                else if (mMode == EPlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        return mUIGame4PlayerPokerWatch.OpenCards(true, target, hitToCenter);
                    }
                }
            }
            else
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.OpenCards(false, null, false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.OpenCards(false, null, false);
                }
            }
            return null;
        }

        public Transform GetPlayerShowPosition()
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetPlayerCardShowPostion();
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetPlayerCardShowPostion();
                }
            }
            return null;
        }

        public Tween PlaypOpenCards(bool open, Transform target, bool hitToCenter = false)
        {
            if (open)
            {
                if (mMode == EPlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.OpenCards(true, target, hitToCenter);
                    }
                }
                else if (mMode == EPlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        return mUIGame4PlayerPokerWatch.OpenCards(true, target, hitToCenter);
                    }
                }
            }
            else
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.OpenCards(false, null, false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.OpenCards(false, null, false);
                }
            }
            return null;
        }

        #endregion
        public bool CheckViewCard()
        {
            return false;
        }

        public void OnClearPlayGameState()
        {
            OnHideStartUpChip();
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HideView();
            }
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HideView();
            }
            if (mPlayerMoveCor != null)
            {
                StopCoroutine(mPlayerMoveCor);
            }
            OnHideFalg();
        }

        public bool CheckIsVisible()
        {
            return false;
        }

        public void AddPlayerStartUpChip(UIPointPlayerChip.ChipType betType)
        {
            if (mTurnAllChip != 0)
            {
                OnInitStartUpChip(betType, true);
            }
        }

        /// <summary>
        /// Drops the serialized and coroutine references when the seat is destroyed.
        /// ClearReferences does the same.
        /// </summary>
        void OnDestroy()
        {
            mUIGame4PlayerPokerGame = null;
            mUIGame4PlayerPokerWatch = null;
            mPokerRootObj = null;
            mInviteRootObj = null;
            mSitdownRootObj = null;
            mInviteButton = null;
            mSitdownButton = null;
            mPlayerMoveCor = null;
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
            mPlayerMoveCor = null;
        }

        /// <summary>
        /// Hides the state marker on both views regardless of mode.
        /// </summary>
        public void OnHideFalg()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HidePlayerState();
            }

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HidePlayerState();
            }
        }

        /// <summary>
        /// Same backing field as PlayerFlod, so either property can be used interchangeably.
        /// </summary>
        public bool PlayerFold
        {
            get
            {
                return isPlayerFold;
            }
            set
            {
                isPlayerFold = value;
            }
        }

        public void SetPlayerData(hisMemberInfo setInfo, bool isFirsetPlayer, bool turnAnimation = true)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            if (setInfo.bIsSet)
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


                mUIGame4PlayerPokerGame.SetData(setInfo, isFirsetPlayer, turnAnimation);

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
                mUIGame4PlayerPokerGame.ResetPlayerUI();
            }
        }

        /// <summary>
        /// Adds the bet to the running turn total and sends the total, not the single bet, to the
        /// view. Example: with mTurnAllChip at 0, bets of 100 then 200 send 100 and then 300. The
        /// total returns to 0 only through OnInitData, ResetPlayerTurnChip or the parameterless
        /// OnShowStartUpChip. The bet state is stored even when no view receives the update.
        /// UpdateTurnChipScore is identical.
        /// </summary>
        public void UpdateTurnScore(ETurnBetType showType, long betNum, bool isInit = false)
        {
            mTurnAllChip += betNum;
            mBetState = (int)showType;
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UpdateTurnChip(showType, mTurnAllChip, isInit);
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UpdateTurnChip(showType, mTurnAllChip, isInit);
                }
            }
        }

        public void UpdateTurnChipScore(ETurnBetType showType, long betNum, bool isInit = false)
        {
            mTurnAllChip += betNum;
            mBetState = (int)showType;
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UpdateTurnChip(showType, mTurnAllChip, isInit);
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UpdateTurnChip(showType, mTurnAllChip, isInit);
                }
            }
        }

        public void OnShowTalk(bool bCustomizeEmoji, string text, Sprite[] emojiSprite)
        {
            mTalk.OnShowTalk(bCustomizeEmoji, text, emojiSprite);
        }

        private void OnHideAllCardAfterInitFinish()
        {

        }

        /// <summary>
        /// Shows or hides the bet-way display on the view for the current mode. UpdatePlayerBetWay
        /// is identical.
        /// </summary>
        public void ShowPlayerBetWay(bool bFalg)
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowBetWay(bFalg);
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowBetWay(bFalg);
                }
            }
        }

        public void UpdatePlayerBetWay(bool bFalg)
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowBetWay(bFalg);
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowBetWay(bFalg);
                }
            }
        }

        public string GetStringID()
        {
            return mID;
        }

        private void Start()
        {

        }

        public void ShowOpenPokerCard()
        {
            OnShowFirstHand();
        }

        IEnumerator IEWaitCoroutine()
        {
            yield return new WaitForSeconds(1f);
        }

        /// <summary>
        /// Same body as OnClickSitdown, including the minGold check, the take-coin page and the
        /// seat number parsed from the object name. OnEnable registers OnClickSitdown, not this
        /// method.
        /// </summary>
        private void OnClickSitdownButton()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = LobbyManager.GetInstance().GetRoomEnterBody();
            DominoProto.FixRoomTexasInfo fixExInfo = JsonUtility.FromJson<FixRoomTexasInfo>(roomInfo.roomInfo.fixRoomPrivate);
            if (LoginManager.GetInstance().GetAccountBaseInfo().coin < fixExInfo.minGold)
            {
                RootForPointGame.GetInstance().ShowTips(LocManager.GetInstance().GetString(LocKey.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            Debug.Log("坐下:" + mChairID);
            SoundManager.GetInstance().PlaySound(SoundDefine.DominoClick);
            long currentBalance = LoginManager.GetInstance().GetAccountBaseInfo().coin;
            GameObject take = MLPanelMgr.Show(MLPanelMgr.TakeCoin, false);
            if (take != null)
            {
                Valravik.UIGame42TakeCoinPage takeCoin = take.GetComponent<Valravik.UIGame42TakeCoinPage>();
                if (takeCoin != null)
                {
                    takeCoin.OpenTakeCoinPage(currentBalance, fixExInfo.minGold, fixExInfo.maxGold, roomInfo.gameid, mRoomID, 1, mChairID, true, 0);
                }
            }
            if (int.TryParse(gameObject.name.Split(' ')[1].Replace("(", string.Empty).Replace(")", string.Empty), out RootForPointGame.GetInstance().mCurSitNum))
            {
                print("cur Click is " + RootForPointGame.GetInstance().mCurSitNum);
            }

        }

        /// <summary>
        /// Stops the send-card effect on the view for the current mode. StopShowSendCardEffect is
        /// identical.
        /// </summary>
        public void OnStopShowSendCardEffect()
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.OnStopShowSendCardEffect();
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.OnStopShowSendCardEffect();
                }
            }
        }

        public void StopShowSendCardEffect()
        {
            if (mMode == EPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.OnStopShowSendCardEffect();
                }
            }
            else if (mMode == EPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.OnStopShowSendCardEffect();
                }
            }
        }


    }
}
