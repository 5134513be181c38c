using System;

namespace Game12Proto
{
    /// <summary>
    /// 房间的数据 (进房应答的 roomInfo.fixRoomPrivate): 筹码面额, 从小到大
    /// </summary>
    [Serializable]
    public class TableInfo
    {
        public long[] creditChip;
    }
}
