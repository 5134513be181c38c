/*
 * Works out which build variant is running from the application identifier, turns it into static
 * skin and layout flags, and handles the account side of the socket protocol: registration, login,
 * game and server lists, the current-room query and the ad URL. Requests are built as ClientProto
 * objects, serialized with JsonUtility and sent through WsNetMgr. Replies arrive at the Rsp
 * handlers, which Init registers and OnDestroy removes. The variant is looked up lazily on the
 * first read of LoginState and cached in a static, so every flag check shares one lookup. Wait
 * panels opened by the senders are closed by the matching reply handlers.
 */
using System;
using System.Diagnostics;

using UnityEngine;
using UnityEngine.UI;

using Debug = UnityEngine.Debug;

public sealed partial class LoginManager : LMMonoSingleton<LoginManager>
{
	/// <summary>
	/// Variant detected from the bundle identifier. Huanpi values are the index into
	/// NORMAL_APP_HUAN_ID plus one, so the value depends on position and not on the suffix in the
	/// name. For example, index 16 gives 17, which is Huanpi_11_COPY, and index 17 gives 18, which
	/// is Huanpi_17. None is the int.MinValue "not yet detected" sentinel, and End bounds the range
	/// that IsHuanpiApp accepts.
	/// </summary>
	private enum LoginHuanpi
		{
			None = int.MinValue,

            Normal_Live = -1,

			Normal = 0,

			Huanpi_1 = 1,

			Huanpi_2 = 2,

			Huanpi_3 = 3,

			Huanpi_4 = 4,

			Huanpi_5 = 5,

			Huanpi_6 = 6,

			Huanpi_7 = 7,

			Huanpi_8 = 8,

			Huanpi_9 = 9,

			Huanpi_10 = 10,

			Huanpi_11 = 11,

			Huanpi_12 = 12,

			Huanpi_13 = 13,

			Huanpi_14 = 14,

			Huanpi_15 = 15,

			Huanpi_16 = 16,

			Huanpi_11_COPY = 17,

			Huanpi_17 = 18,

			Huanpi_18 = 19,

			Huanpi_19 = 20,

			Huanpi_20 = 21,

			Huanpi_21 = 22,

			Huanpi_22 = 23,
			
			Huanpi_23 = 24,
			
			Huanpi_24 = 25,

			End
		}
	/// <summary>
	/// Static flags written by Init from the detected variant and read elsewhere as global
	/// switches; they hold their defaults until Init runs.
	/// </summary>
	public static bool IsSkin5 = false;

	public  static bool IsSkin6 = false;

	public static bool IsVerticalMode = false;

	public static bool IsSkin12 = false;

	public static bool IsSkin11 = false;

	public static bool IsBankRequireRule = true;

	public static bool IsOpenDomino = false; // 是否开启多米诺骨牌

	public static bool IsOpen7Poker = false; // 是否开启7公

	public static bool isGetAdUrl = false;

	public static bool isDuoMiNo = false;

	/// <summary>
	/// Sent as the client version in both the login and register requests.
	/// </summary>
	public static int version = 220;
	public static bool isDownLoadFromWebSite = true;

	/// <summary>
	/// CheckAppHuanpiName tests these identifiers first. The first entry is also the fallback id
	/// and the id that Windows players report to the server.
	/// </summary>
	public static string[] NORMAL_APP_ID = {
		"com.psnwer.nsp",
	};

    public static string NORMAL_APP_LIVE_ID = "com.CalriTia.THGameLive";

