namespace Game19
{
    /// <summary>
    /// 占位: 心跳读取的成员, 引入该游戏时删除
    /// </summary>
    internal sealed class UIGame19Root : GameRoot<UIGame19Root>
    {
        internal static UIGame19Root Instance
        {
            get { return GetInstance(); }
        }
    }
}
