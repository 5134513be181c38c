/*
 * Shares its name with ClientProto.FixRoomTexasInfo but adds jackpot buy values and a
 * hisMemberInfo array, so the imported namespace decides which shape is used.
 */
using System;

namespace DominoProto
{
    /// <summary>
    /// 进房应答里 roomInfo.fixRoomPrivate 的桌子信息
    /// </summary>
    [Serializable]
    public class FixRoomTexasInfo
    {
        public long minGold;
        public long maxGold;
        public int buyJackpot1;
        public int buyJackpot2;
        public int buyJackpot3;
        public int buyJackpotVal;
        public hisMemberInfo[] memberInfo;
    }
}
