using System;

namespace RouletteProto
{
    /// <summary>
    /// 开球记录: 球号, 单双, 大小
    /// </summary>
    [Serializable]
    public class historyBallLists
    {
        public int[] balls;
        public int[] evenLists;
        public int[] bigLists;
    }
}
