/// <summary>
/// 房间档次 (服务器的房间类型从 2 开始)
/// </summary>
public enum RoomType
{
    enRoomType_Smallest = 2,
    enRoomType_Small,
    enRoomType_Medium,
    enRoomType_Large,
    enRoomType_VIP,
}
