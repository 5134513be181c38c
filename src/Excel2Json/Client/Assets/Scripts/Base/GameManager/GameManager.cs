/*
 * Central singleton that holds session state (config and asset bundle data, login flags, user
 * name) and the list of game ids available to the running build. Init starts the localization,
 * login and lobby managers in that order, then picks the available-game list by matching the app's
 * package identifier against NetConfig tables. The static ShowMessage turns a message string into
 * text, closes a box or tip page of the same kind if it is the active page, and opens it again.
 * HaveGame and CheckHaveGame test a gid against the list chosen by Init.
 */
using UnityEngine;

public partial class GameManager : LMMonoSingleton<GameManager>
{

    private JosnConfigData mJosnConfigData;
    public bool mFirstLogin = false;

    public enum
    MessageType
    {
        enType_Box,
        enType_Tip
    }

    private AssetBundleJson mAssetBundleJson;
    private bool m_GameState = true;

    private string m_UserName = "";

    /// <summary>
    /// Set only by SetHaveGame, as a reference to one row of NetConfig.NotNetGame; it stays null
    /// until Init has run.
    /// </summary>
    private string[] mHaveGame;
    private string[] mNotHaveGame;
    private int mLogin = 2;
    public int FBLogin { get=> mLogin; set => mLogin = value; }
    public AssetBundleJson AssetBundleJson
    {
        get => mAssetBundleJson;
        set => mAssetBundleJson = value;
    }

    public JosnConfigData JosnConfigData
    {
        get => mJosnConfigData;
        set => mJosnConfigData = value;
    }

    public bool GameState
    {
        get => m_GameState;
        set => m_GameState = value;
    }

    public bool FirstLogin
    {
        get => mFirstLogin;
        set => mFirstLogin = value;
    }

    public string UserName
    {
        get => m_UserName;
        set => m_UserName = value;
    }

    internal string[] HaveGames
    {
        get => mHaveGame;
    }

    /// <summary>
    /// Localization is started before SetGame, and any message shown later relies on LocManager
    /// being ready.
    /// </summary>
    public void Init()
    {

        LocManager.GetInstance().Init();
        LoginManager.GetInstance().Init();
        LobbyManager.GetInstance().Init();

        SetGame();
    }
    //0 box  1 tip
    public static void ShowMessage(string msg,MessageType type,string title = "")
    {
        // A page of the requested kind that is already the active page is closed first, so the new
        // text replaces it instead of stacking.
        switch (type)
        {
            case MessageType.enType_Box:
                if(MLPanelMgr.GetCurActivePageKey().CompareTo(MLPanelMgr.MessageBox) == 0)
                {
                    MLPanelMgr.Close(MLPanelMgr.MessageBox);
                }
                break;
            case MessageType.enType_Tip:
                if (MLPanelMgr.GetCurActivePageKey().CompareTo(MLPanelMgr.Tips) == 0)
                {
                    MLPanelMgr.Close(MLPanelMgr.Tips);
                }
                break;
            default:
                break;
        }
        // The box heading is always the localized notice title; the title argument is instead
        // prefixed to the message body.
        string strTitle = LocManager.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE);

        string strMessage = string.Empty;
        // "0" gives an empty message, a numeric string is read as a LocKey value (for example "12"
        // looks up key 12), and any other text is shown as given.
        if (msg!="0")
        {
            int cMessage = 0;
            if (int.TryParse(msg, out cMessage))
            {
                strMessage = LocManager.GetInstance().GetString((LocKey)cMessage);
            }
            else
            {
                strMessage = msg;
            }
        }

