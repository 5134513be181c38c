/// <summary>
/// 游戏名: 服务器游戏列表里的名字
/// </summary>
public static class GameNameUtil
{
    public static string GetDisplayName(string gameId)
    {
        ClientProto.SC_CMD_GAMELIST_body gameList = LoginManager.GetInstance().GetGameListBody();
        if (gameList != null && gameList.gamelist != null)
        {
            foreach (ClientProto.GameDefineInfo game in gameList.gamelist)
            {
                // Exact string match; the first list entry with the id wins.
                if (game.gameid == gameId)
                {
                    return game.name;
                }
            }
        }
        // When the list is not loaded or has no entry, the id itself is shown.
        return gameId;
    }
}
