using System;

namespace Big2Proto
{
    /// <summary>
    /// 大老二房间的私有信息 (进房应答 roomInfo.fixRoomPrivate)
    /// </summary>
    [Serializable]
    public class FixRoomBig2Info
    {
        public long smallStake;
        /// <summary>
        /// Used to restore the table when entering a room mid-game.
        /// </summary>
        public SC_SUBS_GAME_STATUS gameStatus;
    }
}
