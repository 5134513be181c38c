/*
 * Carries only a hisMemberInfo array, the same type that DominoProto.FixRoomTexasInfo embeds.
 */
using System;

namespace DominoProto
{
    /// <summary>
    /// 上一局的记录
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_HISTORY
    {
        public hisMemberInfo[] memberInfo;
    }
}
