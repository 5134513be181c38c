namespace JokerPokerProto
{
    /// <summary>
    /// Gamble 的子命令
    /// </summary>
    public enum Child_CMD
    {
        CMD_Game_SC_GAMBLE_SELECT = 13,
        CMD_Game_SC_GAMBLE_GO_ON = 15,
    }
}
