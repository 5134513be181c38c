public partial class GameManager
{
    private bool mIsLogin = false;
    private GameFunc mCurFunc = GameFunc.enFunc_Default;

    // 横屏; 离开数字游戏时所在的游戏
    public bool isLandscape = false;
    public string mGameId = string.Empty;

    public void SetIsLogin(bool isLogin)
    {
        mIsLogin = isLogin;
    }

    public void SetCurFunc(GameFunc func)
    {
        mCurFunc = func;
    }
}
