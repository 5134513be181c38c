/*
 * Carries only a command number; it has no body and no game id.
 */
using System;

namespace ClientProto
{
    /// <summary>
    /// 七张扑克机台列表的大厅公告
    /// </summary>
    [Serializable]
    public class CS_SUBS_LOBBY_WORD_7POKER
    {
        public int cmd;
    }
}
