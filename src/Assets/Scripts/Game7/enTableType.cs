namespace Game7
{
    /// <summary>
    /// 轮盘桌: 24 / 36 / 50 球
    /// </summary>
    public enum enTableType
    {
        T24,
        T36,
        T50,
    }
}
