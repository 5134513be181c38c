/*
 * Plays a table's live video through UMPlayer and switches between a loading marker and the video
 * image as the player reports its state. MyStart must run first: it creates the player and hooks
 * its opening, playing, stopped and error events, and until then Show only sets the object active.
 * Show restarts playback only for a new address or after a stop or error. The handlers keep
 * mStopped in step with the player, so Show can tell whether the current address needs restarting.
 * OnDestroy releases the player.
 */
using UMP;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// 桌子的现场直播: 按服务器给的地址用 UMPlayer 播放, 打开中显示等待, 播放后显示画面
    /// </summary>
    public class UIGame7LiveStream : MonoBehaviour
    {
        [SerializeField]
        private RawImage mVideoImage;
        [SerializeField]
        private GameObject mLoadingGo;

        private UMPlayer mPlayer;
        /// <summary>
        /// Set by HandleStopped, which handles both stop and error, and cleared by Show when it
        /// starts a new play, so the same address can be replayed after a failure.
        /// </summary>
        private bool mStopped;

        public void MyStart()
        {
            // The video image's GameObject is passed to the player as its render target.
            mPlayer = new UMPlayer(this, new GameObject[] { mVideoImage.gameObject });
            mPlayer.EventManager.PlayerOpeningListener += HandleOpening;
            mPlayer.EventManager.PlayerPlayingListener += HandlePlaying;
            mPlayer.EventManager.PlayerStoppedListener += HandleStopped;
            mPlayer.EventManager.PlayerEncounteredErrorListener += HandleStopped;
            mVideoImage.gameObject.SetActive(false);
            mLoadingGo.SetActive(false);
        }

        /// <summary>
        /// 播放这个地址 (已在播放同一地址时不动)
        /// </summary>
        public void Show(string address, bool isShow)
        {
            gameObject.SetActive(isShow);
            // Activation happens before the early return, so a hidden or shown panel is kept even
            // when nothing is replayed. For example, Show(a, true) while a is already playing and
            // no stop has come only activates the panel.
            if (mPlayer == null || string.IsNullOrEmpty(address) || (address == mPlayer.DataSource && !mStopped))
            {
                return;
            }
            // Stops the current stream before the data source changes.
            mPlayer.Stop();
            mPlayer.DataSource = address;
            mStopped = false;
            mPlayer.Play();
        }

        private void HandleOpening()
        {
            mLoadingGo.SetActive(true);
        }

        private void HandlePlaying()
        {
            mLoadingGo.SetActive(false);
            mVideoImage.gameObject.SetActive(true);
        }

        private void HandleStopped()
        {
            mStopped = true;
            mLoadingGo.SetActive(false);
            mVideoImage.gameObject.SetActive(false);
        }

        private void OnDestroy()
        {
            // Release frees the player, and nulling it makes any later Show return early.
            if (mPlayer != null)
            {
                mPlayer.Release();
                mPlayer = null;
            }
        }
    }
}
