namespace Evrolia
{
    /// <summary>
    /// 占位: 心跳和广播条读取的成员, 引入该游戏时删除
    /// </summary>
    internal sealed partial class UIGame17Root : GameRoot<UIGame17Root>
    {
        internal void jcn(string message)
        {
        }
    }
}
