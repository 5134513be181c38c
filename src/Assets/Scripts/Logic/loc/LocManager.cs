using System.Collections.Generic;

/// <summary>
/// 多语言文本
/// </summary>
public class LocManager : LMMonoSingleton<LocManager>
{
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
    };

    private LocaleType mLocalType = LocaleType.KEY_EN;

    public void Init()
    {
        mLocalType = UIDropDown.checkLanguageID();
    }

    public LocaleType GetLocalType()
    {
        return mLocalType;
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
