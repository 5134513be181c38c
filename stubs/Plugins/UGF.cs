// Stand-in for the UGF framework: only the game-text master table's game names that LocManagerBase names.
namespace UGF
{
    public static class Mst_game_text
    {
        public enum GameName
        {
        }
    }
}
