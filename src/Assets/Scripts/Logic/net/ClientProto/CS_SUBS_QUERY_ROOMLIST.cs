/*
 * Holds only roomType and has no cmd field, unlike the top-level requests.
 */
using System;

namespace ClientProto
{
    /// <summary>
    /// 游戏消息里的房间列表查询
    /// </summary>
    [Serializable]
    public class CS_SUBS_QUERY_ROOMLIST
    {
        public int roomType;
    }
}