        if (!string.IsNullOrEmpty(title))
        {
            strMessage = title + strMessage;
        }
        switch (type)
        {
            case MessageType.enType_Box:
                _ShowMessageBox(strTitle, strMessage);
                break;
            case MessageType.enType_Tip:
                ShowTips(strMessage);
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Uses the same resolution as ShowMessage but shows nothing, and gives an empty string for
    /// null or empty input.
    /// </summary>
    public static string GetLocalizeMessage(string msg)
    {
        if (string.IsNullOrEmpty(msg))
        {
            return string.Empty;
        }

        string strMessage = string.Empty;
        if (msg != "0")
        {
            int cMessage = 0;
            if (int.TryParse(msg, out cMessage))
            {
                strMessage = LocManager.GetInstance().GetString((LocKey)cMessage);
            }
            else
            {
                strMessage = msg;
            }
        }
        return strMessage;
    }

    private static void _ShowMessageBox(string title, string message)
    {
        GameObject page = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
        if (page != null)
        {
            UIMessageBoxPage messageBox = page.GetComponent<UIMessageBoxPage>();
            if (messageBox != null)
            {
                // The box has a single OK button, and its close callback closes the MessageBox
                // panel whatever result comes back.
                messageBox.ShowMessageBox(MessageBoxType.enMessageBoxType_OK, title, message, OnMessageBoxClosed);
            }
        }
    }

    private static void OnMessageBoxClosed(MessageBoxResult result)
    {
        MLPanelMgr.Close(MLPanelMgr.MessageBox);
    }

    private static void ShowTips(string message)
    {
        GameObject page = MLPanelMgr.Show(MLPanelMgr.Tips, false);
        if (page != null)
        {
            UITipsPage tips = page.GetComponent<UITipsPage>();
            if (tips != null)
            {
                tips.ShowTips(message, 1f);
            }
        }
    }

    /// <summary>
    /// Takes the row index of the first exact package-name match in GidSwitch, or failing that in
    /// BGidSwitch, and uses it as an index into NotNetGame. An unmatched identifier falls back to
    /// row 0.
    /// </summary>
    private void SetGame()
    {
        string packageName = Application.identifier;
        for (int i = 0; i< NetConfig.GidSwitch.Length; i++)
        {
            if(NetConfig.GidSwitch[i].CompareTo(packageName)==0)
            {
                SetHaveGame(i, NetConfig.NotNetGame);
                return;
            }
        }

        for (int i = 0; i < NetConfig.BGidSwitch.Length; i++)
        {
            if (NetConfig.BGidSwitch[i].CompareTo(packageName) == 0)
            {
                SetHaveGame(i, NetConfig.NotNetGame);
                return;
            }
        }

        for (int i = 0; i < NetConfig.GidSwitch.Length; i++)
        {
            if (NetConfig.GidSwitch[i].CompareTo(packageName) == 0)
            {
                SetHaveGame(i, NetConfig.NotNetGame);
                return;
            }
        }

        for (int i = 0; i < NetConfig.BGidSwitch.Length; i++)
        {
            if (NetConfig.BGidSwitch[i].CompareTo(packageName) == 0)
            {
                SetHaveGame(i, NetConfig.NotNetGame);
                return;
            }
        }

        SetHaveGame(0, NetConfig.NotNetGame);
    }

    /// <summary>
    /// The index must be within ss, so NotNetGame needs at least as many rows as the switch tables
    /// that index into it.
    /// </summary>
    private void SetHaveGame(int index, string[][] ss)
    {
        mHaveGame = ss[index];
    }

    /// <summary>
    /// Requires Init to have run, because mHaveGame is read without a null check.
    /// </summary>
    internal bool HaveGame(string gid)
    {
        bool ret = false;
        for (int i=0;i<mHaveGame.Length;i++)
        {
            if (mHaveGame[i].CompareTo(gid)==0)
            {
                ret = true;
                break;
            }
        }
        Debug.Log("----------------have game --------" + ret);
        return ret;
    }

    /// <summary>
    /// Unlike HaveGame, this returns false instead of failing when no list has been set yet, and it
    /// does not log.
    /// </summary>
    internal bool CheckHaveGame(string gid)
    {
        string[] gg = HaveGames;

        bool ret = false;

        if (gg != null)
        {
            for (int i = 0; i < gg.Length; i++)
            {
                if (gg[i].Equals(gid))
                {
                    ret = true;
                    break;
                }
            }
        }

        return ret;
    }
}