	/// <summary>
	/// Each entry is a comma-separated group of identifiers, and a match on any member selects the
	/// state 1 + the entry's index. The group's first member becomes sAppID. Inserting or
	/// reordering entries shifts every later state and so changes which Is* checks in Init and
	/// RspGameList fire.
	/// </summary>
	private static string[] NORMAL_APP_HUAN_ID = {
		"com.spi.soer,com.qlxq.lxgk,com.fixbig.fix,com.fixbig.fix2",
		"com.cjscm.bcwo,com.hunsan.pr,com.erskin.er,com.erskin.er2",
		"com.acpae.oer,com.haixing.bucuo,com.haixing.bucuo2",
		"com.mamin.sgcba,com.puset.bli,com.shangpin.hong,com.shangpin.hong2",
		"com.tangkas.eig,com.tangkas.eig2",
		"com.kuafen.ideb,com.fengkuang.bbb,com.fengkuang.bbb2",
		"com.sqq.be4,com.verydd.nnn,com.verydd.nnn2",
		"com.eighter.eiger,com.eighter.eiger2",
		"com.giu.lakg,com.ggg.hong,com.ggg.hong2",
		"com.chidouzi.chi,com.chidouzi.chi2",
		"com.huifeng.sss",
		"com.sonyoutu.bbd2222",
		"com.pabu.dsfz,com.sgp.swd,com.sgp.swd2",
		"com.willfine.fun,com.willfine.fun2",
		"com.roul.ette,com.roul.tte",
		"com.sixten.spl,com.sixten.spl2",
		"com.sonyoutu.bbd",
		"com.svtm.fegw,com.svtm.fegw2",
		"com.edwcs.fced,com.edwcs.fced2",
		"net.hawkeagle.game,com.ndcb.fgcw,com.ndcb.fgcw2",
		"com.ttneg.fxg,com.ttneg.fxg2",
		"net.games.mkv,com.dssg.cceg,com.dssg.cceg2",
		"com.wtgtc.hgtc,com.wttc.hghs,com.wttc.hghs2",
		"com.ecwt.begc,com.ecwt.begc2",
        "com.wtca.gctw,com.wtca.gctw2",
	};

	/// <summary>
	/// Filled as a side effect of CheckAppHuanpiName, so it is empty until LoginState has been read
	/// once.
	/// </summary>
	private static string sAppID = string.Empty;

	private static LoginManager.LoginHuanpi mLoginState = LoginHuanpi.None;

	/// <summary>
	/// Not read or written by the code shown here.
	/// </summary>
	private static bool mbHandle = false;

	public ClientProto.AccountBaseInfo mAccountBaseInfo;

	public ClientProto.SC_CMD_GAMELIST_body mGameListBody;

	public ClientProto.SC_CMD_SERVERLIST_body mServerListBody;

    public string mBackLoginReason = string.Empty;

	/// <summary>
	/// Defaults to true until a successful login reply overwrites it, so NeedUpdateToken and
	/// RspGameList see true before login.
	/// </summary>
	private bool mbShowCashier = true;

	private bool mbShowChat = false;

	private bool mbShowChat_game5 = false;

    public bool isChips
    {
        get; private set;
    }

	private bool mNoCashierLogin = true;

	internal bool isNeedAutoLogin
	{
		get; private set;
	}

	private string userAccount
	{
		get;set;
	}

	private string userPassword
	{
		get;set;
	}

	/// <summary>
	/// Starts at -1 so OnApplicationFocus ignores focus events that arrive before the first Update
	/// has stored a real time.
	/// </summary>
	public  float focusTime = -1;

	/// <summary>
	/// Set only from the "329" login failure reply and opened by OnOpenWebSiteUrl.
	/// </summary>
	private string gameDownURL = string.Empty;

	internal string gameUpdateURL
	{
		get
		{
			return gameDownURL;
		}
	}

	/// <summary>
	/// Overwritten by every login reply, whether or not the login succeeded.
	/// </summary>
	internal string gameDownLoadURL
	{
		get; set;
	}

	public AudioClip youxibeijing
	{
		get; private set;
	}

	public AudioClip tingzhixiazhu
	{
		get; private set;
	}

	public int[] showChips
    {
        get; private set;
    }

    internal int[] showNew
    {
        get; private set;
    }

    internal int centerGameId
    {
        get; private set;
    }

    /// <summary>
    /// Not read or written by the code shown here.
    /// </summary>
    internal bool NeedAdPage;

    internal bool needAD
    {
        get; private set;
    }

    /// <summary>
    /// Runs the detection only while the cache still holds None. CheckAppHuanpiName always falls
    /// back to Normal, so after the first read this returns the cached value.
    /// </summary>
    private static LoginManager.LoginHuanpi LoginState
    {
        get
        {
            if (LoginManager.mLoginState == LoginManager.LoginHuanpi.None)
            {
                LoginManager.mLoginState = LoginManager.CheckAppHuanpiName();
            }
            return LoginManager.mLoginState;
        }
    }

    public string AppID
    {
        get
        {
            // Reading LoginState here also triggers detection, which is what fills sAppID before
            // it is returned.
            if (LoginManager.LoginState != LoginManager.LoginHuanpi.None)
            {
                return LoginManager.sAppID;
            }
            return string.Empty;
        }
    }

