/*
 * Opens pages by key from prefabs in Resources/UI/Page under one persistent UIRoot canvas. mPages
 * holds at most one live instance per key. mOpenOrder records the keys in the order they were
 * shown, with the most recent last. Show reuses a live instance and brings it to the front. Close
 * destroys the instance and drops the key from both collections. Game pages are reached
 * indirectly: AddGamePage maps a game number and page kind to a key, and ShowGamePage and
 * CloseGamePage resolve that key first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 页面管理: 按 key 从 Resources/UI/Page 加载页面预制体, 挂在 UIRoot 下; 关闭即销毁
/// </summary>
public static class MLPanelMgr
{
    /// <summary>
    /// Each key is both the prefab file name under Resources/UI/Page and the name given to the
    /// instance, which UITipsPage uses to close itself.
    /// </summary>
    public const string Loading = "UILoadingPage";
    public const string Tips = "UITipsPage";
    public const string MessageBox = "UIMessageBoxPage";
    public const string NotificationTips = "NotificationTopTipsPage";
    public const string Busy = "UIBusyPage";
    public const string Wait = "UINetworkPage";
    public const string Login = "UILogin";
    public const string LoginPage = "UILoginPage";
    public const string LoginWait = "UILoginWaitPage";
    public const string Register = "UIRegisterPage";
    public const string UrlAds = "UIUrlAds";
    public const string Announcement = "UIAnnouncementPage";
    public const string Lobby = "UILobbyForVerticalReal";
    public const string InputName = "UIInputNamePage";
    public const string Profile = "UIProfilePage";
    public const string QuickSeat = "UIQuickSeatPage";
    public const string Jackpot = "UIJackpotPage";
    // bank
    public const string Bank = "UIBankPageForVertical";
    public const string BankGartaro = "UIBankGartaroPage";
    public const string BankRecord = "UIBankRecordPage";
    public const string TakeCoin = "UIGame42TakeCoinPage";
    public const string Store = "UIStorePage";
    public const string Tutorial = "UITutorialPage";
    // Joker Poker (30)
    public const string RoomFive = "UIRoomFivePage";
    public const string Game30 = "UIGame30Root";
    public const string Game30History = "UIGame30HistoryPage";
    public const string BetPage = "UIBetPage";
    public const string BackPage = "UIBackPage";
    // roulette (game 7)
    public const string RoulettePage = "UIRoomCasinoRoulettePage";
    public const string Game7Root = "UIGame7Root";
    // game 4 (Texas)
    public const string Game4Root = "UIGame4Root";
    public const string Game4Chat = "UIGame4Chat";
    public const string Game4Profile = "UIGame4ProfilePage";
    // Big Two (game 14)
    public const string Game14Root = "UIGame14Root";
    public const string Game14Profile = "Game14ProfilePage";
    // number games: 12, Sicbo (13), Lottery (40)
    public const string Game12 = "UIGame12Root";
    public const string Game13 = "UIGame13Root";
    public const string Game40 = "UIGame40Root";
    public const string Game40HisBetList = "UIGame40HisBetList";
    public const string LotteryDetails = "UILotteryDetailsPage";
    // domino
    public const string DominoRoomList = "UIRoomDuominoPage";
    public const string Game5 = "UIGame5Root";
    public const string PointGame = "RootForPointGame";
    public const string PointHistory = "UIPointHistoryPage";
    public const string PointBack = "UIPointBackPage";
    public const string PointInfoDetail = "InfoDetailForPointGame";
    // seven poker (game 6)
    public const string RoomSeven = "UIRoomSevenPage";
    public const string Game6Root = "UIGame6Root";
    public const string Game6EditFul = "UIGame6EditFULPage";
    public const string Game6History = "UIGame6HistoryPage";
    // Gaple (42)
    public const string GapleRoomList = "UIRoomGaplePage";
    public const string Game42QuickSeat = "UIGame42QuickSeatPage";
    public const string Game42Root = "UIGame42Root";
    public const string Game42Back = "UIGame42BackPage";
    public const string Game42Result = "UIGame42ResultPage";
    public const string Game42Profile = "UIGame42ProfilePage";
    public const string Game42Rule = "UIGame42RulePage";
    // slot hall and its games
    public const string SlotMachine = "UIRoomSlotMachine";
    public const string DownloadPage = "UIDoItemDownPage";
    public const string Game17 = "UIGame17Root";
    public const string Game17Gamble = "UIGame17Gamble";
    public const string Game17ChoiceDragon = "UIGame17ChoiceDragonPage";
    public const string Game17New = "UIGame17NewRoot";
    public const string Game17NewRule = "UIGame17NewRulePage";
    public const string Game17NewSelectDragon = "UIGame17NewSelectDragonPage";
    public const string Game18 = "UIGame18Root";
    public const string Game19 = "UIGame19Root";
    public const string Game19Rule = "UIGame19RulePage";
    public const string Game20 = "UIGame20Root";
    public const string Game21 = "UIGame21Root";
    public const string Game25 = "UIGame25Root";
    public const string Room25 = "UIRoom25Page";

    /// <summary>一个游戏的页面种类 (按游戏号找页面)</summary>
    public enum PageKind
    {
        RoomPage,
        RulePage,
        ExtraPage,
    }
    public const string Game42Chat = "UIGame42Chat";

    private const string PagePath = "UI/Page/";

    /// <summary>
    /// Created on first use by GetRoot and kept across scene loads.
    /// </summary>
    private static GameObject mRoot;
    private static Dictionary<string, GameObject> mPages = new Dictionary<string, GameObject>();
    /// <summary>
    /// Holds each key at most once, because Show removes a key before appending it.
    /// </summary>
    private static List<string> mOpenOrder = new List<string>();
    // 游戏号 + 页面种类 -> 页面
    private static Dictionary<string, string> mGamePages = new Dictionary<string, string>();

    public static string GetTipsKey()
    {
        return Tips;
    }

    private static Transform GetRoot()
    {
        if (mRoot == null)
        {
            mRoot = new GameObject("UIRoot");
            mRoot.AddComponent<Canvas>();
            // Keeps the root and its pages alive across scene loads, so references in mPages stay
            // valid.
            Object.DontDestroyOnLoad(mRoot);
        }
        return mRoot.transform;
    }

    /// <summary>
    /// 打开页面 (已打开则置顶); bCloseOther 为 true 时先关闭其它页面
    /// </summary>
    public static GameObject Show(string key, bool bCloseOther)
    {
        if (bCloseOther)
        {
            // CloseAll destroys the requested page too if it was open, so it is instantiated fresh
            // below.
            CloseAll();
        }
        GameObject page;
        // The null check also catches a cached page destroyed outside Close, since Unity destroyed
        // objects compare equal to null; such a page is loaded again.
        if (!mPages.TryGetValue(key, out page) || page == null)
        {
            GameObject prefab = Resources.Load<GameObject>(PagePath + key);
            if (prefab == null)
            {
                Debug.LogError("MLPanelMgr: no page " + key);
                // Nothing is recorded for a missing prefab, and callers must handle the null.
                return null;
            }
            page = Object.Instantiate(prefab, GetRoot());
            // Naming the instance after its key lets a page work out its own key from
            // gameObject.name.
            page.name = key;
            mPages[key] = page;
        }
        page.SetActive(true);
        // Last sibling under the canvas draws on top of the other pages.
        page.transform.SetAsLastSibling();
        // Moves an already open key to the end. Example: show A, then B, then A again gives [B,
        // A], and GetCurActivePageKey returns A.
        mOpenOrder.Remove(key);
        mOpenOrder.Add(key);
        return page;
    }

    /// <summary>
    /// 打开页面, 再把页面上的 IDialogBase 交给 onShow
    /// </summary>
    public static GameObject Show(string key, System.Action<IDialogBase> onShow)
    {
        GameObject page = Show(key, false);
        // Looks for IDialogBase only on the page's root object.
        IDialogBase dialog = page != null ? page.GetComponent<IDialogBase>() : null;
        if (dialog != null && onShow != null)
        {
            onShow(dialog);
        }
        return page;
    }

    /// <summary>
    /// 打开一个游戏包里的页面 (游戏包由老虎机大厅的下载准备好)
    /// </summary>
    public static GameObject Show(string key, string bundle)
    {
        return Show(key, false);
    }

    /// <summary>
    /// 登记一个游戏的页面, 按游戏号和页面种类打开
    /// </summary>
    public static void AddGamePage(int gameId, PageKind kind, string key)
    {
        // Example: AddGamePage(42, PageKind.RoomPage, "UIRoomGaplePage") stores under
        // "42/RoomPage"; registering the same pair again replaces the key.
        mGamePages[gameId + "/" + kind] = key;
    }

    public static string GetGamePageKey(int gameId, PageKind kind, int index)
    {
        string key;
        // Uses the same "id/kind" text as AddGamePage; an unregistered pair gives string.Empty.
        return mGamePages.TryGetValue(gameId + "/" + kind, out key) ? key : string.Empty;
    }

    public static GameObject ShowGamePage(GameType game, PageKind kind, int index)
    {
        // The enum's numeric value must equal the game number used when the page was registered.
        return Show(GetGamePageKey((int)game, kind, index), game.ToString());
    }

    public static void CloseGamePage(GameType game, PageKind kind, int index)
    {
        Close(GetGamePageKey((int)game, kind, index));
    }

    public static void Close(string key)
    {
        GameObject page;
        if (mPages.TryGetValue(key, out page))
        {
            // Unity's Destroy takes effect at the end of the frame, so the object may linger
            // briefly but is already untracked.
            mPages.Remove(key);
            if (page != null)
            {
                Object.Destroy(page);
            }
        }
        // Runs even for keys not in mPages, so a stale order entry is still removed; closing an
        // unopened key has no other effect.
        mOpenOrder.Remove(key);
    }

    public static void CloseAll()
    {
        // Iterates over a copy, because Close removes entries from mPages and enumerating it
        // directly would throw.
        foreach (string key in new List<string>(mPages.Keys))
        {
            Close(key);
        }
    }

    public static bool IsOpen(string key)
    {
        // Reflects only Show and Close calls, not whether the GameObject is active or still alive.
        return mOpenOrder.Contains(key);
    }

    /// <summary>
    /// 最后打开且仍开着的页面
    /// </summary>
    public static string GetCurActivePageKey()
    {
        // Empty string when no page is open.
        return mOpenOrder.Count > 0 ? mOpenOrder[mOpenOrder.Count - 1] : string.Empty;
    }
}
