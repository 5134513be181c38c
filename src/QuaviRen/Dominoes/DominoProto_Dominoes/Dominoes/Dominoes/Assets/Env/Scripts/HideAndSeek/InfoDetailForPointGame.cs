using ClientProto;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    /// <summary>
    /// 牌桌上点了别人: 名字, 头像, 桌上的筹码
    /// </summary>
    public class InfoDetailForPointGame : MonoBehaviour
    {
        [SerializeField]
        private Image mHeadImage;
        [SerializeField]
        private Text mNameText;
        [SerializeField]
        private Text mChipsText;
        [SerializeField]
        private Button mCloseButton;

        private void OnEnable()
        {
            mCloseButton.onClick.AddListener(OnCloseClick);
        }

        private void OnDisable()
        {
            mCloseButton.onClick.RemoveListener(OnCloseClick);
        }

        public void ShowInfo()
        {
            gameObject.SetActive(true);
        }

        public void ViewUserInfo(RoomMember member)
        {
            int icon;
            int.TryParse(member.icon, out icon);
            mHeadImage.sprite = HeadIconUtil.GetHeadIcon(icon);
            mNameText.text = member.name;
            mChipsText.text = MoneyUtil.FormatMoney(member.jetton);
            ShowInfo();
        }

        private void OnCloseClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.CloseClick);
            MLPanelMgr.Close(MLPanelMgr.PointInfoDetail);
        }
    }
}
