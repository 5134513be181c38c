/*
 * Colours and suits a player can guess in the double-up game, values 0 to 5.
 */
namespace Evrolia
{
    /// <summary>
    /// 比倍时猜的颜色或花色
    /// </summary>
    internal enum CardSelect
    {
        enCardSelect_RED,
        enCardSelect_BLACK,
        enCardSelect_HONGXIN,
        enCardSelect_FANGKUAI,
        enCardSelect_MEIHUA,
        enCardSelect_HEITAO,
    }
}
