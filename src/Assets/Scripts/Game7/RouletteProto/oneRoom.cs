using System;

namespace RouletteProto
{
    /// <summary>
    /// 房间列表的一张桌子: 类型 (2/3/4: 24/36/50 球), 限红, 人数, 最近开的球
    /// </summary>
    [Serializable]
    public class oneRoom
    {
        public int roomId;
        public int roomType;
        public long blindMin;
        public long blindMax;
        public int playerCount;
        public int[] balls;
    }
}
