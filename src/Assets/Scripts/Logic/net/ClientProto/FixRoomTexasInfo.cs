using System;

namespace ClientProto
{
    /// <summary>
    /// 德州房间的规则 (进房应答 roomInfo.fixRoomPrivate): 带入的最少, 最多, 小盲注
    /// </summary>
    [Serializable]
    public class FixRoomTexasInfo
    {
        public long minGold;
        public long maxGold;
        public int smallBlind;
    }
}
