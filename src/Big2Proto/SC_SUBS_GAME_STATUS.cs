using System;

namespace Big2Proto
{
    /// <summary>
    /// 牌桌状态: 进房时恢复 (各座位按椅子号, 自己的手牌, 当前轮到谁)
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public bool isGaming;
        public ChairStatus[] chairs;
        public int[] handCards;
        /// <summary>
        /// turn restores whose move it is; handCards are only this client's.
        /// </summary>
        public SC_SUBS_TURN turn;
    }
}
