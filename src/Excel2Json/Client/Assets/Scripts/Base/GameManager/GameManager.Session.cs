public partial class GameManager
{
    private bool mIsLogin = false;
    private GameFunc mCurFunc = GameFunc.enFunc_Default;

    public void SetIsLogin(bool isLogin)
    {
        mIsLogin = isLogin;
    }

    public void SetCurFunc(GameFunc func)
    {
        mCurFunc = func;
    }
}
