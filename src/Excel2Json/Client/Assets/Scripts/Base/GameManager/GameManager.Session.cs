public partial class GameManager
{
    private bool mIsLogin = false;
    /// <summary>
    /// Starts at the default function until SetCurFunc changes it, and the getter returns whatever
    /// was set last.
    /// </summary>
    private GameFunc mCurFunc = GameFunc.enFunc_Default;
    /// <summary>
    /// Stays -1 until EnterRoomFunction stores a room type, so callers of GetCurRoomType can tell
    /// that none has been chosen.
    /// </summary>
    private int mCurRoomType = -1;

    // 横屏; 离开数字游戏时所在的游戏
    public bool isLandscape = false;
    public string mGameId = string.Empty;
    /// <summary>
    /// Stays empty until SetLastGameId runs, and GetLastGameId returns it as stored.
    /// </summary>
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
    /// 离开游戏: 换回大厅的背景音乐
    /// </summary>
    public void LeaveGame(string gameId)
    {
        // Switches to the lobby music whatever game id is passed.
        SoundManager.GetInstance().PlayMusic(SoundDefine.LobbyMusic, true);
    }

    /// <summary>
    /// 回到功能页 (房间列表) 时选中的房间档次
    /// </summary>
    public void EnterRoomFunction(int roomType)
    {
        mCurRoomType = roomType;
    }

    public int GetCurRoomType()
    {
        return mCurRoomType;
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
