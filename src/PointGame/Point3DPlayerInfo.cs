/*
 * Renders one seat at the table and routes clicks on it. SetPlayerInfo is the central render: it
 * stores the occupant and resets the seat to blank through SetSittingState. It then either fills
 * in head, name, chips and ready mask, or, for an empty seat, shows the invite or sit-down control
 * chosen by the current PlayerMode. A click on the wired Button opens the occupant's detail page.
 * For an empty seat, a click instead logs an invite, or checks the account's coin against the room
 * minimum before opening the take-coin page. Other methods switch the seat to a history record,
 * drive the head-mask countdown, and toggle the seat together with its click target.
 */
using ClientProto;
using DG.Tweening;
using System.Text;
using UnityEngine;
using DominoProto;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

namespace PointGame
{
    /// <summary>
    /// Chooses what an empty seat offers in SetPlayerInfo, SetSitDown and Init: Game shows the
    /// invite control and Watch shows the sit-down control.
    /// </summary>
    public enum PlayerMode
    {
        enPlayerMode_Watch = 0,
        enPlayerMode_Game = 1,
    }
    /// <summary>
    /// 玩家信息管理
    /// </summary>
    sealed class Point3DPlayerInfo : MonoBehaviour
    {
        [SerializeField]
        Material m_HeadMaterial;
        [SerializeField]
        TextMesh m_NameText;
        [SerializeField]
        TextMesh m_ChipText;
        [SerializeField]
        TextMesh m_ChairText;
        [SerializeField]
        TextMesh m_SpecialForHistoryText;

        [SerializeField]
        GameObject m_SitdownGo;
        [SerializeField]
        GameObject m_InviteGo;
        [SerializeField]
        GameObject m_HeadGo;
        [SerializeField]
        GameObject m_DGo;
        [SerializeField]
        GameObject m_HeadBlackMaskGo;
        [SerializeField]
        GameObject m_ClickInUIRootGo;
        [SerializeField]
        Point3DPlayerHeadMask m_HeadMaskScp;
        [SerializeField]
        UIPointPlayerResult m_SpecialForHisResult;


        /// <summary>
        /// Read only while the seat is empty; SetplayerMode stores it and re-renders at once.
        /// </summary>
        private PlayerMode _playerMode;        // 玩家模式
        /// <summary>
        /// Zero-based seat index, shown as index + 1 on m_ChairText and sent with the take-coin
        /// request; it stays -1 until Init, SetSitDown or an occupant sets it.
        /// </summary>
        int _chairId = -1;              // 座位ID
        /// <summary>
        /// Current occupant. Null means the seat is empty, which decides both the rendered controls
        /// and what a click does.
        /// </summary>
        RoomMember _playerInfo;

        /// <summary>
        /// Start runs once, so the listener is added a single time. m_ClickInUIRootGo must carry a
        /// Button, or the onClick access throws.
        /// </summary>
        void Start()
        {
            m_ClickInUIRootGo.GetComponent<Button>().onClick.AddListener(OnInfoClick);
        }
        void Update()
        {
        }

        /// <summary>
        /// 设置玩家状态
        /// </summary>
        /// <param name="playMode">玩家状态</param>
        internal void SetplayerMode(PlayerMode playMode)
        {
            // Re-rendering with the stored occupant lets an empty seat switch between the invite
            // and sit-down controls; an occupied seat is redrawn the same.
            _playerMode = playMode;
            SetPlayerInfo(_playerInfo);
        }

        internal void HideTwinkling(bool v)
        {
            if (m_DGo != null)
            {
                // m_DGo is optional; when it is unassigned this does nothing.
                m_DGo.SetActive(v);
            }
        }

        #region 点击玩家信息处理

        /// <summary>
        /// 点击玩家信息
        /// </summary>
        public void OnInfoClick()
        {
            // An occupied seat always opens the detail page, whatever the mode; only an empty seat
            // looks at PlayerMode.
            if (_playerInfo != null)
            {
                // 跳转到玩家详情页
                ViewUserInfo();
                return;
            }

            if (_playerMode == PlayerMode.enPlayerMode_Game)
            {
                // 邀请好友
                InviteFriend();
            }
            else
            {
                // 坐下
                SetDown();
            }
        }


        /// <summary>
        /// 坐下
        /// </summary>
        private void SetDown()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();

