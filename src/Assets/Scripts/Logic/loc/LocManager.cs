/*
 * Turns text keys into display strings and builds sound resource paths. Three tables are kept
 * here: interface texts with one string per language, an English-only table for LocKey, and
 * English card-type names for BaseLocType. Only the Locs table follows the selected language,
 * which Init reads once. ChangeLanguage saves a new choice, re-reads it, refreshes every text
 * component it finds and then raises a global language event. A lookup of an absent key returns
 * either the key's enum name or an empty string, depending on the table. Sound paths are plain
 * strings under Sound/, and the roulette ones are lowercased.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 多语言文本
/// </summary>
public partial class LocManager : LMMonoSingleton<LocManager>
{
    /// <summary>LocManagerBase 的消息类别</summary>
    public enum Msg
    {
    }

    /// <summary>UGUILocText 的界面文本</summary>
    public enum Locs
    {
        /// <summary>
        /// Values start at 1, so no member is 0. They key mLocs, whose arrays are indexed by
        /// language rather than by these numbers. A new member needs an mLocs entry, or
        /// GetString(Locs) returns an empty string for it.
        /// </summary>
        LOGIN_TITLE = 1,
        LOGIN_ACCOUNT,
        LOGIN_PASSWORD,
    }

    // 界面文本: 英文, 泰文, 印尼文 (按 LocaleType 顺序)
    private static readonly Dictionary<Locs, string[]> mLocs = new Dictionary<Locs, string[]>
    {
        { Locs.LOGIN_TITLE, new string[] { "Login", "เข้าสู่ระบบ", "Masuk" } },
        { Locs.LOGIN_ACCOUNT, new string[] { "Account", "บัญชี", "Akun" } },
        { Locs.LOGIN_PASSWORD, new string[] { "Password", "รหัสผ่าน", "Kata sandi" } },
    };

    /// <summary>
    /// English only: GetString(LocKey) returns these texts whatever the language setting.
    /// Placeholders come in two styles for the caller to fill: named tokens such as {NAME}, {MONEY}
    /// or {ROOMID}, and numbered ones such as {0} and {1}. Entries that begin with a space, like "
    /// cannot be empty.", or end with one, like "Min/Max: ", are pieces to join with a field name
    /// or a number. KEY_NET_TIMEOUT is also the code in LNTools.TimeOutErrorCode, so its text is
    /// the reason ExitToLogin records for the return to login.
    /// </summary>
    private static readonly Dictionary<LocKey, string> mEnglish = new Dictionary<LocKey, string>
    {
        { LocKey.KEY_NOTICE_TITLE, "Notice" },
        { LocKey.KEY_LOGINPAGE_CONNECT_ERROR, "Unable to connect to the server, please check your network." },
        { LocKey.KEY_RECONNECT_FAIL_TO_LOGIN_PAGE, "Connection lost, please log in again." },
        { LocKey.KEY_NET_TIMEOUT, "The network timed out, please log in again." },
        { LocKey.KEY_REGISTER_SUCCESS, "Registration successful." },
        { LocKey.KEY_VERSION_IS_OLD, "Your version is too old, please update to the latest version." },
        { LocKey.KEY_REGISTER_LOCAL_TIPS_0, "Please fill in the form." },
        { LocKey.KEY_REGISTER_LOCAL_TIPS_1, "Please enter your account." },
        { LocKey.KEY_REGISTER_LOCAL_TIPS_2, "Please enter your password." },
        { LocKey.KEY_REGISTER_LOCAL_TIPS_3, "Please enter your email." },
        { LocKey.KEY_REGISTER_LOCAL_TIPS_4, "Please enter your phone number." },
        { LocKey.KEY_REGISTER_LOCAL_TIPS_5, "Please confirm your password." },
        { LocKey.KEY_REGISTER_LOCAL_TIPS_6, "Please enter the verification code." },
        { LocKey.KEY_REGISTER_LOCAL_TIPS_8, "The verification code is wrong." },
        { LocKey.KEY_REGISTER_LOCAL_TIPS_10, "The two passwords are different." },
        { LocKey.KEY_REGISTER_LOCAL_TIPS_11, "The account needs at least 5 characters." },
        { LocKey.KEY_GAME4_INPUTNAME_CHECK_NAME_LENGTH, "The name must be shorter than 13 characters." },
        { LocKey.KEY_GAME4_INPUTNAME_CHECK_NAME_LENGTH_MIN, "The name needs at least 3 characters." },
        { LocKey.KEY_GAME4_INPUTNAME_CHECK_NAME_NOT_NULL, "Please enter a name." },
        { LocKey.KEY_STILL_AT_GAME, "You are still playing {GAMENAME}, please finish that game first." },
        { LocKey.KEY_GAME4_TITLE, "Texas Poker" },
        { LocKey.KEY_GAME5_TITLE, "Domino" },
        { LocKey.KEY_GAME5_WIN_TYPE_SIX_GOD, "Six God" },
        { LocKey.KEY_GAME5_WIN_TYPE_TWIN_SERIES, "Twin Series" },
        { LocKey.KEY_GAME5_WIN_TYPE_BIG_SERIES, "Big Series" },
        { LocKey.KEY_GAME5_WIN_TYPE_SMALL_SERIES, "Small Series" },
        { LocKey.KEY_PROFILE_CHECK_OLDPASS, "Please enter your old password." },
        { LocKey.KEY_PROFILE_CHECK_NEWPASS, "Please enter a new password." },
        { LocKey.KEY_PROFILE_CHECK_CONFIRMPASS, "Please confirm the new password." },
        { LocKey.KEY_PROFILE_CHECK_OLD_AND_NEW, "The new passwords are different." },
        { LocKey.KEY_PROFILE_CHANGE_OK, "Your profile has been updated." },
        { LocKey.KEY_PROFILE_PASSWORD_OK, "Your password has been changed." },
        // bank
        { LocKey.KEY_BANK_INSERT_BANK_OK, "Your bank account has been added." },
        { LocKey.KEY_BANK_DOING_DEPOSIT_OK, "Your deposit has been submitted." },
        { LocKey.KEY_BANK_DOING_WITHDRAW_OK, "Your withdrawal has been submitted." },
        { LocKey.KEY_BANK_DEPOSIT_DEPOSITAMOUNT, "Deposit amount" },
        { LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT, "Withdraw amount" },
        { LocKey.KEY_BANK_WITHDRAW_BALANCE, "balance" },
        { LocKey.KEY_BANK_NEW_ACCOUNT_NAME, "Account name" },
        { LocKey.KEY_BANK_NEW_ACCOUNT_NUMBER, "Account number" },
        { LocKey.KEY_BANK_INSERT_BANK_ACCNUMBER_LENGTH, "The account number of {BANKNAME} must have {LENGTH} digits." },
        { LocKey.KEY_CHECK_STRING_NOT_NULL, " cannot be empty." },
        { LocKey.KEY_CHECK_STRING_MUST_NUMBER, " must be a number." },
        { LocKey.KEY_CHECK_STRING_MUST_CHARACTER, " must be letters only." },
        { LocKey.KEY_TAKEMONEY_MIN_MAX_NOTICE, "Min/Max: " },
        { LocKey.KEY_SEAT_HAVE_PLAYER, "This seat is taken." },
        { LocKey.KEY_TAKECOIN_BTN_BUY, "Buy" },
        { LocKey.KEY_TAKECOIN_BTN_ADD, "Take" },
        { LocKey.KEY_ROOMLIST_TAP_SAMLLEST, "Smallest" },
        { LocKey.KEY_ROOMLIST_TAP_SAMLL, "Small" },
        { LocKey.KEY_ROOMLIST_TAP_MEDIUM, "Medium" },
        { LocKey.KEY_ROOMLIST_TAP_LARGE, "Large" },
        { LocKey.KEY_ROOMLIST_TAP_VIP, "VIP" },
        { LocKey.KEY_STORE_UNAVAILABLE, "The store is not available now." },
        { LocKey.KEY_STORE_PURCHASE_FAILED, "The purchase did not go through; no chips were added." },
        { LocKey.KEY_STORE_PURCHASE_OK, "Your chips have been added." },
        // Joker Poker (30)
        { LocKey.KEY_GAME6_PLAY, "Play" },
        { LocKey.KEY_GAME6_VIEW, "View" },
        { LocKey.KEY_GAME5POKER_BALANCENT, "Your balance is not enough for this bet." },
        { LocKey.KEY_GAME5POKER_BACKTITLE, "Leaving the machine." },
        { LocKey.KEY_BACKPAGE_BACK_MAKESURE, "Are you sure you want to leave?" },
        // roulette (game 7)
        { LocKey.KEY_GAME4_QUERY_FIXROOM_GAME_IS_CLOSE, "This game is closed now." },
        { LocKey.KEY_GAME12_TITLE, "Number Game" },
        { LocKey.KEY_GAME13_TITLE, "Sic Bo" },
        { LocKey.KEY_GAME7_GAME_NAME, "Roulette" },
        { LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_24, "24-Ball Roulette" },
        { LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_36, "36-Ball Roulette" },
        { LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_50, "50-Ball Roulette" },
        { LocKey.KEY_GAME7_LOBBY_LEAVE_ERROR, "you are still at table {ROOMID} ({ROOMTYPE}, {BLINDMIN}-{BLINDMAX})." },
        { LocKey.KEY_GAME7_TEXT_PERIODE, "Round " },
        { LocKey.KEY_GAME7_TIME_START, "Place your bets" },
        { LocKey.KEY_GAME7_TIME_WAITE, "Waiting for the next round" },
        { LocKey.KEY_GAME7_TIME_STOP, "No more bets" },
        { LocKey.KEY_GAME7_TIME_DEALING, "Dealing" },
        { LocKey.KEY_GAME7_PROMPT_CHIPS_NOTENOUGT, "You do not have enough chips." },
        { LocKey.KEY_GAME7_PROMPT_BET_SAME, "There is no earlier bet to repeat." },
        { LocKey.KEY_GAME7_PROMPT_BET_UNDO, "There is no bet to undo." },
        { LocKey.KEY_GAME7_PROMPT_BET_CLEAR, "There is no bet to clear." },
        { LocKey.KEY_GAME7_PROMPT_BET_2XBET, "There is no bet to double." },
        { LocKey.KEY_GAME7_CONFIRM_ERROR, "Each bet here must be between {0} and {1}." },
        { LocKey.KEY_GAME7_INPUT_ERROR, "Please enter an amount." },
        { LocKey.KEY_GAME7_RESULT_LATER, "The result will be shown later." },
        { LocKey.KEY_GAME7_RESULT_WIN, "You win" },
        { LocKey.KEY_GAME7_RESULT_LOSE, "You lose" },
        { LocKey.KEY_GAME7_BOX_TITLE_LEAVE, "Leave the table" },
        { LocKey.KEY_GAME7_BOX_CONTENT_LEAVE, "Do you want to leave this table?" },
        { LocKey.KEY_GAME7_HISTORY_BALL, "Ball: " },
        { LocKey.KEY_GAME7_ODDS_STRAIGHT, "Number" },
        { LocKey.KEY_GAME7_ODDS_REDBLACK, "Red/Black" },
        { LocKey.KEY_GAME7_ODDS_SMALLBIG, "Small/Big" },
        { LocKey.KEY_GAME7_ODDS_EVENODD, "Even/Odd" },
        { LocKey.KEY_GAME7_ODDS_DOZEN, "Dozen" },
        { LocKey.KEY_GAME7_ODDS_2TO1, "Column" },
        { LocKey.KEY_GAME7_ODDS_HEAD, "Head" },
        { LocKey.KEY_GAME7_ODDS_BIGEVENODD, "Big Even/Odd" },
        { LocKey.KEY_GAME7_ODDS_SMALLEVENODD, "Small Even/Odd" },
        // game 4 (Texas)
        { LocKey.KEY_ESCAPE_TABLE, "Do you want to leave this table?" },
        { LocKey.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH, "You do not have enough chips to sit at this table." },
        { LocKey.KEY_GAME4_BET_MORE_THAN_CHIPS, "You cannot bet more than the chips you have on the table." },
        { LocKey.KEY_GAME4_CHECK_CARD_TIME, "Cards can be checked in {TIME} s" },
        { LocKey.KEY_GAME4_BUY_JACKPOT_TIPS_3, "The jackpot can be bought from the next hand." },
        { LocKey.KEY_GAME4_FEE, "Fee {MONEY}" },
        { LocKey.KEY_GAME4_USER_GOLD_ALLIN, "All in" },
        { LocKey.KEY_GAME4_RESULT_WIN, "Win" },
        { LocKey.KEY_GAME4_MOVEHISTORY_GAME_START, "Hand {GAMENUM} starts." },
        { LocKey.KEY_GAME4_MOVEHISTORY_SITDOWN, "{NAME} sits down." },
        { LocKey.KEY_GAME4_MOVEHISTORY_STANDUP, "{NAME} stands up." },
        { LocKey.KEY_GAME4_MOVEHISTORY_FOLD, "{NAME} folds." },
        { LocKey.KEY_GAME4_MOVEHISTORY_CHECK, "{NAME} checks." },
        { LocKey.KEY_GAME4_MOVEHISTORY_ALLIN, "{NAME} goes all in with {MONEY}." },
        { LocKey.KEY_GAME4_MOVEHISTORY_CALL, "{NAME} calls {MONEY}." },
        { LocKey.KEY_GAME4_MOVEHISTORY_BET, "{NAME} bets {MONEY}." },
        { LocKey.KEY_GAME4_MOVEHISTORY_BLIND, "{NAME} puts in the blind of {MONEY}." },
        { LocKey.KEY_GAME4_MOVEHISTORY_RAISE, "{NAME} raises to {MONEY}." },
        { LocKey.KEY_GAME4_CARDTYPE_HIGH_CARD, "High Card" },
        { LocKey.KEY_GAME4_CARDTYPE_ONE_PAIR, "One Pair" },
        { LocKey.KEY_GAME4_CARDTYPE_TWO_PAIR, "Two Pair" },
        { LocKey.KEY_GAME4_CARDTYPE_3KIND, "Three of a Kind" },
        { LocKey.KEY_GAME4_CARDTYPE_STRAIGHT, "Straight" },
        { LocKey.KEY_GAME4_CARDTYPE_FLUSH, "Flush" },
        { LocKey.KEY_GAME4_CARDTYPE_FULL_HOUSE, "Full House" },
        { LocKey.KEY_GAME4_CARDTYPE_4KIND, "Four of a Kind" },
        { LocKey.KEY_GAME4_CARDTYPE_STRAIGHT_FLUSH, "Straight Flush" },
        { LocKey.KEY_GAME4_CARDTYPE_ROYAL_FLUSH, "Royal Flush" },
        { LocKey.KEY_GAME4_MOVEHISTORY_WIN_ALL_FOLD, "{NAME} wins {MONEY} as the others folded (fee {FEE})." },
        { LocKey.KEY_GAME4_MOVEHISTORY_WIN, "{NAME} wins {MONEY} with {CARDTYPE} {CARD} (fee {FEE})." },
        { LocKey.KEY_GAME4_MOVEHISTORY_WIN_POT, "{NAME} wins a pot of {MONEY} with {CARDTYPE} {CARD} (fee {FEE})." },
        { LocKey.KEY_GAME4_MOVEHISTORY_WIN_LAST_POT, "{NAME} wins the last pot of {MONEY} with {CARDTYPE} {CARD} (fee {FEE})." },
        // chat phrases
        { LocKey.KEY_CHAT_COMMON_1, "Hello everyone!" },
        { LocKey.KEY_CHAT_COMMON_2, "Good luck!" },
        { LocKey.KEY_CHAT_COMMON_3, "Nice hand!" },
        { LocKey.KEY_CHAT_COMMON_4, "Hurry up, please." },
        { LocKey.KEY_CHAT_COMMON_5, "All in!" },
        { LocKey.KEY_CHAT_COMMON_6, "See you next time." },
        // Big Two (game 14)
        { LocKey.KEY_GAME14_CANNOT_PLAY, "These cards cannot be played now." },
        // Lottery (40)
        { LocKey.KEY_GAMETYPE_Big, "Big" },
        { LocKey.KEY_GAMETYPE_Small, "Small" },
        { LocKey.KEY_GAMETYPE_ODD, "Odd" },
        { LocKey.KEY_GAMETYPE_Even, "Even" },
        { LocKey.KEY_GAMETYPE_FRONT, "Front" },
        { LocKey.KEY_GAMETYPE_MIDDLE1, "Middle" },
        { LocKey.KEY_GAMETYPE_REAR, "Rear" },
        { LocKey.KEY_GAME40_BET_OK, "Your bets have been placed." },
        // domino
        { LocKey.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH, "You do not have enough chips to sit down." },
        { LocKey.KEY_GAME5_CARDTYPE_NORMAL, "Normal" },
        { LocKey.KEY_GAME5_TIPS_NOTE_0, "All in {0}" },
        { LocKey.KEY_GAME5_TIPS_NOTE_1, "Call {0}" },
        { LocKey.KEY_GAME5_TIPS_NOTE_2, "Check" },
        { LocKey.KEY_GAME5_MOVEHISTORY_FORD, "{NAME} folds" },
        { LocKey.KEY_GAME5_MOVEHISTORY_CHECK, "{NAME} checks" },
        { LocKey.KEY_GAME5_MOVEHISTORY_ALLIN, "{NAME} goes all in with {MONEY}" },
        { LocKey.KEY_GAME5_MOVEHISTORY_CALL, "{NAME} calls {MONEY}" },
        { LocKey.KEY_GAME5_MOVEHISTORY_RAISE, "{NAME} raises {MONEY}" },
        { LocKey.KEY_GAME5_MOVEHISTORY_BET, "{NAME} bets {MONEY}" },
        { LocKey.KEY_GAME5_MOVEHISTORY_BLIND, "{NAME} posts the blind {MONEY}" },
        { LocKey.KEY_GAME5_MOVEHISTORY_ADDCHIPS, "{NAME} has {MONEY} on the table" },
        { LocKey.KEY_GAME5_MOVEHISTORY_RESULT, "{NAME} shows {CARDS} ({TYPE})" },
        { LocKey.KEY_GAME5_USER_GOLD_ALLIN, "ALL IN" },
        { LocKey.KEY_GAME5_FEE, "Fee: {MONEY}" },
        { LocKey.KEY_GAME5_BUY_JACKPOT_TIPS_0, "You do not have enough chips to buy the jackpot." },
        { LocKey.KEY_GAME5_BUY_JACKPOT_TIPS_1, "You buy the jackpot for {0} each round." },
        { LocKey.KEY_GAME5_BUY_JACKPOT_TIPS_2, "Buying the jackpot for {0} failed." },
        { LocKey.KEY_GAME5_BUY_JACKPOT_TIPS_4, "You no longer buy the jackpot." },
        // Gaple (42) menu
        { LocKey.KEY_GAME4_SITDOWN_FAIL_FULL, "The table is full." },
        { LocKey.KEY_GAME4_STAND_UP, "Stand Up" },
        { LocKey.KEY_GAME4_SIT_DOWN, "Sit Down" },
        // slot hall, Five Dragons
        { LocKey.KEY_EVROLIA_OPEN_ROOM_TIPS, "Machines {0} to {1} are open: tap a game to play." },
        { LocKey.KEY_EVROLIA_DOWNLOAD_PROMPT_CONTENT, "This game needs a download first. Download it now?" },
        { LocKey.KEY_EVROLIA_DOWNLOAD_PROMPT_CONTENT_5DRAGON, "Five Dragons needs a download first. Download it now?" },
        { LocKey.KEY_GAME18_DOWNLOAD_PROMPT_CONTENT, "Cash Cove needs a download first. Download it now?" },
        { LocKey.KEY_GAME19_DOWNLOAD_PROMPT_CONTENT, "Super Dragon needs a download first. Download it now?" },
        { LocKey.KEY_GAME20_DOWNLOAD_PROMPT_CONTENT, "SD Deluxe needs a download first. Download it now?" },
        { LocKey.KEY_EVROLIA_BUTTON_SPIN, "SPIN" },
        { LocKey.KEY_EVROLIA_BUTTON_SPIN_SORT, "HOLD TO START AUTO SPIN" },
        { LocKey.KEY_EVROLIA_BUTTON_SPIN_LONG, "HOLD TO CANCEL AUTO SPIN" },
        { LocKey.KEY_EVROLIA_BUTTON_STOP, "STOP" },
        { LocKey.KEY_EVROLIA_BUTTON_STOP_SORT, "HOLD TO START AUTO SPIN" },
        { LocKey.KEY_EVROLIA_BUTTON_STOP_LONG, "HOLD TO CANCEL AUTO SPIN" },
        { LocKey.KEY_EVROLIA_BUTTON_AUTO, "AUTO" },
        { LocKey.KEY_EVROLIA_FREEGAME_LEAVE_LIMIT, "You cannot leave during the free games." },
        { LocKey.KEY_EVROLIA_TIPS_COIN_SHORTAGE, "You do not have enough coins." },
        { LocKey.KEY_EVROLIA_TEXT_ROOMID, "Room" },
    };

    // Joker Poker (30) 的牌型名称, 按牌型号
    private static readonly Dictionary<BaseLocType, string> mGame30English = new Dictionary<BaseLocType, string>
    {
        { BaseLocType.KEY_GAME30_CARDTYPE_1, "One Pair" },
        { BaseLocType.KEY_GAME30_CARDTYPE_2, "Kings or Better" },
        { BaseLocType.KEY_GAME30_CARDTYPE_3, "Two Pair" },
        { BaseLocType.KEY_GAME30_CARDTYPE_4, "Three of a Kind" },
        { BaseLocType.KEY_GAME30_CARDTYPE_5, "Straight" },
        { BaseLocType.KEY_GAME30_CARDTYPE_6, "Flush" },
        { BaseLocType.KEY_GAME30_CARDTYPE_7, "Full House" },
        { BaseLocType.KEY_GAME30_CARDTYPE_8, "Four of a Kind" },
        { BaseLocType.KEY_GAME30_CARDTYPE_9, "Straight Flush" },
        { BaseLocType.KEY_GAME30_CARDTYPE_10, "Five of a Kind" },
        { BaseLocType.KEY_GAME30_CARDTYPE_11, "Royal Flush" },
        { BaseLocType.KEY_GAME30_CARDTYPE_12, "Natural Royal Flush" },
    };

    /// <summary>
    /// Read only by GetString(Locs). It stays English until Init or ChangeLanguage sets it from
    /// UIDropDown.checkLanguageID.
    /// </summary>
    private LocaleType mLocalType = LocaleType.KEY_EN;

    /// <summary>
    /// Only sets the language. Unlike ChangeLanguage, it neither refreshes texts nor raises an
    /// event.
    /// </summary>
    public void Init()
    {
        mLocalType = UIDropDown.checkLanguageID();
    }

    /// <summary>
    /// 一个游戏的文本表 (全部文本都在 LocKey 里: 只读语言)
    /// </summary>
    public void Init<TKeys>()
    {
        // Forwards to Init(). The type argument selects no table, since every text lookup here
        // goes through the fixed tables.
        Init();
    }

    public LocaleType GetLocalType()
    {
        // The value last set by Init or ChangeLanguage, or English before either has run.
        return mLocalType;
    }

    public string GetString(Locs key)
    {
        string[] texts;
        if (mLocs.TryGetValue(key, out texts))
        {
            // The array position is the LocaleType number, so each array lists English, Thai and
            // Indonesian in that order. For example, LOGIN_ACCOUNT with language number 2 returns
            // "Akun". Each array needs one string for every language value that can be selected.
            return texts[(int)mLocalType];
        }
        // An unknown key gives an empty string, not the enum name that GetString(LocKey) falls
        // back to.
        return string.Empty;
    }

    /// <summary>
    /// 切换语言: 记住选择, 刷新界面上的多语言文本
    /// </summary>
    public void ChangeLanguage(string language)
    {
        // The choice is saved under Config.PROPERTY_GAME_LANGUAGE before the language is read
        // back. mLocalType is updated before any refresh or notification runs, so both already see
        // the new value.
        PlayerPrefs.SetString(Config.PROPERTY_GAME_LANGUAGE, language);
        mLocalType = UIDropDown.checkLanguageID();
        // FindObjectsOfType returns only active objects, so a text under an inactive parent is not
        // refreshed by this loop.
        foreach (UGUILocText text in Object.FindObjectsOfType<UGUILocText>())
        {
            text.RefreshText();
        }
        // The second text component type is updated through its own method, UpdateLocText.
        foreach (UGUIGame10LocText text in Object.FindObjectsOfType<UGUIGame10LocText>())
        {
            text.UpdateLocText();
        }
        // Listeners registered with GlobalEventNotify under EventKey.LANGUAGE_CHANGE run last,
        // after both component loops. They receive the language string as it was passed in, not
        // the LocaleType.
        GlobalEventNotify.GetInstance().Notify(EventKey.LANGUAGE_CHANGE, language);
    }

    public string GetString(LocKey key)
    {
        string text;
        // The lookup ignores mLocalType, so these texts stay English after a language change.
        if (mEnglish.TryGetValue(key, out text))
        {
            return text;
        }
        // A key with no English entry returns its enum name, so an untranslated key shows as its
        // identifier instead of a blank.
        return key.ToString();
    }

    /// <summary>
    /// Looks up card-type names numbered 1 to 12, from One Pair up to Natural Royal Flush.
    /// </summary>
    public string GetString(BaseLocType key)
    {
        string text;
        if (mGame30English.TryGetValue(key, out text))
        {
            return text;
        }
        // A key outside the twelve entries returns an empty string, unlike the LocKey lookup,
        // which returns the name.
        return string.Empty;
    }

    /// <summary>
    /// 游戏音效的路径: Resources/Sound/{key}
    /// </summary>
    public string GetSoundPath(AudioKey key)
    {
        // Concatenation turns the enum into its member name with its declared case, so "Sound/" is
        // followed by that exact name. Unlike GetAssetAudioPath, nothing is lowercased.
        return "Sound/" + key;
    }

    /// <summary>
    /// 轮盘的声音: Resources/Sound/Game7/名字小写
    /// </summary>
    public string GetAssetAudioPath(Game7.DefaultAssetName name)
    {
        // ToLowerInvariant makes the result the same on every device culture. For example,
        // ROULETTE_CLICK2, used for the table buttons' click sound, becomes
        // "Sound/Game7/roulette_click2".
        return "Sound/Game7/" + name.ToString().ToLowerInvariant();
    }
}
