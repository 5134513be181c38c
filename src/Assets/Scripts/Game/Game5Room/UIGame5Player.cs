/*
 * Drives one seat of the card table: it keeps the seat's occupant, chip and fold state, and
 * forwards card, chip and meld calls to one of two UIGame5PlayerPoker views. mMode picks the view:
 * game mode uses mUIGame4PlayerPokerGame and watch mode uses mUIGame4PlayerPokerWatch; in any
 * other mode most forwarding calls do nothing and getters return 0 or null. SetRoomMember,
 * SetPlayerInfo and PlayerEndGame switch the seat between the poker root and the invite or
 * sit-down roots, and SitDown opens the take-coin page for an empty seat. SetPosition places the
 * seat on a five- or seven-seat layout, and DOPlayerMove then walks it slot by slot back to its
 * home anchor with a DOTween sequence. mTurnAllChip holds the running bet total that
 * UpdateTurnChipData adds to and sends to the active view.
 */
using System.Collections.Generic;
using ClientProto;
using DG.Tweening;
using DominoProto;
using UnityEngine;
using UnityEngine.UI;
using EnGame5BetType = TPBetState;
using EnGame5PlayerMode = PointGame.PlayerMode;
using FixRoomTexasInfo = DominoProto.FixRoomTexasInfo;

namespace Game5
{
    /// <summary>
    /// Part of the seat's identity comes from its GameObject name: IsMySelf compares the name to a
    /// fixed string and SitDown parses a seat number out of it, so renaming the object in the scene
    /// changes both results.
    /// </summary>
    public class UIGame5Player : MonoBehaviour
    {
        /// <summary>
        /// View used while mMode is game mode; SetRoomMember and SetPlayerInfo activate it and
        /// deactivate the watch view. Several methods compare it by reference with
        /// mUIGame4PlayerPokerWatch, so both fields may point at the same component.
        /// </summary>
        [SerializeField]
        private UIGame5PlayerPoker mUIGame4PlayerPokerGame;
        /// <summary>
        /// View used in watch mode. When it is the same object as the game view,
        /// IsSameWatchWithGame returns false and SetMyTalkActiveShop does nothing.
        /// </summary>
        [SerializeField]
        private UIGame5PlayerPoker mUIGame4PlayerPokerWatch;
        [SerializeField]
        private GameObject mPokerRootObj;
        [SerializeField]
        private GameObject mInviteRootObj;
        [SerializeField]
        private GameObject mSitdownRootObj;
        [SerializeField]
        private Button mInviteButton;
        [SerializeField]
        private Button mSitdownButton;
        [SerializeField]
        private UIGame5Talk mTalk;
        /// <summary>
        /// Chip display kept apart from the poker views: UpdateTurnChipData and PlayerEndGame put
        /// bet amounts on it, UpdateJettonNum updates it while the seat is not playing, and
        /// SetPosition and DOPlayerMove give it the table size.
        /// </summary>
        [SerializeField]
        private UIGame5PlayerChip mPlayerStartUpChip;

        /// <summary>
        /// Selects which poker view every mode-dispatched call reaches; set in the inspector or by
        /// SetMode.
        /// </summary>
        [SerializeField]
        private EnGame5PlayerMode mMode;

        /// <summary>
        /// Stays -1 until SetRoomMember assigns the chair; SitDown passes it to the take-coin page.
        /// </summary>
        private int mChairID = -1;
        private string mID = string.Empty;
        private string mName = string.Empty;
        /// <summary>
        /// Set by SetRoomMember and passed on to the take-coin page in SitDown.
        /// </summary>
        private string mRoomID;
        //存储玩家当前已经下在桌子上的筹码数
        private long mTurnAllChip;
        //存储玩家下注状态
        private int mBetState;

        /// <summary>
        /// Table size and the slot SetPosition placed the seat at; 5 and 7 are the only sizes
        /// handled. Both stay -1 until SetPosition runs, and DOPlayerMove does nothing while
        /// mCurPosition is negative.
        /// </summary>
        private int mCurRoomCount = -1;
        private int mCurPosition = -1;

        /// <summary>
        /// Whether the seat takes part in the current hand. It decides whether UpdateJettonNum
        /// reaches the poker view or only the start-up chip, and it is passed to SetPokerCount and
        /// SetPlayerCoin; PlayerEndGame and ResetData clear it.
        /// </summary>
        [SerializeField]
        private bool mIsPlaying;