            // Room limits are parsed from the fixRoomPrivate JSON string of the cached room-enter
            // body on every click. JsonUtility leaves absent keys at their defaults, so a missing
            // minGold reads as 0.
            DominoProto.FixRoomTexasInfo rcvEntrySimpleInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(roomInfo.roomInfo.fixRoomPrivate);

            // Coin strictly below minGold is refused with a tip; coin equal to minGold may sit.
            if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < rcvEntrySimpleInfo.minGold)
            {
                RootForPointGame.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            Debug.Log("坐下:" + _chairId);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.DominoClick);
            long coin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
            // The take-coin call below runs only if Show returns a page carrying
            // UIGame42TakeCoinPage; the seat number is recorded either way.
            GameObject uiTip = MLPanelMgr.Show(MLPanelMgr.TakeCoin, false);
            if (uiTip != null)
            {
                Valravik.UIGame42TakeCoinPage _uiTip = uiTip.GetComponent<Valravik.UIGame42TakeCoinPage>();
                if (_uiTip != null)
                {
                    _uiTip.OpenTakeCoinPage(coin, rcvEntrySimpleInfo.minGold, rcvEntrySimpleInfo.maxGold,
                        roomInfo.gameid, RootForPointGame.GetInstance().GetRoomId(), 1, _chairId, true, 0L);
                }
            }
            // The seat GameObject's name is expected to be a number. TryParse writes the root's
            // mCurSitNum even on failure, leaving it 0 for a non-numeric name.
            if (int.TryParse(this.gameObject.name, out RootForPointGame.GetInstance().mCurSitNum))
            {
                print(string.Format("cur Click is {0}", RootForPointGame.GetInstance().mCurSitNum));
            }
        }

        /// <summary>
        /// 跳转玩家信息页面
        /// </summary>
        private void ViewUserInfo()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.DominoClick);
            // If the detail page is already the active page, it is shown again and refreshed
            // through ShowInfo. Otherwise it is opened, and every InfoDetailForPointGame under it
            // receives this occupant.
            if (MLPanelMgr.PointInfoDetail.Equals(MLPanelMgr.GetCurActivePageKey()))
            {
                var infoPageGo = MLPanelMgr.Show(MLPanelMgr.PointInfoDetail, false);
                if (null != infoPageGo)
                {
                    InfoDetailForPointGame infoDetailScp = infoPageGo.GetComponent<InfoDetailForPointGame>();
                    if (null != infoDetailScp)
                    {
                        infoDetailScp.ShowInfo();
                    }
                }
            }
            else
            {
                GameObject parentGo = MLPanelMgr.Show(MLPanelMgr.PointInfoDetail, false);
                if (null != parentGo)
                {
                    // GetComponentsInChildren also includes a component on parentGo itself, so a
                    // script on the page root is updated too.
                    InfoDetailForPointGame [] infoDetailScp = parentGo.GetComponentsInChildren<InfoDetailForPointGame>();
                    if (null != infoDetailScp)
                    {
                        foreach (var item in infoDetailScp)
                        {
                            if (null != item)
                            {
                                item.ViewUserInfo(_playerInfo);

                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// 邀请好友
        /// </summary>
        private void InviteFriend()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.DominoClick);
            Debug.Log("邀请好友");
        }



        #endregion


        #region 当局输赢转换成历史记录统计

        //根据指定玩家切换到历史数据记录
        internal void SwithUserInfo2HistoryRecord(hisMemberInfo infoData)
        {
            // Starts from the blank seat so that labels and controls from the previous occupant do
            // not carry into the record.
            SetSittingState();
            if (m_ChairText != null)
            {
                // iChairId is zero-based, so 0 shows as 1.
                m_ChairText.text = (infoData.iChairId + 1).ToString();
            }

            // betState 1 labels the seat FOLD; any other value clears the label.
            if (infoData.betState == 1)
            {
                ShowUserHeadBlackMask(true);
                if (m_SpecialForHistoryText != null)
                {
                    m_SpecialForHistoryText.text = "FOLD";
                }
            }
            else
            {
                if (m_SpecialForHistoryText != null)
                {
                    m_SpecialForHistoryText.text = string.Empty;
                }
            }

            // 处理名字、头像、游戏中、输赢钱数、邀请好友按钮
            ShowUserHeadBlackMask(false);
            // A record for an empty seat shows the invite control and stops, leaving name and
            // chips at the "-" set by SetSittingState.
            if (!infoData.bIsSet)
            {
                if (m_InviteGo != null)
                {
                    m_InviteGo.SetActive(true);
                }
                return;
            }

            if (m_NameText != null)
            {
                m_NameText.text = infoData.name;
            }

            if (m_ChipText != null)
            {
                StringBuilder _sBuilder = new StringBuilder();
                _sBuilder.Append(MoneyUtil.FormatMoney(infoData.winJetton));
                // The fee line appears only for a positive fee and uses the raw number rather than
                // FormatMoney. For example, winJetton 1200 with feeJetton 60 gives
                // FormatMoney(1200) on the first line, then the KEY_GAME5_FEE text with {MONEY}
                // replaced by 60.
                if (infoData.feeJetton > 0)
                {
                    _sBuilder.Append("\n");
                    _sBuilder.Append(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5_FEE).Replace("{MONEY}", infoData.feeJetton.ToString()));
                }
                m_ChipText.text = _sBuilder.ToString();
            }

            if (m_HeadMaterial != null)
            {
                m_HeadMaterial.mainTexture = GetUserIconTexture(infoData.icon);
            }

            if (m_HeadGo != null)
            {
                m_HeadGo.SetActive(true);
            }

            // The hand-card result is shown only for a positive win. Nothing here hides a result
            // shown earlier; only HideHisRecord does that.
            if (m_SpecialForHisResult != null && infoData.winJetton > 0)
            {
                string strcoll = Point3DTestGame.GetScpHandCardStrByLogic_Code(infoData.handCards);
                m_SpecialForHisResult.ShowUIPointPlayerResult(true, strcoll);
            }
        }

        #endregion

        #region 废弃

        void StartInfo()
        {
        }

        void UpdateInfo()
        {
        }

        /// <summary>
        /// Same as SetplayerMode.
        /// </summary>
        internal void ChangePlayerMode(PlayerMode playMode)
        {
            _playerMode = playMode;
            SetPlayerInfo(_playerInfo);
        }

        /// <summary>
        /// Same routing as OnInfoClick.
        /// </summary>
        public void OnHeadClick()
        {
            if (_playerInfo != null)
            {
                ViewUserInfo();
                return;
            }

            if (_playerMode == PlayerMode.enPlayerMode_Game)
            {
                InviteFriend();
            }
            else
            {
                SetDown();
            }
        }

        private void RequestSitDown()
        {
            // Same coin check and take-coin flow as SetDown.
            ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();

            DominoProto.FixRoomTexasInfo roomRule = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(roomInfo.roomInfo.fixRoomPrivate);

            if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < roomRule.minGold)
            {
                RootForPointGame.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            Debug.Log("坐下:" + _chairId);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.DominoClick);
            long myCoin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
            GameObject pageGo = MLPanelMgr.Show(MLPanelMgr.TakeCoin, false);
            if (pageGo != null)
            {
                Valravik.UIGame42TakeCoinPage takeCoinPage = pageGo.GetComponent<Valravik.UIGame42TakeCoinPage>();
                if (takeCoinPage != null)
                {
                    takeCoinPage.OpenTakeCoinPage(myCoin, roomRule.minGold, roomRule.maxGold,
                        roomInfo.gameid, RootForPointGame.GetInstance().GetRoomId(), 1, _chairId, true, 0L);
                }
            }
            if (int.TryParse(this.gameObject.name, out RootForPointGame.GetInstance().mCurSitNum))
            {
                print(string.Format("cur Click is {0}", RootForPointGame.GetInstance().mCurSitNum));
            }
        }

        private void ShowInviteFriend()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.DominoClick);
            Debug.Log("邀请好友");
        }

        /// <summary>
        /// Same page logic as ViewUserInfo.
        /// </summary>
        private void ShowUserInfoPage()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.DominoClick);
            if (MLPanelMgr.PointInfoDetail.Equals(MLPanelMgr.GetCurActivePageKey()))
            {
                var pageGo = MLPanelMgr.Show(MLPanelMgr.PointInfoDetail, false);
                if (null != pageGo)
                {
                    InfoDetailForPointGame detail = pageGo.GetComponent<InfoDetailForPointGame>();
                    if (null != detail)
                    {
                        detail.ShowInfo();
                    }
                }
            }
            else
            {
                GameObject rootGo = MLPanelMgr.Show(MLPanelMgr.PointInfoDetail, false);
                if (null != rootGo)
                {
                    InfoDetailForPointGame[] details = rootGo.GetComponentsInChildren<InfoDetailForPointGame>();
                    if (null != details)
                    {
                        foreach (var detail in details)
                        {
                            if (null != detail)
                            {
                                detail.ViewUserInfo(_playerInfo);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes three lines: the coin before, the win prefixed with +, and the KEY_GAME5_FEE text
        /// with {MONEY} replaced by the formatted leftCoin.
        /// </summary>
        internal void ShowOperResultNum(long coinBefore, long winCoin, long leftCoin)
        {
            if (m_ChipText != null)
            {
                StringBuilder _sBuilder = new StringBuilder();
                _sBuilder.Append(MoneyUtil.FormatMoney(coinBefore));
                _sBuilder.Append("\n");
                _sBuilder.Append("+");
                _sBuilder.Append(MoneyUtil.FormatMoney(winCoin));
                _sBuilder.Append("\n");
                string leftStr = MoneyUtil.FormatMoney(leftCoin);
                _sBuilder.Append(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5_FEE).Replace("{MONEY}", leftStr));
                m_ChipText.text = _sBuilder.ToString();
            }
        }

        /// <summary>
        /// Returns Vector3.zero when m_DGo is unassigned.
        /// </summary>
        internal Vector3 GetDPos()
        {
            if (m_DGo != null)
            {
                return m_DGo.transform.position;
            }
            return Vector3.zero;
        }

        internal void StopHeadMask()
        {
            if (m_HeadMaskScp != null)
            {
                m_HeadMaskScp.SetStop();
            }
        }

        /// <summary>
        /// Times are in milliseconds, with currTime as the time remaining, the form
        /// Point3DPlayerHeadMask.SetFillAmount takes.
        /// </summary>
        internal void SetHeadMaskTime(int currTime, int totalTime)
        {
            if (m_HeadMaskScp != null)
            {
                m_HeadMaskScp.SetFillAmount(currTime, totalTime);
            }
        }


        #endregion


        #region 辅助函数方法

        private Texture GetUserIconTexture(string icon)
        {
            // Head textures are looked up by icon string through the RootForPointGame singleton.
            return RootForPointGame.GetInstance().GetHeadTexture(icon);
        }

        /// <summary>
        /// Turns the seat into an empty seat at chair cid: the occupant is cleared, the countdown
        /// stopped and the mask hidden. It then shows the invite or sit-down control by mode; a
        /// mode outside the two enum values leaves both controls hidden.
        /// </summary>
        internal void SetSitDown(int cid)
        {
            _chairId = cid;
            _playerInfo = null;
            SetSittingState();
            SetHeadMaskEmpty();
            ShowUserHeadBlackMask(false);
            if (m_ChairText != null)
            {
                // The label is one-based: cid 0 shows 1.
                m_ChairText.text = (cid + 1).ToString();
            }

            if (_playerMode == PlayerMode.enPlayerMode_Game)
            {
                if (m_InviteGo != null)
                {
                    m_InviteGo.SetActive(true);
                }
            }
            else if (_playerMode == PlayerMode.enPlayerMode_Watch)
            {
                if (m_SitdownGo != null)
                {
                    m_SitdownGo.SetActive(true);
                }
            }
        }

        /// <summary>
        /// 玩家坐下
        /// </summary>
        internal void SetDowm(RoomMember player)
        {
            // Same steps as SetPlayerInfo.
            _playerInfo = player;
            SetSittingState();
            if (player != null)
            {
                _chairId = player.chair;

                if (m_HeadGo != null)
                {
                    m_HeadGo.SetActive(true);
                }

                if (m_HeadMaterial != null)
                {
                    m_HeadMaterial.mainTexture = GetUserIconTexture(player.icon);
                }

                if (m_NameText != null)
                {
                    m_NameText.text = player.name;
                }

                SetUserChipNum(player.jetton);

                // 处理遮罩界面
                if (player.bReady)
                {
                    ShowUserHeadBlackMask(false);
                }
                else
                {
                    ShowUserHeadBlackMask(true);
                }
            }
            else
            {
                if (_playerMode == PlayerMode.enPlayerMode_Game)
                {
                    if (m_InviteGo != null)
                    {
                        m_InviteGo.SetActive(true);
                    }
                }
                else if (_playerMode == PlayerMode.enPlayerMode_Watch)
                {
                    if (m_SitdownGo != null)
                    {
                        m_SitdownGo.SetActive(true);
                    }
                }
                else
                {
                    if (m_SitdownGo!=null)
                    {
                        m_SitdownGo.SetActive(true);
                    }
                }

                // 处理遮罩界面
                ShowUserHeadBlackMask(false);
            }
        }

        /// <summary>
        /// A null status changes nothing. For a vacant chair, name and chips show "-" and the mask
        /// is left as it was; a seated player gets the mask when isPlaying is false.
        /// </summary>
        internal void ResetPlayerInfoByData(ChairStatus data)
        {
            if (data == null)
            {
                return;
            }

            if (m_NameText != null)
            {
                // Name and chips come from the status, not from _playerInfo, which this method
                // leaves untouched.
                m_NameText.text = data.bIsSet ? data.playerNickName : "-";
            }

            if (m_ChipText != null)
            {
                m_ChipText.text = data.bIsSet ? MoneyUtil.FormatMoney(data.totalJetton) : "-";
            }

            // 如果是坐下
            if (data.bIsSet)
            {
                ShowUserHeadBlackMask(!data.isPlaying);
            }
        }

        /// <summary>
        /// SetplayerMode re-renders with the now-null occupant, so the seat shows the empty-seat
        /// control for the current mode.
        /// </summary>
        internal void ResetPlayerInfo()
        {
            _playerInfo = null;
            SetplayerMode(_playerMode);
        }

        internal Vector3 GetTwinklingPos()
        {
            if (m_DGo!= null)
            {
                return m_DGo.transform.position;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// SetStop ends the countdown without its warning sound and hides the countdown object.
        /// </summary>
        internal void SetHeadMaskEmpty()
        {
            if (m_HeadMaskScp != null)
            {
                m_HeadMaskScp.SetStop();
            }
        }

        /// <summary>
        /// Same as ResetPlayerInfoByData.
        /// </summary>
        internal void SetUserNickAndChipInfo(DominoProto.ChairStatus data)
        {
            if (data == null)
            {
                return;
            }

            if (m_NameText != null)
            {
                m_NameText.text = data.bIsSet ? data.playerNickName : "-";
            }

            if (m_ChipText != null)
            {
                m_ChipText.text = data.bIsSet ? MoneyUtil.FormatMoney(data.totalJetton) : "-";
            }

            // 如果是坐下
            if (data.bIsSet)
            {
                ShowUserHeadBlackMask(!data.isPlaying);
            }
        }

        /// <summary>
        /// Baseline that every render starts from: all three controls hidden and both labels set to
        /// "-", so each caller turns on only what it needs.
        /// </summary>
        private void SetSittingState()
        {
            if (m_InviteGo != null)
            {
                m_InviteGo.SetActive(false);
            }
            if (m_SitdownGo != null)
            {
                m_SitdownGo.SetActive(false);
            }
            if (m_HeadGo != null)
            {
                m_HeadGo.SetActive(false);
            }

            if (m_NameText != null)
            {
                m_NameText.text = "-";
            }

            if (m_ChipText != null)
            {
                m_ChipText.text = "-";
            }
        }

        /// <summary>
        /// Same steps as SetSittingState.
        /// </summary>
        private void SetInviteState()
        {
            if (m_InviteGo != null)
            {
                m_InviteGo.SetActive(false);
            }
            if (m_SitdownGo!=null)
            {
                m_SitdownGo.SetActive(false);
            }
            if (m_HeadGo!= null)
            {
                m_HeadGo.SetActive(false);
            }

            if (m_NameText != null)
            {
                m_NameText.text = "-";
            }


            if (m_ChipText != null)
            {
                m_ChipText.text = "-";
            }
        }


        /// <summary>
        /// Same steps as SwithUserInfo2HistoryRecord.
        /// </summary>
        internal void SwithUserInfo2HistoryRecord_Syn(hisMemberInfo infoData)
        {
            SetSittingState();
            if (m_ChairText != null)
            {
                m_ChairText.text = (infoData.iChairId + 1).ToString();
            }

            if (infoData.betState == 1)
            {
                ShowUserHeadBlackMask(true);
                if (m_SpecialForHistoryText != null)
                {
                    m_SpecialForHistoryText.text = "FOLD";
                }
            }
            else
            {
                if (m_SpecialForHistoryText != null)
                {
                    m_SpecialForHistoryText.text = string.Empty;
                }
            }

            // 处理名字、头像、游戏中、输赢钱数、邀请好友按钮
            ShowUserHeadBlackMask(false);
            if (!infoData.bIsSet)
            {
                if (m_InviteGo != null)
                {
                    m_InviteGo.SetActive(true);
                }
                return;
            }

            if (m_NameText != null)
            {
                m_NameText.text = infoData.name;
            }

            if (m_ChipText != null)
            {
                StringBuilder _sBuilder = new StringBuilder();
                _sBuilder.Append(MoneyUtil.FormatMoney(infoData.winJetton));
                if (infoData.feeJetton > 0)
                {
                    _sBuilder.Append("\n");
                    _sBuilder.Append(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5_FEE).Replace("{MONEY}", infoData.feeJetton.ToString()));
                }
                m_ChipText.text = _sBuilder.ToString();
            }

            if (m_HeadMaterial != null)
            {
                m_HeadMaterial.mainTexture = GetUserIconTexture(infoData.icon);
            }

            if (m_HeadGo != null)
            {
                m_HeadGo.SetActive(true);
            }

            if (m_SpecialForHisResult != null && infoData.winJetton > 0)
            {
                string strcoll = Point3DTestGame.GetScpHandCardStrByLogic_Code(infoData.handCards);
                m_SpecialForHisResult.ShowUIPointPlayerResult(true, strcoll);
            }
        }

        internal void ShowUserHeadBlackMask(bool isShowMask)
        {
            if (m_HeadBlackMaskGo != null)
            {
                m_HeadBlackMaskGo.SetActive(isShowMask);
            }
        }



        /// <summary>
        /// Same three-line text as ShowOperResultNum.
        /// </summary>
        internal void SetUserOperResultNum(long coinBefore, long winCoin, long leftCoin)
        {
            if (m_ChipText != null)
            {
                StringBuilder _sBuilder = new StringBuilder();
                _sBuilder.Append(MoneyUtil.FormatMoney(coinBefore));
                _sBuilder.Append("\n");
                _sBuilder.Append("+");
                _sBuilder.Append(MoneyUtil.FormatMoney(winCoin));
                _sBuilder.Append("\n");
                string changeToFeeStr = MoneyUtil.FormatMoney(leftCoin);
                _sBuilder.Append(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5_FEE).Replace("{MONEY}", changeToFeeStr));
                m_ChipText.text = _sBuilder.ToString();
            }


        }

        /// <summary>
        /// Same body as ResetPlayerInfo, so the seat is still re-rendered through SetplayerMode.
        /// </summary>
        internal void ResetPlayerInfo_NotRefreshPlayMode()
        {
            _playerInfo = null;
            SetplayerMode(_playerMode);
        }


        /// <summary>
        /// Forwards the millisecond times to the head mask's countdown, as SetHeadMaskTime does.
        /// </summary>
        internal void SetVoucherTimeByUpdate(int currTime, int totalTime)
        {
            if (m_HeadMaskScp != null)
            {
                m_HeadMaskScp.SetFillAmount(currTime, totalTime);
            }
        }

        /// <summary>
        /// The seat and its click target are switched on together; ShowSitDown does the same.
        /// </summary>
        internal void ShowPlayerInfo()
        {
            gameObject.SetActive(true);
            if (null != m_ClickInUIRootGo)
                m_ClickInUIRootGo.SetActive(true);
        }

        /// <summary>
        /// Hides the seat and its click target together; HidePlayerInfo does the same.
        /// </summary>
        internal void UnsitPlayerInfo()
        {
            gameObject.SetActive(false);
            if (null != m_ClickInUIRootGo)
                m_ClickInUIRootGo.SetActive(false);
        }

        /// <summary>
        /// The only method here that hides the hand-card result set by the history methods.
        /// </summary>
        internal void HideHisRecord()
        {
            if (m_SpecialForHisResult != null)
            {
                m_SpecialForHisResult.HidePointPlayerResult();
            }
        }
        internal void ShowSitDown()
        {
            gameObject.SetActive(true);
            if (null != m_ClickInUIRootGo)
                m_ClickInUIRootGo.SetActive(true);
        }

        /// <summary>
        /// Same formatting as SetUserChipNum.
        /// </summary>
        internal void SetGold(long gold)
        {
            if (m_ChipText != null)
                m_ChipText.text = MoneyUtil.FormatMoney(gold);
        }

        /// <summary>
        /// Same steps as SetSitDown.
        /// </summary>
        internal void Init(int cid)
        {
            _chairId = cid;
            _playerInfo = null;
            SetSittingState();
            SetHeadMaskEmpty();
            ShowUserHeadBlackMask(false);
            if (m_ChairText != null)
            {
                m_ChairText.text = (cid + 1).ToString();
            }
            if (_playerMode == PlayerMode.enPlayerMode_Game)
            {
                if (m_InviteGo != null)
                {
                    m_InviteGo.SetActive(true);
                }
            }
            else if (_playerMode == PlayerMode.enPlayerMode_Watch)
            {
                if (m_SitdownGo != null)
                {
                    m_SitdownGo.SetActive(true);
                }
            }
        }

        internal void HidePlayerInfo()
        {
            gameObject.SetActive(false);
            if (null != m_ClickInUIRootGo)
                m_ClickInUIRootGo.SetActive(false);
        }

        /// <summary>
        /// Shows or hides m_DGo, as HideTwinkling does; GetTwinklingPos reads its world position.
        /// </summary>
        internal void SetCurTwinkling(bool _isDisplayDGo)
        {
            if (m_DGo !=  null)
            {
                m_DGo.SetActive(_isDisplayDGo);
            }
        }

        /// <summary>
        /// Central render for the seat, also reached through SetplayerMode and the reset methods.
        /// </summary>
        internal void SetPlayerInfo(RoomMember data)
        {
            _playerInfo = data;
            // Clearing first means that switching from one occupant or record to another leaves no
            // stale control or label.
            SetSittingState();
            if (data != null)
            {
                // The occupant's chair replaces _chairId and is kept after the seat empties again,
                // because the null branch does not touch it.
                _chairId = data.chair;

                if (m_HeadGo != null)
                {
                    m_HeadGo.SetActive(true);
                }

                if (m_HeadMaterial != null)
                {
                    m_HeadMaterial.mainTexture = GetUserIconTexture(data.icon);
                }

                if (m_NameText != null)
                {
                    m_NameText.text = data.name;
                }

                SetUserChipNum(data.jetton);

                // 处理遮罩界面
                if (data.bReady)
                {
                    // Ready players are shown without the black mask; players who are not ready
                    // get it.
                    ShowUserHeadBlackMask(false);
                }
                else
                {
                    ShowUserHeadBlackMask(true);
                }
            }
            else
            {
                // Game mode offers the invite control; Watch and any other value offer sit-down.
                if (_playerMode == PlayerMode.enPlayerMode_Game)
                {
                    if (m_InviteGo != null)
                    {
                        m_InviteGo.SetActive(true);
                    }
                }
                else if (_playerMode == PlayerMode.enPlayerMode_Watch)
                {
                    if (m_SitdownGo != null)
                    {
                        m_SitdownGo.SetActive(true);
                    }
                }
                else
                {
                    if (m_SitdownGo != null)
                    {
                        m_SitdownGo.SetActive(true);
                    }
                }

                // 处理遮罩界面
                ShowUserHeadBlackMask(false);
            }
        }

        internal void SetPlayerReady(bool isReady)
        {
            if (m_HeadBlackMaskGo != null)
            {
                m_HeadBlackMaskGo.SetActive(isReady);
            }
        }

        /// <summary>
        /// Replaces the chip text with a single formatted amount, dropping any multi-line result or
        /// fee text.
        /// </summary>
        internal void SetUserChipNum(long jetton)
        {
            if (m_ChipText != null)
            {
                m_ChipText.text = MoneyUtil.FormatMoney(jetton);
            }
        }



        /// <summary>
        /// Same lookup as GetUserIconTexture.
        /// </summary>
        private Texture GetHeadTexture(string icon)
        {
            return RootForPointGame.GetInstance().GetHeadTexture(icon);
        }



        #endregion


    }
}
