public partial class GameManager
{
    private bool mIsLogin = false;
    private GameFunc mCurFunc = GameFunc.enFunc_Default;
    private string mLastGameId = string.Empty;

    public void SetIsLogin(bool isLogin)
    {
        mIsLogin = isLogin;
    }

    public void SetCurFunc(GameFunc func)
    {
        mCurFunc = func;
    }

    public GameFunc GetCurFunc()
    {
        return mCurFunc;
    }

    /// <summary>
    /// 最后进的游戏号 (从游戏回到大厅时重开它的页面)
    /// </summary>
    public void SetLastGameId(string gameId)
    {
        mLastGameId = gameId;
    }

    public string GetLastGameId()
    {
        return mLastGameId;
    }
}