        #region 玩家弃牌
        /// <summary>
        /// Set by PlayerFold and ShowFold, but only when the mode's view exists. It is cleared when
        /// SetRoomMember seats a member, and while it is true SetWatchMeldCards ignores new cards.
        /// </summary>
        [SerializeField]
        private bool isPlayerFold = false;
        #endregion

        /// <summary>
        /// Home anchors for this seat in the five- and seven-seat layouts. SetPosition with no slot
        /// index snaps here, and DOPlayerMove ends its path at the slot whose position equals the
        /// anchor's.
        /// </summary>
        [SerializeField]
        private Transform playerFivePosition;
        [SerializeField]
        private Transform playerSevenPosition;

        /// <summary>
        /// Time budget for DOPlayerMove, split evenly across the entries of the path.
        /// </summary>
        private float PLAYER_MOVE_TIME = 0.5f;

        private Coroutine mPlayerMoveCor;

        public int ChairID
        {
            get { return mChairID; }
        }

        /// <summary>
        /// True only in game mode and only for the GameObject named exactly "PlayerInfo_0 (0)". Any
        /// other seat, or this seat in watch mode, is not treated as the local player.
        /// </summary>
        public bool IsMySelf
        {
            get { return mMode == EnGame5PlayerMode.enPlayerMode_Game && gameObject.name == "PlayerInfo_0 (0)"; }
        }

