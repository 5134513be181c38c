namespace Game21
{
    /// <summary>
    /// 占位: 心跳读取的成员, 引入该游戏时删除
    /// </summary>
    class UIGame21Root : GameRoot<UIGame21Root>
    {
        public static UIGame21Root Instance
        {
            get { return GetInstance(); }
        }

        public int NetLogicSeq
        {
            get { return LogicSeq; }
        }
    }
}
