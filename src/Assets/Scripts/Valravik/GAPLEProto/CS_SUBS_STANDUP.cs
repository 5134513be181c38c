using System;

namespace GAPLEProto
{
    /// <summary>
    /// 站起 (离开座位, 留在桌边)
    /// </summary>
    [Serializable]
    public class CS_SUBS_STANDUP
    {
    }
}
