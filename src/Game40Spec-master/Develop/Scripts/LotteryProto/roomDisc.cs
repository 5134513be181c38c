using System;

namespace LotteryProto
{
    /// <summary>
    /// 房间的折扣 (万分之一): 普通会员, 2D
    /// </summary>
    [Serializable]
    public class roomDisc
    {
        public int disc_normal;
        public int disc_2d;
    }
}
