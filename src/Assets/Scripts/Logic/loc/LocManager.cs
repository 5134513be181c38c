using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 多语言文本
/// </summary>
public class LocManager : LMMonoSingleton<LocManager>
{
    /// <summary>LocManagerBase 的消息类别</summary>
    public enum Msg
    {
    }

    /// <summary>UGUILocText 的界面文本</summary>
    public enum Locs
    {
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
        { LocKey.KEY_GAME4_CARDTYPE_ROYAL_FLUSH, "Royal Flush" },
        { LocKey.KEY_GAME4_CARDTYPE_STRAIGHT_FLUSH, "Straight Flush" },
        { LocKey.KEY_GAME4_CARDTYPE_4KIND, "Four of a Kind" },
        { LocKey.KEY_GAME4_CARDTYPE_FULL_HOUSE, "Full House" },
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
        // slot hall, Five Dragons
        { LocKey.KEY_BACKPAGE_BACK_MAKESURE, "Do you want to leave the game?" },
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

    private LocaleType mLocalType = LocaleType.KEY_EN;

    public void Init()
    {
        mLocalType = UIDropDown.checkLanguageID();
    }

    /// <summary>
    /// 一个游戏的文本表 (全部文本都在 LocKey 里: 只读语言)
    /// </summary>
    public void Init<TKeys>()
    {
        Init();
    }

    /// <summary>
    /// 音效的资源路径
    /// </summary>
    public string GetSoundPath(AudioKey key)
    {
        return "Sound/" + key.ToString().ToLowerInvariant();
    }

    public LocaleType GetLocalType()
    {
        return mLocalType;
    }

    public string GetString(Locs key)
    {
        string[] texts;
        if (mLocs.TryGetValue(key, out texts))
        {
            return texts[(int)mLocalType];
        }
        return string.Empty;
    }

    /// <summary>
    /// 切换语言: 记住选择, 刷新界面上的多语言文本
    /// </summary>
    public void ChangeLanguage(string language)
    {
        PlayerPrefs.SetString(Config.PROPERTY_GAME_LANGUAGE, language);
        mLocalType = UIDropDown.checkLanguageID();
        foreach (UGUILocText text in Object.FindObjectsOfType<UGUILocText>())
        {
            text.RefreshText();
        }
        foreach (UGUIGame10LocText text in Object.FindObjectsOfType<UGUIGame10LocText>())
        {
            text.UpdateLocText();
        }
        GlobalEventNotify.GetInstance().Notify(EventKey.LANGUAGE_CHANGE, language);
    }

    public string GetString(LocKey key)
    {
        string text;
        if (mEnglish.TryGetValue(key, out text))
        {
            return text;
        }
        return key.ToString();
    }
}
