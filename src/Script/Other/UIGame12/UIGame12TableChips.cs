/*
 * Positions and animates a betting table's horizontal and vertical layers, and passes show, hide,
 * clear, reset and chip calls on to one chips item. Init must run first. It copies the serialized
 * item into CurTableChipsItem, which Pos_ByH and every forwarding method use, and it routes the
 * item's table clicks to SetBetIndex. Pos_ByH stops running tweens, then either tweens or snaps
 * the image, text and chips rects to the configured offsets or back to their origin.
 * GetChipSpriteByChipsConfig maps a bet total onto the server's chip values to choose a chip
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game12
{
    public class UIGame12TableChips : MonoBehaviour
    {

        [SerializeField]
        private UIGame12TableChipsItem mTableChipsItem;
        [SerializeField]
        private RectTransform mTableImgH;
        [SerializeField]
        private RectTransform mTableImgV;

        [SerializeField]
        private RectTransform mTableTextH;
        [SerializeField]
        private RectTransform mTableTextV;
        [SerializeField]
        private Sprite[] mChipsSprite;

        [SerializeField]
        private Sprite mErrorBetSprite;

        /// <summary>
        /// Each array holds the move, rotate and scale tweens in slots 0, 1 and 2, as filled by
        /// TweenSetTransParam and stopped together by Kill.
        /// </summary>
        Tweener[] TableTweenersH = new Tweener[3];
        Tweener[] TableTweenersV = new Tweener[3];
        Tweener[] TableChipsTweenersH = new Tweener[3];
        Tweener[] TableChipsTweenersV = new Tweener[3];
        UIGame12TableChipsItem CurTableChipsItem;

        public UIGame12TableChips()
        {
        }

        /// <summary>
        /// When pos is true, the layers move to the Stuff table offsets; when false, they return to
        /// zero position, zero rotation and unit scale. firstEnter decides whether the change is
        /// tweened over TABLE_CHIPS_MOVE_TIME or applied at once.
        /// </summary>
        public void Pos_ByH(bool pos, bool firstEnter)
        {
            // Earlier tweens are stopped first so the new layout does not compete with one that is
            // still animating.
            Kill();

            Vector2 posH = ((pos) ? Stuff.TABLE_H_POS : Vector2.zero);
            Vector2 posV = ((pos) ? Stuff.TABLE_V_POS : Vector2.zero);
            // This Vector2 rotation becomes a Vector3 with a z of 0 when it is passed on.
            Vector2 rotH = ((pos) ? Stuff.TABLE_H_ROT : Vector2.zero);
            Vector3 scaleH = ((pos) ? Stuff.TABLE_H_SCALE : Vector3.one);
            Vector3 scaleV = ((pos) ? Stuff.TABLE_V_SCALE : Vector3.one);

            TweenSetTransParam(mTableImgH, posH, rotH, scaleH, TableTweenersH, firstEnter);
            TweenSetTransParam(mTableTextH, posH, rotH, scaleH, TableTweenersH, firstEnter);
            TweenSetTransParam(CurTableChipsItem.GetTableChips_H_rect(), posH, rotH, scaleH, TableChipsTweenersH, firstEnter);

            // The vertical layer is never rotated, whatever pos is.
            TweenSetTransParam(mTableImgV, posV, Vector3.zero, scaleV, TableTweenersV, firstEnter);
            TweenSetTransParam(mTableTextV, posV, Vector3.zero, scaleV, TableTweenersV, firstEnter);
            TweenSetTransParam(CurTableChipsItem.GetTableChips_V_rect(), posV, Vector3.zero, scaleV, TableChipsTweenersV, firstEnter);

            CurTableChipsItem.Pos_ByH(pos);
        }

        private void Start()
        {

        }

        /// <summary>
        /// This is the click handler set in Init; negative indices are logged and dropped instead
        /// of reaching the root's selected bet.
        /// </summary>
        private void SetBetIndex(int tableIndex)
        {
            if (tableIndex < 0)
            {
                Debug.LogError("bet index error : " + tableIndex);
                return;
            }
            UIGame12Root.GetInstance().SetSelBetIndex(tableIndex);
        }

        private void OnDestroy()
        {
            mTableImgH = null;
            mTableImgV = null;

            mTableTextH = null;
            mTableTextV = null;
            mChipsSprite = null;
            mErrorBetSprite = null;
            CurTableChipsItem = null;
            TableTweenersH = null;
            TableTweenersV = null;
            TableChipsTweenersH = null;
            TableChipsTweenersV = null;
        }

        /// <summary>
        /// With enableTween, the three tweens are stored in tweeners so Kill can stop them later;
        /// otherwise the values are written directly and the array is left unchanged.
        /// </summary>
        private void TweenSetTransParam(RectTransform target, Vector2 localPosion, Vector3 localRotaion, Vector3 localScale, Tweener[] tweeners, bool enableTween = false)
        {

            if (enableTween)
            {
                tweeners[0] = target.DOLocalMove(localPosion, Stuff.TABLE_CHIPS_MOVE_TIME);
                tweeners[1] = target.DOLocalRotate(localRotaion, Stuff.TABLE_CHIPS_MOVE_TIME);
                tweeners[2] = target.DOScale(localScale, Stuff.TABLE_CHIPS_MOVE_TIME);
            }
            else
            {
                target.localPosition = localPosion;
                // The angles are in degrees and are converted because the transform stores
                // rotation as a quaternion.
                target.localRotation = Quaternion.Euler(localRotaion.x, localRotaion.y, localRotaion.z);
                target.localScale = localScale;
            }
        }

        public void ShowTables()
        {
            CurTableChipsItem.UpdateShow_H();
        }

        public void HideTableChips()
        {
            CurTableChipsItem.UpdateShow(false);
        }

        public void ShowTableChips()
        {
            CurTableChipsItem.UpdateShow(true);
        }

        public void UpdateChipSprite(int index)
        {
            CurTableChipsItem.UpdateSprite(index, true);
        }

        public void ClearTables()
        {
            CurTableChipsItem.ClearTables();
        }

        public void ResetTables()
        {
            CurTableChipsItem.ResetTables();
        }

        /// <summary>
        /// Sets the item's scale to 1 and activates it before calling its own Init, then subscribes
        /// the click handler and shows the vertical layout.
        /// </summary>
        public void Init()
        {
            CurTableChipsItem = mTableChipsItem;
            if (CurTableChipsItem != null)
            {
                CurTableChipsItem.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                CurTableChipsItem.gameObject.SetActive(true);
                CurTableChipsItem.Init();
                CurTableChipsItem.onTableClickEvent = SetBetIndex;
                CurTableChipsItem.UpdateShow_V_ByUniversal();
            }
        }

        public void AddChip_V(int index, long basechip, long FirstBaseChip, long OldCreditChip, bool isSingle = false)
        {
            CurTableChipsItem.AddChip_V_XX(index, basechip, FirstBaseChip, OldCreditChip, isSingle);
        }

        private void Kill()
        {
            TableTweenersH[0].Kill();
            TableTweenersH[1].Kill();
            TableTweenersH[2].Kill();
            TableTweenersV[0].Kill();
            TableTweenersV[1].Kill();
            TableTweenersV[2].Kill();
            TableChipsTweenersH[0].Kill();
            TableChipsTweenersH[1].Kill();
            TableChipsTweenersH[2].Kill();
            TableChipsTweenersV[0].Kill();
            TableChipsTweenersV[1].Kill();
            TableChipsTweenersV[2].Kill();
        }
        /// <summary>
        /// When enableShowErrorSprite is set, the method returns the error sprite before any
        /// lookup.
        /// </summary>
        public Sprite GetChipSpriteByChipsConfig(long totalChips, long preTotalChips, Image currentChipImage, bool enableShowErrorSprite = false)
        {
            if (enableShowErrorSprite)
                return mErrorBetSprite;

            int curIndex = 0;
            for (int i = 0; i < mChipsSprite.Length; i++)
            {
                //已显示上一投注筹码
                if (currentChipImage.sprite == mChipsSprite[i])
                {
                    curIndex = i;
                    break;
                }
            }

            int indexTarget = -1;
            if(UIGame12Root.GetInstance().m_ServerCreditChip == null)
            {
                // Without server chip values, the first sprite is the default.
                return mChipsSprite[0];
            }
            // A value of -1 counts as no bet, so it becomes 0 before the two totals are summed.
            preTotalChips = preTotalChips == -1 ? 0 : preTotalChips;
            totalChips = totalChips == -1 ? 0 : totalChips;
            long Rtotal = preTotalChips + totalChips;
            // A combined total of zero shows the first sprite.
            if (Rtotal == 0)
                return mChipsSprite[0];
            //注额小于最小筹码-->10截图检查
            if (Rtotal < UIGame12Root.GetInstance().m_ServerCreditChip[0])
                return mChipsSprite[mChipsSprite.Length - 1];

            // isFind stays true unless the selected chip equals one of the server values from
            // index 0 to Length-2; if it stays true, the last sprite is returned whatever the
            // total.
            bool isFind = true;
            if (UIGame12Root.GetInstance().m_ServerCreditChip != null)
            {
                // Scans adjacent pairs up to index Length-2 for the range the total falls in. With
                // chips {10,50,100,500}, i runs over 0 and 1: a total of 70 gives 50<=70<100, so
                // indexTarget is 1; a total of 200 matches no pair and falls back to Length-2,
                // which is 2.
                for (int i = 0; i < UIGame12Root.GetInstance().m_ServerCreditChip.Length - 2; i++)
                {
                    if (UIGame12Root.GetInstance().m_ServerCreditChip[i] <= Rtotal &&
                        Rtotal < UIGame12Root.GetInstance().m_ServerCreditChip[i + 1])
                    {
                        indexTarget = i;
                    }

                    if (UIGame12Root.GetInstance().mSelectedChip == UIGame12Root.GetInstance().m_ServerCreditChip[i])
                    {
                        isFind = false;
                    }
                }
                indexTarget = indexTarget == -1 ? (UIGame12Root.GetInstance().m_ServerCreditChip.Length - 2) : indexTarget;

                if (UIGame12Root.GetInstance().mSelectedChip == UIGame12Root.GetInstance().m_ServerCreditChip[UIGame12Root.GetInstance().m_ServerCreditChip.Length - 2])
                {
                    isFind = false;
                }
            }
           
            if (isFind)
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }

            // indexTarget indexes mChipsSprite directly, so the sprite order follows the server
            // chip order.
            return mChipsSprite[indexTarget];

        }
}
}
