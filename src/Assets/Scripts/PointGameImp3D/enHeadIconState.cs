/*
 * Two states for a head icon: shown or hidden.
 */
namespace PointGame
{
    internal enum enHeadIconState
    {
        Show,
        Hide,
    }
}
