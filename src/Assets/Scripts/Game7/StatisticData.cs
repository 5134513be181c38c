namespace Game7
{
    /// <summary>
    /// 统计页的数据: 最近开的球, 单双, 大小
    /// </summary>
    public class StatisticData
    {
        public int[] historys;
        public int[] evenLst;
        public int[] bigLst;
    }
}
