/*
 * Wraps one room list payload as event data.
 */
namespace GAPLEProto
{
    /// <summary>
    /// 桌子列表事件的内容
    /// </summary>
    public class SubsQueryRoomListData
    {
        public SC_SUBS_QUERY_ROOMLIST allRoom;
    }
}
