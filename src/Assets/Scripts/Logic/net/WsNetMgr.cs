/*
 * Runs one WebSocket session through WsNetPlugin: it connects to a stored address, tracks the
 * connection status, sends JSON strings, and keeps the link alive with heartbeats and
 * reconnection. Init hooks the plugin's connect, close and message events to the private callbacks
 * here. After that, _Tick must be called again and again; it pumps WsNetPlugin.Tick and drives
 * heartbeat sending, timeout detection and retry timing. All state is static and shared: the
 * callbacks and send methods write the heartbeat timestamps, the retry counter and deadline, and
 * the mIsReconnecting and isSending flags, and _Tick reads them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System;
using ClientProto;
using System.Text;

public static partial class WsNetMgr
{
    public const float reconnect_interval = 3f;
    public const float send_heartbeat_interval = 2.5f;
    public const float heartbeat_timeout = 5f;

    private static bool mNetIsInit = false;
    private static Queue<string> mMsgDisplayQue = new Queue<string>();
    private static NetConnectStatus mCurNetStatus = NetConnectStatus.enConnectStatus_DisConnected;
    public delegate void OnSocketConnCallBack(bool bSuccess);
    public delegate void OnSocketDisconnCallback(string reason);
    public delegate void OnGetServerResponseData(ShadowInfo info);
    public static event OnSocketConnCallBack mOnSocketConnList;
    public static event OnSocketDisconnCallback mOnSocketDisconnList;
    /// <summary>
    /// Holds at most one callback per protocol index. Registering again replaces the earlier
    /// callback, and unregistering leaves the key mapped to null.
    /// </summary>
    private static Dictionary<ProtoIndexes, OnGetServerResponseData> mDicApiMsgCallbackList = new Dictionary<ProtoIndexes, OnGetServerResponseData>();
    /// <summary>
    /// Two-level lookup: the logic type string leads to a table keyed by logic sequence number, and
    /// each entry holds one callback.
    /// </summary>
    private static Dictionary<string, Dictionary<int, OnGetServerResponseData>> mDicLogicTypeMsgCallbackList = new Dictionary<string, Dictionary<int, OnGetServerResponseData>>();
    public static bool mIsReconnecting = false;
    public static string ip = string.Empty;
    public static int port = 0;
    /// <summary>
    /// Time the last server string arrived, or when a connect succeeded. At -1, before any connect,
    /// the five-second silence check in _Tick stays off.
    /// </summary>
    private static float lastGetHeartBeatTime = -1f;
    private static float lastSendHeartBeatTime = -1f;
    private static int myReconnectTime = 0;
    /// <summary>
    /// Holds an absolute realtimeSinceStartup deadline, not a length of time. At -1 the first retry
    /// check in _Tick passes at once.
    /// </summary>
    private static float myReconnectInterval = -1f;
    private static bool _isRunTestNet = false;
    /// <summary>
    /// Deadline for the reconnect-login exchange, set to send time plus 3 seconds by
    /// SendReconnectLogin.
    /// </summary>
    private static float reconnectShadowOutTime = 0f;

    private static System.Func<int> mActiveSeqGetter;

    private static WsNetPlugin.OnWebsocketConnected mOnWebsocketConnectedAction;
    private static WsNetPlugin.OnWebsocketClosed mOnWebsocketCloseAction;
    private static WsNetPlugin.OnWebsocketBinaryMessage mOnWebsocketMsgAction;
    private static WsNetPlugin.OnWebsocketStringMessage mOnWebsocketMessageAction;

    public static void AddActiveSeqGetter(System.Func<int> getter)
    {
        // Uses delegate combination, so several getters can be attached. When SendHeartBeat
        // invokes the combined Func, only the last getter's return value is used.
        mActiveSeqGetter += getter;
    }

    public static void RemoveActiveSeqGetter(System.Func<int> getter)
    {
        mActiveSeqGetter -= getter;
    }

    static void _OnSocketConnCallback(string _reason)
    {
        // A null or empty reason means the connection opened; any other text is treated as a
        // failed connect.
        bool bSuccess = _reason == null || _reason.Length == 0;
        // On a failure with no listeners attached, the only effect is a tip on the login page. The
        // status is left unchanged here.
        if (mOnSocketConnList != null || bSuccess)
        {
            if (bSuccess)
            {
                Debug.LogError("bSuccess:" + WsNetMgr.lastGetHeartBeatTime);
                // Treating the connect as fresh traffic restarts the five-second silence window,
                // so _Tick won't start another reconnect straight away.
                WsNetMgr.lastGetHeartBeatTime = Time.realtimeSinceStartup;
                myReconnectInterval = -1;
                myReconnectTime = 0;
                mCurNetStatus = NetConnectStatus.enConnectStatus_Connected;
                if (MainRoot.GetCurGameState() == "CStateGame" 
                    || MainRoot.GetCurGameState() == "CStateHome")
                {
                    // A reconnect-login request goes out only when the game or home state is
                    // active and the link was lost during a reconnect. A first connect from login
                    // sends nothing here.
                    if (mIsReconnecting)
                    {
                        WsNetMgr.SendReconnectLogin();
                    }
                    if (MainRoot.GetCurGameState() == "CStateHome")
                    {
                        MLPanelMgr.Close(MLPanelMgr.Loading);
                    }
                }
                mIsReconnecting = false;
            }
            else
            {
                mCurNetStatus = NetConnectStatus.enConnectStatus_DisConnected;
            }
            if (mOnSocketConnList != null)
            {
                mOnSocketConnList(bSuccess);
            }
        }
        else if (MainRoot.GetCurGameState() == "CStateLogin")
        {
            GameObject loginTipGo = MLPanelMgr.Show(MLPanelMgr.GetTipsKey(), false);
            if (loginTipGo != null)
            {
                UITipsPage loginTipPage = loginTipGo.GetComponent<UITipsPage>();
                if (loginTipPage != null)
                {
                    loginTipPage.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_LOGINPAGE_CONNECT_ERROR), 1);
                }
            }
        }
    }

    static void _OnSocketDisconnCallback(string reason)
    {
        if (MainRoot.GetCurGameState() == "CStateLogin")
        {
            GameObject loginTipGo = MLPanelMgr.Show(MLPanelMgr.GetTipsKey(), false);
            if (loginTipGo != null)
            {
                UITipsPage loginTipPage = loginTipGo.GetComponent<UITipsPage>();
                if (loginTipPage != null)
                {
                    loginTipPage.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_LOGINPAGE_CONNECT_ERROR), 1);
                }
            }
        }
        // Setting DisConnected is what lets _Tick's login-state retry branch fire once
        // myReconnectInterval has passed.
        mCurNetStatus = NetConnectStatus.enConnectStatus_DisConnected;
        if (mOnSocketDisconnList != null)
        {
            mOnSocketDisconnList(reason);
        }		
    }

    static void _OnSocketRcvStrCallBack(string msg)
    {
        // While the test toggle is on, incoming strings are dropped and the heartbeat time is not
        // refreshed. Five seconds later _Tick starts a reconnect, and StartReconnect turns the
        // toggle off again.
        if (_isRunTestNet)
        {
            return;
        }
        lastGetHeartBeatTime = Time.realtimeSinceStartup;
        if (msg != null && msg.Length > 0)
        {
            _messageHandle(msg);
        }
        else
        {
            Debug.LogError("OnWebSocketRcvStringMsg rev null msg !!!!");
        }
    }

    public static void RegisterResponseListener(ProtoIndexes mProto, WsNetMgr.OnGetServerResponseData callback)
    {
        if (mDicApiMsgCallbackList != null && callback != null)
        {
            // Overwrites any callback already registered for this protocol.
            mDicApiMsgCallbackList[mProto] = callback;
        }
    }

    public static void UnRegisterResponseListener(ProtoIndexes mProto, WsNetMgr.OnGetServerResponseData callback)
    {
        // Only clears the entry when the same delegate instance is passed in. The key stays,
        // mapped to null.
        if (mDicApiMsgCallbackList != null && callback != null && mDicApiMsgCallbackList.ContainsKey(mProto) && mDicApiMsgCallbackList[mProto] == callback)
        {
            mDicApiMsgCallbackList[mProto] = null;
        }
    }

    public static void RegisterLogicTypeResponseListener(string logicType, int logicSeq, WsNetMgr.OnGetServerResponseData callback)
    {
        if (mDicLogicTypeMsgCallbackList != null && callback != null)
        {
            if (!mDicLogicTypeMsgCallbackList.ContainsKey(logicType))
            {
                // The inner table for a logic type is created on its first registration. Later
                // registrations for other sequence numbers add to it.
                mDicLogicTypeMsgCallbackList[logicType] = new Dictionary<int, OnGetServerResponseData>() { };
            }
            mDicLogicTypeMsgCallbackList[logicType][logicSeq] = callback;
        }
    }

    public static void UnRegisterLogicTypeResponseListener(string logicType, int logicSeq, WsNetMgr.OnGetServerResponseData callback)
    {
        if (mDicLogicTypeMsgCallbackList != null && callback != null)
        {
            if (mDicLogicTypeMsgCallbackList.ContainsKey(logicType) && mDicLogicTypeMsgCallbackList[logicType].ContainsKey(logicSeq) && mDicLogicTypeMsgCallbackList[logicType][logicSeq] == callback)
            {
                mDicLogicTypeMsgCallbackList[logicType][logicSeq] = null;
            }
        }
    }
    public static void Init()
    {
        // mNetIsInit makes repeat calls do nothing. The delegate instances are kept in static
        // fields, so they stay referenced while the class is loaded.
        if (!mNetIsInit)
        {
            mNetIsInit = true;
            if (mOnWebsocketConnectedAction == null)
            {
                mOnWebsocketConnectedAction = new WsNetPlugin.OnWebsocketConnected(_OnSocketConnCallback);
            }
            WsNetPlugin.SetOnWebsocketConnectedCallback(mOnWebsocketConnectedAction);


            if (mOnWebsocketMsgAction == null)
            {
                mOnWebsocketMsgAction = new WsNetPlugin.OnWebsocketBinaryMessage(_OnSocketRcvBytesCallBack);
            }
            WsNetPlugin.SetOnWebsocketBinaryMessageCallback(mOnWebsocketMsgAction);

            if (mOnWebsocketCloseAction == null)
            {
                mOnWebsocketCloseAction = new WsNetPlugin.OnWebsocketClosed(_OnSocketDisconnCallback);
            }
            WsNetPlugin.SetOnWebsocketClosedCallback(mOnWebsocketCloseAction);

            if (mOnWebsocketMessageAction == null)
            {
                mOnWebsocketMessageAction = new WsNetPlugin.OnWebsocketStringMessage(_OnSocketRcvStrCallBack);
            }
            WsNetPlugin.SetOnWebsocketMessageCallback(mOnWebsocketMessageAction);
        }
    }

    #region connect
    public static void ConnService(string Ip, int serPort)
    {
        // A stored address takes precedence, and the arguments are only used when none is stored.
        // For example, with ip already "a", a call with "b" still connects to "a". If both are
        // empty, the network-error path runs and nothing connects.
        if (ip == null || ip == string.Empty)
        {
            if (Ip == null || Ip == string.Empty)
            {
                OnNetErrDisConnServer();
                return;
            }
            ip = Ip;
            port = serPort;
        }
        mCurNetStatus = NetConnectStatus.enConnectStatus_DisConnected;
        mIsReconnecting = false;
        string url = "ws://" + ip + ":" + port;
        UnityEngine.Debug.LogError("strUrl:" + url);
        WsNetPlugin.StartNetworkSession(url, false);
        // Status becomes Connecting only after the session is started. _OnSocketConnCallback later
        // moves it to Connected or DisConnected.
        mCurNetStatus = NetConnectStatus.enConnectStatus_Connecting;
    }

    public static void OnNetErrDisConnServer()
    {
        Boot.GetInstance().OnNetError();
    }

    public static void ReConnect()
    {
        mCurNetStatus = NetConnectStatus.enConnectStatus_DisConnected;
        // Marks the link as down first, so the status checks in _Tick treat it as not connected
        // until the connect callback reports success.
        WsNetPlugin._ConnectWebSocket();
    }
    public static void StartReconnect(bool isBackFromYidun)
    {
        Debug.LogError("StartReconnect:" + isBackFromYidun);
        _isRunTestNet = false;
        ReConnect();
        // Set after ReConnect so _Tick uses its retry branch. With true, one attempt starts now
        // and the counter begins at 1. With false, the first attempt waits 3 seconds and the
        // counter begins at 0. Traced through _Tick, true tries at 0, 3 and 6 seconds and gives up
        // at 9. False tries at 3, 6 and 9 and gives up at 12.
        mIsReconnecting = true;
        if (isBackFromYidun)
        {
            myReconnectTime = 1;
            myReconnectInterval = Time.realtimeSinceStartup + 3;
            ConnService();
        }
        else
        {
            myReconnectTime = 0;
            myReconnectInterval = Time.realtimeSinceStartup + 3;
        }
    }
    #endregion
    #region dispose
    static void _OnSocketRcvBytesCallBack(byte[] selectString)
    {
    }
    #endregion

    public static NetConnectStatus GetNetStatus()
    {
        return mCurNetStatus;
    }

    public static void ConnService()
    {
        // Does nothing until an address has been stored by the two-argument ConnService.
        if (ip == null || string.Empty.Equals(ip))
        {
            return;
        }
        ReConnect();
        string url = "ws://" + ip + ":" + port;
        WsNetPlugin.StartNetworkSession(url, false);
        mCurNetStatus = NetConnectStatus.enConnectStatus_Connecting;
    }

    #region send

    public static void Send(string msg, bool isBinary = false)
    {
        string logMsg = msg;
        // Any message containing a "token" key, such as the reconnect-login request, is logged as
        // a placeholder and never in full.
        if (logMsg != null && logMsg.Contains("\"token\""))
        {
            logMsg = "<message with token>";
        }
        Debug.Log("Send : " + logMsg);

        try
        {
            if (isBinary)
            {
                // Binary mode encodes the string with the platform default encoding, not a fixed
                // one.
                byte[] encodedMsg = Encoding.Default.GetBytes(msg);
                WsNetPlugin.SendBinaryMessageToServer(encodedMsg);
            }
            else
            {
                WsNetPlugin.SendStringMessageToServer(msg);
            }
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError("Send Fail|" + e);
        }
    }

    /// <summary>
    /// Set while a reconnect-login request waits for its answer. It is cleared by
    /// ClearSendingState, by the timeout in _Tick, or on reaching the login state.
    /// </summary>
    private static bool isSending = false;

    #endregion


    public static void _Tick()
    {
        WsNetPlugin.Tick();

        // While waiting for the reconnect-login answer outside the login state, every later step
        // is skipped, including heartbeats and retries. The send timestamp is held at the current
        // time, so the next heartbeat waits a full interval afterwards. If no one clears the flag
        // within 3 seconds, the client returns to the login state.
        if (isSending)
        {
            lastSendHeartBeatTime = Time.realtimeSinceStartup;
            if (MainRoot.GetCurGameState() != "CStateLogin")
            {
                if (Time.realtimeSinceStartup > reconnectShadowOutTime)
                {
                    Debug.LogError("goToLogin:" + reconnectShadowOutTime + ":" + Time.realtimeSinceStartup);
                    isSending = false;
                    MLPanelMgr.Close(MLPanelMgr.Loading);
                    MainRoot.ChangeCtrl("CStateLogin",false);
                }
                return;
            }
            else
            {
                isSending = false;
            }

        }

        if (mIsReconnecting)
        {
            // Retries every 3 seconds until connected. Once the counter passes 2, the client
            // returns to login and the reason text is stored for the login page.
            if (GetNetStatus() != NetConnectStatus.enConnectStatus_Connected && Time.realtimeSinceStartup > myReconnectInterval)
            {
                myReconnectInterval = Time.realtimeSinceStartup + 3;
                if (myReconnectTime > 2)
                {
                    if (MainRoot.GetCurGameState() != "CStateLogin")
                    {
                        MLPanelMgr.Close(MLPanelMgr.Loading);
                        LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_RECONNECT_FAIL_TO_LOGIN_PAGE);
                        MainRoot.ChangeCtrl("CStateLogin",false);
                    }
                }
                else
                {
                    myReconnectTime++;
                    ConnService();
                    return;
                }
            }
        }
        else
        {
            // 登录状态下断开了: 每隔 reconnect_interval 再连一次
            if (MainRoot.GetCurGameState() == "CStateLogin" && GetNetStatus() == NetConnectStatus.enConnectStatus_DisConnected && Time.realtimeSinceStartup > myReconnectInterval)
            {
                myReconnectInterval = Time.realtimeSinceStartup + reconnect_interval;
                ConnService();
                return;
            }
            // Example: if the last message arrived at 100.0, a tick at 105.1 shows the loading
            // page and starts a reconnect with an immediate attempt.
            if (lastGetHeartBeatTime > 0 && Time.realtimeSinceStartup > lastGetHeartBeatTime + 5 && MainRoot.GetCurGameState() != "CStateLogin")
            {
                if (MLPanelMgr.GetCurActivePageKey() != MLPanelMgr.Loading)
                {
                    MLPanelMgr.Show(MLPanelMgr.Loading, false);
                }
                Debug.Log("lastGetHeartBeatTime" + lastGetHeartBeatTime + ":" + Time.realtimeSinceStartup);
                StartReconnect(true);
                return;
            }
            // With the link up, a heartbeat goes out every 2.5 seconds, for example at 10.0, then
            // at the first tick after 12.5.
            if (GetNetStatus() == NetConnectStatus.enConnectStatus_Connected && Time.realtimeSinceStartup > lastSendHeartBeatTime + send_heartbeat_interval)
            {
                lastSendHeartBeatTime = Time.realtimeSinceStartup;
                SendHeartBeat();
            }
        }
    }

    public static void SendReconnectLogin()
    {
        Debug.LogError("SendReconnectLogin" + Time.realtimeSinceStartup);
        CS_CMD_RECONNECT_LOGIN bodyctrl = new CS_CMD_RECONNECT_LOGIN();
        bodyctrl.cmd = (int)ProtoIndexes.CS_CMD_RECONNECT_LOGIN;
        bodyctrl.body = new CS_CMD_RECONNECT_LOGIN_body();
        bodyctrl.body.gameid = "4";
        bodyctrl.body.playerId = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id;
        bodyctrl.body.token = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().token;
        string askdata = JsonUtility.ToJson(bodyctrl);
        // Arms the wait that _Tick checks. If no answer clears isSending by 3 seconds from now,
        // the client is sent back to login.
        isSending = true;
        lastSendHeartBeatTime = Time.realtimeSinceStartup;
        reconnectShadowOutTime = Time.realtimeSinceStartup + 3f;
        Send(askdata);
    }


    public static void SendHeartBeat()
    {
        CS_HEARTBEAT hb = new CS_HEARTBEAT();
        hb.cmd = (int)ProtoIndexes.HEARTBEAT;
        int logicType = -1;
        // The login state always reports -1000. Otherwise the first live game root found in this
        // fixed order gives the sequence, then the registered getter, and -1 if none applies.
        if (MainRoot.GetCurGameState() == "CStateLogin")
        {
            logicType = -1000;
        }
        else if (UIGame4Root.GetInstance() != null)
        {
            logicType = UIGame4Root.GetInstance().LogicSeq;
        }
        else if (UIGame5Root.GetInstance() != null)
        {
            logicType = UIGame5Root.GetInstance().LogicSeq;
        }
        else if (UIGame6Root.GetInstance() != null)
        {
            logicType = UIGame6Root.GetInstance().LogicSeq;
        }
        else if (Game7.UIGame7Root.Instance != null)
        {
            logicType = Game7.UIGame7Root.Instance.LogicSeq;
        }
        else if (UIGame8Root.GetInstance() != null)
        {
            logicType = UIGame8Root.GetInstance().LogicSeq;
        }
        else if (UIGame9Root.GetInstance() != null)
        {
            logicType = UIGame9Root.GetInstance().LogicSeq;
        }
        else if (UIGame10Root.GetInstance() != null)
        {
            logicType = UIGame10Root.GetInstance().LogicSeq;
        }
        else if (UIGame11Root.GetInstance() != null)
        {
            logicType = UIGame11Root.GetInstance().LogicSeq;
        }
        else if (Game12.UIGame12Root.GetInstance() != null)
        {
            logicType = Game12.UIGame12Root.GetInstance().LogicSeq;
        }
        else if (Game13.UIGame13Root.GetInstance() != null)
        {
            logicType = Game13.UIGame13Root.GetInstance().LogicSeq;
        }
        else if (UIGame14Root.GetInstance() != null)
        {
            logicType = UIGame14Root.GetInstance().LogicSeq;
        }
        else if (Evrolia.UIGame17Root.GetInstance() != null)
        {
            logicType = Evrolia.UIGame17Root.GetInstance().LogicSeq;
        }
        else if (Game18.UIGame18Root.GetInstance() != null)
        {
            logicType = Game18.UIGame18Root.GetInstance().LogicSeq;
        }
        else if (Game19.UIGame19Root.Instance != null)
        {
            logicType = Game19.UIGame19Root.Instance.ism_iGameSeqIDModel;
        }
        else if (Game20.UIGame20Root.GetInstance() != null)
        {
            logicType = Game20.UIGame20Root.GetInstance().LogicSeq;
        }
        else if (Game21.UIGame21Root.Instance != null)
        {
            logicType = Game21.UIGame21Root.Instance.NetLogicSeq;
        }
        else if (UIGame25Root.GetInstance() != null)
        {
            logicType = UIGame25Root.GetInstance().LogicSeq;
        }
        else if(UIGame30Root.GetInstance() != null) {
            logicType = UIGame30Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame40Root.GetInstance() != null) {
            logicType = UIGame40Root.GetInstance().LogicSeq;
        }
        else if (RootForPointGame.GetInstance() != null) {
            logicType = RootForPointGame.GetInstance().LogicSeq;
        }
        else if (mActiveSeqGetter != null)
        {
            logicType = mActiveSeqGetter();
        }
        else {
            logicType = -1;
        }
        hb.logicSeq = logicType;
        // Reports 1 only in the CStateGame state; home and login report 0.
        hb.isInRoom = MainRoot.GetCurGameState() == "CStateGame" ? 1 : 0;
        Debug.LogError("heartBeatLogicSeq:" + hb.logicSeq + UIGame4Root.GetInstance());
    
        string askdata = JsonUtility.ToJson(hb);
        Send(askdata);
    }
    public static string GetFromBaseString(Encoding encoding, string data)
    {
        string result = string.Empty;
        // Invalid Base64 throws here, outside the try. Only a failure while decoding the bytes is
        // swallowed, and the result is then empty.
        var encodedDataAsBytes = Convert.FromBase64String(data);
        try
        {
            result = encoding.GetString(encodedDataAsBytes);
        }
        catch
        {
        }


        return result;
    }
    public static void SendSceneRevert()
    {
        CS_CMD_REVERT_GAME hb = new CS_CMD_REVERT_GAME();
        hb.cmd = (int)ProtoIndexes.CS_CMD_REVERT_GAME;

        string askdata = JsonUtility.ToJson(hb);
        Send(askdata);
    }
    public static void SetIsShowLog()
    {
        // Toggles whether incoming string messages are ignored. StartReconnect always turns it
        // off.
        _isRunTestNet = !_isRunTestNet;
    }
    public static void SetLastGetHeartBeatTime()
    {
        // Restarts the five-second silence window in _Tick without any message arriving.
        lastGetHeartBeatTime = Time.realtimeSinceStartup;
    }

    public static void SetLastSendHeartBeatTime(float time)
    {
        lastSendHeartBeatTime = time;
    }

    public static void ClearSendingState()
    {
        // Ends the reconnect-login wait, so _Tick resumes its normal heartbeat and retry steps on
        // the next tick.
        isSending = false;
    }
}
