/*
 * Chip display kinds passed to UIGame5PlayerChip.ShowChip; only FOLD is declared.
 */
namespace Game5
{
    public enum EnGame5ChipType
    {
        FOLD,
    }
}
