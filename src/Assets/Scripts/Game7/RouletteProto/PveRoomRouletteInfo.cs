using System;

namespace RouletteProto
{
    /// <summary>
    /// 进房应答里的桌子 (fixRoomPrivate): 限红, 筹码, 赔率, 各押注类型的限红, 当前一局
    /// </summary>
    [Serializable]
    public class PveRoomRouletteInfo
    {
        public long blindMin;
        public long blindMax;
        public long[] blindShow;
        public float[] odds;
        public long[] blindMinLists;
        public long[] blindMaxLists;
        public roomGameStatus gameStatus;
    }
}
