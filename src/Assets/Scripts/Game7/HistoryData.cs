namespace Game7
{
    /// <summary>
    /// 下注记录页的一行; isAdd 为 false 时先清空
    /// </summary>
    public class HistoryData
    {
        public string game;
        public string periode;
        public string type;
        public long amount;
        public long balance;
        public int roomId;
        public bool isAdd;
    }
}
