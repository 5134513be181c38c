public partial class GameManager
{
    private bool mIsLogin = false;
    private GameFunc mCurFunc = GameFunc.enFunc_Default;

    public bool IsLogin()
    {
        return mIsLogin;
    }

    public void SetIsLogin(bool isLogin)
    {
        mIsLogin = isLogin;
    }

    public GameFunc GetCurFunc()
    {
        return mCurFunc;
    }

    public void SetCurFunc(GameFunc func)
    {
        mCurFunc = func;
    }
}
