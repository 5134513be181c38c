/*
 * Wraps a game's sub-command and JSON payload in a CS_CMD_GAME_MESSAGE envelope, serializes it and
 * sends it, using the cmd, subcmd, gameid and privatedata fields the dispatcher reads.
 */
using UnityEngine;

public static partial class WsNetMgr
{
    /// <summary>
    /// 游戏消息: 子命令和 json 包在 CMD_GAME_MESSAGE 里
    /// </summary>
    public static void SendGameMessage(ProtoIndexes cmd, string gameId, int subCmd, string json)
    {
        ClientProto.CS_CMD_GAME_MESSAGE msg = new ClientProto.CS_CMD_GAME_MESSAGE();
        msg.cmd = (int)cmd;
        msg.subcmd = subCmd;
        msg.body = new ClientProto.CS_CMD_GAME_MESSAGE_body();
        msg.body.gameid = gameId;
        msg.body.privatedata = json;
        Send(JsonUtility.ToJson(msg));
    }
}
