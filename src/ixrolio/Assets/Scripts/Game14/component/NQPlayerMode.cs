namespace Game14
{
    /// <summary>
    /// 座位的模式: 旁观 (空座位可坐下) 或在桌上
    /// </summary>
    public enum NQPlayerMode
    {
        enPlayerMode_Watch = 0,
        enPlayerMode_Game = 1,
    }
}
