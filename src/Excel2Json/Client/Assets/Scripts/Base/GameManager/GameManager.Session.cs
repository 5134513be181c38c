public partial class GameManager
{
    private bool mIsLogin = false;
    private GameFunc mCurFunc = GameFunc.enFunc_Default;
    private int mCurRoomType = -1;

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
}
