/*
 * Drives a registration form: it keeps the user name lowercase, checks every field against a
 * locally shown four-digit code, and then either shows a localized notice in a message box or
 * passes the fields to LoginManager.RegAccount. InitUIRegisterPage stores the close callback and
 * displays the code. Button listeners are attached in OnEnable and removed in OnDisable. Both
 * ClosePage and UnOpenPage clear the inputs and hide the page, which detaches those listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIRegisterPage : MonoBehaviour
{
	/// <summary>
	/// 创建按钮
	/// </summary>
	[SerializeField]
	private Button mCreateButton;
	/// <summary>
	/// 取消button
	/// </summary>
	[SerializeField]
	private Button mCancelButton;
	/// <summary>
	/// 用于关闭页面button
	/// </summary>
	[SerializeField]
	private Button mCloseButton;
	/// <summary>
	/// 用户名称
	/// </summary>
	[SerializeField]
	private InputField mUserNameInputField;
	/// <summary>
	/// 邮箱
	/// </summary>
	[SerializeField]
	private InputField mEmailInputField;
	/// <summary>
	/// 密码
	/// </summary>
	[SerializeField]
	private InputField mPasswordInputField;
	/// <summary>
	/// 手机号
	/// </summary>
	[SerializeField]
	private InputField mPhoneInputField;
	/// <summary>
	/// 确认密码
	/// </summary>
	[SerializeField]
	private InputField mConfirmPasswordInputField;
	/// <summary>
	/// 验证码
	/// </summary>
	[SerializeField]
	private InputField mEnterTheCodeShowInputField;
	/// <summary>
	/// 验证码显示
	/// </summary>
	[SerializeField]
	private Text mCodeText;

	/// <summary>
	/// Callback passed to InitUIRegisterPage; only the close button invokes it, cancel does not.
	/// </summary>
	private Action eventClose;

	/// <summary>
	/// Frame in which TrimInput last rewrote the user name; starts at -1 so it matches no frame.
	/// </summary>
	private int mValueChangeFrameCount = -1;

	public void InitUIRegisterPage(Action eventClose)
	{
		this.eventClose = eventClose;

		// Int Range excludes its upper bound, so the code is 1000 to 9998; it is shown in
		// mCodeText and later compared as text with what the user enters.
		int inputText = UnityEngine.Random.Range(1000, 9999);
		mCodeText.text = inputText.ToString();
	}


	private void OnCreateButton()
	{
		// Lowercase the user name first so the length check and the registered name both use the
		// lowercased text.
		TrimInput();
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);

		string tips = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE);
		string describe = string.Empty;

		if (mUserNameInputField == null || mPasswordInputField == null || mEmailInputField == null ||
			mPhoneInputField == null || mConfirmPasswordInputField == null || mEnterTheCodeShowInputField == null)
		{
			describe = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_REGISTER_LOCAL_TIPS_0);
		}
		// The else-if chain keeps only the first failing check: empty fields in form order, then a
		// password mismatch, a wrong code, and finally a user name under five characters (e.g.
		// "abcd").
		if (mUserNameInputField.text.Length <= 0)
		{
			describe = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_REGISTER_LOCAL_TIPS_1);
		}
		else if (mPasswordInputField.text.Length <= 0)
		{
			describe = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_REGISTER_LOCAL_TIPS_2);
		}
		else if (mEmailInputField.text.Length <= 0)
		{
			describe = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_REGISTER_LOCAL_TIPS_3);
		}
		else if (mPhoneInputField.text.Length <= 0)
		{
			describe = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_REGISTER_LOCAL_TIPS_4);
		}
		else if (mConfirmPasswordInputField.text.Length <= 0)
		{
			describe = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_REGISTER_LOCAL_TIPS_5);
		}
		else if (mEnterTheCodeShowInputField.text.Length <= 0)
		{
			describe = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_REGISTER_LOCAL_TIPS_6);
		}
		else if (mConfirmPasswordInputField.text != mPasswordInputField.text)
		{
			describe = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_REGISTER_LOCAL_TIPS_10);
		}
		//输入验证码错误
		else if (mEnterTheCodeShowInputField.text.Length > 0 && !mEnterTheCodeShowInputField.text.Equals(mCodeText.text))
		{
			describe = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_REGISTER_LOCAL_TIPS_8);
		}

		else if (mUserNameInputField.text.Length < 5)
		{
			describe = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_REGISTER_LOCAL_TIPS_11);
		}

		// Any message found means the form is rejected: a notice box opens, its button closes it,
		// and RegAccount is not called.
		if (describe !=null && describe.Length > 1)
		{
			MessageBox_N(MessageBoxType.enMessageBoxType_OK, tips, describe, OnSubmitButton);
			return;
		}

		LMMonoSingleton<LoginManager>.GetInstance().RegAccount(mUserNameInputField.text, mPasswordInputField.text,
		mEmailInputField.text, mPhoneInputField.text);
	}

	private void Start()
	{
		// Typing fires OnValueChange, which lowercases the name as it changes.
		mUserNameInputField.onValueChanged.AddListener(OnValueChange);
	}

	//在这里将控件指向NULL是为了释放控件使用内存
	private void OnDestroy()
	{
		mCreateButton = null;
		mCancelButton = null;
		mCloseButton = null;
		mUserNameInputField = null;
		mEmailInputField = null;
		mPasswordInputField = null;
		mPhoneInputField = null;
		mConfirmPasswordInputField = null;
		mEnterTheCodeShowInputField = null;
		mCodeText = null;
	}

	private void OnCloseButton()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.CloseClick);
		ClosePage();
		if(eventClose != null)eventClose();
	}

	private void OnValueChange(string temp)
	{
		// Setting text inside TrimInput fires onValueChanged again in the same frame; the frame
		// check skips that nested call.
		if(UnityEngine.Time.frameCount != mValueChangeFrameCount)TrimInput();
	}

	private void Update()
	{
		// While the field is not focused, any upper-case text, such as a value set from code, is
		// lowercased each frame; e.g. "UserA" becomes "usera".
		if(!mUserNameInputField.isFocused)TrimInput();
	}

	private void TrimInput()
	{
		string userName = mUserNameInputField.text;
		if (userName.ToLower() != userName)
		{
			mValueChangeFrameCount = UnityEngine.Time.frameCount;
			mUserNameInputField.text = userName.ToLower();
		}
	}
	/// <summary>
	/// 用于关闭页面
	/// </summary>
	public void ClosePage()
	{
		mUserNameInputField.text = string.Empty;
		mEmailInputField.text = string.Empty;
		mPasswordInputField.text = string.Empty;
		mPhoneInputField.text = string.Empty;
		mConfirmPasswordInputField.text = string.Empty;
		mEnterTheCodeShowInputField.text = string.Empty;
		// Deactivating triggers OnDisable, which removes the button listeners; OnEnable adds them
		// back when the page is shown again.
		this.gameObject.SetActive(false);
		MLPanelMgr.Close(MLPanelMgr.Register);
	}
	/// <summary>
	/// 用于关闭页面
	/// </summary>
	public void UnOpenPage()
	{
		mUserNameInputField.text = string.Empty;
		mEmailInputField.text = string.Empty;
		mPasswordInputField.text = string.Empty;
		mPhoneInputField.text = string.Empty;
		mConfirmPasswordInputField.text = string.Empty;
		mEnterTheCodeShowInputField.text = string.Empty;
		this.gameObject.SetActive(false);
		MLPanelMgr.Close(MLPanelMgr.Register);
	}

	private void OnSubmitButton(MessageBoxResult mbButton)
	{
		// Any button result just closes the message box panel; the register page stays open for
		// correction.
		MLPanelMgr.Close(MLPanelMgr.MessageBox);
	}

	private void OnEnable()
	{
		// Adding per enable and removing per disable keeps repeated showing from stacking
		// duplicate handlers.
		mCreateButton.onClick.AddListener(OnCreateButton);
		mCancelButton.onClick.AddListener(OnCancleButton);
		mCloseButton.onClick.AddListener(OnCloseButton);
	}

	private void OnDisable()
	{
		mCreateButton.onClick.RemoveListener(OnCreateButton);
		mCancelButton.onClick.RemoveListener(OnCancleButton);
		mCloseButton.onClick.RemoveListener(OnCloseButton);
	}

	private void MessageBox_N(MessageBoxType type, string tips, string describe, MessageBoxCallback eventCallBack)
	{
		GameObject kMBGameObj = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
		// If the message box panel or its UIMessageBoxPage component is missing, the notice is
		// silently skipped.
		if (kMBGameObj == null)
		{
			return;
		}
		UIMessageBoxPage messageBoxMgr = kMBGameObj.GetComponent<UIMessageBoxPage>();
		if (messageBoxMgr == null)
		{
			return;
		}
		messageBoxMgr.ShowMessageBox(type, tips, describe, eventCallBack);

	}
	/// <summary>
	/// 取消功能
	/// </summary>
	private void OnCancleButton()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.CloseClick);
		ClosePage();
	}
}
