/*
 * On Start, asks the lobby to enter this slot room; MyStart runs only when entry returns true.
 */
namespace Game19
{
    /// <summary>
    /// 超级龙根节点的另一半: 页面打开时先进房, 在房间里才开始游戏
    /// </summary>
    internal sealed partial class UIGame19Root
    {
        private void Start()
        {
            if (LMMonoSingleton<LobbyManager>.GetInstance().EnterSlotGameRoom(UIRoomSlotMachine.GameSuperDragonId, GameFunc.enFunc_SuperDragon))
            {
                MyStart();
            }
        }
    }
}
