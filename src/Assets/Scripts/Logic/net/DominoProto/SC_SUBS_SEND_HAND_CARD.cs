/*
 * Deal message: logicSeq, iZhuangJiaChair, chairs and cards int arrays, an int delay and an
 * isFirstDeal flag.
 */
using System;

namespace DominoProto
{
    /// <summary>
    /// 发牌: 自己的牌, 参与的座位
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_HAND_CARD
    {
        public int logicSeq;
        public int iZhuangJiaChair;
        public int[] chairs;
        public int[] cards;
        public int delay;
        public bool isFirstDeal;
    }
}
