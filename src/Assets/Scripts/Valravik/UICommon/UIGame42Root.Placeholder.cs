namespace Valravik
{
    /// <summary>
    /// 占位: 买入页读取的成员, 引入该游戏时删除 (还没有加扎普房间, GetInstance 为 null)
    /// </summary>
    public partial class UIGame42Root : GameRoot<UIGame42Root>
    {
        /// <summary>
        /// 座位上有没有玩家: 加扎普的座位还没有引入, 占位时总是空座
        /// </summary>
        public bool HaveHeadPlayer(int chair)
        {
            return false;
        }
    }
}
