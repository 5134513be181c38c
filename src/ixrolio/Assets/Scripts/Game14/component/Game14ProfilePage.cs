using ClientProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game14
{
    /// <summary>
    /// 牌桌上点头像看到的玩家资料: 头像, 名字, 桌上的筹码
    /// </summary>
    public class Game14ProfilePage : MonoBehaviour
    {
        [SerializeField]
        private Image mHeadImage;
        [SerializeField]
        private Text mNameText;
        [SerializeField]
        private Text mCoinText;
        [SerializeField]
        private Button mCloseButton;

        private void Start()
        {
            mCloseButton.onClick.AddListener(OnCloseClick);
        }

        public void assembleData(RoomMember member, int type)
        {
            mHeadImage.sprite = HeadIconUtil.GetHeadIcon(int.Parse(member.icon));
            mNameText.text = member.name;
            mCoinText.text = MoneyUtil.FormatMoney(member.jetton);
        }

        private void OnCloseClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.CloseClick);
            MLPanelMgr.Close(MLPanelMgr.Game14Profile);
        }
    }
}
