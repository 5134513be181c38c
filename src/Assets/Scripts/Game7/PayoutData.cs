namespace Game7
{
    /// <summary>
    /// 赔率页 (1 赔几) 与限红页 (最小, 最大) 的数据: 每种押注两个数
    /// </summary>
    public class PayoutData
    {
        public float[] straight;
        public float[] redblack;
        public float[] smallbig;
        public float[] evenodd;
        public float[] dozen;
        public float[] head;
        public float[] evenoddbig;
        public float[] evenoddsmall;
    }
}
