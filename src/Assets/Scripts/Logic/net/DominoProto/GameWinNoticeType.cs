/*
 * Enum of win notice kinds; only WinNoticeNone, value 0, is declared.
 */
namespace DominoProto
{
    public enum GameWinNoticeType
    {
        WinNoticeNone = 0,
    }
}
