/*
 * A slide-in back menu for game 42 that keeps a horizontal and a vertical layout in step, with
 * each button pair in the two layouts routed to one shared handler. OpenValravik shows the panel
 * through MLPanelMgr, caches the component in the static _ptr and calls OnUpdateStandOpr to set
 * the sit/stand visuals and play the enter tweens. Whether the local player is seated is worked
 * out by matching the LoginManager account id against the member list in LobbyManager's room-enter
 * body. CloseRoot plays the exit tweens, and the panel is closed through MLPanelMgr only when the
 * horizontal mask fade completes, which also clears _ptr.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Valravik
{
    public class UIGame42BackPage : MonoBehaviour
    {
        /// <summary>
        /// The live instance, or null when no panel is open. OpenValravik reuses it instead of
        /// showing a second panel. It is cleared by CloseValravik straight away, or by CloseRoot's
        /// final tween callback.
        /// </summary>
        public static UIGame42BackPage _ptr;

        /// <summary>
        /// Ids registered with GlobalEventNotify in Start. The handler for id 7 plays the close
        /// sound and closes the panel, while the handler for id 8 has an empty body.
        /// </summary>
        private const int BackLobbyEventId = 7;
        private const int BackGaleEventId = 8;

        //横屏版
        [Header("Horizontal")]
        [SerializeField] UnityEngine.UI.Image mRootImage;
        [SerializeField] Button mCloseButton;
        [SerializeField] Button mCloseMask;
        [SerializeField] Button mStandOprButton;
        [SerializeField] Button mQuickSeatButton;
        [SerializeField] Button mBackToRoomButton;
        [SerializeField] Button m_RulePageButton;
        [SerializeField] Image mStandOprUpImage;
        [SerializeField] Image mStandOprDownImage;
        [SerializeField] Text mStandOprText;
        //竖屏版
        [Header("Vertical")]
        [SerializeField] Image mRootImageV;
        [SerializeField] Button mCloseButtonV;
        [SerializeField] Button mCloseMaskV;
        [SerializeField] Button mStandOprButtonV;
        [SerializeField] Button mQuickSeatButtonV;
        [SerializeField] Button mBackToRoomButtonV;
        [SerializeField] Button m_RulePageButtonV;
        [SerializeField] Image mStandOprUpImageV;
        [SerializeField] Image mStandOprDownImageV;
        [SerializeField] Text mStandOprTextV;

        /// <summary>
        /// Listeners are added here and removed in OnDisable in matching pairs, so disabling and
        /// re-enabling the panel does not stack duplicate handlers on the buttons.
        /// </summary>
        private void OnEnable()
        {
            mCloseMask.onClick.AddListener(OnClickCloseMask);
            mCloseMaskV.onClick.AddListener(OnClickCloseMask);
            mCloseButton.onClick.AddListener(OnClickCloseMask);
            mCloseButtonV.onClick.AddListener(OnClickCloseMask);
            mStandOprButton.onClick.AddListener(OnClickStandOprMask);
            mStandOprButtonV.onClick.AddListener(OnClickStandOprMask);
            mQuickSeatButton.onClick.AddListener(OnClickQuickSeat);
            mQuickSeatButtonV.onClick.AddListener(OnClickQuickSeat);
            mBackToRoomButton.onClick.AddListener(OnClickBackToRoom);
            mBackToRoomButtonV.onClick.AddListener(OnClickBackToRoom);
            m_RulePageButton.onClick.AddListener(OnClickRulePage);
            m_RulePageButtonV.onClick.AddListener(OnClickRulePage);
        }

        private void OnDisable()
        {
            mCloseMask.onClick.RemoveListener(OnClickCloseMask);
            mCloseMaskV.onClick.RemoveListener(OnClickCloseMask);
            mCloseButton.onClick.RemoveListener(OnClickCloseMask);
            mCloseButtonV.onClick.RemoveListener(OnClickCloseMask);
            mStandOprButton.onClick.RemoveListener(OnClickStandOprMask);
            mStandOprButtonV.onClick.RemoveListener(OnClickStandOprMask);
            mQuickSeatButton.onClick.RemoveListener(OnClickQuickSeat);
            mQuickSeatButtonV.onClick.RemoveListener(OnClickQuickSeat);
            mBackToRoomButton.onClick.RemoveListener(OnClickBackToRoom);
            mBackToRoomButtonV.onClick.RemoveListener(OnClickBackToRoom);
            m_RulePageButton.onClick.RemoveListener(OnClickRulePage);
            m_RulePageButtonV.onClick.RemoveListener(OnClickRulePage);
        }

        // Start is called before the first frame update
        void Start()
        {
            // Registered once per object lifetime, as opposed to the button listeners, which
            // follow enable and disable; OnDestroy removes them.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(BackLobbyEventId,OnBackLobbyEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(BackGaleEventId,OnBackGaleEvent);
        }

        private void OnDestroy()
        {
            // The listeners are removed only when a notifier instance is returned, and the lookup
            // is repeated for each removal.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(BackLobbyEventId,OnBackLobbyEvent);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(BackGaleEventId,OnBackGaleEvent);
            }
            // Drops every serialized UI reference once the object is destroyed.
            mCloseMask = null;
            mCloseMaskV = null;
            mRootImage = null;
            mRootImageV = null;
            mCloseButton = null;
            mCloseButtonV = null;
            mStandOprButton = null;
            mStandOprButtonV = null;
            mQuickSeatButton = null;
            mQuickSeatButtonV = null;
            mBackToRoomButton = null;
            mBackToRoomButtonV = null;
            m_RulePageButton = null;
            m_RulePageButtonV = null;
            mStandOprUpImage = null;
            mStandOprUpImageV = null;
            mStandOprDownImage = null;
            mStandOprDownImageV = null;
            mStandOprText = null;
            mStandOprTextV = null;
        }


        /// <summary>
        /// Plays the close click and then CloseRoot, which plays its own UI-close sound as well, so
        /// two sounds are heard.
        /// </summary>
        private void OnBackLobbyEvent(int eventid, object param)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.CloseClick);
            CloseRoot();
        }

        private void OnBackGaleEvent(int eventid, object param)
        {
        }

        /// <summary>
        /// The current function is set to default before the confirmation box appears, so it stays
        /// changed even if the player cancels the dialog.
        /// </summary>
        private void OnClickBackLobby()
        {
            Debug.LogError("BackLobbyEvent");
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
            LMMonoSingleton<GameManager>.GetInstance().SetCurFunc(GameFunc.enFunc_Default);
            OnClickMessageBoxGoBack();
        }

        /// <summary>
        /// Shared by both close buttons and both background masks in the two layouts.
        /// </summary>
        private void OnClickCloseMask()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.CloseClick);
            CloseRoot();
        }

        /// <summary>
        /// Toggles the seat. A seated player stands up through UIGame42Root. A player who is not
        /// seated gets a one-second "full" tip when the room is full, and the panel stays open.
        /// Otherwise the panel closes and UpDownMessages(1,-1) asks to sit.
        /// </summary>
        private void OnClickStandOprMask()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);

            //如果我坐下,站起 如果没有坐下,坐下
            bool amIsSit = false;

            bool roomIsFull = false;
            string myRoomID = string.Empty;
            // If either the account or the room body is missing, both flags stay false, so control
            // falls through to the sit-down branch.
            ClientProto.AccountBaseInfo accountBaseInfoObj = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            if (accountBaseInfoObj != null)
            {
                string accountID = accountBaseInfoObj.id;

                ClientProto.SC_CMD_ROOM_ENTER_body returnRoomUserInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
                if (returnRoomUserInfo != null)
                {

                    myRoomID = returnRoomUserInfo.roomid;
                    int chairCount = returnRoomUserInfo.memberlist.Length;
                    // The room counts as full when the member count equals maxmember. For example,
                    // maxmember 4 with 4 members is full, but if one of those 4 is this account,
                    // the amIsSit check below wins because it is tested first.
                    if (chairCount == LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody().roomInfo.maxmember)
                    {
                        roomIsFull = true;
                    }
                    //有人是自己(如果有相等的ID,说明我已经坐下了)
                    for (int i = 0; i < chairCount; i++)
                    {
                        ClientProto.RoomMember members = returnRoomUserInfo.memberlist[i];
                        if (members.id == accountID)
                        {
                            amIsSit = true;
                            break;
                        }
                    }
                }
            }

            string standUpContent = string.Empty;
            if (amIsSit)
            {
                CloseRoot();
                UIGame42Root.GetInstance().StandUpMessages();
            }
            else if (roomIsFull)
            {
                GameObject tipsPrefab = MLPanelMgr.Show(MLPanelMgr.Tips, false);
                if (tipsPrefab != null)
                {
                    UITipsPage tipsPage = tipsPrefab.GetComponent<UITipsPage>();
                    if (tipsPage != null)
                    {
                        string tipsContent = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_SITDOWN_FAIL_FULL);
                        tipsPage.ShowTips(tipsContent, 1f);
                    }
                }
            }
            else
            {
                CloseRoot();
                UIGame42Root.GetInstance().UpDownMessages(1,-1);
            }
        }

        /// <summary>
        /// Resets QuickJoinRoom to -1 before asking LobbyManager to quick-seat with game id "42"
        /// and the current room type. It plays no sound and leaves the panel open.
        /// </summary>
        private void OnClickQuickSeat()
        {
            LMMonoSingleton<LobbyManager>.GetInstance().QuickJoinRoom = -1;
            LMMonoSingleton<LobbyManager>.GetInstance().QuickSeat("42", LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody().roomInfo.roomtype, -1, -1);
        }

        /// <summary>
        /// Switches the current function to Gaple and enters a room of the current type when a room
        /// body exists. It then shows the leave-confirmation box whether or not a room was entered.
        /// </summary>
        private void OnClickBackToRoom()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
            LMMonoSingleton<GameManager>.GetInstance().SetCurFunc(GameFunc.enFunc_Gaple);
            ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (roomInfo != null)
            {
                LMMonoSingleton<GameManager>.GetInstance().EnterRoomFunction(roomInfo.roomInfo.roomtype);
            }
            OnClickMessageBoxGoBack();
        }

        /// <summary>
        /// Returns the lowest chair index from 0 to 8 that no member occupies. With members on
        /// chairs 0, 1 and 3 the result is 2. It returns 0 when the room body is missing or when
        /// all nine chairs are taken.
        /// </summary>
        private int GetFreeChair()
        {
            int freeChair = 0;
            ClientProto.SC_CMD_ROOM_ENTER_body roomUserInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (roomUserInfo != null)
            {
                int memberCount = roomUserInfo.memberlist.Length;
                for (int chair = 0; chair < 9; chair++)
                {
                    bool isTaken = false;
                    for (int i = 0; i < memberCount; i++)
                    {
                        ClientProto.RoomMember member = roomUserInfo.memberlist[i];
                        int memberChair = member.chair;
                        if (chair == memberChair)
                        {
                            isTaken = true;
                            break;
                        }
                    }
                    if (!isTaken)
                    {
                        freeChair = chair;
                        break;
                    }
                }
            }
            return freeChair;
        }

        /// <summary>
        /// The message box is closed for every result, but only OK exits the game and slides this
        /// panel out; any other result just dismisses the box.
        /// </summary>
        private void OnClickMessageBox(MessageBoxResult result)
        {
            MLPanelMgr.Close(MLPanelMgr.MessageBox);
            if (result == MessageBoxResult.enMessageBoxResult_OK)
            {
                UIGame42Root.GetInstance().ExitGame();
                CloseRoot();
            }
        }

        /// <summary>
        /// Shows an OK/cancel box with the notice title and the leave-confirmation text, and routes
        /// the player's choice to OnClickMessageBox.
        /// </summary>
        private void OnClickMessageBoxGoBack()
        {
            GameObject uiPrefab = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
            UIMessageBoxPage messageBoxPage = uiPrefab.GetComponent<UIMessageBoxPage>();
            if (messageBoxPage != null)
            {
                //传入确定按钮，取消按钮的回调函数
                messageBoxPage.ShowMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL,
                    LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE),
                    LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BACKPAGE_BACK_MAKESURE),
                    OnClickMessageBox);
            }
        }

        /// <summary>
        /// Refreshes the sit/stand button and replays the enter animation. Because OpenValravik
        /// calls it even when the panel is already open, reopening snaps the panels back to their
        /// start positions and animates them in again.
        /// </summary>
        public void OnUpdateStandOpr()
        {
            bool amIsSit = false;
            //有人是自己(如果有相等的ID,说明我已经坐下了)
            ClientProto.AccountBaseInfo accountBaseInfoObj = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            if (accountBaseInfoObj != null)
            {
                string accountID = accountBaseInfoObj.id;
                ClientProto.SC_CMD_ROOM_ENTER_body returnRoomUserInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
                if (returnRoomUserInfo != null)
                {
                    int chairCount = returnRoomUserInfo.memberlist.Length;
                    for (int i = 0; i < chairCount; i++)
                    {
                        ClientProto.RoomMember members = returnRoomUserInfo.memberlist[i];
                        if (members.id == accountID)
                        {
                            amIsSit = true;
                            break;
                        }
                    }
                }
            }
            // A seated player sees the "up" image with the stand-up label, and anyone else sees
            // the "down" image with the sit-down label, in both layouts.
            if (amIsSit)
            {
                mStandOprUpImage.gameObject.SetActive(true);
                mStandOprUpImageV.gameObject.SetActive(true);
                mStandOprDownImage.gameObject.SetActive(false);
                mStandOprDownImageV.gameObject.SetActive(false);
                mStandOprText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_STAND_UP);
                mStandOprTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_STAND_UP);
            }
            else
            {
                mStandOprUpImage.gameObject.SetActive(false);
                mStandOprUpImageV.gameObject.SetActive(false);
                mStandOprDownImage.gameObject.SetActive(true);
                mStandOprDownImageV.gameObject.SetActive(true);
                mStandOprText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_SIT_DOWN);
                mStandOprTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_SIT_DOWN);
            }
            //enter anim
            //横屏
            Color defaultColor = mCloseMask.image.color;
            defaultColor.a = 0;
            Color maskColor = mCloseMask.image.color;
            maskColor.a = 1f;
            mCloseMask.image.color = defaultColor;
            mCloseMaskV.image.color = defaultColor;
            mCloseMask.image.DOColor(maskColor, .2f);
            mCloseMaskV.image.DOColor(maskColor, .2f);

            // The horizontal panel starts at x -600 and slides to -20 over 0.4s after a 0.2s
            // delay, so it moves once the mask fade has finished. The start values match
            // CloseRoot's exit targets, so opening and closing mirror each other.
            mRootImage.rectTransform.anchoredPosition = new Vector2(-600f, 0f);
            mRootImage.rectTransform.DOAnchorPosX(-20f, 0.4f).SetDelay(0.2f).SetEase(Ease.InCubic).OnComplete(delegate ()
            {

            });
            //竖屏
            mRootImageV.rectTransform.anchoredPosition = new Vector2(0f, -888f);
            // The vertical panel starts off-screen at y -888 and slides to 0 with the same delay,
            // duration and easing as the horizontal one.
            mRootImageV.rectTransform.DOAnchorPosY(0f, 0.4f).SetDelay(0.2f).SetEase(Ease.InCubic).OnComplete(delegate ()
            {

            });
        }

        /// <summary>
        /// The panels slide out from 0.1s to 0.5s and the masks fade from 0.3s to 0.5s. Only the
        /// horizontal mask's completion clears _ptr and closes the panel, so the panel closes once
        /// both slides have ended.
        /// </summary>
        private void CloseRoot()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundPath(SoundIndex.UICLOSE));
            //横屏
            mRootImage.rectTransform.DOAnchorPosX(-600f, 0.4f).SetDelay(0.1f).SetEase(Ease.InCubic).OnComplete(delegate ()
            {

            });
            //竖屏
            mRootImageV.rectTransform.DOAnchorPosY(-888f, 0.4f).SetDelay(0.1f).SetEase(Ease.InCubic).OnComplete(delegate ()
            {

            });
            //横竖
            Color defaultColor = mCloseMask.image.color;
            defaultColor.a = 0;
            // Fades the mask to alpha 0 while keeping its current tint.
            mCloseMask.image.DOColor(defaultColor, .2f).SetDelay(0.3f).OnComplete(delegate ()
            {
                //通知销毁
                _ptr = null;
                MLPanelMgr.Close(MLPanelMgr.Game42Back);
            });
            // The vertical mask fade has no callback; the horizontal one above alone does the
            // close.
            mCloseMaskV.image.DOColor(defaultColor, .2f).SetDelay(0.3f);
        }

        /// <summary>
        /// Entry point from outside. It refreshes an already open panel, or shows and caches a new
        /// one. If the shown object lacks this component, _ptr stays null and no refresh happens.
        /// </summary>
        public static void OpenValravik()
        {
            if (_ptr != null)
            {
                _ptr.OnUpdateStandOpr();
            }
            else
            {
                GameObject uiPrefab = MLPanelMgr.Show(MLPanelMgr.Game42Back, false);
                if (uiPrefab != null)
                {
                    _ptr = uiPrefab.GetComponent<UIGame42BackPage>();
                    if (_ptr != null)
                    {
                        _ptr.OnUpdateStandOpr();
                    }
                }
            }
        }

        /// <summary>
        /// Starts the exit animation and clears _ptr at once, without waiting for the tween
        /// callback that would otherwise clear it.
        /// </summary>
        public static void CloseValravik()
        {
            if (_ptr != null)
            {
                _ptr.CloseRoot();
                _ptr = null;
            }
        }

        /// <summary>
        /// Closes this panel and opens the rule page straight away, so this panel's exit animation
        /// runs while the rule page is opening.
        /// </summary>
        private void OnClickRulePage()
        {
            CloseRoot();
            UIGame42RulePage.Oper_OpenRule();
        }
    }
}
