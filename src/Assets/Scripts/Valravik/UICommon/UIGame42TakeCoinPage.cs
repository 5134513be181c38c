/*
 * Lets the player choose how much money to take to a table when entering a room, sitting down or
 * adding chips, then sends that choice or opens the bank page. The static TryShowPage shows the
 * panel through MLPanelMgr, caches the component in _ptr and calls OpenTakeCoinPage, which sets
 * the minimum, maximum, step and starting amount. Several controls can rewrite mTakeMoney within
 * those bounds: the plus and minus buttons, the scrollbar, a tap on the bar and the numeric input
 * page. After each change the bar, the amount text and the confirm button are refreshed.
 * mAddSubFrameCount records the frame of each code-driven change, so the scrollbar callback
 * ignores the value change the code itself causes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace Valravik
{
    public class UIGame42TakeCoinPage : MonoBehaviour
    {
        /// <summary>
        /// Single cached page instance used by the static show and close helpers. It is cleared by
        /// ClosePage and when the component is destroyed, so the next TryShowPage fetches the panel
        /// again.
        /// </summary>
        private static UIGame42TakeCoinPage _ptr;
        /// <summary>
        /// Values for mOpenType; HandleBuyNowEvent compares against these to pick the request it
        /// sends on confirm.
        /// </summary>
        public const int OPENTYPE_ENTER_ROOM = 0;
        public const int OPENTYPE_SITDOWN = 1;
        public const int OPENTYPE_ADDCHIPS = 2;
        [SerializeField]
        private Text mAllMoneyText;
        [SerializeField]
        private Text mTakeMoneyText;
        [SerializeField]
        private Scrollbar mTakeScrollBar;
        [SerializeField]
        private ButtonPointerDown mScrollClickBar;

        [SerializeField]
        private Button mAddBtn;
        [SerializeField]
        private Button mSubBtn;
        [SerializeField]
        private Button mBuyBtn;
        [SerializeField]
        private Button mCloseBtn;

        [SerializeField]
        private Image mDragMark;
        [SerializeField]
        private Text mMinMaxText;

        [SerializeField]
        private Text mBuyBtnText;
        [SerializeField]
        private Sprite mBuySprite;
        [SerializeField]
        private Sprite mAddSprite;
        [SerializeField]
        private Sprite mGraySprite;

        [SerializeField]
        private Button mShowInputBtn;

        [SerializeField]
        private UITakeCoinInputNumPage mInputNumPage;

        private string mGameId = String.Empty;
        private string mRoomId = String.Empty;
        /// <summary>
        /// Seat index sent with sit-down requests and checked against occupied seats before
        /// confirming; -1 when the caller passes none.
        /// </summary>
        private int mChairId = -1;
        private int mOpenType;//0:进房    1:坐下    2:加筹码
        /// <summary>
        /// Balance the player holds; comparing the chosen amount against it decides whether confirm
        /// takes chips or routes to the bank.
        /// </summary>
        private long mAllMoney;
        /// <summary>
        /// Bounds of the chosen amount. OpenTakeCoinPage closes the page unless mMaxMoney ends up
        /// above mMinMoney, which keeps the scrollbar ratio's divisor positive.
        /// </summary>
        private long mMinMoney;
        private long mMaxMoney;
        /// <summary>
        /// Amount one plus or minus press moves, and the grid that scrollbar drags snap to; one
        /// two-hundredth of the caller's limit, raised to at least 1.
        /// </summary>
        private long mStepMinMoney;
        /// <summary>
        /// Amount currently chosen; every handler clamps it into the min/max range before
        /// displaying it.
        /// </summary>
        private long mTakeMoney;
        /// <summary>
        /// True while the chosen amount is above the balance; this turns the confirm button into a
        /// route to the bank page.
        /// </summary>
        private bool mIsBuyNow = false;

        /// <summary>
        /// Frame number of the last change made by code; OnScrollValueChanged skips events raised
        /// during this same frame.
        /// </summary>
        private int mAddSubFrameCount = -1;

        public void OpenTakeCoinPage(long p_nAllMoney, long p_nMinMoney, long p_nMaxMoney, string p_gameId,string p_roomId, int p_openType, int p_chairId = -1, bool p_sendNetRequest = true, long p_nBaseMoney=0)
        {
            mRoomId = p_roomId;
            mGameId = p_gameId;
            mOpenType = p_openType;
            mChairId = p_chairId;

            mAllMoney = p_nAllMoney;
            mMinMoney = p_nMinMoney;
            // When adding chips, the floor is raised to the base money if that is larger; for
            // example, min 1000 and base 1500 give a floor of 1500.
            if(p_openType == OPENTYPE_ADDCHIPS && p_nBaseMoney > mMinMoney)
            {
                mMinMoney = p_nBaseMoney;
            }
            // Outside match scenes, with the normal login type, the maximum stays at the caller's
            // table limit, so the player may choose more than the balance and be sent to buy. For
            // the live app id, when adding chips, and on the other path, it is capped at the
            // balance. Example: balance 3000 and limit 10000 give 10000 on the first path and 3000
            // otherwise.
            if (!LoginManager.GetInstance().IsInMatchScene() && LoginManager.GetInstance().IsNormalLoginType())
            {
                mMaxMoney = p_nMaxMoney;

                if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID || p_openType == OPENTYPE_ADDCHIPS)
                {
                    mMaxMoney = (p_nAllMoney < p_nMaxMoney ? p_nAllMoney : p_nMaxMoney);
                }
            }
            else
            {
                mMaxMoney = (p_nAllMoney < p_nMaxMoney ? p_nAllMoney : p_nMaxMoney);
            }

            // Integer division: a limit of 10000 gives a step of 50. A limit below 200 gives 0,
            // which is raised to 1 further down before any button or drag handler can use it.
            mStepMinMoney = p_nMaxMoney / 200;
            // The notice shows the caller's raw minimum and limit, not the adjusted mMinMoney and
            // mMaxMoney.
            mMinMaxText.text = LocManager.GetInstance().GetString(LocKey.KEY_TAKEMONEY_MIN_MAX_NOTICE) + VT.GetSimpleDecStrByLong(p_nMinMoney, 2) + "/" + VT.GetSimpleDecStrByLong(p_nMaxMoney, 2);

            // Starts at the smaller of balance and limit, lifted to the caller's minimum. Balance
            // 3000, min 1000 and limit 10000 give 3000; a balance of 500 gives 1000.
            mTakeMoney = (p_nAllMoney > p_nMaxMoney ? p_nMaxMoney : p_nAllMoney);

            if (mTakeMoney < p_nMinMoney)
            {
                mTakeMoney = p_nMinMoney;
            }

            // The balance shown excludes the base money already on the table.
            mAllMoneyText.text = MoneyUtil.FormatMoney(p_nAllMoney - p_nBaseMoney);

            mAddSubFrameCount = Time.frameCount;

            // No selectable range is left, for example a balance of 500 against a minimum of 1000
            // once the maximum is capped at 500. The page closes and no open request is sent.
            if (mMaxMoney <= mMinMoney)
            {
                MLPanelMgr.Close(MLPanelMgr.TakeCoin);
                return;
            }

            // Order matters here. UpdateTakeMoney stamps the frame and moves the bar first, so the
            // scrollbar's change callback in this frame cannot overwrite mTakeMoney.
            UpdateTakeMoney();
            UpdateTakeMoneyText();
            CheckBuyBtnIsNow();

            if (mStepMinMoney < 1)
            {
                mStepMinMoney = 1;
            }

            // Tells the server the take-money box opened for this game and seat; callers pass
            // false to skip the message.
            if(p_sendNetRequest)
            {
                ClientProto.CS_OPEN_INPUT_MONEY sendData = new ClientProto.CS_OPEN_INPUT_MONEY();
                sendData.cmd = (int)ProtoIndexes.CS_CMD_SERVER_OPEN_SETTLE_BOX_PAGE;
                sendData.gameid = p_gameId;
                sendData.sitNum = p_chairId;

                string content = JsonUtility.ToJson(sendData);
                WsNetMgr.Send(content, false);
            }
        }

        public void UpdateScrollBarValue(float p_fValue)
        {
            // Stretches the fill mark to the same fraction of the scrollbar's width while keeping
            // its height; value 0.5 on a 600-wide bar gives a 300-wide mark.
            mDragMark.GetComponent<RectTransform>().sizeDelta = new Vector2(p_fValue * mTakeScrollBar.GetComponent<RectTransform>().sizeDelta.x, mDragMark.GetComponent<RectTransform>().sizeDelta.y);
        }

        public void UpdateScrollBarValue2(float p_fValue)
        {
            // Sizes the mark exactly as UpdateScrollBarValue does.
            mDragMark.GetComponent<RectTransform>().sizeDelta = new Vector2(p_fValue * mTakeScrollBar.GetComponent<RectTransform>().sizeDelta.x, mDragMark.GetComponent<RectTransform>().sizeDelta.y);
        }

        // Use this for initialization
        void Start()
        {
            // Wires the controls once when the component starts. The pointer-down and input
            // callbacks are assigned rather than added, so each holds only this page's handler.
            mAddBtn.onClick.AddListener(HandleAddEvent);
            mSubBtn.onClick.AddListener(HandelSubEvent);
            mCloseBtn.onClick.AddListener(HandleCloseEvent);
            mBuyBtn.onClick.AddListener(HandleBuyNowEvent);
            mTakeScrollBar.onValueChanged.AddListener(OnScrollValueChanged);
            mScrollClickBar.onPointDown = OnClickScrollBar;

            mInputNumPage.Init();
            mInputNumPage.onInputOk = OnInputMoneyComp;
            mShowInputBtn.onClick.AddListener(OnClickShowInputBtn);
        }

        /// <summary>
        /// Repeats the wiring done in Start. Calling it after Start adds a second listener to each
        /// button and to the scrollbar.
        /// </summary>
        private void InitListeners()
        {
            mAddBtn.onClick.AddListener(HandleAddEvent);
            mSubBtn.onClick.AddListener(HandelSubEvent);
            mCloseBtn.onClick.AddListener(HandleCloseEvent);
            mBuyBtn.onClick.AddListener(HandleBuyNowEvent);
            mTakeScrollBar.onValueChanged.AddListener(OnScrollValueChanged);
            mScrollClickBar.onPointDown = OnClickScrollBar;

            mInputNumPage.Init();
            mInputNumPage.onInputOk = OnInputMoneyComp;
            mShowInputBtn.onClick.AddListener(OnClickShowInputBtn);
        }

        void OnEnable()
        {
        }

        private void OnClickShowInputBtn()
        {
            // Opens the numeric input page; its result comes back through OnInputMoneyComp, which
            // clamps it.
            SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
            mInputNumPage.OpenPage();
            mInputNumPage.gameObject.SetActive(true);
        }

        private void OnClickShowInputBtn2()
        {
            // Opens the input page the same way as OnClickShowInputBtn.
            SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
            mInputNumPage.OpenPage();
            mInputNumPage.gameObject.SetActive(true);
        }

        private void OnClickAdd()
        {

            // Adds one step, caps at the maximum, then refreshes the bar, text and button in the
            // same order as the plus handler.
            mTakeMoney += mStepMinMoney;
            if (mTakeMoney >= mMaxMoney)
            {
                mTakeMoney = mMaxMoney;
            }
            mAddSubFrameCount = Time.frameCount;

            UpdateTakeMoney();
            UpdateTakeMoneyText();
            CheckBuyBtnIsNow();
        }

        public static void TryShowPage(long pAllMoney, long pMinMoney, long pMaxMoney, string pGameId,string pRoomId, int pOpenType, int pChairId = -1, bool pSendNetRequest = true,long p_nBaseMoney=0)
        {
            // Reuses the cached page when there is one. Otherwise it shows the panel and caches
            // its component, returning without opening if the panel lacks this component.
            if (_ptr == null)
            {
                GameObject go = MLPanelMgr.Show(MLPanelMgr.TakeCoin, false);
                if (go != null)
                {
                    _ptr = go.GetComponent<UIGame42TakeCoinPage>();

                    if (_ptr == null)
                    {
                        return;
                    }
                }
            }

            {
                _ptr.OpenTakeCoinPage(pAllMoney, pMinMoney, pMaxMoney,pGameId, pRoomId, pOpenType, pChairId, pSendNetRequest,p_nBaseMoney);

            }
        }

        public static void ClosePage()
        {
            // Acts only when a cached instance exists, so the sound plays and the panel closes
            // once until the page is shown again.
            if (_ptr != null)
            {
                SoundManager.GetInstance().PlaySound(SoundDefine.CloseClick);
                MLPanelMgr.Close(MLPanelMgr.TakeCoin);
                _ptr = null;
            }
        }

        public static void ClosePage2()
        {
            if (_ptr != null)
            {
                SoundManager.GetInstance().PlaySound(SoundDefine.CloseClick);
                MLPanelMgr.Close(MLPanelMgr.TakeCoin);
                _ptr = null;
            }
        }

        private void UpdateTakeMoneyText()
        {
            // The text is formatted from mTakeMoney, so callers update mTakeMoney first.
            mTakeMoneyText.text = MoneyUtil.FormatMoney(mTakeMoney);
        }

        private void UpdateTakeMoneyText2()
        {
            mTakeMoneyText.text = MoneyUtil.FormatMoney(mTakeMoney);
        }
        #region Add or Sub or Drag
        public void OnClickScrollBar(PointerEventData eventDataDrag)
        {

            // Passes the press to the scrollbar as a drag, so pressing on the bar moves its value
            // as dragging would; that raises OnScrollValueChanged.
            mTakeScrollBar.OnDrag(eventDataDrag);


            Debug.LogError("eventDataDrag:" + eventDataDrag.delta + ":" + eventDataDrag.position + ":" + eventDataDrag.pressPosition + ":" + eventDataDrag.scrollDelta);
        }

        private void HandleAddEvent()
        {
            // Moves up one step and stops at the maximum: with max 3000, step 50 and 2980 chosen,
            // one press gives 3000.
            mTakeMoney += mStepMinMoney;
            if (mTakeMoney >= mMaxMoney)
            {
                mTakeMoney = mMaxMoney;
            }
            mAddSubFrameCount = Time.frameCount;

            UpdateTakeMoney();
            UpdateTakeMoneyText();
            CheckBuyBtnIsNow();
        }



        /// <summary>
        /// 减按钮监听处理函数
        /// </summary>
        private void HandelSubEvent()
        {
            // Mirror of the plus handler: 1020 with a floor of 1000 and a step of 50 lands on
            // 1000.
            mTakeMoney -= mStepMinMoney;
            if (mTakeMoney <= mMinMoney)
            {
                mTakeMoney = mMinMoney;
            }
            mAddSubFrameCount = Time.frameCount;

            UpdateTakeMoney();
            UpdateTakeMoneyText();
            CheckBuyBtnIsNow();
        }

        /// <summary>
        /// 滚动条 事件
        /// </summary>
        private void OnScrollValueChanged(float p_fNormalizedPosition)
        {
            // Skips the change the code itself just caused by setting the bar in UpdateTakeMoney;
            // only user drags get through.
            if (mAddSubFrameCount != Time.frameCount)
            {
                // Snaps the drag to whole steps above the minimum. With min 1000, max 10000, step
                // 50 and position 0.37: 0.37 × 9000 = 3330, 3330 / 50 = 66, 66 × 50 = 3300, plus
                // 1000 = 4300. The exact end of the bar uses the maximum, because snapping can
                // fall short of it.
                long tmpTakeMoney = 0;
                if (p_fNormalizedPosition == 1f)
                {
                    tmpTakeMoney = mMaxMoney;
                }
                else
                {
                    //用整数连段 细化滚动条转动时携带的值
                    tmpTakeMoney = ((long)(p_fNormalizedPosition * (mMaxMoney - mMinMoney)) / mStepMinMoney * mStepMinMoney + mMinMoney);
                }
                // The bar is not set back here, so the handle stays where the user dragged while
                // the amount sits on the snapped step.
                mTakeMoney = tmpTakeMoney;
                UpdateTakeMoneyText();

                CheckBuyBtnIsNow();
                UpdateScrollBarValue(p_fNormalizedPosition);
            }
        }

        private void OnScrollValueChanged2(float p_fNormalizedPosition)
        {
            // Follows the same guard and snapping as OnScrollValueChanged.
            if (mAddSubFrameCount != Time.frameCount)
            {
                long tmpTakeMoney = 0;
                if (p_fNormalizedPosition == 1f)
                {
                    tmpTakeMoney = mMaxMoney;
                }
                else
                {
                    tmpTakeMoney = ((long)(p_fNormalizedPosition * (mMaxMoney - mMinMoney)) / mStepMinMoney * mStepMinMoney + mMinMoney);
                }
                mTakeMoney = tmpTakeMoney;
                UpdateTakeMoneyText();

                CheckBuyBtnIsNow();
                UpdateScrollBarValue(p_fNormalizedPosition);
            }
        }

        private void OnClickSub()
        {
            // Steps down and clamps to the minimum like the minus button handler.
            mTakeMoney -= mStepMinMoney;
            if (mTakeMoney <= mMinMoney)
            {
                mTakeMoney = mMinMoney;
            }
            mAddSubFrameCount = Time.frameCount;

            UpdateTakeMoney();
            UpdateTakeMoneyText();
            CheckBuyBtnIsNow();
        }

        public void OnClickScrollBar2(PointerEventData eventDataDrag)
        {
            // Forwards the press as a drag and logs it, like OnClickScrollBar.
            mTakeScrollBar.OnDrag(eventDataDrag);

            Debug.LogError("eventDataDrag:" + eventDataDrag.delta + ":" + eventDataDrag.position + ":" + eventDataDrag.pressPosition + ":" + eventDataDrag.scrollDelta);
        }

        #endregion


        public static void TryShowPage2(long pAllMoney, long pMinMoney, long pMaxMoney, string p_gameId, string p_roomId, int p_openType, int pChairId = -1, bool pSendNetRequest = true, long p_nBaseMoney=0)
        {
            // Same show-and-cache steps as TryShowPage before opening the page.
            if (_ptr == null)
            {
                GameObject go = MLPanelMgr.Show(MLPanelMgr.TakeCoin, false);
                if (go != null)
                {
                    _ptr = go.GetComponent<UIGame42TakeCoinPage>();

                    if (_ptr == null)
                    {
                        return;
                    }
                }
            }
            _ptr.OpenTakeCoinPage(pAllMoney, pMinMoney, pMaxMoney, p_gameId, p_roomId, p_openType, pChairId, pSendNetRequest , p_nBaseMoney);
        }



        private void HandleBuyNowEvent()
        {
            SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
            // In buy mode, confirm only opens the bank page. This happens only for the normal
            // login type outside match scenes, and only when the app id is not the live one or the
            // player runs on Windows. In every other buy-mode case the press does nothing beyond
            // the click sound.
            if (mIsBuyNow)
            {
                if (LoginManager.GetInstance().IsNormalLoginType() && !LoginManager.GetInstance().IsInMatchScene())
                {
                    if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
                    {
                        GameObject go = MLPanelMgr.Show(MLPanelMgr.Bank, false);
                        if (go != null)
                        {
                            // The rule flag decides whether OpenBankPage gets an explicit fourth
                            // argument of false or uses its default.
                            if (LoginManager.IsBankRequireRule)
                            {
                                UIBankPageForVertical mBankPage = go.GetComponent<UIBankPageForVertical>();

                                if (mBankPage != null)
                                {
                                    mBankPage.OpenBankPage(true, false, mRoomId, false);
                                }
                            }
                            else
                            {

                                UIBankPageForVertical mBankPage = go.GetComponent<UIBankPageForVertical>();

                                if (mBankPage != null)
                                {
                                    mBankPage.OpenBankPage(true, false, mRoomId);
                                }
                            }

                        }
                    }
                }
            }
            else
            {
                // Checks the chair with the game root before any request. If someone already sits
                // there, a tip is shown and the page closes without sending.
                if (UIGame42Root.GetInstance() != null && UIGame42Root.GetInstance().HaveHeadPlayer(mChairId))
                {
                    //有玩家
                    string keyStr = LocManager.GetInstance().GetString(LocKey.KEY_SEAT_HAVE_PLAYER);
                    GameManager.ShowMessage(keyStr, GameManager.MessageType.enType_Tip, string.Empty);
                    MLPanelMgr.Close(MLPanelMgr.TakeCoin);
                    return;
                }

                // Sit-down goes straight over the socket as JSON carrying chair, room and chosen
                // amount; entering a room and adding chips go through LobbyManager. Any other open
                // type sends nothing, and the page closes on this branch either way.
                if (mOpenType == OPENTYPE_SITDOWN)
                {
                    ClientProto.CS_CMD_ROOM_SITDOWN sendData = new ClientProto.CS_CMD_ROOM_SITDOWN();
                    sendData.cmd = (int)ProtoIndexes.CS_CMD_ROOM_SITDOWN;
                    sendData.body = new ClientProto.CS_CMD_ROOM_SITDOWN_body();
                    sendData.body.chair = mChairId;
                    sendData.body.roomid = mRoomId;
                    sendData.body.takeInJetton = mTakeMoney;

                    string content = JsonUtility.ToJson(sendData);
                    WsNetMgr.Send(content, false);
                }

                else if (mOpenType == OPENTYPE_ENTER_ROOM)
                {
                    Debug.LogError("SendRoomEnter:" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond);
                    LobbyManager.GetInstance().SendRoomEnter(mGameId, mRoomId, mTakeMoney);
                }
                else if(mOpenType == OPENTYPE_ADDCHIPS)
                {
                    LobbyManager.GetInstance().SendAddChips(mGameId, mTakeMoney);
                }
                MLPanelMgr.Close(MLPanelMgr.TakeCoin);
            }
        }

        private void HandleBuyNowEvent2()
        {
            // Runs the same steps as HandleBuyNowEvent.
            SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
            if (mIsBuyNow)
            {
                if (LoginManager.GetInstance().IsNormalLoginType() && !LoginManager.GetInstance().IsInMatchScene())
                {
                    if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
                    {
                        GameObject go = MLPanelMgr.Show(MLPanelMgr.Bank, false);
                        if (go != null)
                        {
                            if (LoginManager.IsBankRequireRule)
                            {
                                UIBankPageForVertical mBankPage = go.GetComponent<UIBankPageForVertical>();

                                if (mBankPage != null)
                                {
                                    mBankPage.OpenBankPage(true, false, mRoomId, false);
                                }
                            }
                            else
                            {
                                UIBankPageForVertical mBankPage = go.GetComponent<UIBankPageForVertical>();

                                if (mBankPage != null)
                                {
                                    mBankPage.OpenBankPage(true, false, mRoomId);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (UIGame42Root.GetInstance() != null && UIGame42Root.GetInstance().HaveHeadPlayer(mChairId))
                {
                    string keyStr = LocManager.GetInstance().GetString(LocKey.KEY_SEAT_HAVE_PLAYER);
                    GameManager.ShowMessage(keyStr, GameManager.MessageType.enType_Tip, string.Empty);
                    MLPanelMgr.Close(MLPanelMgr.TakeCoin);
                    return;
                }

                if (mOpenType == OPENTYPE_SITDOWN)
                {
                    ClientProto.CS_CMD_ROOM_SITDOWN sendData = new ClientProto.CS_CMD_ROOM_SITDOWN();
                    sendData.cmd = (int)ProtoIndexes.CS_CMD_ROOM_SITDOWN;
                    sendData.body = new ClientProto.CS_CMD_ROOM_SITDOWN_body();
                    sendData.body.chair = mChairId;
                    sendData.body.roomid = mRoomId;
                    sendData.body.takeInJetton = mTakeMoney;

                    string content = JsonUtility.ToJson(sendData);
                    WsNetMgr.Send(content, false);
                }
                else if (mOpenType == OPENTYPE_ENTER_ROOM)
                {
                    Debug.LogError("SendRoomEnter:" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond);
                    LobbyManager.GetInstance().SendRoomEnter(mGameId, mRoomId, mTakeMoney);
                }
                else if (mOpenType == OPENTYPE_ADDCHIPS)
                {
                    LobbyManager.GetInstance().SendAddChips(mGameId, mTakeMoney);
                }
                MLPanelMgr.Close(MLPanelMgr.TakeCoin);
            }
        }



        private void UpdateTakeMoney()
        {
            // Stamps the frame before setting the bar, so the change callback this triggers is
            // ignored by OnScrollValueChanged.
            mAddSubFrameCount = Time.frameCount;
            // Maps the amount to 0..1 across the range: min 1000, max 10000 and amount 4300 give
            // 3300 / 9000 ≈ 0.367. It is computed in double, then narrowed to float for the bar.
            float nowValue = (float)((double)(mTakeMoney - mMinMoney) / (double)(mMaxMoney - mMinMoney));
            Debug.LogError("nowValue:" + nowValue);
            mTakeScrollBar.value = nowValue;
            UpdateScrollBarValue(nowValue);
        }

        private void UpdateTakeMoney2()
        {
            // Same frame stamp and mapping as UpdateTakeMoney.
            mAddSubFrameCount = Time.frameCount;
            float nowValue = (float)((double)(mTakeMoney - mMinMoney) / (double)(mMaxMoney - mMinMoney));
            Debug.LogError("nowValue:" + nowValue);
            mTakeScrollBar.value = nowValue;
            UpdateScrollBarValue(nowValue);
        }


        //刷新按钮为是否可购买 OK
        private void CheckBuyBtnIsNow()
        {
            // An amount above the balance means confirm buys. Normal login outside a match shows
            // the buy sprite and label; otherwise it shows the gray sprite with the add label. At
            // or below the balance, it shows the add sprite and label.
            if (mTakeMoney > mAllMoney)
            {
                mIsBuyNow = true;
            }
            else
            {
                mIsBuyNow = false;
            }

            if (mIsBuyNow)
            {
                if (LoginManager.GetInstance().IsNormalLoginType() && !LoginManager.GetInstance().IsInMatchScene())
                {
                    mBuyBtn.GetComponent<Image>().sprite = mBuySprite;
                    mBuyBtnText.text = LocManager.GetInstance().GetString(LocKey.KEY_TAKECOIN_BTN_BUY);
                }
                else
                {
                    mBuyBtn.GetComponent<Image>().sprite = mGraySprite;
                    mBuyBtnText.text = LocManager.GetInstance().GetString(LocKey.KEY_TAKECOIN_BTN_ADD);
                }
            }
            else
            {
                mBuyBtn.GetComponent<Image>().sprite = mAddSprite;
                mBuyBtnText.text = LocManager.GetInstance().GetString(LocKey.KEY_TAKECOIN_BTN_ADD);
            }
        }

        private void CheckBuyBtnIsNow2()
        {
            // Same button selection as CheckBuyBtnIsNow.
            if (mTakeMoney > mAllMoney)
            {
                mIsBuyNow = true;
            }
            else
            {
                mIsBuyNow = false;
            }

            if (mIsBuyNow)
            {
                if (LoginManager.GetInstance().IsNormalLoginType() && !LoginManager.GetInstance().IsInMatchScene())
                {
                    mBuyBtn.GetComponent<Image>().sprite = mBuySprite;
                    mBuyBtnText.text = LocManager.GetInstance().GetString(LocKey.KEY_TAKECOIN_BTN_BUY);
                }
                else
                {
                    mBuyBtn.GetComponent<Image>().sprite = mGraySprite;
                    mBuyBtnText.text = LocManager.GetInstance().GetString(LocKey.KEY_TAKECOIN_BTN_ADD);
                }
            }
            else
            {
                mBuyBtn.GetComponent<Image>().sprite = mAddSprite;
                mBuyBtnText.text = LocManager.GetInstance().GetString(LocKey.KEY_TAKECOIN_BTN_ADD);
            }
        }

        void Update()
        {
        }

        private void HandleCloseEvent()
        {
            // Closes through the panel manager without clearing _ptr here; _ptr is cleared by
            // ClosePage or when the component is destroyed.
            SoundManager.GetInstance().PlaySound(SoundDefine.CloseClick);
            MLPanelMgr.Close(MLPanelMgr.TakeCoin);
        }

        private void HandleCloseEvent2()
        {
            // Closes the panel the same way as HandleCloseEvent.
            SoundManager.GetInstance().PlaySound(SoundDefine.CloseClick);
            MLPanelMgr.Close(MLPanelMgr.TakeCoin);
        }

        void OnDisable()
        {
        }

        void OnDestroy()
        {
            // Clearing here keeps the static helpers from calling into a destroyed page.
            _ptr = null;
        }

        private void ClearInstance()
        {
            _ptr = null;
        }

        private void OnClickShowInput()
        {

        }

        private void OnPageOpen()
        {
        }

        private void OnPageClose()
        {
        }

        public void OpenTakeCoinPage2(long p_nAllMoney, long p_nMinMoney, long p_nMaxMoney, string p_gameId, string p_roomId, int p_openType, int p_chairId = -1, bool p_sendNetRequest = true, long p_nBaseMoney = 0)
        {
            // Performs the same steps as OpenTakeCoinPage.
            mRoomId = p_roomId;
            mGameId = p_gameId;
            mOpenType = p_openType;
            mChairId = p_chairId;
            mAllMoney = p_nAllMoney;
            mMinMoney = p_nMinMoney;

            if (p_openType == OPENTYPE_ADDCHIPS && p_nBaseMoney >mMinMoney)
            {
                mMinMoney = p_nBaseMoney;
            }
            if (!LoginManager.GetInstance().IsInMatchScene() && LoginManager.GetInstance().IsNormalLoginType())
            {
                mMaxMoney = p_nMaxMoney;

                if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID || p_openType == OPENTYPE_ADDCHIPS)
                {
                    mMaxMoney = (p_nAllMoney < p_nMaxMoney ? p_nAllMoney : p_nMaxMoney);
                }
            }
            else
            {
                mMaxMoney = (p_nAllMoney < p_nMaxMoney ? p_nAllMoney : p_nMaxMoney);
            }

            mStepMinMoney = p_nMaxMoney / 200;
            mMinMaxText.text = LocManager.GetInstance().GetString(LocKey.KEY_TAKEMONEY_MIN_MAX_NOTICE) + VT.GetSimpleDecStrByLong(p_nMinMoney, 2) + "/" + VT.GetSimpleDecStrByLong(p_nMaxMoney, 2);

            mTakeMoney = (p_nAllMoney > p_nMaxMoney ? p_nMaxMoney : p_nAllMoney);

            if (mTakeMoney < p_nMinMoney)
            {
                mTakeMoney = p_nMinMoney;
            }

            mAllMoneyText.text = MoneyUtil.FormatMoney(p_nAllMoney - p_nBaseMoney);

            mAddSubFrameCount = Time.frameCount;

            if (mMaxMoney <= mMinMoney)
            {
                MLPanelMgr.Close(MLPanelMgr.TakeCoin);
                return;
            }

            UpdateTakeMoney();
            UpdateTakeMoneyText();
            CheckBuyBtnIsNow();

            if (mStepMinMoney < 1)
            {
                mStepMinMoney = 1;
            }

            if (p_sendNetRequest)
            {
                ClientProto.CS_OPEN_INPUT_MONEY sendData = new ClientProto.CS_OPEN_INPUT_MONEY();
                sendData.cmd = (int)ProtoIndexes.CS_CMD_SERVER_OPEN_SETTLE_BOX_PAGE;
                sendData.gameid = p_gameId;
                sendData.sitNum = p_chairId;

                string content = JsonUtility.ToJson(sendData);
                WsNetMgr.Send(content, false);
            }
        }


        public void OnInputMoney(long inputMoney)
        {
            // Clamps to the maximum first, then the minimum, so with a valid range any input lands
            // inside it. For example, 0 becomes the minimum and a huge input becomes the maximum.
            mTakeMoney = inputMoney;
            if (mTakeMoney >= mMaxMoney)
            {
                mTakeMoney = mMaxMoney;
            }
            if (mTakeMoney <= mMinMoney)
            {
                mTakeMoney = mMinMoney;
            }
            mAddSubFrameCount = Time.frameCount;

            UpdateTakeMoney();
            UpdateTakeMoneyText();
            CheckBuyBtnIsNow();
        }

        public void OnInputMoneyComp(long inputMoney)
        {
            // Receives the value from the numeric input page, which Start wires here, and clamps
            // and refreshes it the same way.
            mTakeMoney = inputMoney;
            if (mTakeMoney >= mMaxMoney)
            {
                mTakeMoney = mMaxMoney;
            }
            if (mTakeMoney <= mMinMoney)
            {
                mTakeMoney = mMinMoney;
            }
            mAddSubFrameCount = Time.frameCount;

            UpdateTakeMoney();
            UpdateTakeMoneyText();
            CheckBuyBtnIsNow();
        }
    }
}
