/*
 * Drives a radial countdown on the head-mask material. SetFillAmount back-dates a start time from
 * the remaining and total milliseconds. Update then recomputes the elapsed fraction each frame
 * from Time.realtimeSinceStartup, and SetNow turns that fraction into the material's _Angle and a
 * banded colour. When the elapsed time passes the total, the countdown stops and the GameObject
 * hides itself; a sound plays once when three seconds or less remain. SetStop ends the countdown
 * early and without the sound.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    public class Point3DPlayerHeadMask : MonoBehaviour
    {
        [SerializeField]
        Material m_HeadMaskMaterial;
        float mStartChangeTime = 0;
        float mTotalTime = 0;
        bool mIsStartFillAmount = false;
        /// <summary>
        /// Limits the warning sound to one play per countdown; SetStop sets it too, so a stopped
        /// timer cannot play the sound.
        /// </summary>
        bool mIsPlayrLastThreeSound = false;
        // 异步处理的命令
        Coroutine mNoticCor = null;
        /// <param name="currTime">单位毫秒</param>
        /// <param name="totalTime">单位毫秒</param>
        public void SetFillAmount(int currTime, int totalTime)
        {
            // currTime is the time remaining, so the elapsed part is totalTime - currTime. For
            // example, currTime 7000 with totalTime 10000 puts the start 3 s in the past, and the
            // fill below becomes 1 - 0.7 = 0.3, the same value Update will compute.
            mStartChangeTime = Time.realtimeSinceStartup - (totalTime - currTime) / 1000f;
            mTotalTime = totalTime / 1000f;
            gameObject.SetActive(true);
            gameObject.SetActive(true);
            _curFillAmount = 1 - (float)currTime / totalTime * 1;

            SetNow();
            mIsStartFillAmount = true;
            mIsPlayrLastThreeSound = false;
        }

        float _curFillAmount = 1;

        private static Color redColor = new Color((float)229 / 255, (float)77 / 255, (float)77 / 255, 1);
        private static Color yellowColor = new Color((float)234 / 255, (float)222 / 255, (float)62 / 255, 1);
        private static Color blueColor = new Color((float)97/255, (float)236 / 255, (float)110 / 255, 1);
        public void SetNow()
        {
            if (m_HeadMaskMaterial != null)
                m_HeadMaskMaterial.SetFloat("_Angle", _curFillAmount * 360);
            // Colour bands: blueColor up to 0.25, a blend to yellow by 0.5, plain yellow up to
            // 0.625, a blend to red by 0.75, then red. Each blend factor reaches 1 at its upper
            // edge, so the colour never jumps; for example, 0.6875 gives (0.6875 - 0.625) * 8 =
            // 0.5.
            if (_curFillAmount >= 0.75f) {
                m_HeadMaskMaterial.color = redColor;
            } else if (_curFillAmount >= 0.5f) {
                m_HeadMaskMaterial.color = yellowColor;
                m_HeadMaskMaterial.color = Color.Lerp(yellowColor, redColor, (_curFillAmount < 0.625f ? 0 : (_curFillAmount - 0.625f) * 8));
            } else {
                m_HeadMaskMaterial.color = blueColor;
                m_HeadMaskMaterial.color = Color.Lerp(blueColor, yellowColor, (_curFillAmount < 0.25f ? 0 : (_curFillAmount - 0.25f) * 4));
            }

        }

        void OnDestroy()
        {

        }



        void Start()
        {        
        }
        /// <summary>
        /// realtimeSinceStartup ignores Time.timeScale, so slowing the game clock does not slow the
        /// countdown. Unity skips Update while the object is inactive, and SetFillAmount
        /// reactivates it.
        /// </summary>
        void Update()
        {
            if (mIsStartFillAmount)
            {
                if (Time.realtimeSinceStartup - mStartChangeTime > mTotalTime)
                {
                    mIsStartFillAmount = false;
                    gameObject.SetActive(false);
                    gameObject.SetActive(false);
                }
                else
                {
                    _curFillAmount = (Time.realtimeSinceStartup - mStartChangeTime) / mTotalTime;
                    SetNow();
                    // Remaining time is total minus elapsed, so a countdown started with 3000 ms
                    // or less left plays the sound on its first frame.
                    if (!mIsPlayrLastThreeSound && (mTotalTime - (Time.realtimeSinceStartup - mStartChangeTime) <= 3))
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.DominoTimeOut);
                        mIsPlayrLastThreeSound = true;
                    }
                }
            }
        }

        public void SetStop()
        {
            mIsStartFillAmount = false;
            mIsPlayrLastThreeSound = true;
            gameObject.SetActive(false);
            // The -1 is never read, because Update skips all timing while mIsStartFillAmount is
            // false.
            mStartChangeTime = -1;
        }







        #region 废弃
        /// <param name="currTime">单位毫秒</param>
        /// <param name="totalTime">单位毫秒</param>
        public void SetHeadMask(int currTime, int totalTime)
        {
            // Same setup as SetFillAmount.
            mStartChangeTime = Time.realtimeSinceStartup - (totalTime - currTime) / 1000f;
            mTotalTime = totalTime / 1000f;
            gameObject.SetActive(true);
            gameObject.SetActive(true);
            _curFillAmount = 1 - (float)currTime / totalTime * 1;

            

            SetNow();
            mIsStartFillAmount = true;
            mIsPlayrLastThreeSound = false;
        }

        public void SetHeadMaskStop()
        {
            mIsStartFillAmount = false;
            mIsPlayrLastThreeSound = true;
            gameObject.SetActive(false);
            mStartChangeTime = -1;
        }

        void StartHeadMask()
        {
        }

        /// <summary>
        /// Same logic as Update, but this is not a Unity message, so it runs only when called.
        /// </summary>
        void UpdateHeadMask()
        {
            if (mIsStartFillAmount)
            {
                if (Time.realtimeSinceStartup - mStartChangeTime > mTotalTime)
                {
                    mIsStartFillAmount = false;
                    gameObject.SetActive(false);
                    gameObject.SetActive(false);
                }
                else
                {
                    _curFillAmount = (Time.realtimeSinceStartup - mStartChangeTime) / mTotalTime;
                    SetNow();

                    if (!mIsPlayrLastThreeSound && (mTotalTime - (Time.realtimeSinceStartup - mStartChangeTime) <= 3))
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.DominoTimeOut);
                        mIsPlayrLastThreeSound = true;
                    }
                }
            }
        }

        void DestroyHeadMask()
        {
        }

        /// <summary>
        /// Same angle and colour mapping as SetNow.
        /// </summary>
        public void ChangeNow()
        {
            if (m_HeadMaskMaterial != null)
                m_HeadMaskMaterial.SetFloat("_Angle", _curFillAmount * 360);
            if (_curFillAmount >= 0.75f)
            {
                m_HeadMaskMaterial.color = redColor;
            }
            else if (_curFillAmount >= 0.5f)
            {
                m_HeadMaskMaterial.color = yellowColor;
                m_HeadMaskMaterial.color = Color.Lerp(yellowColor, redColor, (_curFillAmount < 0.625f ? 0 : (_curFillAmount - 0.625f) * 8));
            }
            else
            {
                m_HeadMaskMaterial.color = blueColor;
                m_HeadMaskMaterial.color = Color.Lerp(blueColor, yellowColor, (_curFillAmount < 0.25f ? 0 : (_curFillAmount - 0.25f) * 4));


            }

        }


        #endregion


    }
}
