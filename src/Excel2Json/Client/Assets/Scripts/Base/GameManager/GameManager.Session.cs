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

    public GameFunc GetCurFunc()
    {
        return mCurFunc;
    }

    /// <summary>
    /// 离开游戏: 换回大厅的背景音乐
    /// </summary>
    public void LeaveGame(string gameId)
    {
        SoundManager.GetInstance().PlayMusic(SoundDefine.LobbyMusic, true);
    }
}