    public bool IsHuanpiApp
    {
        get
        {
            // True for values 1 through 25, that is, every state reached from a NORMAL_APP_HUAN_ID
            // match.
            if (LoginState >= LoginHuanpi.Huanpi_1 && LoginState < LoginHuanpi.End)
            {
                return true;
            }
            return false;
        }
    }

    public bool IsNormalFirstApp
    {
        get
        {
            return IsNormalFirst();
        }
    }

    /// <summary>
    /// Checks in a fixed priority: an exact NORMAL_APP_ID match gives Normal, then the live id
    /// gives Normal_Live, then a group match gives 1 + index, and anything else defaults to Normal
    /// with the first normal id. For example, an identifier equal to the second member of entry 4
    /// yields Huanpi_5, and sAppID becomes that entry's first member.
    /// </summary>
    private static LoginManager.LoginHuanpi CheckAppHuanpiName()
	{
		LoginManager.LoginHuanpi loginHuanpi = LoginManager.LoginHuanpi.None;
		string identifier = Application.identifier;
		for (int i = 0; i < LoginManager.NORMAL_APP_ID.Length; i++)
		{
			if (identifier.CompareTo(LoginManager.NORMAL_APP_ID[i]) == 0)
			{
				loginHuanpi = LoginManager.LoginHuanpi.Normal;
				LoginManager.sAppID = LoginManager.NORMAL_APP_ID[i];
				break;
			}
		}
        if (loginHuanpi == LoginManager.LoginHuanpi.None && identifier.CompareTo(LoginManager.NORMAL_APP_LIVE_ID) == 0)
        {
            loginHuanpi = LoginManager.LoginHuanpi.Normal_Live;
            LoginManager.sAppID = LoginManager.NORMAL_APP_LIVE_ID;
        }
        if (loginHuanpi == LoginManager.LoginHuanpi.None && LoginManager.NORMAL_APP_HUAN_ID != null)
		{
			int num = Array.FindIndex<string>(LoginManager.NORMAL_APP_HUAN_ID, (string state) => LoginManager.CheckStrIsHuanpiFix(state));
			// FindIndex returns -1 when no group matches, and this range check keeps that case out
			// of the enum cast.
			if (0 <= num && num < LoginManager.NORMAL_APP_HUAN_ID.Length)
			{
				loginHuanpi = (LoginManager.LoginHuanpi)(1 + num);
				LoginManager.sAppID = LoginManager.NORMAL_APP_HUAN_ID[num].Split(new char[]
				{
					','
				})[0];
			}
		}
		if (loginHuanpi == LoginManager.LoginHuanpi.None)
		{
			loginHuanpi = LoginManager.LoginHuanpi.Normal;
			LoginManager.sAppID = LoginManager.NORMAL_APP_ID[0];
		}
		UnityEngine.Debug.Log("------get huanpi name is :::::  " + (int)loginHuanpi + " " + loginHuanpi.ToString());
		return loginHuanpi;
	}

	/// <summary>
	/// Splits a NORMAL_APP_HUAN_ID entry on commas and reports whether any piece equals the running
	/// identifier exactly (CompareTo returning 0).
	/// </summary>
	private static bool CheckStrIsHuanpiFix(string checkStr)
	{
		string[] array = checkStr.Split(new char[]
		{
			','
		});
		if (array == null)
		{
			return false;
		}
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i].CompareTo(Application.identifier) == 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Each of these predicates compares the cached LoginState with one enum value; Init and
	/// RspGameList combine them to pick layout and routing.
	/// </summary>
	private static bool IsGetNoAD()
	{
		return LoginManager.LoginState == LoginManager.LoginHuanpi.Huanpi_5;
	}

	private static bool IsReceRegex()
	{
		return LoginManager.LoginState == LoginManager.LoginHuanpi.Huanpi_6;
	}

	private static bool IsBlackVIP()
	{
		return LoginManager.LoginState == LoginManager.LoginHuanpi.Huanpi_11;
	}

	private static bool IsNormalFirst()
	{
		return LoginManager.LoginState == LoginManager.LoginHuanpi.Huanpi_11_COPY;
	}

	private static bool IsNoAdFirst()
	{
		return LoginManager.LoginState == LoginManager.LoginHuanpi.Huanpi_12;
	}

	private static bool IsLarge()
	{
		return LoginManager.LoginState == LoginManager.LoginHuanpi.Huanpi_15;
	}

