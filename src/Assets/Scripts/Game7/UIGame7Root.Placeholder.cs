namespace Game7
{
    /// <summary>
    /// 占位: 心跳和广播条读取的成员, 引入该游戏时删除
    /// </summary>
    public class UIGame7Root : GameRoot<UIGame7Root>
    {
        public static UIGame7Root Instance
        {
            get { return GetInstance(); }
        }

        public enTableType CurTableType = enTableType.T50;
    }
}
