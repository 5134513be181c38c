/*
 * Drives one seat's display at the card table: empty or taken seat, avatar, name and chip balance,
 * dealt and played cards, pass mark, turn countdown and round-end result. A table controller
 * reached through UIGame14Root.GetInstance() calls the public methods as game events arrive, and
 * this class calls back into it for sprites, layout slots, chip animations and status restore.
 * Three seat indexes are kept: mCurPosition is the table seat, mySelfSit the seat given to
 * SetMySelfSit, and selfSit the layout slot the avatar starts from, which PlayerMove and
 * PlayerRest use and then reset to mySelfSit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ClientProto;
using Big2Proto;
using NQPlayerMode = PointGame.PlayerMode;

namespace Game14
{
    public class UIGame14Player : MonoBehaviour
    {
        //玩家头像
        [SerializeField]
        private Image head;
        [SerializeField]
        private Button sit;
        [SerializeField]
        private Image time;
        [SerializeField]
        private Text coin;
        [SerializeField]
        private Text playerName;
        [SerializeField]
        private GameObject pass;
        [SerializeField]
        private GameObject singleCard;
        [SerializeField]
        private GameObject doubleCard;
        [SerializeField]
        private GameObject fiveCard;
        [SerializeField]
        private GameObject seatParent;
        [SerializeField]
        private GameObject waitImg;
        [SerializeField]
        private Image sitTableNum;
        [SerializeField]
        private Image sitNameNum;
        [SerializeField]
        private Sprite[] numImg;
        [SerializeField]
        private Transform cardNormal;
        [SerializeField]
        private Vector3 Endpoint;
        [SerializeField]
        private Vector3 EndpointS;
        /// <summary>
        /// Parent of singleCard and doubleCard; shown whenever SetNumberofCards runs and hidden by
        /// DataInit, ResetRound and the seat-move animations.
        /// </summary>
        [SerializeField]
        private GameObject CardNum;
        //局部变量
        private NQPlayerMode mMode;
        /// <summary>
        /// Index of the next child of cardNormal that ShowCard reveals; DataInit, ResetRound and
        /// ResetDealCard set it back to 0 before a new deal.
        /// </summary>
        private int dealCardNum;
        private int mRoomId;

        /// <summary>
        /// Balance passed to the chip animation as the starting amount; AssembleMember sets it from
        /// the member's jetton and OnSitButtonClick from the account's coin.
        /// </summary>
        private long mCurMoney;

        // 设置玩家的头像
        private string mHead = "0";
        /// <summary>
        /// Private copy of the seated member's name, icon and jetton, handed to the profile page
        /// when the avatar is clicked.
        /// </summary>
        private RoomMember mRoomMember = new RoomMember();
        private string mID = string.Empty;
        private string mName = string.Empty;
        /// <summary>
        /// Seat given to SetMySelfSit; PlayerMove, PlayerMoveLocal and both rest methods reset
        /// selfSit to it when they finish.
        /// </summary>
        private int mySelfSit = -1;
        [SerializeField]
        private Transform mPlayerPosition;
        [SerializeField]
        private Text myBet;
        [SerializeField]
        private Image Arrow;
        [SerializeField]
        private GameObject ImgCoin;
        [SerializeField]
        private GameObject winEffect;
        [SerializeField]
        private GameObject myDataOBj;
        [SerializeField]
        private Button mHeadButton;
        [SerializeField]
        private UIGame14Talk mTalk;

        /// <summary>
        /// Total time in seconds for a seat-move animation; PlayerMove splits it evenly over the
        /// collected slots.
        /// </summary>
        private float PLAYER_MOVE_TIME = 1.0f;
        /// <summary>
        /// Seconds left on the turn timer, counted down in UpdateCountDown.
        /// </summary>
        private float countD;
        /// <summary>
        /// Full length of the turn in seconds, the divisor for the timer's fill amount.
        /// </summary>
        private float originalTime;
        /// <summary>
        /// True while the turn timer is running; SetCountDown sets it and UpdateCountDown clears it
        /// at zero.
        /// </summary>
        private bool gameStar;
        private bool isGaming;

        /// <summary>
        /// Local targets and resting points for the seat-move animations; the plain pair is used by
        /// PlayerMove and the S pair by PlayerMoveLocal.
        /// </summary>
        private Vector3 headTarget = new Vector3(47, -90, 0);
        /// <summary>
        /// Assigned from a Vector3, so the z value is dropped; ResetNotSitDonw writes it to
        /// anchoredPosition.
        /// </summary>
        private Vector2 headRecive = new Vector3(480, 8, 0);
        private Vector3 headTargetS = new Vector3(197, -790, 0);
        private Vector3 headReciveS = new Vector3(495, -581, 0);
        [HideInInspector]
        public int mCurPosition = -1;
        [HideInInspector]
        public int selfSit = -1;

        [HideInInspector]
        public int myCardNum = 13;

        [HideInInspector]
        public bool isHavePop;
        

        [SerializeField]
        private GameObject arrow;
        /// <summary>
        /// 设置玩家加入房间
        /// </summary>
        /// <param name="mMember"></param>
        /// <param name="isOnLine"></param>
        /// <param name="roomMember">是自己的消息才不为空，否就传空进来，服务端传来的数据，玩家加入房间的时候，有对当前的金钱值进行判断，是否足够进入到房间</param>
        public void AssembleMember(RoomMember mMember, bool isOnLine, SC_CMD_ROOM_SITDOWN_body roomMember = null)
        {
            // Fills the seat from a member record and copies name, icon and jetton into
            // mRoomMember for the profile page. The icon string is parsed with int.Parse, so a
            // non-numeric icon throws here before the rest of the seat is set up. The empty-seat
            // badge is hidden and SetIsGaming decides whether the waiting overlay is shown.
            playerName.text = mMember.name;
            Debug.LogError("Player:" + gameObject.name);
            head.gameObject.SetActive(true);

            mHead = mMember.icon;
            head.sprite = HeadIconUtil.GetHeadIcon(int.Parse(mMember.icon));
            sit.gameObject.SetActive(false);

            seatParent.SetActive(true);

            isHavePop = true;
            mID = mMember.id;
            mName = mMember.name;
            mRoomMember.name = mMember.name;
            mRoomMember.icon = mMember.icon;
            mRoomMember.jetton = mMember.jetton;
            mCurMoney = mMember.jetton;
            coin.text = MoneyUtil.FormatMoney(mMember.jetton);
            SetMyDataObjState(true);

            sitTableNum.transform.parent.gameObject.SetActive(false);

            SetIsGaming(isOnLine);
        }
        /// <summary>
        /// 改变玩家的金币
        /// </summary>
        /// <param name="mNum">游戏金币</param>
        /// <param name="mSum">总金币</param>
        public void ChangeCoin(int mNum, int mSum)
        {
            // Shows the round's win or loss for this seat. A negative amount picks arrow sprite 1;
            // zero or more picks sprite 0 and turns on the win effect. The animated chip label
            // then runs in changeTextState, which receives mCurMoney as the balance to count from.
            myBet.text = mNum.ToString();
            mRoomMember.jetton = mSum;

            if (mNum < 0)
            {
                Arrow.sprite = UIGame14Root.GetInstance().Arrows[1];
            }
            else
            {
                Arrow.sprite = UIGame14Root.GetInstance().Arrows[0];
                SetWinCoin(true);
            }
            StartCoroutine(changeTextState(true, mNum, mSum, mCurMoney));
        }
        /// <summary>
        /// 结算时显示玩家的信息
        /// </summary>
        public void ShowResult(long mOffset, long mSum, string playName, int icon = 0)
        {
            // Fills the seat for the result screen from the values passed in, not from the seat's
            // stored member. The arrow rule matches ChangeCoin except that zero counts as a win
            // here and no win effect is shown. ImgCoin is placed at y 35, the rest position that
            // the chip tween in changeTextState moves toward.
            playerName.text = playName;
            head.sprite = HeadIconUtil.GetHeadIcon(icon);
            myBet.text = MoneyUtil.FormatMoney(mOffset);
            ImgCoin.transform.localPosition = new Vector3(0, 35, 0);
            ImgCoin.SetActive(true);
            coin.text = MoneyUtil.FormatMoney(mSum);
            if (mOffset >= 0)
            {
                Arrow.sprite = UIGame14Root.GetInstance().Arrows[0];
            }
            else
            {
                Arrow.sprite = UIGame14Root.GetInstance().Arrows[1];
            }
            seatParent.SetActive(true);
            head.gameObject.SetActive(true);
            myDataOBj.SetActive(true);
            sitTableNum.gameObject.SetActive(false);
            sitNameNum.gameObject.SetActive(true);
        }
        /// <summary>
        /// 根据座位状态恢复玩家的显示
        /// </summary>
        public void SetChairStatus(ChairStatus status)
        {
            // Restores a seat from a server chair status, as when rejoining a game in progress. A
            // non-zero playerAction with cards shows them, and with no cards shows the pass mark;
            // action zero means the seat has not acted yet. The card count is restored only for
            // seats in play, and isGaming always follows isPlaying.
            int cardLength = status.playCardList.Length;
            if (status.isPlaying)
            {
                if (status.playerAction != 0)
                {
                    if (cardLength > 0)
                    {
                        SetPlayCardState(true, status.playCardList);
                    }
                    else
                    {
                        SetPlayCardState(false, null);
                        SetPassState(true);
                    }
                }
                else
                {
                    Debug.Log("等待出牌");
                }
                SetNumberofCards(status.cardCount);
            }
            isGaming = status.isPlaying;
        }
        /// <summary>
        /// 控制玩家每次发牌的动画
        /// </summary>
        /// <param name="isBig"></param>
        public void ShowCard(bool isBig)
        {
            // Reveals the next face-down card under cardNormal and slides it to Endpoint when
            // isBig is true, otherwise to EndpointS, over 0.5 seconds. The count display appears
            // only after the thirteenth call, showing 13.
            cardNormal.GetChild(dealCardNum).gameObject.SetActive(true);
            cardNormal.GetChild(dealCardNum).DOLocalMove(isBig? Endpoint: EndpointS, 0.5f, false);
            dealCardNum++;
            if (dealCardNum == 13)
            {
                SetNumberofCards(dealCardNum);
            }
        }
        /// <summary>
        /// 数据初始化
        /// </summary>
        public void DataInit()
        {
            // Fully clears the seat to empty: hides avatar, chip label, pass mark, timer, played
            // cards, card count and win effect, returns dealt cards to the origin, and forgets the
            // id and name. myCardNum goes back to 13 ready for the next deal.
            head.gameObject.SetActive(false);
            ImgCoin.SetActive(false);
            pass.SetActive(false);
            SetWaitState(false);
            time.gameObject.SetActive(false);
            ImgCoin.transform.localPosition = new Vector3(0, 0, 0);
            // The played-card row is expected to have five children, the most cards one play can
            // hold.
            for (int i = 0; i < 5; i++)
            {
                this.fiveCard.transform.GetChild(i).gameObject.SetActive(false);
            }
            isHavePop = false;
            CardNum.SetActive(false);
            myDataOBj.SetActive(false);
			winEffect.SetActive(false);
            dealCardNum = 0;

            //清楚掉发的扑克
            for (int i = 0; i < cardNormal.childCount; i++)
            {
                this.cardNormal.GetChild(i).gameObject.SetActive(false);
                cardNormal.GetChild(i).localPosition = new Vector3(0, 0, 0);
            }
			mID = "";
            mName = "";
            myCardNum = 13;
        }
        /// <summary>
        /// 一局结束后重置玩家的状态
        /// </summary>
        public void ResetRound()
        {
            // Clears per-round visuals but keeps the seated member, unlike DataInit.
            // StopAllCoroutines comes first so a pending changeTextState cannot re-show the chip
            // label after it is hidden.
            StopAllCoroutines();
            isGaming = false;
            pass.SetActive(false);
            SetWaitState(false);
            ImgCoin.SetActive(false);
            CardNum.SetActive(false);
            ImgCoin.transform.localPosition = new Vector3(0, 0, 0);
            for (int i = 0; i < 5; i++)
            {
                fiveCard.transform.GetChild(i).gameObject.SetActive(false);
            }
            SetWinCoin(false);
            dealCardNum = 0;
        }
        /// <summary>
        /// 清除发的牌
        /// </summary>
        public void ResetDealCard()
        {
            // Hides and recentres every dealt card and restarts ShowCard from the first child;
            // doubleCard is switched on here though SetNumberofCards later picks which number
            // image is shown.
            doubleCard.SetActive(true);
            dealCardNum = 0;
            for (int i = 0; i < cardNormal.childCount; i++)
            {
                cardNormal.GetChild(i).gameObject.SetActive(false);
                cardNormal.GetChild(i).localPosition = new Vector3(0, 0, 0);
            }
        }
        /// <summary>
        /// 显示玩家出的牌
        /// </summary>
        public void ShowPlayCard(int[] mCard, int num)
        {
            // Shows a play on the table and updates the remaining card count. With null cards only
            // myCardNum changes and nothing is drawn.
            myCardNum = num;
            if (mCard == null)
            {
                return;
            }
            // Seat slot 1 fills the five-card row from the right: with two cards, children 4 and 3
            // are shown and mCard[0] goes on child 4, mCard[1] on child 3. Every other slot fills
            // from child 0 upward in card order.
            if (selfSit == 1)
            {
                for (int i = 4; i >= 5 - mCard.Length; i--)
                {
                    fiveCard.transform.GetChild(i).gameObject.SetActive(true);
                }
                for (int i = 0; i < mCard.Length; i++)
                {
                    Debug.Log("玩家出的牌：" + mCard[i]);
                    fiveCard.transform.GetChild(4 - i).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(mCard[i]);
                }
            }
            else
            {
                for (int i = 0; i < mCard.Length; i++)
                {
                    fiveCard.transform.GetChild(i).gameObject.SetActive(true);
                }
                for (int i = 0; i < mCard.Length; i++)
                {
                    Debug.Log("玩家出的牌：" + mCard[i]);
                    fiveCard.transform.GetChild(i).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(mCard[i]);
                }
            }
            // The row is pushed to z -300 and tweened back to 0 over 0.1 seconds; only when that
            // finishes is the controller told through OnPlayCardShow.
            fiveCard.transform.localPosition = new Vector3(fiveCard.transform.localPosition.x, fiveCard.transform.localPosition.y, -300f);
            fiveCard.transform.DOLocalMoveZ(0f, 0.1f, false).OnComplete(() =>
            {
                UIGame14Root.GetInstance().OnPlayCardShow();
            });
            SetNumberofCards(myCardNum);
        }
        /// <summary>
        /// 控制桌子上出的牌的显示
        /// </summary>
        public void SetPlayCardState(bool show, int[] mCard)
        {
            // Sets sprites and visibility only for the first mCard.Length children; with null it
            // shows or hides all five without touching their sprites.
            if (mCard != null)
            {
                for (int i = 0; i < mCard.Length; i++)
                {
                    fiveCard.transform.GetChild(i).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(mCard[i]);
                    fiveCard.transform.GetChild(i).gameObject.SetActive(show);
                }
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    fiveCard.transform.GetChild(i).gameObject.SetActive(show);
                }
            }
        }

        void OnDisable()
        {
            // Listeners are added in OnEnable and removed here, so toggling the object does not
            // stack duplicate click handlers.
            this.sit.onClick.RemoveListener(OnSitButtonClick);
            if (mHeadButton != null)
            {
                mHeadButton.onClick.RemoveListener(OnHeadItemClick);
            }
        }
        void OnEnable()
        {
            this.sit.onClick.AddListener(OnSitButtonClick);
            if (mHeadButton != null)
            {
                mHeadButton.onClick.AddListener(OnHeadItemClick);
            }
        }

        /// <summary>
        /// Places the seat for table seat pos and layout slot selfpos and sets both seat-number
        /// badges to SitNum[pos + 1], so pos -1 uses entry 0. With pos -1 the avatar sits at its
        /// own mPlayerPosition anchor; otherwise at the controller's slot for selfpos.
        /// </summary>
        public void setHaveFlagAndPos(int pos = -1,int selfpos=-1)
        {
            this.seatParent.SetActive(false);
            this.mCurPosition = pos;

            this.sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[this.mCurPosition + 1];
            this.sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[this.mCurPosition + 1];
            this.selfSit = selfpos;
            this.transform.position = pos == -1 ? mPlayerPosition.position : UIGame14Root.GetInstance().GetPlayerPositionBySelfPosition(selfpos).position;
            Debug.Log(pos + "    " + selfpos);
        }
        /// <summary>
        /// Same as setHaveFlagAndPos but takes the slot from the controller's local position table,
        /// the one PlayerMoveLocal and PlayerRestLocal use.
        /// </summary>
        public void setHaveFlagAndPosLocal(int pos = -1, int selfpos = -1)
        {
            this.seatParent.SetActive(false);
            this.mCurPosition = pos;

            this.sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[this.mCurPosition + 1];
            this.sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[this.mCurPosition + 1];
            this.selfSit = selfpos;
            this.transform.position = pos == -1 ? mPlayerPosition.position : UIGame14Root.GetInstance().GetLocalPositionBySelfPosition(selfpos).position;
            Debug.Log(pos + "    " + selfpos);
        }
        /// <summary>
        /// Changes only the table seat and its number badges; the layout slot and the avatar's
        /// position stay as they are.
        /// </summary>
        public void SetPosition(int pos = -1)
        {
            this.mCurPosition = pos;
            this.sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[this.mCurPosition + 1];
            this.sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[this.mCurPosition + 1];
        }
        /// <summary>
        /// Records the seat as table seat, current slot and home slot at once; the home slot is
        /// where later moves and rests end up.
        /// </summary>
        public void SetMySelfSit(int pos)
        {
            mCurPosition = pos;
            selfSit = pos;
            mySelfSit = pos;
            this.sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[pos + 1];
            this.sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[pos + 1];
        }
        public void showTalk(bool isExp,string chat,Sprite[] mChatData)
        {
            this.mTalk.show(isExp, chat, mChatData);
        }

        private void Start()
        {

        }
        /// <summary>
        /// Empties the seat display without the full DataInit reset: dealt cards, chip label, pass
        /// mark and the stored id and name stay. The sit button reappears only while the mode is
        /// watch.
        /// </summary>
        public void DataInitWithOutState()
        {
            isHavePop = false;
            this.head.gameObject.SetActive(false);
            this.seatParent.SetActive(false);
            if (mMode == NQPlayerMode.enPlayerMode_Watch)
            {
                this.sit.gameObject.SetActive(true);
            }
            winEffect.SetActive(false);
            sitTableNum.transform.parent.gameObject.SetActive(true);
            this.mHead = "0";
        }
        public void SetPlayerMode(NQPlayerMode mode)
        {
            // The sit button shows only in watch mode on an unoccupied seat.
            mMode = mode;
            if (mMode == NQPlayerMode.enPlayerMode_Watch && !isHavePop)
            {
                sit.gameObject.SetActive(true);
            }
            else
            {
                sit.gameObject.SetActive(false);
            }
        }
        public void SetSitState(bool a)
        {
            sit.gameObject.SetActive(a);
            // Shows or hides the sit button, then always runs the full DataInit reset.
            DataInit();
        }
        public void SetWinCoin(bool a)
        {
            this.winEffect.SetActive(a);
        }
        public void SetPassState(bool a)
        {
            pass.SetActive(a);
        }
        public void SetWaitState(bool a)
        {
            waitImg.SetActive(a);
            // Expects the avatar to have a child named ImgMask; the waiting overlay and that mask
            // are always shown or hidden together.
            head.transform.Find("ImgMask").gameObject.SetActive(a);
        }
        public void SetIsGaming(bool a)
        {
            // Passing true shows the waiting overlay and marks the seat as not in play; passing
            // false does the opposite.
            SetWaitState(a);
            isGaming = !a;
        }
        public void SetMyDataObjState(bool a)
        {
            // Hides any played cards before showing or hiding the member data block.
            SetPlayCardState(false, null);
            myDataOBj.SetActive(a);
        }
        public void SetArrowState(bool a)
        {
            arrow.SetActive(a);
        }
        public void SetSitTableNumState(bool a)
        {
            sitTableNum.transform.parent.gameObject.SetActive(a);
        }
        /// <summary>
        /// 设置出牌倒计时
        /// </summary>
        public void SetCountDown(bool show, int total = 0, int remain = 0)
        {
            // Starts or stops this seat's turn timer from millisecond values; for total 15000 and
            // remain 9000 the timer starts at 9 of 15 seconds, a fill of 0.6. It also clears the
            // seat's pass mark and played cards, since a new turn replaces the previous play.
            arrow.SetActive(show);
            countD = remain / 1000f;
            originalTime = total / 1000f;
            Debug.Log("当前的时间显示   位置为" + mCurPosition);
            time.gameObject.SetActive(show);
            gameStar = show;
            SetPassState(false);
            SetPlayCardState(false, null);
        }
        public string GetID()
        {
            return mID;
        }
        public string GetName()
        {
            return mName;
        }
        public string GetHead()
        {
            return mHead;
        }
        void OnHeadItemClick()
        {
            // Opens the profile panel for the seated member, passing the stored mRoomMember copy
            // with 0 as the second argument. The panel or its component may be absent, so each
            // step is checked before use.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
            GameObject mGameP = MLPanelMgr.Show(MLPanelMgr.Game14Profile, false);
            if (mGameP != null)
            {
                Game14ProfilePage mDTP = mGameP.GetComponent<Game14ProfilePage>();
                if (mDTP != null)
                {
                    mDTP.assembleData(mRoomMember, 0);
                }
            }
        }
        /// <summary>
        /// 设置玩家UI头像自动回到房间
        /// </summary>
        public void PlayerRest()
        {
            // Ends a seat-move at once: stops coroutines, kills the sequence tagged Move plus the
            // seat, and snaps the avatar to its home slot. This relies on mCurPosition matching
            // the value used when PlayerMove tagged the sequence. The local player's seat still
            // plays the head animation with zero duration so its completion handler runs.
            StopAllCoroutines();
            DOTween.Kill("Move" + mCurPosition);
            if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
            {
                HeadAnimeFadeDownLocal(0f);
            }
            else
            {
                seatParent.SetActive(isGaming);
            }
            this.sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
            transform.position = UIGame14Root.GetInstance().GetPlayerPositionBySelfPosition(mySelfSit).position;
            selfSit = mySelfSit;
        }
        /// <summary>
        /// 自己坐下后玩家头像移动到对应的位置
        /// </summary>
        public void PlayerMove()
        {
            // Animates the avatar from slot selfSit to the slot whose position equals
            // mPlayerPosition, walking upward and wrapping to 0. For selfSit 2 and a match at slot
            // 0 the list is 2, 3, 0, so the avatar moves through 3 to 0 at a third of a second per
            // leg. If no slot matches, all four are visited.
            if (selfSit < 0)
            {
                return;
            }
            List<Transform> positions = new List<Transform>();
            bool found = false;
            sitTableNum.transform.parent.gameObject.SetActive(false);
            for (int i = selfSit; i < 4 && !found; i++)
            {
                positions.Add(UIGame14Root.GetInstance().GetPlayerPositionBySelfPosition(i));
                if (positions[positions.Count - 1].position == mPlayerPosition.position)
                {
                    found = true;
                }
            }
            for (int i = 0; i < selfSit && !found; i++)
            {
                positions.Add(UIGame14Root.GetInstance().GetPlayerPositionBySelfPosition(i));
                if (positions[positions.Count - 1].position == mPlayerPosition.position)
                {
                    found = true;
                }
            }
            // A single entry means the avatar is already in place, so the else branch applies the
            // end state without animating.
            if (positions.Count > 1)
            {
                float moveTime = PLAYER_MOVE_TIME / positions.Count;
                Sequence sequence = DOTween.Sequence();
                sequence.SetId("Move" + mCurPosition);
                CardNum.SetActive(false);
                winEffect.SetActive(false);
                if (positions.Count > 2)
                {
                    for (int i = 1; i < positions.Count; i++)
                    {
                        bool isLast = i == positions.Count - 1;
                        // Append returns the sequence itself, so each OnComplete replaces the
                        // previous one; only the handler from the last pass, where isLast is true,
                        // runs when the whole sequence finishes.
                        sequence.Append(transform.DOMove(positions[i].position, moveTime, false).SetEase(Ease.Linear)).OnComplete(() =>
                        {
                            if (isLast)
                            {
                                seatParent.SetActive(true);
                                // For the local player's seat the head animation follows and ends
                                // by restoring the game state; other seats show their card count
                                // only while in play.
                                if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                                {
                                    HeadAnimeFadeDownLocal(moveTime);
                                }
                                else
                                {
                                    CardNum.SetActive(isGaming);
                                }
                            }
                            sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
                        });
                    }
                }
                else
                {
                    sequence.Append(transform.DOMove(positions[1].position, moveTime, false).SetEase(Ease.Linear)).OnComplete(() =>
                    {
                        seatParent.SetActive(true);
                        if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                        {
                            HeadAnimeFadeDownLocal(moveTime);
                        }
                        else
                        {
                            CardNum.SetActive(isGaming);
                        }
                        sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
                    });
                }
            }
            else
            {
                seatParent.SetActive(true);
                if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                {
                    HeadAnimeFadeDownLocal(1f);
                }
                else
                {
                    CardNum.SetActive(isGaming);
                }
                sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
            }
            // The sequence keeps its own position values, so the list can be dropped before the
            // tweens finish. selfSit returns to the home slot so the next move starts from there.
            positions.Clear();
            positions = null;
            selfSit = mySelfSit;
        }
        /// <summary>
        /// 自己坐下后玩家头像移动到对应的位置
        /// </summary>
        public void PlayerMoveLocal()
        {
            // Same walk as PlayerMove over the controller's local position table, tagged MoveS so
            // PlayerRestLocal can kill it. The member data block follows isHavePop before moving,
            // and the local player's seat ends with the S head animation, which does not trigger a
            // status restore.
            if (selfSit < 0)
            {
                return;
            }
            myDataOBj.SetActive(isHavePop);
            sitTableNum.transform.parent.gameObject.SetActive(false);
            List<Transform> positions = new List<Transform>();
            bool found = false;
            for (int i = selfSit; i < 4 && !found; i++)
            {
                positions.Add(UIGame14Root.GetInstance().GetLocalPositionBySelfPosition(i));
                if (positions[positions.Count - 1].position == mPlayerPosition.position)
                {
                    found = true;
                }
            }
            for (int i = 0; i < selfSit && !found; i++)
            {
                positions.Add(UIGame14Root.GetInstance().GetLocalPositionBySelfPosition(i));
                if (positions[positions.Count - 1].position == mPlayerPosition.position)
                {
                    found = true;
                }
            }
            if (positions.Count > 1)
            {
                float moveTime = PLAYER_MOVE_TIME / positions.Count;
                Sequence sequence = DOTween.Sequence();
                sequence.SetId("MoveS" + mCurPosition);
                CardNum.SetActive(false);
                winEffect.SetActive(false);
                if (positions.Count > 2)
                {
                    for (int i = 1; i < positions.Count; i++)
                    {
                        bool isLast = i == positions.Count - 1;
                        // As in PlayerMove, only the final OnComplete handler stays on the
                        // sequence.
                        sequence.Append(transform.DOMove(positions[i].position, moveTime, false).SetEase(Ease.Linear)).OnComplete(() =>
                        {
                            sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
                            if (isLast)
                            {
                                seatParent.SetActive(true);
                                if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                                {
                                    HeadAnimeFadeDownLocalS(moveTime);
                                }
                                else
                                {
                                    CardNum.SetActive(isGaming);
                                }
                            }
                        });
                    }
                }
                else
                {
                    sequence.Append(transform.DOMove(positions[1].position, moveTime, false).SetEase(Ease.Linear)).OnComplete(() =>
                    {
                        seatParent.SetActive(true);
                        sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
                        if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                        {
                            // With two slots the head animation is shortened by 0.1 seconds, and
                            // with one slot it takes 0.9 seconds.
                            HeadAnimeFadeDownLocalS(moveTime - 0.1f);
                        }
                        else
                        {
                            CardNum.SetActive(isGaming);
                        }
                    });
                }
            }
            else
            {
                seatParent.SetActive(true);
                sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
                if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                {
                    HeadAnimeFadeDownLocalS(0.9f);
                }
                else
                {
                    CardNum.SetActive(isGaming);
                }
            }
            positions.Clear();
            positions = null;
            selfSit = mySelfSit;
        }


        public void SetNumberofCards( int num)
        {
            // Draws the remaining card count from numImg sprites. From 10 up the double display
            // takes the ones digit from numImg[num % 10] and the tens from numImg[1], so 13 shows
            // entries 3 and 1. Below 10 a single image is used, except that a count of 1 takes
            // entry 10 instead of entry 1.
            myCardNum = num;
            CardNum.SetActive(true);
            if (num >= 10)
            {
                singleCard.SetActive(false);
                doubleCard.SetActive(true);
                doubleCard.GetComponent<Image>().sprite = numImg[num % 10];
                doubleCard.transform.Find("Card").GetComponent<Image>().sprite = numImg[1];
            }
            else
            {
                singleCard.SetActive(true);
                doubleCard.SetActive(false);
                if (num % 10 == 1)
                {
                    singleCard.GetComponent<Image>().sprite = numImg[10];
                }
                else
                {
                    singleCard.GetComponent<Image>().sprite = numImg[num % 10];
                }
            }
        }
        public void SetSitTableNum(int number)
        {
            // Sets the number on the Image child of each badge, not on the badge itself as
            // SetPosition does, again with entry number + 1.
            sitTableNum.transform.Find("Image").GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[number + 1];
            sitNameNum.transform.Find("Image").GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[number + 1];
            sitTableNum.gameObject.SetActive(true);
        }
        private void Update()
        {
            UpdateCountDown();
        }
        private void UpdateCountDown()
        {
            // Each frame removes the elapsed time and sets the timer's fill to the remaining
            // share; at zero it stops and clamps to 0. The image stays visible until SetCountDown
            // hides it.
            if (gameStar)
            {
                countD -= Time.deltaTime;
                time.transform.GetComponent<Image>().fillAmount = countD / originalTime;
                if (countD <= 0)
                {
                    gameStar = false;
                    countD = 0f;
                }
            }
        }
        /// <summary>
        /// 玩家吊起头像准备坐下
        /// </summary>
        private void HeadAnimeFadeDownLocal(float duration)
        {
            // When the move ends, ResetNotSitDonw places the avatar and asks the controller to
            // rebuild the game state.
            transform.DOLocalMove(headTarget, duration).OnComplete(ResetNotSitDonw);
        }
        /// <summary>
        /// 玩家吊起头像准备坐下
        /// </summary>
        private void HeadAnimeFadeDownLocalS(float duration)
        {
            // Unlike HeadAnimeFadeDownLocal, the completion only sets the avatar's local position
            // and does not restore the game state.
            transform.DOLocalMove(headTargetS, duration).OnComplete(() =>
            {
                transform.localPosition = headReciveS;
            });
        }
        private void ResetNotSitDonw()
        {
            // Reads the stored room-enter reply and parses its fixRoomPrivate JSON string to get
            // the current game status. The avatar is placed first, then the controller restores
            // the table for the logged-in account from that status.
            AccountBaseInfo accountBase = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            SC_CMD_ROOM_ENTER_body mRoomEnter = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            FixRoomInfo mRoomInfo = mRoomEnter.roomInfo;
            FixRoomBig2Info mRoomLoal = JsonUtility.FromJson<FixRoomBig2Info>(mRoomInfo.fixRoomPrivate);
            SC_SUBS_GAME_STATUS mGameStatus = mRoomLoal.gameStatus;

            transform.GetComponent<RectTransform>().anchoredPosition = headRecive;
            UIGame14Root.GetInstance().RestoreGameStatus(accountBase, mGameStatus);
        }
        public void PlayerRestLocal()
        {
            // Local-table counterpart of PlayerRest: kills the MoveS sequence for this seat and
            // snaps to the home slot in the local position table. Unlike PlayerRest it leaves
            // running coroutines alone.
            DOTween.Kill("MoveS" + mCurPosition);
            if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
            {
                HeadAnimeFadeDownLocalS(0f);
            }
            else
            {
                seatParent.SetActive(isGaming);
            }
            this.sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
            transform.position = UIGame14Root.GetInstance().GetLocalPositionBySelfPosition(mySelfSit).position;
            selfSit = mySelfSit;
        }
        private IEnumerator changeTextState(bool show, long mOffset, long sum, long mCurCoin = 0)
        {
            // Waits 0.1 seconds, then lays out the chip label around the formatted amount. For a
            // text width of 80 the box is 140 by 25, the coin image sits at x -36 and the arrow at
            // x -60. The label then rises to y 40 over one second, after which the controller
            // animates the balance text from mCurCoin to sum.
            yield return new WaitForSeconds(0.1f);
            ImgCoin.SetActive(show);
            myBet.transform.localPosition = new Vector3(0, 0, 0);
            myBet.text = MoneyUtil.FormatMoney(mOffset);
            float width = myBet.preferredWidth;
            myBet.transform.localPosition = new Vector3(myBet.transform.localPosition.x + 20, myBet.transform.localPosition.y, 0);
            ImgCoin.GetComponent<RectTransform>().sizeDelta = new Vector2(width + 60, 25);
            ImgCoin.transform.Find("Image").localPosition = new Vector3((-(width / 2) + 4), 0, 0);
            ImgCoin.transform.Find("ImgArrow").localPosition = new Vector3(-(width / 2 + 20), 0, 0);
            ImgCoin.transform.DOLocalMoveY(40, 1f).OnComplete(() => {
                UIGame14Root.GetInstance().SetBoardChip(sum, this.coin, false, true, null, mCurCoin, false, 0.5f);
            });
        }
        #region 按钮时间
        /// <summary>
        /// 点击坐下按钮
        /// </summary>
        private void OnSitButtonClick()
        {
            // Opens the buy-in panel for this seat, passing the account's coin balance and the
            // room's small stake parsed from fixRoomPrivate. The request with command 87, game id
            // 14 and this seat number is sent only when the panel opened.
            SC_CMD_ROOM_ENTER_body mRoomEnter = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            FixRoomInfo mRoomInfo = mRoomEnter.roomInfo;
            FixRoomBig2Info mRoomLoal = JsonUtility.FromJson<FixRoomBig2Info>(mRoomInfo.fixRoomPrivate);
            mCurMoney = LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin;
            Debug.Log("当前我的钱为++++++++++++++" + mCurMoney);
            GameObject buyIn = MLPanelMgr.Show(MLPanelMgr.TakeCoin, false);
            if (buyIn != null)
            {
                Valravik.UIGame42TakeCoinPage nCBI = buyIn.GetComponent<Valravik.UIGame42TakeCoinPage>();
                if (nCBI != null)
                {
                    nCBI.OpenTakeCoinPage(mCurMoney, mRoomLoal.smallStake, mCurMoney, "14", mRoomEnter.roomid, Valravik.UIGame42TakeCoinPage.OPENTYPE_SITDOWN, mCurPosition, false);
                }
                CS_OPEN_INPUT_MONEY mCSpPrepare = new CS_OPEN_INPUT_MONEY();
                mCSpPrepare.cmd = 87;
                mCSpPrepare.gameid = "14";
                mCSpPrepare.sitNum = mCurPosition;
                string choneToSitDown = JsonUtility.ToJson(mCSpPrepare);
                WsNetMgr.Send(choneToSitDown, false);
            }
        }
        #endregion
    }
}