	private static bool IsVietnamese()
	{
		return LoginManager.LoginState == LoginManager.LoginHuanpi.Huanpi_16;
	}

	public static bool IsThai()
	{
		return LoginManager.LoginState == LoginManager.LoginHuanpi.Huanpi_22;
	}

	/// <summary>
	/// Clears the cached account data and the stored credentials, so RspRegAccount must follow a
	/// RegAccount call made after Init. It then registers the reply handlers and derives the static
	/// skin flags from the detected state.
	/// </summary>
	public void Init()
	{
		this.userAccount = null;
		this.userPassword = null;
		mAccountBaseInfo = null;
		mGameListBody = null;
		mServerListBody = null;
        RegiestCmd();
        LoginManager.IsSkin5 = IsGetNoAD();
        LoginManager.IsSkin6 = IsReceRegex();
        if (IsGetNoAD() || IsReceRegex() || IsNoAdFirst() || IsLarge() || IsVietnamese())
        {
            LoginManager.IsVerticalMode = true;
        }
        else
        {
            LoginManager.IsVerticalMode = false;
        }
        // This assignment comes after the if/else, so IsVerticalMode ends up true whatever the
        // branch above set.
        IsVerticalMode = true;
        if (IsNoAdFirst())
        {
            LoginManager.IsSkin12 = true;
        }
        else
        {
            LoginManager.IsSkin12 = false;
        }
        if (IsBlackVIP())
        {
            LoginManager.IsSkin11 = true;
        }
        else
        {
            LoginManager.IsSkin11 = false;
        }
        IsBankRequireRule = true;
        // Values 18 to 25 are Huanpi_17 through Huanpi_24, the last eight groups of
        // NORMAL_APP_HUAN_ID.
        if (((int)LoginManager.LoginState >= 18) & ((int)LoginManager.LoginState <= 25))
        {
            this.needAD = true;
        }
		else
		{
            this.needAD = false;
        }
	}

