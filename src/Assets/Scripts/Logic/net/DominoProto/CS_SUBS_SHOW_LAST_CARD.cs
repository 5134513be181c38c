using System;

namespace DominoProto
{
    /// <summary>
    /// 请求亮出最后一张牌 (子命令 16)
    /// </summary>
    [Serializable]
    public class CS_SUBS_SHOW_LAST_CARD
    {
    }
}
