/// <summary>
/// 协议号 (cmd)
/// </summary>
public enum ProtoIndexes
{
    CMD_LOGIN = 1,
    CMD_REGISTER = 2,
    HEARTBEAT = 3,
    CMD_GAMELIST = 4,
    CMD_SERVERLIST = 5,
    CMD_GAME_MESSAGE = 6,
    CS_CMD_RECONNECT_LOGIN = 7,
    CS_CMD_REVERT_GAME = 8,
    CMD_ASSET_CHG = 9,
    CMD_ROOM_ENTER = 10,
    CMD_QUERY_CURRENTFIXROOM = 46,
    CMD_QUERY_RULES_NEWS = 66,
    CMD_GET_URL_AD = 83,
    CS_LANGUAGE_CHOOSE = 102,
}
