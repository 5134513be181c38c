/*
 * Back page that offers a return to the lobby or a close that resumes play, and each button plays
 * its click sound before it acts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    /// <summary>
    /// 牌桌的返回页: 回大厅或继续玩
    /// </summary>
    public class UIPointBackPage : MonoBehaviour
    {
        [SerializeField]
        private Button mBackLobbyButton;
        [SerializeField]
        private Button mCloseButton;

        public void InitPage()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Listeners are added here and removed in OnDisable, so InitPage can reactivate the page
        /// any number of times without stacking duplicate handlers.
        /// </summary>
        private void OnEnable()
        {
            mBackLobbyButton.onClick.AddListener(OnBackLobbyClick);
            mCloseButton.onClick.AddListener(OnCloseClick);
        }

        private void OnDisable()
        {
            mBackLobbyButton.onClick.RemoveListener(OnBackLobbyClick);
            mCloseButton.onClick.RemoveListener(OnCloseClick);
        }

        private void OnBackLobbyClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.DominoClick);
            LobbyManager.GetInstance().SendBackLobby();
        }

        private void OnCloseClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.CloseClick);
            MLPanelMgr.Close(MLPanelMgr.PointBack);
        }
    }
}
