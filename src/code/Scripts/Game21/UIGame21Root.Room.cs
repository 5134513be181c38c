/*
 * Start asks the lobby to enter the slot room for this game's type number and calls MyStart only
 * when that succeeds.
 */
namespace Game21
{
    /// <summary>
    /// 鸟派对根节点的另一半: 页面打开时先进房, 在房间里才开始游戏
    /// </summary>
    partial class UIGame21Root
    {
        private void Start()
        {
            if (LMMonoSingleton<LobbyManager>.GetInstance().EnterSlotGameRoom(((int)GameType.BirdsParty).ToString(), GameFunc.enFunc_BirdParty))
            {
                MyStart();
            }
        }
    }
}
