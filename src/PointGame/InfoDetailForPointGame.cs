/*
 * Player profile page used in point games: PageKey selects the point info panel, and ViewUserInfo
 * fills in the member's icon, name and table chips, then activates the page.
 */
using ClientProto;

namespace PointGame
{
    /// <summary>
    /// 牌桌上点了别人: 名字, 头像, 桌上的筹码
    /// </summary>
    public class InfoDetailForPointGame : UIPlayerProfilePage
    {
        protected override string PageKey
        {
            get { return MLPanelMgr.PointInfoDetail; }
        }

        public void ShowInfo()
        {
            gameObject.SetActive(true);
        }

        public void ViewUserInfo(RoomMember member)
        {
            Show(member.icon, member.name, member.jetton);
            ShowInfo();
        }
    }
}
