/*
 * Runs the login page. Awake stores the instance in a static field, restores the saved account and
 * password from PlayerPrefs, turns the remember toggle on when an account was saved, sets the
 * localized labels and fills the language list with the current language first. Button listeners
 * are added in OnEnable and removed in OnDisable. Login checks the trimmed fields, saves or blanks
 * them according to the toggle, then hands them to LoginManager; Register opens the register panel
 * with a callback that fills the fields back in.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 登录页: 账号, 密码, 记住密码, 登录, 注册, 语言
/// </summary>
public class UILoginPage : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy only if it still points at this page, so a newer page
    /// is not cleared by an older one.
    /// </summary>
    private static UILoginPage mInstance;

    [SerializeField]
    private InputField mAccountInput;

    [SerializeField]
    private InputField mPasswordInput;

    [SerializeField]
    private Toggle mRememberToggle;

    [SerializeField]
    private Button mLoginButton;

    [SerializeField]
    private Button mRegisterButton;

    [SerializeField]
    private UIDropDown mLanguageDropDown;

    [SerializeField]
    private UGUILocText mTitleText;

    [SerializeField]
    private UGUILocText mAccountText;

    [SerializeField]
    private UGUILocText mPasswordText;

    public static UILoginPage GetInstance()
    {
        return mInstance;
    }

    private void Awake()
    {
        mInstance = this;
        mAccountInput.text = PlayerPrefs.GetString(GameConst.kLoginAccountKey, string.Empty);
        mPasswordInput.text = PlayerPrefs.GetString(GameConst.kLoginAccountPWD, string.Empty);
        // Remember is on exactly when a non-empty account was saved.
        mRememberToggle.isOn = mAccountInput.text.Length > 0;
        mTitleText.SetLocType(LocManager.Locs.LOGIN_TITLE);
        mAccountText.SetLocType(LocManager.Locs.LOGIN_ACCOUNT);
        mPasswordText.SetLocType(LocManager.Locs.LOGIN_PASSWORD);
        // 语言: 当前语言在前
        string current = UIDropDown.getCurrentLocalization();
        mLanguageDropDown.CService();
        // The current language goes first and the loop skips it, so it is not listed twice; if it
        // is not one of Languages, the list has four entries.
        mLanguageDropDown.AddItem(current);
        foreach (string language in Languages)
        {
            if (language != current)
            {
                mLanguageDropDown.AddItem(language);
            }
        }
        mLanguageDropDown.onValueChange = OnLanguageChange;
    }

    /// <summary>
    /// A static initializer runs before any instance exists, so Awake can read it even though it is
    /// declared later.
    /// </summary>
    private static readonly string[] Languages = { "EN", "TH", "IN" };

    private void OnLanguageChange(string language)
    {
        // The local language changes first, then LoginManager is asked to send the change request.
        LocManager.GetInstance().ChangeLanguage(language);
        LoginManager.GetInstance().ReqChangeLanguage();
    }

    private void OnEnable()
    {
        // Pairing this with OnDisable keeps listeners from piling up when the page is shown again.
        mLoginButton.onClick.AddListener(OnLoginClick);
        mRegisterButton.onClick.AddListener(OnRegisterClick);
    }

    private void OnDisable()
    {
        mLoginButton.onClick.RemoveListener(OnLoginClick);
        mRegisterButton.onClick.RemoveListener(OnRegisterClick);
    }

    private void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    private void OnLoginClick()
    {
        string account = mAccountInput.text.Trim();
        string pwd = mPasswordInput.text.Trim();
        // Account is checked before password; each empty field shows its own message box and stops
        // the login.
        if (account.Length <= 0)
        {
            GameManager.ShowMessage(LocManager.GetInstance().GetString(LocKey.KEY_REGISTER_LOCAL_TIPS_1), GameManager.MessageType.enType_Box);
            return;
        }
        if (pwd.Length <= 0)
        {
            GameManager.ShowMessage(LocManager.GetInstance().GetString(LocKey.KEY_REGISTER_LOCAL_TIPS_2), GameManager.MessageType.enType_Box);
            return;
        }
        // With the toggle off, empty strings overwrite the saved values, so the next Awake
        // restores nothing and leaves the toggle off.
        PlayerPrefs.SetString(GameConst.kLoginAccountKey, mRememberToggle.isOn ? account : string.Empty);
        PlayerPrefs.SetString(GameConst.kLoginAccountPWD, mRememberToggle.isOn ? pwd : string.Empty);
        LoginManager.GetInstance().LoginAccount(account, pwd);
    }

    private void OnRegisterClick()
    {
        GameObject page = MLPanelMgr.Show(MLPanelMgr.Register, false);
        // Show can give null, and then no callback is wired.
        if (page != null)
        {
            page.GetComponent<UIRegisterPage>().InitUIRegisterPage(AfterRegAccount);
        }
    }

    /// <summary>
    /// 注册成功后填入账号密码
    /// </summary>
    public void AfterRegAccount(string account, string pwd)
    {
        // This overload fills the fields; the parameterless one reactivates the page and brings it
        // to the front.
        mAccountInput.text = account;
        mPasswordInput.text = pwd;
    }

    /// <summary>
    /// 注册页关闭后回到登录页
    /// </summary>
    public void AfterRegAccount()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }
}
