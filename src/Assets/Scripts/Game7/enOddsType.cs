/*
 * Nine bet kinds numbered 0 to 8 in declaration order, from straight-up bets at 0 to small
 * even/odd at 8.
 */
namespace Game7
{
    /// <summary>
    /// 押注类型: 也是赔率表 odds 与各类型限红表的下标
    /// </summary>
    public enum enOddsType
    {
        enOdds_straightSingle,
        enOdds_redBlack,
        enOdds_smallBig,
        enOdds_evenOdd,
        enOdds_dozen,
        enOdds_2to1,
        enOdds_head,
        enOdds_bigEvenOdd,
        enOdds_smallEvenOdd,
    }
}
