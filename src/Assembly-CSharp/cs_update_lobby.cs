/// <summary>
/// 七张扑克机台列表的事件数据 (EventKey.EVENT_BROADCAST_CS_SUBS_ROOM_LIST_POKER7)
/// </summary>
public class cs_update_lobby
{
    public Poker7Proto.SC_SUBS_QUERY_ROOMLIST po;
}
