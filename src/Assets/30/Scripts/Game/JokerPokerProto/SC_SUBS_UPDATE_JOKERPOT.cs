using System;

namespace JokerPokerProto
{
    /// <summary>
    /// 本台和全服的 jokerpot (子命令 19)
    /// </summary>
    [Serializable]
    public class SC_SUBS_UPDATE_JOKERPOT
    {
        public int localJokerpot;
        public int onlineJokerpot;
    }
}
