/*
 * Drives the betting table for one of three layouts. Init picks the item for the given table type
 * and hides the other two. It also sets the frame and shadow sprites, and routes the item's number
 * clicks and extern clicks to UIGame7Root after rejecting negative indices. Most later calls
 * (bets, highlights, clearing, bet status) pass straight to that current item, so Init must run
 * before them. TableTo3D moves the horizontal and vertical table images, and the item's matching
 * rects, between a flat pose and configured 3D poses, either at once or by tweens. GetChipsImg
 * picks a chip sprite from a bet total, using the blind list and current chip held by UIGame7Root.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game7
{
    public class UIGame7TableChips : MonoBehaviour
    {

        [SerializeField]
        private GameObject mTableMaskGo;
        [SerializeField]
        private GameObject mTableFrameGoH;
        [SerializeField]
        private GameObject mTableFrameGoV;

        [SerializeField]
        private GameObject mTableShaodwGo;

        [SerializeField]
        private UIGame7TableChipsItem mTableChipsItem24;
        [SerializeField]
        private UIGame7TableChipsItem mTableChipsItem36;
        [SerializeField]
        private UIGame7TableChipsItem mTableChipsItem50;
        [SerializeField]
        private RectTransform mTableImgH;
        [SerializeField]
        private RectTransform mTableImgV;
        [SerializeField]
        private GameObject mHighLightGo;

        [SerializeField]
        private Sprite[] mChipsSprite; //筹码图片数组（从小到大排序，最后一个是特殊筹码）

        [SerializeField]
        private Sprite mErrorBetSprite; //错误下注的筹码

        [SerializeField]
        private Sprite mBlueBkgSprite; //蓝色背景

        [SerializeField]
        private Sprite mBorderFullSprite; //全框

        [SerializeField]
        private Sprite mBorderTornHSprite; //被撕的边框横

        [SerializeField]
        private Sprite mBorderTornVSprite; //被撕的边框纵



        //当前桌布类型
        private UIGame7TableChipsItem CurTableChipsItem;

        /// <summary>
        /// Each array holds the move, rotate and scale tweens of one rect in slots 0, 1 and 2,
        /// filled by TableTo3DTween. The four arrays cover the horizontal and vertical table images
        /// and the current item's horizontal and vertical rects.
        /// </summary>
        private Tweener[] TableTweenersH = new Tweener[3];
        private Tweener[] TableTweenersV = new Tweener[3];
        private Tweener[] TableChipsTweenersH = new Tweener[3];
        private Tweener[] TableChipsTweenersV = new Tweener[3];







        public void ShowTableMask()
        {
            mTableMaskGo.SetActive(true);
        }

        public void SetValueHighLight(int value)
        {
            CurTableChipsItem.SetHighLightImage(mHighLightGo, value, true);
        }

        public void HideTableMask()
        {
            mTableMaskGo.SetActive(false);
        }

        public void StartBet()
        {
            CurTableChipsItem.SetBetStatus(true);
        }

        public void StopBet()
        {
            CurTableChipsItem.SetBetStatus(false);
        }

        /// <summary>
        /// Number-click handler wired in Init: a negative index is logged and dropped, and any
        /// other index is forwarded to the root as a number bet.
        /// </summary>
        private void HandleNumberBetClick(int index)
        {
            if (index < 0)
            {
                Debug.LogError("bet index error : " + index);
                return;
            }

            UIGame7Root.Instance.SendNumberClickBet(index);
        }

        public void Init(enTableType tableType)
        {
            UIGame7TableChipsItem virtualItem1 = null;
            UIGame7TableChipsItem virtualItem2 = null;
            // Both frame objects must be assigned for either sprite to change. T36 gets the torn
            // horizontal and vertical borders, and every other type gets the full border on both.
            if (mTableFrameGoH && mTableFrameGoV)
            {
                Image imageH = mTableFrameGoH.transform.GetComponent<Image>();
                Image imageV = mTableFrameGoV.transform.GetComponent<Image>();
                Sprite spriteH = mBorderFullSprite;
                Sprite spriteV = mBorderFullSprite;
                if (tableType == enTableType.T36)
                {
                    spriteH = mBorderTornHSprite;
                    spriteV = mBorderTornVSprite;
                }
                if (imageH)
                {
                    imageH.sprite = spriteH;
                }
                if (imageV)
                {
                    imageV.sprite = spriteV;
                }
            }

            // Any type other than T24 or T36 falls to the 50 item. The two items not chosen are
            // deactivated below, so only the current layout is shown.
            if(tableType == enTableType.T24)
            {
                CurTableChipsItem = mTableChipsItem24;
                virtualItem1 = mTableChipsItem36;
                virtualItem2 = mTableChipsItem50;
            }
            else if(tableType == enTableType.T36)
            {
                CurTableChipsItem = mTableChipsItem36;
                virtualItem1 = mTableChipsItem24;
                virtualItem2 = mTableChipsItem50;

                // For T36 only the shadow's Image component is disabled. TableTo3D later toggles
                // the shadow GameObject itself, which leaves this Image disabled.
                if (mTableShaodwGo)
                {
                    Image imageH = mTableShaodwGo.transform.GetComponent<Image>();
                    if (imageH)
                    {
                        imageH.enabled = false;
                    }
                }
            }
            else
            {
                CurTableChipsItem = mTableChipsItem50;
                virtualItem1 = mTableChipsItem36;
                virtualItem2 = mTableChipsItem24;
            }
            if (virtualItem1 != null) virtualItem1.gameObject.SetActive(false);
            if (virtualItem2 != null) virtualItem2.gameObject.SetActive(false);

            if (CurTableChipsItem != null)
            {
                CurTableChipsItem.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                CurTableChipsItem.gameObject.SetActive(true);
                CurTableChipsItem.Init();

                // Assigning the callbacks with = means a repeated Init replaces earlier handlers
                // rather than adding to them.
                CurTableChipsItem.onNumberClickEvent = HandleNumberBetClick;
                CurTableChipsItem.onExternClickEvent = HanldeExternBetClick;
            }
        }


        public void RemoveHighLight()
        {
            CurTableChipsItem.RemoveAllHighLight();
        }

        /// <summary>
        /// Same negative-index guard as the number handler; valid indices go to SendExternClickBet.
        /// </summary>
        private void HanldeExternBetClick(int index)
        {
            if (index < 0)
            {
                Debug.LogError("bet index error : " + index);
                return;
            }

            UIGame7Root.Instance.SendExternClickBet(index);
        }
        

        public void ClearAllChips()
        {
            CurTableChipsItem.ClearAllBet();
        }

        //判定是否移动桌布到外线
        public void TableTo3D(bool isTo3d, bool isTween)
        {
            //停止移动

            StopTween();

            // Running tweens are stopped first so a new call does not compete with an unfinished
            // one. The flat pose is zero position, zero rotation and unit scale. The 3D pose comes
            // from UIGame7Config, with separate values for the horizontal and vertical parts.
            Vector2 mightyAwardPosH = !isTo3d ? Vector2.zero : UIGame7Config.Table3DPositionH;
            Vector2 mightyAwardPosV = !isTo3d ? Vector2.zero : UIGame7Config.Table3DPositionV;

            // Rotation is held as a Vector2, so only x and y of the configured horizontal rotation
            // reach the rects, with z at 0. The vertical parts always rotate to zero.
            Vector2 mightyAwardRotation = !isTo3d ? Vector2.zero : UIGame7Config.Table3DRotationH;
            Vector3 mightyAwardScaleH = isTo3d ? UIGame7Config.Table3DScaleH : Vector3.one;
            Vector3 mightyAwardScaleV = isTo3d ? UIGame7Config.Table3DScaleV : Vector3.one;

            TableTo3DTween(mTableImgH, mightyAwardPosH, mightyAwardRotation, mightyAwardScaleH, TableTweenersH, isTween);
            TableTo3DTween(CurTableChipsItem.GetHorizontalRect(), mightyAwardPosH, mightyAwardRotation, mightyAwardScaleH, TableChipsTweenersH, isTween);

            TableTo3DTween(mTableImgV, mightyAwardPosV, Vector3.zero, mightyAwardScaleV, TableTweenersV, isTween);
            TableTo3DTween(CurTableChipsItem.GetVerticalRect(), mightyAwardPosV, Vector3.zero, mightyAwardScaleV, TableChipsTweenersV, isTween);

            // When tweening, the frame, shadow and mask switch only when the vertical chip rect's
            // scale tween completes. In 3D the frames and shadow are shown and the mask hidden;
            // flat is the reverse.
            if (isTween)
            {
                TableChipsTweenersV[2].OnComplete(() => 
                {
                    mTableFrameGoH.gameObject.SetActive(isTo3d);
                    mTableFrameGoV.gameObject.SetActive(isTo3d);
                    mTableShaodwGo.gameObject.SetActive(isTo3d);
                    mTableMaskGo.gameObject.SetActive(!isTo3d);
                });
            }
            else
            {
                mTableFrameGoH.gameObject.SetActive(isTo3d);
                mTableFrameGoV.gameObject.SetActive(isTo3d);
                mTableShaodwGo.gameObject.SetActive(isTo3d);
                mTableMaskGo.gameObject.SetActive(!isTo3d);
            }
            

            // Runs immediately in both modes, so the item's own 3D change does not wait for the
            // tweens.
            CurTableChipsItem.Set3DSpecialTransform(isTo3d);
        }
        
        //桌布动画
        private void TableTo3DTween(RectTransform rectTransform, Vector2 position, Vector3 rotation, Vector3 scale, Tweener[] tweenArray, bool isTween)
        {
            // Each of the three tweens runs for UIGame7Config.TweenTime and is stored so StopTween
            // can kill it. The instant branch sets the same end values directly, turning the Euler
            // angles into a quaternion.
            if (isTween)
            {
                tweenArray[0] = rectTransform.DOLocalMove(position, UIGame7Config.TweenTime);
                tweenArray[1] = rectTransform.DOLocalRotate(rotation, UIGame7Config.TweenTime);
                tweenArray[2] = rectTransform.DOScale(scale, UIGame7Config.TweenTime);
            }
            else
            {
                rectTransform.localPosition = position;
                rectTransform.localRotation = Quaternion.Euler(rotation.x, rotation.y, rotation.z);
                rectTransform.localScale = scale;
            }

        }



        /// <summary>
        /// Kill(false) halts each tween where it stands instead of jumping it to its end value.
        /// </summary>
        private void StopTween()
        {
            TableTweenersH[0].Kill(false);
            TableTweenersH[1].Kill(false);
            TableTweenersH[2].Kill(false);

            TableTweenersV[0].Kill(false);
            TableTweenersV[1].Kill(false);
            TableTweenersV[2].Kill(false);

            TableChipsTweenersH[0].Kill(false);
            TableChipsTweenersH[1].Kill(false);
            TableChipsTweenersH[2].Kill(false);

            TableChipsTweenersV[0].Kill(false);
            TableChipsTweenersV[1].Kill(false);
            TableChipsTweenersV[2].Kill(false);
        }

        public void SetOneBet(int index , long value, long value1, long value2, bool isChangeFromTotal = false)
        {
            CurTableChipsItem.SetOneBetCount(index, value, value1, value2, isChangeFromTotal);
        }

        //根据字体传入筹码图片
        public Sprite GetChipsImg(long lastValue, long nowValue , Image nowChipsImage, bool isGetErrorSprite = false)
        {
            // The error flag wins over everything else.
            if (isGetErrorSprite)
                return mErrorBetSprite;

            int spriteListIndex = 0;
            for (int i = 0; i < mChipsSprite.Length;i++)
            {
                if(nowChipsImage.sprite == mChipsSprite[i])
                {
                    spriteListIndex = i;
                    break;
                }
            }
            int needSpriteIndex = -1;
            // With no blind list the first sprite is used. After that, -1 in either value counts
            // as 0. A zero total gives the first sprite, and a total below the smallest blind
            // gives the last, special sprite.
            if(UIGame7Root.Instance.CurAllBlind == null)
            {
                return mChipsSprite[0];
            }
            if(lastValue == -1) lastValue = 0;
            if (nowValue == -1) nowValue = 0;
            long allValue = lastValue + nowValue;


            if(allValue == 0)
            {
                return mChipsSprite[0];
            }

            if(allValue < UIGame7Root.Instance.CurAllBlind[0])
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }

            bool isNomalChips = true;
            if (UIGame7Root.Instance.CurAllBlind != null)
            {
                // The loop visits blinds 0 to Length-3. needSpriteIndex becomes the last i with
                // blind[i] <= total < blind[i+1], and isNomalChips is cleared if the current chip
                // equals any visited blind. Example with blinds {10, 50, 100, 500}: i runs over 0
                // and 1, total 70 gives index 1, and total 300 matches no range.
                for (int i = 0; i < UIGame7Root.Instance.CurAllBlind.Length - 2; i++)
                {
                    
                    if (UIGame7Root.Instance.CurAllBlind[i] <= allValue &&
                       allValue < UIGame7Root.Instance.CurAllBlind[i + 1])
                    {
                        needSpriteIndex = i;
                    }

                    if (UIGame7Root.Instance.CurOneChips == UIGame7Root.Instance.CurAllBlind[i])
                    {
                        isNomalChips = false;
                    }
                }
                // When no range matched, the total is at least blind[Length-2], so index Length-2
                // is used (2 in the example). A chip equal to blind[Length-2] also clears the
                // flag, but a chip equal to the last blind never does.
                needSpriteIndex = needSpriteIndex == -1 ? UIGame7Root.Instance.CurAllBlind.Length - 2 : needSpriteIndex;
                if (UIGame7Root.Instance.CurOneChips == UIGame7Root.Instance.CurAllBlind[UIGame7Root.Instance.CurAllBlind.Length - 2])
                {
                    isNomalChips = false;
                }
            }
            // If the current chip matched none of the checked blinds, the special last sprite is
            // returned. Otherwise the range index picks the sprite, so mChipsSprite needs more
            // than Length-2 entries. Example: chip 50 with total 300 gives mChipsSprite[2], while
            // chip 500 gives the last sprite whatever the total.
            if (isNomalChips)
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }
            else
            {
                return mChipsSprite[needSpriteIndex];
            }
        }

        public void RemoveAllBlueImg()
        {
            CurTableChipsItem.RemoveAllBlueImg();
        }

        public Sprite GetBlueSprite()
        {
            return mBlueBkgSprite;
        }

        /// <summary>
        /// Drops the item, rect, sprite, tweener and object references on destroy. The border and
        /// blue sprites are left set.
        /// </summary>
        private void OnDestroy()
        {
            mTableChipsItem24 = null;
            mTableChipsItem36 = null;
            mTableChipsItem50 = null;
            mTableImgH = null;
            mTableImgV = null;
            mChipsSprite = null;
            mErrorBetSprite = null;
            CurTableChipsItem = null;
            TableTweenersH = null;
            TableTweenersV = null;
            TableChipsTweenersH = null;
            TableChipsTweenersV = null;
            mHighLightGo = null;
            mTableMaskGo = null;

            mTableFrameGoH = null;
            mTableFrameGoV = null;
            mTableShaodwGo = null;
        }
    }
}
