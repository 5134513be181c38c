/*
 * Fills the shared profile page, opened under the Game14Profile key, with a room member's icon,
 * name and table chips.
 */
using ClientProto;

namespace Game14
{
    /// <summary>
    /// 牌桌上点头像看到的玩家资料: 头像, 名字, 桌上的筹码
    /// </summary>
    public class Game14ProfilePage : UIPlayerProfilePage
    {
        protected override string PageKey
        {
            get { return MLPanelMgr.Game14Profile; }
        }

        public void assembleData(RoomMember member, int type)
        {
            Show(member.icon, member.name, member.jetton);
        }
    }
}