        /// <summary>
        /// Same dispatch that most methods below use: forward to the view matching mMode, skip when
        /// that view is null, and do nothing for any other mode.
        /// </summary>
        public void DOMeld(PotCmpRes pot)
        {
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.DOMeld(pot);
                }
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                //观众游戏中玩家牌面直接进行DOMeld
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.DOMeld(pot);
                }
            }
        }

        /// <summary>
        /// Goes through GetPokerAnimation, so it reaches only the mode's view and is skipped when
        /// that view or its animation is missing.
        /// </summary>
        public void DOTurnOverAllCard()
        {
            UIGame5SendCardAnimation pokerAnimation = GetPokerAnimation();
            if (pokerAnimation != null)
            {
                pokerAnimation.DOTurnOverAllCard();
            }
        }

        public long GetTurnChip()
        {
            return mTurnAllChip;
        }

        /// <summary>
        /// Unlike the bool overload, this leaves mIsPlaying alone and only initialises the start-up
        /// chip with true. DOMeldAnimation calls it, so every SetRoomMember does too.
        /// </summary>
        public void SetPlayerPlay()
        {
            mPlayerStartUpChip.Init(true);
        }

        /// <summary>
        /// Logs an error when the watch and game views are different objects (IsSameWatchWithGame
        /// true), but still forwards the cards; isReplace is passed through unchanged.
        /// </summary>
        public void SetPokerData(int[] cardDatas, bool isReplace)
        {
            if (IsSameWatchWithGame() == true)
            {
                Debug.LogError("该Player是0的玩家:" + mChairID + ":" + mID + ":");
            }
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetPokerData(cardDatas, isReplace);
                }
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetPokerData(cardDatas, isReplace);
                }
            }
        }

        public void DOMeldState(bool isPlay)
        {
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.DOMeldState(isPlay);
                }
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.DOMeldState(isPlay);
                }
            }
        }

        public string GetUserName()
        {
            return mName;
        }

        public string GetUserID()
        {
            return mID;
        }

        /// <summary>
        /// Forwards straight to the talk bubble with no mode check, so mTalk must be assigned.
        /// </summary>
        public void TalkByParam(bool isLoadRes, string resName, Sprite[] sprites)
        {
            mTalk.TalkByParam(isLoadRes, resName, sprites);
        }

        //牌桌回收玩家替换卡
        public void DORecoverReplaceCards()
        {
            // Chooses the view by which one is active rather than by mMode, and tries the game
            // view first; when neither view is active nothing happens.
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerGame.RecoverReplaceCard();
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerWatch.RecoverReplaceCard();
            }
        }

        /// <summary>
        /// Returns 0 when the mode's view is missing or the mode is neither game nor watch, so
        /// callers cannot tell that case from a countdown of zero.
        /// </summary>
        public long GetMeldCountDownTime()
        {
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetMeldCountDownTime();
                }
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetMeldCountDownTime();
                }
            }
            return 0;
        }
        /// <summary>
        /// Runs only for the local player's seat (IsMySelf) and only while the game view is active;
        /// a seat in watch mode never ends a meld here.
        /// </summary>
        public void EndMeld()
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf && IsMySelf)
            {
                mUIGame4PlayerPokerGame.EndMeld();
            }
        }

        /// <summary>
        /// When the seat is not playing, only the start-up chip is updated, with a count of 0, and
        /// only if its vertical scale is exactly 1, so a chip that is scaled down or mid-tween is
        /// left alone. While the seat is playing, the call goes to the mode's view instead.
        /// </summary>
        public void UpdateJettonNum(UIGame5PlayerChip.JettonState state, bool isEnd = false)
        {
            if (mIsPlaying == false)
            {
                if (mPlayerStartUpChip.transform.localScale.y == 1)
                {
                    mPlayerStartUpChip.UpdateNum(false, 0, state, isEnd);
                }
                return;
            }
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UpdateJettonNum(state, isEnd);
                }
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UpdateJettonNum(state, isEnd);
                }
            }
        }

        //清楚所有DOTween动画
        public void ClearAllDOTween()
        {
            // DOTween.Kill by id is global, so this stops the move sequences of every seat, not
            // only this one. DOPlayerMove gives its sequence the id "Move" plus the start slot, so
            // Move0 to Move6 cover every slot of a seven-seat table.
            DOTween.Kill("Move1");
            DOTween.Kill("Move2");
            DOTween.Kill("Move3");
            DOTween.Kill("Move4");
            DOTween.Kill("Move5");
            DOTween.Kill("Move6");
            DOTween.Kill("Move0");
        }

        /// <summary>
        /// Drops references to scene objects when the component is destroyed; mTalk,
        /// mPlayerStartUpChip and the position anchors keep theirs.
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
            mPlayerMoveCor = null;
        }

        /// <summary>
        /// Returns true when the two view fields hold different objects, and false when they hold
        /// the same object or are both null. SetPokerData logs when the result is true, and
        /// SetWatchMeldCards logs when it is false.
        /// </summary>
        public bool IsSameWatchWithGame()
        {
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                return true;
            }
            return false;
        }

        //邀请好友
        private void InviteFriends()
        {
            // Only plays the click sound and writes a log line; OnEnable binds it to
            // mInviteButton.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.DominoClick);
            Debug.Log("邀请好友");
        }

        void Start()
        {
        }

        /// <summary>
        /// Pushes cards through HijackCardsData on the mode's view, passing the recommend flag, the
        /// time and the countdown flag. A folded seat ignores the call.
        /// </summary>
        public void SetWatchMeldCards (int[] cards, bool autoRecomond = false, float time = 0, bool isIncludeCountDown = false, int countDownTimePackage = -1)
        {
            if (IsSameWatchWithGame() == false)
            {
                Debug.LogError("该Player不是0的玩家:" + mChairID + ":" + mID + ":");
            }
            // A folded seat keeps its current cards; only SetRoomMember clears IsPlayerFold again.
            if (IsPlayerFold == true)
            {
                return;
            }
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.HijackCardsData(cards, autoRecomond, time, isIncludeCountDown);
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                mUIGame4PlayerPokerWatch.HijackCardsData(cards, autoRecomond, time, isIncludeCountDown);
            }
        }

        /// <summary>
        /// Places the seat for a table of roomCreatePlayerCount seats; -1 asks the root for the
        /// current total instead. With curPosition -1 the seat snaps to its own home anchor. With a
        /// slot index it is placed on the shared slot transform that UIGame5Root returns.
        /// </summary>
        public void SetPosition (int curPosition = -1, int roomCreatePlayerCount = -1)
        {
            mCurRoomCount = roomCreatePlayerCount == -1 ? UIGame5Root.GetInstance().GetCurrentRoomTotalCount() : roomCreatePlayerCount;
            mCurPosition = curPosition;
            // Only 5 and 7 are handled. Any other count logs an error and leaves the transform
            // where it was, but mCurRoomCount and mCurPosition are already stored.
            switch (mCurRoomCount)
            {
                case 5:
                    // A missing anchor hides the whole seat. This break leaves the switch, and the
                    // sizing block below still runs.
                    if (playerFivePosition == null)
                    {
                        gameObject.SetActive(false);
                        break;
                    }
                    transform.position = (curPosition == -1 ? playerFivePosition.position : UIGame5Root.GetInstance().GetFivePlayerPosition(curPosition).transform.position);
                    break;
                case 7:
                    if (playerSevenPosition == null)
                    {
                        gameObject.SetActive(false);
                        break;
                    }
                    transform.position = (curPosition == -1 ? playerSevenPosition.position : UIGame5Root.GetInstance().GetSevenPlayerPosition(curPosition).transform.position);
                    break;
                default:
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }
            // The chip and poker views are sized here only for the snap case. For a slot
            // placement, the completion callback in DOPlayerMove does the sizing once the walk
            // ends.
            if (curPosition == -1)
            {
                if (mPlayerStartUpChip != null)
                {
                    mPlayerStartUpChip.SetTableCount(mCurRoomCount);
                }
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetPokerCount(mCurRoomCount, mIsPlaying);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetPokerCount(mCurRoomCount, mIsPlaying);
                }
            }
        }

        /// <summary>
        /// Builds a path of slot transforms that starts at mCurPosition, runs up to the last slot,
        /// wraps to 0, and stops at the first slot whose position equals this seat's home anchor.
        /// Example on a seven-seat table: start 5 with home equal to slot 1 gives the path 5, 6, 0,
        /// 1.
        /// </summary>
        public void DOPlayerMove()
        {
            if (mCurPosition < 0)
            {
                return;
            }
            List<Transform> movePath = new List<Transform>();
            bool isArrived = false;
            for (int i = mCurPosition; i < mCurRoomCount && !isArrived; i++)
            {
                // Any count other than 5 reads the seven-seat slots, and the comparison uses the
                // matching anchor.
                movePath.Add(mCurRoomCount == 5 ? UIGame5Root.GetInstance().GetFivePlayerPosition(i).transform : UIGame5Root.GetInstance().GetSevenPlayerPosition(i).transform);
                if (movePath[movePath.Count - 1].position == (mCurRoomCount == 5 ? playerFivePosition.position : playerSevenPosition.position))
                {
                    isArrived = true;
                }
            }
            for (int i = 0; i < mCurPosition && !isArrived; i++)
            {
                movePath.Add(mCurRoomCount == 5 ? UIGame5Root.GetInstance().GetFivePlayerPosition(i).transform : UIGame5Root.GetInstance().GetSevenPlayerPosition(i).transform);
                if (movePath[movePath.Count - 1].position == (mCurRoomCount == 5 ? playerFivePosition.position : playerSevenPosition.position))
                {
                    isArrived = true;
                }
            }
            // The first entry is the start slot the seat already stands on, so a one-entry path
            // means the seat is already home and no tween is made.
            if (movePath.Count > 1)
            {
                // The time is divided by the number of entries, not the number of tweens. A
                // four-entry path gives stepTime 0.125 and three tweens, 0.375 seconds in all.
                float stepTime = PLAYER_MOVE_TIME / movePath.Count;
                Sequence moveSequence = DOTween.Sequence();
                // The id lets ClearAllDOTween kill this sequence by its start slot.
                moveSequence.SetId("Move" + mCurPosition);
                for (int i = 1; i < movePath.Count; i++)
                {
                    bool isLast = i == movePath.Count - 1;
                    // Append returns the sequence itself, so OnComplete is set on the whole
                    // sequence and each pass replaces the previous callback. The callback that
                    // remains is from the last pass, where isLast is true, so sizing runs once
                    // when the full move finishes. It passes false as the playing flag, whereas
                    // SetPosition passes mIsPlaying.
                    moveSequence.Append(transform.DOMove(movePath[i].position, stepTime).SetEase(Ease.Linear)).OnComplete(() =>
                    {
                        if (isLast)
                        {
                            if (mPlayerStartUpChip != null)
                            {
                                mPlayerStartUpChip.SetTableCount(mCurRoomCount);
                            }
                            if (mUIGame4PlayerPokerGame != null)
                            {
                                mUIGame4PlayerPokerGame.SetPokerCount(mCurRoomCount, false);
                            }
                            if (mUIGame4PlayerPokerWatch != null)
                            {
                                mUIGame4PlayerPokerWatch.SetPokerCount(mCurRoomCount, false);
                            }
                        }
                    });
                }
            }
            movePath.Clear();
        }

        #region 坐下

        /// <summary>
        /// Shows the sit-down root. The button is enabled on both branches; only the "jiantou"
        /// child differs. It is hidden when the account coin is below twice the root's history
        /// minimum gold and shown otherwise. Example: with a minimum of 1000, a coin of 1500 hides
        /// it and a coin of 2000 shows it.
        /// </summary>
        public void SetSitDown()
        {
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(true);
                if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < UIGame5Root.GetInstance().GetHistoryMinGold() * 2)
                {
                    mSitdownButton.enabled = true;
                    // The sit-down root must contain a child named "jiantou", since Find returns
                    // null when the child is absent.
                    var im = mSitdownRootObj.transform.Find("jiantou");
                    im.gameObject.SetActive(false);
                }
                else
                {
                    mSitdownButton.enabled = true;
                    var im = mSitdownRootObj.transform.Find("jiantou");
                    im.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Swaps only from the opposite state. Sitting down requires the invite root to be showing,
        /// and standing up requires the sit-down root to be showing; in any other case nothing
        /// changes.
        /// </summary>
        public void SwitchSitDown(bool isSitDown)
        {
            if (isSitDown)
            {
                if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                    if (mSitdownRootObj != null)
                    {
                        SetSitDown();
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
        /// Bound to mSitdownButton in OnEnable. Reads the room's gold range from the JSON in the
        /// cached room-enter body, shows a localized tip and stops if the account coin is below
        /// minGold, and otherwise opens the take-coin page with the coin, the range, the game id,
        /// the room id and the chair.
        /// </summary>
        private void SitDown()
        {
            SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            FixRoomTexasInfo roomInfo = JsonUtility.FromJson<FixRoomTexasInfo>(enterBody.roomInfo.fixRoomPrivate);
            if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < roomInfo.minGold)
            {
                UIGame5Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            Debug.Log("坐下:" + mChairID);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.DominoClick);
            long coin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
            // The seat number below is recorded even when the panel or its take-coin component
            // cannot be found.
            GameObject pageObj = MLPanelMgr.Show(MLPanelMgr.TakeCoin, false);
            if (pageObj != null)
            {
                Valravik.UIGame42TakeCoinPage takeCoinPage = pageObj.GetComponent<Valravik.UIGame42TakeCoinPage>();
                if (takeCoinPage != null)
                {
                    takeCoinPage.OpenTakeCoinPage(coin, roomInfo.minGold, roomInfo.maxGold, enterBody.gameid, mRoomID, 1, mChairID, true, 0);
                }
            }
            // The name must be a prefix, a space and a number in parentheses. "PlayerInfo_0 (3)"
            // splits to "(3)", strips to "3" and stores 3 in the root's mCurSitNum. When the token
            // is not numeric, TryParse writes 0 into mCurSitNum.
            if (int.TryParse(gameObject.name.Split(' ')[1].Replace("(", string.Empty).Replace(")", string.Empty), out UIGame5Root.GetInstance().mCurSitNum))
            {
                print("cur Click is " + UIGame5Root.GetInstance().mCurSitNum);
            }
        }

        /// <summary>
        /// Listeners are added on enable and removed on disable, so toggling the seat through
        /// SetMode or SetPosition never stacks duplicate handlers. The method-group delegates
        /// compare equal, which lets RemoveListener find them.
        /// </summary>
        private void OnEnable()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.AddListener(InviteFriends);
            }
            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.AddListener(SitDown);
            }
        }

        private void OnDisable()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.RemoveListener(InviteFriends);
            }
            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.RemoveListener(SitDown);
            }
        }
        #endregion

        /// <summary>
        /// Game mode passes true, true as the last two arguments and watch mode passes true, false;
        /// other modes do nothing.
        /// </summary>
        public void FireHoseReal(float bottomDistance = 0, int state = 0)
        {
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.FireHoseReal(bottomDistance, state, true, true);
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                mUIGame4PlayerPokerWatch.FireHoseReal(bottomDistance, state, true, false);
            }
        }

        /// <summary>
        /// Only sets the flag; unlike the parameterless overload, it leaves the start-up chip
        /// alone.
        /// </summary>
        public void SetPlayerPlay(bool isPlaying)
        {
            mIsPlaying = isPlaying;
        }

        public bool GetIsPlaying()
        {
            return mIsPlaying;
        }

        /// <summary>
        /// True when the seat object is active and playing; the result ignores IsMySelf and the
        /// member id.
        /// </summary>
        public bool GetIsSelfPlayer()
        {
            bool isSelfPlayer = false;
            if (gameObject.activeSelf)
            {
                if (mIsPlaying)
                {
                    isSelfPlayer = true;
                }
            }
            return isSelfPlayer;
        }

        /// <summary>
        /// Stops both views, whatever the mode.
        /// </summary>
        public void StopHoseListener()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.StopHoseListener();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.StopHoseListener();
            }
        }

        /// <summary>
        /// Resets a seat before reuse. It initialises the start-up chip, cancels card selection on
        /// the game view and, when it is a different object, on the watch view, stops a stored move
        /// coroutine, and stops hose listeners on both views.
        /// </summary>
        public void DOMeldAnimation()
        {
            SetPlayerPlay();

            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HiderPokerSelectedCancel();
            }
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HiderPokerSelectedCancel();
            }

            if (mPlayerMoveCor != null)
            {
                StopCoroutine(mPlayerMoveCor);
            }
            StopHoseListener();
        }

        /// <summary>
        /// Order: chair and room id are stored first, DOMeldAnimation then resets the seat, and the
        /// roots are switched last. A non-null member shows the poker root and only the mode's
        /// view, gives that view the member and clears the fold flag. A null member hides the poker
        /// root and both views; game mode then shows the invite root, and watch mode shows the
        /// sit-down root through SetSitDown.
        /// </summary>
        public void SetRoomMember(RoomMember member, int chairID, string roomID)
        {
            mChairID = chairID;
            mRoomID = roomID;
            DOMeldAnimation();
            if (member != null)
            {
                // mID and mName are written only for a member. For a null member they keep their
                // old values until ResetData clears them.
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
                if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.SetRoomMember(member);
                        IsPlayerFold = false;
                    }
                }
                else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        mUIGame4PlayerPokerWatch.SetRoomMember(member);
                        IsPlayerFold = false;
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
                if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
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
                else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                    }
                    if (mSitdownRootObj != null)
                    {
                        SetSitDown();
                    }
                }
            }
        }

        /// <summary>
        /// ResetData runs before the mode changes, clearing the id, name, chip total and playing
        /// flag. SetActive then fires OnEnable or OnDisable, which bind or unbind the button
        /// listeners.
        /// </summary>
        public void SetMode(EnGame5PlayerMode mode, bool isActive)
        {
            ResetData();
            mMode = mode;
            gameObject.SetActive(isActive);
        }

        /// <summary>
        /// Clears the running bet total at the start of a round, without touching mBetState or the
        /// views.
        /// </summary>
        public void SetStartTurnChip()
        {
            mTurnAllChip = 0;
        }

        public void SetStartChip(long _startChip)
        {
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetStartChip(_startChip, true);
                }
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetStartChip(_startChip, true);
                }
            }
        }

        public void SetPlayerCoin(long coin, bool isAnim = false)
        {
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetPlayerCoin(coin, mIsPlaying, isAnim);
                }
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetPlayerCoin(coin, mIsPlaying, isAnim);
                }
            }
        }

        /// <summary>
        /// Overwrites the running total instead of adding to it, as UpdateTurnChipData does;
        /// nothing is sent to the views.
        /// </summary>
        public void SetTurnChip(long turnChip)
        {
            Debug.LogError("SetTurnChip：" + turnChip);
            mTurnAllChip = turnChip;
        }

        /// <summary>
        /// Ends the hand for this seat. It clears mIsPlaying, hides the poker root, shows the
        /// invite root (game mode) or the sit-down root (watch mode), stops hose listeners and
        /// clears stored data through ResetData.
        /// </summary>
        public void PlayerEndGame(long iTurnJetton)
        {
            mIsPlaying = false;
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }

            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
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
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    SetSitDown();
                }
            }
            StopHoseListener();
            ResetData();
            Debug.LogError("iTurnJetton:" + iTurnJetton);
            // Chips still on the table are shown on the start-up chip only when positive. The
            // third argument is true here, while UpdateTurnChipData passes false.
            if (iTurnJetton > 0)
            {
                mPlayerStartUpChip.ShowChip(EnGame5ChipType.FOLD, iTurnJetton, true);
            }

            // Selections are cancelled on the watch view and, when it is a different object, on
            // the game view; then the watch view is hidden. The game view's active state is left
            // as it is.
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HiderPokerSelectedCancel();
            }
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                mUIGame4PlayerPokerGame.HiderPokerSelectedCancel();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }

        }
        /// <summary>
        /// Either path calls PlayerSelfMeld on the mode's view.
        /// </summary>
        public void HandleCountMeld()
        {
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.PlayerSelfMeld();
                }
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.PlayerSelfMeld();
                }
            }
        }

        public void ShowAllCards()
        {
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowAllCards();
                }
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowAllCards();
                }
            }
        }

        public void ClearCards()
        {
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ClearCards();
                }
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ClearCards();
                }
            }
        }

        /// <summary>
        /// The fold flag is set only when the mode's view exists, so a missing view leaves
        /// IsPlayerFold false.
        /// </summary>
        public void PlayerFold()
        {
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.DOFold();
                    IsPlayerFold = true;
                }
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.DOFold();
                    IsPlayerFold = true;
                }
            }
        }

        /// <summary>
        /// Marks the fold through SetFoldState instead of DOFold. Like PlayerFold, it sets
        /// IsPlayerFold only when the view exists.
        /// </summary>
        public void ShowFold()
        {
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetFoldState(true);
                    IsPlayerFold = true;
                }
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetFoldState(true);
                    IsPlayerFold = true;
                }
            }
        }

        /// <summary>
        /// mBetState holds the bet state as an int. It is set here directly, set by
        /// UpdateTurnChipData from the enum value, and reset to 0 by ResetJettonState.
        /// </summary>
        public void SetJettonState(int turnType)
        {
            mBetState = turnType;
        }

        public int GetJettonState()
        {
            return mBetState;
        }

        public void ResetJettonState()
        {
            mBetState = 0;
        }

        /// <summary>
        /// Returns null when the mode's view is missing or the mode is neither game nor watch.
        /// DOTurnOverAllCard and DOSendCardOver rely on that null to skip.
        /// </summary>
        public UIGame5SendCardAnimation GetPokerAnimation()
        {
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetSendCardAnimation();
                }
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetSendCardAnimation();
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null under the same conditions as GetPokerAnimation.
        /// </summary>
        public Transform GetChipPoint()
        {
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetChipPoint();
                }
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetChipPoint();
                }
            }
            return null;
        }

        /// <summary>
        /// With isShow true, only the mode's view flies chips toward target and its tween is
        /// returned. With isShow false, both views get the hide call whatever the mode, and null is
        /// returned; null is also returned when the mode's view is missing.
        /// </summary>
        public Tween DOChipFly(bool isShow, Transform target, bool isWin = false)
        {
            if (isShow)
            {
                if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.DOChipFly(true, target, isWin);
                    }
                }
                else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        return mUIGame4PlayerPokerWatch.DOChipFly(true, target, isWin);
                    }
                }
            }
            else
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.DOChipFly(false, null, false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.DOChipFly(false, null, false);
                }
            }
            return null;
        }

        public void SetCmpResult(CmpPlayer cmpPlayer, int[] cards)
        {
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetCmpResult(cmpPlayer, cards);
                }
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetCmpResult(cmpPlayer, cards);
                }
            }
        }

        /// <summary>
        /// Picks the active view the same way as DORecoverReplaceCards. The game view is told
        /// whether this is the local seat, and the watch view always gets false.
        /// </summary>
        internal void ShowSelectTip(int index)
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerGame.ShowSelectTip(IsMySelf, index);
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerWatch.ShowSelectTip(false, index);
            }
        }

        public void DOSendCardOver()
        {
            UIGame5SendCardAnimation pokerAnimation = GetPokerAnimation();
            if (pokerAnimation != null)
            {
                pokerAnimation.DOSendCardOver();
            }
        }

        /// <summary>
        /// The text reaches the game view's FireHoseTip only when the two views are different
        /// objects and the seat is in game mode; otherwise it is dropped.
        /// </summary>
        public void SetMyTalkActiveShop(string str, float showTime = -1)
        {
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
                {
                    mUIGame4PlayerPokerGame.FireHoseTip(str, showTime);
                }
            }
        }

        /// <summary>
        /// Passes the round's start, change and end chip values to the mode's view unchanged;
        /// mTurnAllChip is not updated.
        /// </summary>
        public void SetTurnChipData(long _startChip, long _changeChip, long _endChip)
        {
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.DORoundStartTurn(_startChip, _changeChip, _endChip);
                }
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.DORoundStartTurn(_startChip, _changeChip, _endChip);
                }
            }
        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool GetIsNowStateChipDequeuing()
        {
            return false;
        }

        /// <summary>
        /// Only watch mode forwards the row; game mode ignores it.
        /// </summary>
        public void SetPokerAnimationState(int row)
        {
            if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                mUIGame4PlayerPokerWatch.SetPokerAnimationState(row);
            }
        }

        /// <summary>
        /// Shows a hisMemberInfo entry. It always activates the game view and hides the watch view,
        /// whatever mMode is. bIsSet chooses a seated layout (poker root, info passed to the game
        /// view) or an empty one (invite root, SetEmpty on the game view).
        /// </summary>
        public void SetPlayerInfo(hisMemberInfo userInfo, bool isSelf, bool isShowLeftCard = true)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            if (userInfo.bIsSet == true)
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
                mUIGame4PlayerPokerGame.SetPlayerInfo(userInfo, isSelf, isShowLeftCard);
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
                mUIGame4PlayerPokerGame.SetEmpty();
            }
        }

        #region 玩家弃牌

        /// <summary>
        /// Plain wrapper over the serialized isPlayerFold field, so the inspector shows the same
        /// value.
        /// </summary>
        public bool IsPlayerFold
        {
            get { return isPlayerFold; }
            set { isPlayerFold = value; }
        }
        #endregion

        public void SetMyJettonState(UIGame5PlayerChip.JettonState state)
        {
            // Only a seat with chips on the table this round, meaning mTurnAllChip is not 0, gets
            // the update, and it is marked as the end state.
            if (mTurnAllChip != 0)
            {
                UpdateJettonNum(state, true);
            }
        }

		/// <summary>
		/// Leaves mChairID, mRoomID, mBetState, IsPlayerFold and the views untouched; other methods
		/// set those.
		/// </summary>
		private void ResetData()
        {
            mID = string.Empty;
            mName = string.Empty;
            mTurnAllChip = 0;
            mIsPlaying = false;
        }

         /// <summary>
         /// Calls all three recovery methods, whatever the mode or whichever view is active.
         /// </summary>
         public void BetTurnRecovery()
         {
             if (mUIGame4PlayerPokerGame != null)
             {
                 mUIGame4PlayerPokerGame.BetTurnRecovery();
             }
             if (mUIGame4PlayerPokerWatch != null)
             {
                 mUIGame4PlayerPokerWatch.BetTurnRecovery();
             }
             if (mPlayerStartUpChip != null)
             {
                 mPlayerStartUpChip.DORecover();
             }
         }



		#region 筹码相关

		/// <summary>
		///设置玩家下注类型和推入筹码
		/// </summary>
		public void UpdateTurnChipData (EnGame5BetType e, long cnt,bool isFireHoseType = false)
        {
            // isShow stays true only when neither poker view is active, meaning the seat shows no
            // hand. In that case a positive amount appears on the start-up chip.
            bool isShow = true;
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            { isShow = false; }
            if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            { isShow = false; }
            if (isShow && cnt > 0)//流水下注数为0后不显示开局的筹码
            {
                mPlayerStartUpChip.ShowChip(EnGame5ChipType.FOLD, cnt, false);
            }

            Debug.LogError("AddTurnChip：" + cnt);
            // The view receives the running total, not the delta. Amounts of 100 and then 50 send
            // 100 and then 150. The enum is stored as its int value in mBetState.
            mTurnAllChip += cnt;
            mBetState = (int)e;
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetData(e, mTurnAllChip, isFireHoseType);
                }
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetData(e, mTurnAllChip, isFireHoseType);
                }
            }
        }

        /// <summary>
        /// Passes the raw state and amount to the view's other SetData overload. Unlike
        /// UpdateTurnChipData, it does not add to mTurnAllChip or change mBetState.
        /// </summary>
        public void SetPotAddChip (int trunState, int addChip)
        {
            if (mMode == EnGame5PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetData(trunState, addChip);
                }
            }
            else if (mMode == EnGame5PlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetData(trunState, addChip);
                }
            }
        }

        #endregion
    }
}
