/*
 * Entering the lobby closes every page, clears the current room, opens the lobby page and returns
 * to the slot hall. An account with an empty name also gets the name input page.
 */
using UnityEngine;

/// <summary>
/// 大厅状态; 还没有名字时先起名
/// </summary>
public class CStateHome : CStateBase
{
    public override void Enter()
    {
        MLPanelMgr.CloseAll();
        LobbyManager.GetInstance().ClearCurrentRoom();
        MLPanelMgr.Show(MLPanelMgr.Lobby, false);
        LobbyManager.GetInstance().ReturnToSlotHall();
        ClientProto.AccountBaseInfo account = LoginManager.GetInstance().GetAccountBaseInfo();
        if (account != null && string.IsNullOrEmpty(account.name))
        {
            GameObject page = MLPanelMgr.Show(MLPanelMgr.InputName, false);
            if (page != null)
            {
                page.GetComponent<UIInputNamePage>().OnInit();
            }
        }
    }
}
