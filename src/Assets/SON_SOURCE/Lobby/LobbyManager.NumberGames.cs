/*
 * Shows the loading page, resets the current func and leaves the game locally, then sends
 * CMD_ROOM_BACKLOBBY as JSON.
 */
using UnityEngine;

public partial class LobbyManager
{
    /// <summary>
    /// 离开数字游戏 (12, 13, 40) 的房间 (cmd 32), 应答后回大厅
    /// </summary>
    public void LeaveNumberGame(string gameId)
    {
        MLPanelMgr.Show(MLPanelMgr.Loading, false);
        GameManager.GetInstance().SetCurFunc(GameFunc.enFunc_Default);
        GameManager.GetInstance().LeaveGame(gameId);
        WsNetMgr.Send(JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY() { cmd = (int)ProtoIndexes.CMD_ROOM_BACKLOBBY }));
    }
}
