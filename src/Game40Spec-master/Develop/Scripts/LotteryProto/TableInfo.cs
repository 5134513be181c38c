using System;

namespace LotteryProto
{
    /// <summary>
    /// 房间的数据 (进房应答的 roomInfo.fixRoomPrivate): 国家, 4D 的房间类型, 金额最多几位, 各房间的赔率与折扣
    /// </summary>
    [Serializable]
    public class TableInfo
    {
        public int countryType;
        public int speace4D;
        public int betCount;
        public oneRoom[] roomList;
    }
}