    /// <summary>
    /// Records the real time every frame. After a pause, OnApplicationFocus compares the current
    /// time with this value to measure how long frames stopped running.
    /// </summary>
    private void Update() {
        this.focusTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Removes the same method delegates that RegiestCmd added, so a destroyed instance stops
    /// receiving replies.
    /// </summary>
    void OnDestroy()
	{
        UnRegiestCmd();
	}

    /// <summary>
    /// Dereferences mAccountBaseInfo, so it needs a successful login reply first; before that the
    /// field is null after Init.
    /// </summary>
    public void SetTwoCoin(long _twoCoin)
    {
        Debug.LogError("SetAllCoin:" + _twoCoin);
        mAccountBaseInfo.coin = _twoCoin;
    }

    public ClientProto.AccountBaseInfo GetAccountBaseInfo()
    {
        return mAccountBaseInfo;
    }

    public ClientProto.SC_CMD_GAMELIST_body GetGameListBody()
    {
        return mGameListBody;
    }

    public ClientProto.SC_CMD_SERVERLIST_body GetServerListBody()
    {
        return mServerListBody;
    }

    public bool IsShowCashier()
    {
        return mbShowCashier;
    }

    public bool IsShowChat()
    {
        return mbShowChat;
    }

    public bool IsShowChat_game5()
    {
        return mbShowChat_game5;
    }

    public bool IsNoCashierLogin()
    {
        return mNoCashierLogin;
    }

    /// <summary>
    /// Marks the session as logged in and switches to the home state. It then sends a current-room
    /// query for game "4", whose reply can send the player straight back into a room.
    /// </summary>
    public void OpenHomePage()
    {
        GameManager.GetInstance().SetIsLogin(true);
        GameManager.GetInstance().SetCurFunc(GameFunc.enFunc_Default);
        MainRoot.ChangeCtrl("CStateHome", false);
        LoginManager.GetInstance().CheckCurrentFixRoom("4");
    }

    #region Netword CMD Section

    /// <summary>
    /// Each command id maps to one handler. The add and remove lists must stay in step, or handlers
    /// outlive the object.
    /// </summary>
    private void RegiestCmd()
    {
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_REGISTER, RspRegAccount);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_LOGIN, RspLoginAccount);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_GAMELIST, RspGameList);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_SERVERLIST, RspServerList);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_QUERY_CURRENTFIXROOM, RspSelectRoom);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_ASSET_CHG, RspClear);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_GET_URL_AD, RspGetAdUrl);
    }

    private void UnRegiestCmd()
    {
        WsNetMgr.UnRegisterResponseListener(ProtoIndexes.CMD_REGISTER, RspRegAccount);
        WsNetMgr.UnRegisterResponseListener(ProtoIndexes.CMD_LOGIN, RspLoginAccount);
        WsNetMgr.UnRegisterResponseListener(ProtoIndexes.CMD_GAMELIST, RspGameList);
        WsNetMgr.UnRegisterResponseListener(ProtoIndexes.CMD_SERVERLIST, RspServerList);
        WsNetMgr.UnRegisterResponseListener(ProtoIndexes.CMD_QUERY_CURRENTFIXROOM, RspSelectRoom);
        WsNetMgr.UnRegisterResponseListener(ProtoIndexes.CMD_ASSET_CHG, RspClear);
        WsNetMgr.UnRegisterResponseListener(ProtoIndexes.CMD_GET_URL_AD, RspGetAdUrl);
    }

    #region Recv Handle

    /// <summary>
    /// Closes the LoginWait panel opened by RegAccount before any other step, so the panel goes
    /// away even when the packet is null.
    /// </summary>
    private void RspRegAccount(ShadowInfo nk_pPack)
    {
        MLPanelMgr.Close(MLPanelMgr.LoginWait);

        if (nk_pPack != null)
        {
            ClientProto.SC_CMD_REGISTER regRes = nk_pPack.Parse<ClientProto.SC_CMD_REGISTER>();

            if (regRes.body.result)
            {
                GameObject go = MLPanelMgr.Show(MLPanelMgr.Tips, false);
                if (go != null)
                {
                    UITipsPage tipPage = go.GetComponent<UITipsPage>();
                    if (tipPage != null)
                    {
                        tipPage.ShowTips(LocManager.GetInstance().GetString(LocKey.KEY_REGISTER_SUCCESS), 1.0f);
                    }
                }

                MLPanelMgr.Close(MLPanelMgr.Register);

                // Saves the credentials kept by RegAccount, not values from the reply, so these
                // are exactly what the user submitted.
                PlayerPrefs.SetString(GameConst.kLoginAccountKey, userAccount);
                PlayerPrefs.SetString(GameConst.kLoginAccountPWD, userPassword);
                UILoginPage.GetInstance().AfterRegAccount(userAccount, userPassword);

                UILoginPage.GetInstance().AfterRegAccount();
            }
            else
            {
                GameManager.ShowMessage(regRes.body.errmsg, GameManager.MessageType.enType_Box, string.Empty);
            }
        }
    }

    /// <summary>
    /// Parses mString as JSON. On success it copies the account data and the display switches, and
    /// leaves LoginWait open for a later handler such as RspGameList to close. On failure it closes
    /// LoginWait and shows an error.
    /// </summary>
    private void RspLoginAccount(ShadowInfo nk_pPack)
    {
        if (nk_pPack != null)
        {
            ClientProto.SC_CMD_LOGIN loginRes = JsonUtility.FromJson<ClientProto.SC_CMD_LOGIN>(nk_pPack.mString);

            gameDownLoadURL = loginRes.body.gameDownloadUrlBase;

            if (loginRes.body.result)
            {
                mAccountBaseInfo = loginRes.body.data;
                mbShowCashier = loginRes.body.isShowCashier;
                mbShowChat = loginRes.body.isShowChat;
                mbShowChat_game5 = loginRes.body.isShowChat_game5;
                showChips = loginRes.body.gameId;
                isChips = loginRes.body.isChips;
                showNew = loginRes.body.newIconGameId;
                centerGameId = loginRes.body.centerGameId;
                PlayerPrefs.SetString(GameConst.kHomePageName, loginRes.body.logoUrl);
                // The home page source is chosen by isChips: the website when it is true and the
                // server otherwise. The logo URL from the reply is stored alongside it.
                PlayerPrefs.SetInt(GameConst.kHomefPageFrom, isChips ? GameConst.HomePageFromWebSite : GameConst.HomePageFromServer);
            }
            else
            {
                MLPanelMgr.Close(MLPanelMgr.LoginWait);
                GameObject go = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
                if (go != null)
                {
                    UIMessageBoxPage msgPage = go.GetComponent<UIMessageBoxPage>();
                    if (msgPage != null)
                    {
                        // For errmsg "329" the message box stays open with the version-is-old
                        // text, and its OK callback opens the stored updateUrl. Every other error
                        // closes the box and goes through GameManager.ShowMessage instead.
                        if (loginRes.body.errmsg == "329")
                        {
                            Debug.LogError("loginRes.body.updateUrl:" + loginRes.body.updateUrl);
                            gameDownURL = loginRes.body.updateUrl;
                            msgPage.ShowMessageBox(MessageBoxType.enMessageBoxType_OK, LocManager.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE),
                                                  LocManager.GetInstance().GetString(LocKey.KEY_VERSION_IS_OLD), OnOpenWebSiteUrl);
                        }
                        else
                        {
                            MLPanelMgr.Close(MLPanelMgr.MessageBox);
                            GameManager.ShowMessage(loginRes.body.errmsg, GameManager.MessageType.enType_Box, string.Empty);
                        }
                    }
                }

                Debug.LogError("Login Account Failed !!! Error Msg : " + loginRes.body.errmsg);
            }
        }
    }

	/// <summary>
	/// Closes the Wait panel opened by ReqAd and marks the ad request as answered even when nothing
	/// is shown. The UrlAds panel opens only when isShow is true and the url is non-empty.
	/// </summary>
	private void RspGetAdUrl(ShadowInfo nk_pPack){
		MLPanelMgr.Close(MLPanelMgr.Wait);
		if (nk_pPack != null) {
			ClientProto.SC_GET_URL_AD loginRes = JsonUtility.FromJson<ClientProto.SC_GET_URL_AD>(nk_pPack.mString);
			LoginManager.isGetAdUrl = true;
			if (loginRes.isShow && loginRes.url != null && loginRes.url != string.Empty) {
				GameObject go=MLPanelMgr.Show(MLPanelMgr.UrlAds, false);
				if(go!=null)
				{
					go.GetComponent<UIUrlAds>().MShowURLAds (loginRes.url);
				}

			}
		}

	}

	/// <summary>
	/// After storing the game list it routes in order. With the cashier hidden, or in the live app
	/// on a non-Windows player, it goes to CStateGame when IsHotRestart() is non-null and to the
	/// home page otherwise. Next, isChips or one of the listed skin states opens the home page, and
	/// anything else shows the announcement page with a null message.
	/// </summary>
	private void RspGameList(ShadowInfo nk_pPack)
    { 
		MLPanelMgr.Close(MLPanelMgr.Wait);

        if (nk_pPack != null)
        {
            ClientProto.SC_CMD_GAMELIST gameRes = JsonUtility.FromJson<ClientProto.SC_CMD_GAMELIST>(nk_pPack.mString);

            if (gameRes != null)
            {
                // LoginWait is closed only when the reply parses; a null parse leaves it open and
                // only logs.
                MLPanelMgr.Close(MLPanelMgr.LoginWait);

                mGameListBody = gameRes.body;
                if (IsShowCashier() == false)
                {
                    if (LobbyManager.GetInstance().IsHotRestart() != null)
                    {
                        MainRoot.ChangeCtrl("CStateGame", false);
                    }
                    else
                    {
                        LoginManager.GetInstance().OpenHomePage();
                    }
                }
                else if (Application.identifier == NORMAL_APP_LIVE_ID && Application.platform != RuntimePlatform.WindowsPlayer)
                {
                    if (LobbyManager.GetInstance().IsHotRestart() != null)
                    {
                        MainRoot.ChangeCtrl("CStateGame", false);
                    }
                    else
                    {
                        LoginManager.GetInstance().OpenHomePage();
                    }
                }
                else if (isChips || IsNoAdFirst() || IsBlackVIP() || IsGetNoAD() || IsReceRegex() || IsLarge() || IsVietnamese())
                {
                    LoginManager.GetInstance().OpenHomePage();
                }
                else
                {
                    NetWorkRequestErrorByPopBox(null);
                }
            }
            else
            {
                Debug.LogError("Actor is not create !!!");
            }
        }
    }

	/// <summary>
	/// Only stores the body; nothing here opens or closes a panel for this reply.
	/// </summary>
	private void RspServerList(ShadowInfo nk_pPack)
    {
        if (nk_pPack != null)
        {
            ClientProto.SC_CMD_SERVERLIST serverRes = JsonUtility.FromJson<ClientProto.SC_CMD_SERVERLIST>(nk_pPack.mString);

            if (serverRes != null)
            {
                mServerListBody = serverRes.body;
            }
            else
            {
                Debug.LogError("Actor is not create !!!");
            }
        }
    }

	/// <summary>
	/// Closes the LoginWait opened by CheckCurrentFixRoom. When the reply says the player is still
	/// in a room, it re-enters that game and room through LobbyManager.
	/// </summary>
	private void RspSelectRoom(ShadowInfo nk_pPack)
	{
		    MLPanelMgr.Close(MLPanelMgr.LoginWait);
            if (nk_pPack != null)
             {
                ClientProto.SC_CMD_QUERY_CURRENTFIXROOM SelectedRoom = JsonUtility.FromJson<ClientProto.SC_CMD_QUERY_CURRENTFIXROOM> (nk_pPack.mString);
                 if (SelectedRoom != null && SelectedRoom.body != null && SelectedRoom.body.isInRoom == true)
                 {
                     string gid = SelectedRoom.body.gameid;
                     string rid = SelectedRoom.body.roomid;
                     LobbyManager.GetInstance().SendRoomEnter(gid, rid, -1L);
                 }
            }
    }

	private void RspClear(ShadowInfo nk_pPack)
    {

    }

    #endregion

    #region Send Helper Function

    /// <summary>
    /// Shows the ad page and the LoginWait panel, then sends the login request. The reply is
    /// handled by RspLoginAccount. Windows players send the first normal id instead of
    /// Application.identifier, and media is always "android".
    /// </summary>
    public void LoginAccount(string account, string pwd, bool isLoginTwice = false)
    {
        Debug.LogError("APPiD:" + Application.identifier);
        LobbyManager.GetInstance().ShowAdPage(null);
        MLPanelMgr.Show(MLPanelMgr.LoginWait, false);

        ClientProto.CS_CMD_LOGIN loginReq = new ClientProto.CS_CMD_LOGIN();
        loginReq.cmd = (int)ProtoIndexes.CMD_LOGIN;
        loginReq.body = new ClientProto.CS_CMD_LOGIN_body();
        loginReq.body.account = account;
        loginReq.body.password = pwd;
        loginReq.body.version = version;
        loginReq.body.isLoginTwice = isLoginTwice;
        loginReq.body.deviceToken = Boot.GetInstance().DeviceToken;
        loginReq.body.appId = (Application.platform == RuntimePlatform.WindowsPlayer) ? NORMAL_APP_ID[0] : Application.identifier;
		loginReq.body.website = isDownLoadFromWebSite;
        loginReq.body.media = "android";
		loginReq.body.language = UIDropDown.getCurrentLocalization();
        Debug.LogError("loginReq.body.deviceToken:" + loginReq.body.deviceToken);
		string sendMsg = JsonUtility.ToJson(loginReq);

        WsNetMgr.Send(sendMsg);
    }

    /// <summary>
    /// Keeps account and pwd in the private properties because the register reply does not echo
    /// them, and RspRegAccount saves them on success.
    /// </summary>
    public void RegAccount(string account, string pwd, string email, string phone)
    {
        MLPanelMgr.Show(MLPanelMgr.LoginWait, false);
        userAccount = account;
        userPassword = pwd;

        ClientProto.CS_CMD_REGISTER regReq = new ClientProto.CS_CMD_REGISTER();
        regReq.cmd = (int)ProtoIndexes.CMD_REGISTER;
        regReq.body = new ClientProto.CS_CMD_REGISTER_body();
        regReq.body.account = account;
        regReq.body.password = pwd;
        regReq.body.email = email;
        regReq.body.phone = phone;
		regReq.body.website = isDownLoadFromWebSite;
        regReq.body.appid = (Application.platform == RuntimePlatform.WindowsPlayer) ? NORMAL_APP_ID[0] : Application.identifier;
        regReq.body.version = version;
        regReq.body.media = "android";
		regReq.body.language = UIDropDown.getCurrentLocalization();

        string sendMsg = JsonUtility.ToJson(regReq);

        WsNetMgr.Send(sendMsg);
    }

    /// <summary>
    /// Callback for the version-is-old box; it opens whatever URL the last "329" reply stored.
    /// </summary>
    private void OnOpenWebSiteUrl(MessageBoxResult callback)
    {
        MLPanelMgr.Close(MLPanelMgr.MessageBox);
        Application.OpenURL(gameDownURL);
    }

    private void OnCloseMsgBox(MessageBoxResult callback)
    {
        MLPanelMgr.Close(MLPanelMgr.MessageBox);
    }

    /// <summary>
    /// Opens LoginWait, which stays up until RspSelectRoom arrives.
    /// </summary>
    public void CheckCurrentFixRoom(string gameid)
    {
        MLPanelMgr.Show(MLPanelMgr.LoginWait, false);

        ClientProto.CS_CMD_QUERY_CURRENTFIXROOM querRoom = new ClientProto.CS_CMD_QUERY_CURRENTFIXROOM();
        querRoom.cmd = (int)ProtoIndexes.CMD_QUERY_CURRENTFIXROOM;
        querRoom.body = new ClientProto.CS_CMD_QUERY_CURRENTFIXROOM_body();
        querRoom.body.gameid = gameid;
        string sendMsg = JsonUtility.ToJson(querRoom);
        WsNetMgr.Send(sendMsg);
    }

	/// <summary>
	/// Shows the ad page and the Wait panel, which RspGetAdUrl closes. It sends the same app id
	/// rule as LoginAccount.
	/// </summary>
	public void ReqAd(){
        LobbyManager.GetInstance().ShowAdPage(null);
        MLPanelMgr.Show(MLPanelMgr.Wait, false);
        ClientProto.CS_GET_URL_AD querRoom = new ClientProto.CS_GET_URL_AD();
        querRoom.appId=(Application.platform == RuntimePlatform.WindowsPlayer) ? NORMAL_APP_ID[0] : Application.identifier;
		querRoom.cmd = (int)ProtoIndexes.CMD_GET_URL_AD;
		string sendMsg = JsonUtility.ToJson (querRoom);
		WsNetMgr.Send (sendMsg);
	}

    /// <summary>
    /// Sends the currently selected localization. No listener for a reply to this command is
    /// registered in this class.
    /// </summary>
    public void ReqChangeLanguage()
    {
        ClientProto.CS_LANGUAGE_CHOOSE languageReq = new ClientProto.CS_LANGUAGE_CHOOSE();
        languageReq.cmd = (int)ProtoIndexes.CS_LANGUAGE_CHOOSE;
        languageReq.language = UIDropDown.getCurrentLocalization();
        string sendMsg = JsonUtility.ToJson(languageReq);
        WsNetMgr.Send(sendMsg);
    }

    #endregion

    #endregion

    #region Network Request Error function Section

    /// <summary>
    /// Shows the announcement page and passes msg through unchanged; RspGameList calls it with
    /// null.
    /// </summary>
    private void NetWorkRequestErrorByPopBox(string msg)
    {
        GameObject goLodePage = MLPanelMgr.Show(MLPanelMgr.Announcement, false);
        if (goLodePage != null)
        {
            UIAnnouncementPage AnnouncementPag = goLodePage.GetComponent<UIAnnouncementPage>();
            if (AnnouncementPag != null)
            {
                AnnouncementPag.SetAnnouncementPage(msg);
            }   
        }

    }
        #endregion

    private void OnApplicationFocus(bool hasFocus)
    {
        Debug.LogError("applicationFocus:"+hasFocus+":"+focusTime+":"+Time.realtimeSinceStartup);
        // Acts only on regaining focus, after the first Update has run, when more than 200 seconds
        // passed since the last frame. For example, a last Update at 100 s and a refocus at 350 s
        // gives a gap of 250, so the Wait panel shows unless the current state is CStateLogin.
        if (hasFocus && focusTime > 0 && (Time.realtimeSinceStartup - focusTime) > 200)
        {
            if (MainRoot.GetCurGameState() != "CStateLogin")
            {
                MLPanelMgr.Show(MLPanelMgr.Wait, false);
            }
        }

    }
    /// <summary>
    /// Both branches return mbShowCashier, so the result equals that flag whatever IsNormalFirstApp
    /// says.
    /// </summary>
    public bool NeedUpdateToken()
    {
        if (mbShowCashier && IsNormalFirstApp)
        {
            return true;
        }
        return mbShowCashier;
    }

    /// <summary>
    /// Stores the two clips for other code to read through the youxibeijing and tingzhixiazhu
    /// properties.
    /// </summary>
    public void SetChip(AudioClip audioyou, AudioClip audioting)
	{
		youxibeijing = audioyou;
		tingzhixiazhu = audioting;
	}

}
