/*
 * Acts as the app-wide entry object. Awake records the instance and whether the screen is more
 * extreme than 16:9. Start keeps the object across scene loads, initializes the root, sound, game
 * and socket managers, hooks socket connect and disconnect callbacks and Firebase token and
 * message events, and subscribes to topics. Update then ticks the root state and the socket every
 * frame, and retunes every CanvasScaler when the flag from Awake is set. Other members pick skin
 * sprites by a string key, show fetched announcement text and react to connection changes.
 */
#undef ENABLE_LanguageLocalization
using System;
using System.Collections;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using Firebase.Messaging;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class Boot : LMMonoSingleton<Boot>
{
    /// <summary>
    /// Inspector-assigned sprites that GetHuanpi returns when the key is "4".
    /// </summary>
    [Header("Special for textas")]
    [SerializeField]
    private Sprite m_HuanpiBgTexas, m_HuanpiBgTexasV, m_HuanpiTableTexas, m_HuanpiChairTexas;

    /// <summary>
    /// Inspector-assigned sprites that GetHuanpi returns when the key is "5".
    /// </summary>
    [Header("Special for domino")]
    [SerializeField]
    private Sprite m_HuanpiBgDomino, m_HuanpiBgDominoV, m_HuanpiTableDomino5, m_HuanpiTableDomino7;

    /// <summary>
    /// Slot indices into the array GetHuanpi returns; total is the array length, so any new slot
    /// must be declared before total.
    /// </summary>
    internal enum HuanpiType
    {
        bgImg, table0Img, table1Img, chairImg, bgImgV, total
    }

    /// <summary>
    /// Returns a fresh array of length total. "4" fills the bgImg, bgImgV, table0Img and chairImg
    /// slots, "5" fills bgImg, bgImgV, table0Img and table1Img, and any other key leaves every slot
    /// null, so callers must check each entry. A null curGL throws on the Equals call.
    /// </summary>
    internal Sprite[] GetHuanpi(string curGL)
    {
        Sprite[] huanpi = new Sprite[(int)HuanpiType.total];
        if (curGL.Equals("4"))
        {
            huanpi[(int)HuanpiType.bgImg] = m_HuanpiBgTexas;
            huanpi[(int)HuanpiType.bgImgV] = m_HuanpiBgTexasV;
            huanpi[(int)HuanpiType.table0Img] = m_HuanpiTableTexas;
            huanpi[(int)HuanpiType.chairImg] = m_HuanpiChairTexas;
        }
        else if (curGL.Equals("5"))
        {
            huanpi[(int)HuanpiType.bgImg] = m_HuanpiBgDomino;
            huanpi[(int)HuanpiType.bgImgV] = m_HuanpiBgDominoV;
            huanpi[(int)HuanpiType.table0Img] = m_HuanpiTableDomino5;
            huanpi[(int)HuanpiType.table1Img] = m_HuanpiTableDomino7;
        }
        return huanpi;
    }

    /// <summary>
    /// Boot 只适用于用做GameManager, 只做框架级单例模式
    /// </summary>
    private static Boot _install;

    /// <summary>
    /// Set only in Awake; while it is false, AdaptScreenRatio does nothing.
    /// </summary>
    private bool needChangeCanvasScaler = false;

    /// <summary>
    /// Landscape uses a strict &gt; against 16:9 and portrait uses &lt;= against 9:16. For example,
    /// 2436x1125 gives 2.17 &gt; 1.78 and 1125x2436 gives 0.46 &lt;= 0.5625, so both set the flag,
    /// while 1024x768 (1.33) leaves it false.
    /// </summary>
    void Awake()
    {
        _install = this;
        if (Screen.width > Screen.height)
        {
            if ((float)Screen.width / (float)Screen.height > 16f / 9f)
            {
                needChangeCanvasScaler = true;
            }
        }
        else if ((float)Screen.width / (float)Screen.height <= 9f / 16f)
        {
            needChangeCanvasScaler = true;
        }
    }

    /// <summary>
    /// 判断并调整屏幕比例，透明适配——横竖屏切换时调用
    /// Try to fix display ratio probem at run time.
    /// </summary>
    private void AdaptScreenRatio() {
        // Even with the flag set, the scan over all scalers runs only on frames whose count is a
        // multiple of 3.
        if (this.needChangeCanvasScaler){
            if (Time.frameCount%3 != 0){
                return;
            }
            CanvasScaler[] canvasScalers = GameObject.FindObjectsOfType<CanvasScaler>();
            if (canvasScalers == null){
                return;
            }
            // matchWidthOrHeight 0 matches width and 1 matches height. On a landscape screen wider
            // than 16:9, a landscape reference resolution matches height and a portrait one
            // matches width. On other landscape screens, and on portrait screens wider than 9:16,
            // this is reversed. Portrait screens at or below 9:16 match width whatever the
            // reference.
            for (int i = 0; i < canvasScalers.Length; ++i){
                if (Screen.width > Screen.height){
                    // horizontal, for example: 1334 x750, H 18:9, Need set match width and height as 1.
                    if ((float)Screen.width / (float)Screen.height > 16f / 9f){
                        if(canvasScalers[i].referenceResolution.x > canvasScalers[i].referenceResolution.y){
                            if (canvasScalers[i].matchWidthOrHeight != 1){
                                canvasScalers[i].matchWidthOrHeight = 1;
                            }
                        }else{
                            if (canvasScalers[i].matchWidthOrHeight != 0){
                                canvasScalers[i].matchWidthOrHeight = 0;
                            }
                        }
                    }
                    else{
                        if(canvasScalers[i].referenceResolution.x > canvasScalers[i].referenceResolution.y){
                            if (canvasScalers[i].matchWidthOrHeight != 0){
                                canvasScalers[i].matchWidthOrHeight = 0;
                            }
                        }else{
                            if (canvasScalers[i].matchWidthOrHeight != 1){
                                canvasScalers[i].matchWidthOrHeight = 1;
                            }
                        }                        
                    }
                }
                else{
                    //vertical, for example: 750 X 1334, H 18:9, Need set match as  0.
                    if ((float)Screen.width / (float)Screen.height > 9f / 16f){
                        if (canvasScalers[i].referenceResolution.x > canvasScalers[i].referenceResolution.y){
                            if (canvasScalers[i].matchWidthOrHeight != 0){
                                canvasScalers[i].matchWidthOrHeight = 0;
                            }
                        }else{
                            if (canvasScalers[i].matchWidthOrHeight != 1){
                                canvasScalers[i].matchWidthOrHeight = 1;
                            }
                        }                          
                    }
                    else{
                        if (canvasScalers[i].referenceResolution.x > canvasScalers[i].referenceResolution.y){
                            if (canvasScalers[i].matchWidthOrHeight != 0){
                                canvasScalers[i].matchWidthOrHeight = 0;
                            }
                        }else{
                            if (canvasScalers[i].matchWidthOrHeight != 0){
                                canvasScalers[i].matchWidthOrHeight = 0;
                            }   
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Downloads url with the WWW class and yields until it completes. An error is logged, and
    /// success hands the response text to OnGetRequestCallBack.
    /// </summary>
    IEnumerator GetRequest(string url)
    {
        WWW getUrl = new WWW(url);
        yield return getUrl;
        if (getUrl != null && getUrl.isDone)
        {
            if (getUrl.error != null)
            {
                Debug.LogError(getUrl.error);
            }
            else
            {
                OnGetRequestCallBack(getUrl.text);
            }
        }
        else
        {
            Debug.LogError(" postData is null !!! ");
        }
    }

    /// <summary>
    /// Starts two independent requests that run in parallel, so each one that succeeds calls
    /// OnGetRequestCallBack with its own text.
    /// </summary>
    public void GetDeviceIdFromWeb(){
        StartCoroutine(GetRequest("http://203.0.113.10/server.dat"));
        StartCoroutine(GetRequest("http://203.0.113.11/server.dat"));
    }

    void OnGetRequestCallBack(string returnValue)
    {
        // Shows the announcement panel and passes it the text; if the panel or its
        // UIAnnouncementPage component is missing, the text is dropped.
        GameObject page = MLPanelMgr.Show(MLPanelMgr.Announcement, false);
        if (page != null)
        {
            UIAnnouncementPage announcementPage = page.GetComponent<UIAnnouncementPage>();
            if (announcementPage != null)
            {
                announcementPage.SetAnnouncementPage(returnValue);
            }
        }
    }

    private void OnCloseApplication(CloseAppMessage message)
    {
        Debug.Log("关闭应用程序");
        Application.Quit();
    }

    /// <summary>
    /// Holds the Firebase registration token once TokenReceiveHandler runs; it stays empty until
    /// then.
    /// </summary>
    private string _deviceToken = string.Empty;

    public string DeviceToken
    {
        get { return _deviceToken; }
        set { _deviceToken = value; }
    }

    void Start()
    {
        Debug.Log("streamingAssetsPath " + Application.streamingAssetsPath);
        Debug.Log("persistentDataPath " + Application.persistentDataPath);
        Debug.LogError("AppID:" + Application.identifier);
        // Keeps the screen awake and the object alive across scene loads before any manager is
        // initialized.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        DontDestroyOnLoad(gameObject);
        MainRoot.Init();
        SoundManager.GetInstance().Init();
        GameManager.GetInstance().Init();
        SetExEquipmentId();
        //长连接心跳
        WsNetMgr.Init();
        // 启动长连接
        WsNetMgr.mOnSocketConnList += OnConnectSuccess;
        WsNetMgr.mOnSocketDisconnList += OnConnectFail;

        FirebaseMessaging.TokenReceived += TokenReceiveHandler;

        FirebaseMessaging.MessageReceived += MessageReceiveHandler;

        // Subscribes to three topics: one for all users, one named by the dot-free app id from
        // GetAppId, and one fixed platform topic.
        FirebaseMessaging.Subscribe("/topics/alluser");
        FirebaseMessaging.Subscribe("/topics/" + GetAppId());
        FirebaseMessaging.Subscribe("/topics/android");
    }

    
    /// <summary>
    /// Stores the new token in _deviceToken, which the DeviceToken property exposes, so the logged
    /// pair shows the same value twice.
    /// </summary>
    public void TokenReceiveHandler(object sender, TokenReceivedEventArgs token)
    {
        _deviceToken = token.Token;
        Debug.LogError("Token:" + token.Token + ":" + Boot.GetInstance().DeviceToken);
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// Returns the instance recorded in Awake, so it is null if called before Boot's Awake runs.
    /// </summary>
    public static Boot GetInstance()
    {
        return _install;
    }

    /// <summary>
    /// 获取当前游戏的AppID号
    /// </summary>
    /// <returns></returns>
    public static string GetAppId()
    {
        // 先将应用识别号的点号去掉
        string idStr = Application.platform == RuntimePlatform.WindowsPlayer ? LoginManager.NORMAL_APP_ID[0] : Application.identifier;
        // Dots are stripped, so "com.example.game" becomes "comexamplegame". The Windows player
        // uses the first entry of LoginManager.NORMAL_APP_ID in place of the application
        // identifier.
        idStr = idStr.Replace(".", string.Empty);
        Debug.LogError("idSTR:" + idStr);
        return idStr;
    }

    public void ConnectToServer(string ip, int port)
    {
        Debug.Log("Begin Connet : " + ip + ":" + port);
        // Passes ip and port to WsNetMgr; the result arrives through OnConnectSuccess or
        // OnConnectFail, registered in Start.
        WsNetMgr.ConnService(ip, port);
    }

    void Update()
    {
        // Ticks the root state and socket every frame, then runs the screen ratio check, which
        // itself acts only every third frame.
        MainRoot.Update();
        WsNetMgr._Tick();
        this.AdaptScreenRatio();
    }

    // 连接服务器失败
    private void OnConnectFail(string reason)
    {
        // Failures while in the login state are ignored here.
        if (MainRoot.GetCurGameState() == "CStateLogin")
        {
            return;
        }
        Debug.Log("Connected Failed : " + reason);
        // When no connection attempt is in progress, shows the message box unless it is already
        // the active page, then retries through the no-argument ConnService.
        if (WsNetMgr.GetNetStatus() != NetConnectStatus.enConnectStatus_Connecting)
        {
            if (MLPanelMgr.GetCurActivePageKey() != MLPanelMgr.MessageBox)
            {
                MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
            }
            WsNetMgr.ConnService();
        }
    }

    // 连接服务器成功
    private void OnConnectSuccess(bool success)
    {
        // At login, a successful connection closes the message box, and the ad request is sent
        // only while LoginManager.isGetAdUrl is false.
        if (success && MainRoot.GetCurGameState() == "CStateLogin")
        {
            MLPanelMgr.Close(MLPanelMgr.MessageBox);
        }
        if (success)
        {
            Debug.Log("Connected Success");
            if (MainRoot.GetCurGameState() == "CStateLogin" && !LoginManager.isGetAdUrl)
            {
                //获取广告内容
                LMMonoSingleton<LoginManager>.GetInstance().ReqAd();
            }
        }
    }

    public void MessageReceiveHandler(object sender, MessageReceivedEventArgs e)
    {
        Debug.LogError("Token:" + e.Message.From);
        // Only a notification with a non-empty body is shown, as a top tip page.
        if (e.Message.Notification != null && e.Message.Notification.Body != null && e.Message.Notification.Body != string.Empty)
        {
            GameObject tips = MLPanelMgr.Show(MLPanelMgr.NotificationTips, false);
            if (tips != null)
            {
                NotificationTopTipsPage tipsPage = tips.GetComponent<NotificationTopTipsPage>();
                tipsPage.showTips(e.Message.Notification.Body);
            }
        }
    }
}
