using System;

namespace GAPLEProto
{
    /// <summary>
    /// 进房应答里这张桌子的私有信息 (roomInfo.fixRoomPrivate): 底注, 带入的最少与最多筹码
    /// </summary>
    [Serializable]
    public class FixRoomGapleInfo
    {
        public int blind;
        public long minTakeIn;
        public long maxTakeIn;
    }
}
