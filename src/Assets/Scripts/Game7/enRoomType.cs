namespace Game7
{
    /// <summary>
    /// 下注记录里的桌子类型 (同房间列表的 roomType)
    /// </summary>
    public enum enRoomType
    {
        enRoomType_24ball = 2,
        enRoomType_36ball = 3,
        enRoomType_50ball = 4,
    }
}
