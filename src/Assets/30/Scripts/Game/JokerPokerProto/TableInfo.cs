using System;

namespace JokerPokerProto
{
    /// <summary>
    /// 机台的数据 (进房应答的 roomInfo.fixRoomPrivate): 可选的押注, 各牌型的倍率 (牌型 1 起), 正在进行的 Gamble (Gamble_Scene 的 json, 没有为空)
    /// </summary>
    [Serializable]
    public class TableInfo
    {
        public int[] betList;
        public int[] oddsList;
        public string gambleScene;
    }
}
