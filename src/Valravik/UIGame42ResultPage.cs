/*
 * Shows a two-stage result panel after a card comparison and closes it on a timer or a button
 * press. The static ToggleResultPageGo reuses the instance held in _ptr, or opens the panel
 * through MLPanelMgr and then calls Init. Init builds a DOTween sequence that fades in the
 * background, scales up the win-type banner chosen by winMultiple and plays particles. After a
 * two-second hold it swaps step 1 for step 2 and fades in the rows. A countdown tween started in
 * the same call closes the panel when it reaches zero, and Close clears _ptr so the next result
 * opens the panel again.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GAPLEProto;

namespace Valravik
{
    internal class UIGame42ResultPage : MonoBehaviour
    {

        /// <summary>
        /// Instance shared by the static entry points: set when the panel is opened and cleared in
        /// Close, so a non-null value means Init is rerun on the open panel instead of opening a
        /// new one.
        /// </summary>
        private static UIGame42ResultPage _ptr;


        [Header("Step 1")]
        [SerializeField]
        GameObject m_Step1Go;
        [SerializeField]
        Image m_MaskImg;
        [SerializeField]
        Image m_BkgImg;
        [SerializeField]
        ParticleSystem m_Ps;
        /// <summary>
        /// One banner root per win type, indexed by winMultiple minus one; for example, winMultiple
        /// 2 shows root 1.
        /// </summary>
        [SerializeField]
        RectTransform[] m_WinTypeRftRoot;

        [Header("Step 2")]
        [SerializeField]
        GameObject m_Step2Go;
        [SerializeField]
        UIGame42ResultPageItem[] m_Item;
        [SerializeField]
        Button m_StandUpBtn;
        [SerializeField]
        Button m_CarryOnBtn;
        [SerializeField]
        Text m_CountDown;

        [SerializeField]
        Color m_ItemTxtIsMeColor = new Color(1, 1, 1, 1);
        [SerializeField]
        Color m_ItemTxtNotMeColor = new Color(1, 1, 1, 1);

        /// <summary>
        /// Both tweens are killed by KillSeq when this object is destroyed; each is set back to
        /// null when it completes.
        /// </summary>
        Sequence _openSeq;
        Tweener _countDownTw;


        /// <summary>
        /// Returns the array position of the first result whose playerid matches the logged-in
        /// account id, or -1 when the account is not in the list.
        /// </summary>
        private int GetMeChairIdx(CmpPlayer[] allPlayerCmpRes)
        {
            int myIdx = -1;
            string uid = LoginManager.GetInstance().mAccountBaseInfo.id;
            
            for (int i = 0; i < allPlayerCmpRes.Length; i++)
            {
                if(allPlayerCmpRes[i].playerid == uid)
                {
                    myIdx = i;
                    break;
                }
            }
            return myIdx;
        }

        /// <summary>
        /// Fills only as many rows as both the result list and the item slots allow; for example, 3
        /// players and 4 items fill items 0–2 and hide item 3. A row shows winJetton when its
        /// CharId equals winChair, and the negated loseJetton otherwise. anchorIdx is read with the
        /// same player index, so it needs at least rankCount entries.
        /// </summary>
        private void InitItems(SC_SUBS_COMP_CARDS_RES musicGoal,int[] anchorIdx,int selfIdx)
        {
            int rankCount = Mathf.Min(musicGoal.AllPlayerCmpRes.Length, m_Item.Length);
            int itemIdx = 0;

            for(int playerIdx=0;playerIdx< rankCount;++playerIdx)
            {
                m_Item[itemIdx].ActionShow();
                m_Item[itemIdx].Init(anchorIdx[playerIdx], musicGoal.AllPlayerCmpRes[playerIdx].nickName
                    , musicGoal.AllPlayerCmpRes[playerIdx].holeCards,
                    musicGoal.AllPlayerCmpRes[playerIdx].CharId == musicGoal.winChair ? musicGoal.winJetton 
                    : (-1)* musicGoal.loseJetton, musicGoal.AllPlayerCmpRes[playerIdx].CharId == selfIdx ? m_ItemTxtIsMeColor:m_ItemTxtNotMeColor);

                itemIdx++;
            }

            for (int playerIdx = rankCount; playerIdx < m_Item.Length; playerIdx++)
            {
                 m_Item[playerIdx].ActionHide();
            }
        }

        internal static void ToggleResultPageGo(SC_SUBS_COMP_CARDS_RES musicGoal,int[] anchorIdx)
        {
            if (_ptr != null)
            {
                _ptr.Init(musicGoal,anchorIdx);
                return;
            }

            // If Show returns null or an object without this component, _ptr stays null and
            // nothing is initialised.
            var go = MLPanelMgr.Show(MLPanelMgr.Game42Result, false);
            if (go != null)
            {
                _ptr = go.GetComponent<UIGame42ResultPage>();
                if (_ptr != null)
                {
                    _ptr.Init(musicGoal, anchorIdx);
                }
            }

        }

 
        /// <summary>
        /// Runs as a sequence callback, so the particles start only after the banner pulse ends.
        /// </summary>
        void DelayCome()
        {
            m_Ps.gameObject.SetActive(true);
            m_Ps.Play();
        }

        /// <summary>
        /// Waits 0.05 s, then gives children 0 and 1 a Canvas sorting order based on the sibling
        /// count; for example, a parent with 5 children gives 110. Both children must carry a
        /// Canvas component.
        /// </summary>
        IEnumerator Start()
        {
            yield return new WaitForSeconds(0.05f);
            int curRankCount = transform.parent.childCount * 2 + 100;
            transform.GetChild(0).GetComponent<Canvas>().sortingOrder = curRankCount;
            transform.GetChild(1).GetComponent<Canvas>().sortingOrder = curRankCount;
        }


        void KillSeq()
        {
            if (_openSeq != null)
            {
                _openSeq.Kill();
            }
            if (_countDownTw != null)
            {
                _countDownTw.Kill();
            }
        }

        void Init(SC_SUBS_COMP_CARDS_RES musicGoal,int[] anchorIdx)
        {
            // Values of winMultiple outside 1..Length close the panel before any state is touched.
            int sel = musicGoal.winMultiple -1;
            if(sel < 0 || m_WinTypeRftRoot.Length <= sel)
            {
                Close();
                return;
            }

            // Needed when Init runs again on the reused instance, so the old and new animations
            // don't run at once.
            if(_openSeq != null)
            {
                _openSeq.Kill();
            }
            _openSeq = DOTween.Sequence();

            // 根据这个结果回复玩家的状态
            int selfMeChairIdx = GetMeChairIdx(musicGoal.AllPlayerCmpRes);

            // The stand-up button appears only when the account is in the results. Otherwise the
            // carry-on button is centred instead of shifted 175 to the right.
            m_StandUpBtn.gameObject.SetActive(selfMeChairIdx != -1);

            (m_CarryOnBtn.transform as RectTransform).anchoredPosition =
                selfMeChairIdx != -1 ? new Vector2(175, -260) : new Vector2(0, -260);

            InitCountDown(musicGoal.stepNeedTime);
            InitItems(musicGoal,anchorIdx,selfMeChairIdx);

            m_StandUpBtn.onClick.AddListener(OnStandUpBtnClick);
            m_CarryOnBtn.onClick.AddListener(OnCarryOnBtnClick);

            // The mask and the background start fully transparent; bkg_color is then set back to
            // opaque to serve as the fade target.
            Color mask_color = m_MaskImg.color;
            mask_color.a = 0;
            m_MaskImg.color = mask_color;

            Color bkg_color = m_BkgImg.color;
            bkg_color.a = 0;
            m_BkgImg.color = bkg_color;
            bkg_color.a = 1;

            m_Step1Go.SetActive(true);
            m_Step2Go.SetActive(false);

            _openSeq.Append(m_BkgImg.DOColor(bkg_color, 0.4f));
            for (int i = 0; i < m_WinTypeRftRoot.Length; i++)
            {
                m_WinTypeRftRoot[i].gameObject.SetActive(i == sel);
            }
            // The banner grows from zero, then its first child pulses to 1.05 and back (two yoyo
            // loops of 0.2 s).
            m_WinTypeRftRoot[sel].localScale = Vector3.zero;
            _openSeq.Append(m_WinTypeRftRoot[sel].DOScale(Vector3.one, 0.5f));

            RectTransform wt = m_WinTypeRftRoot[sel].GetChild(0) as RectTransform;
            wt.localScale = Vector3.one;
            _openSeq.Append(wt.DOScale(1.05f, 0.2f).SetLoops(2, LoopType.Yoyo));


            // The particles are stopped here and restarted by DelayCome at this point in the
            // sequence.
            if (m_Ps != null)
            {
                m_Ps.Stop();
                _openSeq.AppendCallback(DelayCome);
            }

            // After a 2 s hold, step 2 opens with only its first child visible.
            _openSeq.AppendInterval(2.0f);
            _openSeq.AppendCallback(() =>
            {
                m_Step1Go.SetActive(false);
                m_Step2Go.SetActive(true);
                m_Step2Go.transform.GetChild(0).gameObject.SetActive(true);
                m_Step2Go.transform.GetChild(1).gameObject.SetActive(false);
            });

            // mask_color is reused, now opaque, as the mask fade target.
            mask_color.a = 1;
            _openSeq.Append(m_MaskImg.DOColor(mask_color, 0.2f));

            // The first child of step 2 keeps its RGB and fades from alpha 0 to 1 over 0.6 s; the
            // second child is revealed only after that.
            Image markImg = m_Step2Go.transform.GetChild(0).GetComponent<Image>();
            Color mc_ori = markImg.color;
            Color mc = mc_ori;
            mc_ori.a = 0;
            mc.a = 1f;
            markImg.color = mc_ori;
            _openSeq.Append(markImg.DOColor(mc, 0.6f));
            _openSeq.AppendCallback(() =>
            {
                m_Step2Go.transform.GetChild(1).gameObject.SetActive(true);
            });
            // Clearing the field lets KillSeq and a later Init skip a finished sequence.
            _openSeq.OnComplete(() =>
            {
                _openSeq = null;
            });
        }

        /// <summary>
        /// duration is in milliseconds. The display starts at the whole seconds plus one, and the
        /// count tweens linearly to 0 over that many seconds. For example, 2500 shows 3, then 2
        /// once the count drops below 2 and 1 below 1, and the panel closes at 0.
        /// </summary>
        void InitCountDown(int duration)
        {
            float count = (duration / 1000f);
            int floorValue = Mathf.FloorToInt(count);
            int floorTimes = floorValue + 1;
            UITools.SetNumberText(m_CountDown, floorTimes, false);
            if (_countDownTw != null)
            {
                _countDownTw.Kill();
            }
            _countDownTw = DOTween.To(() => count, (res) =>
            {
                count = res;
                if (floorTimes - count > 1)
                {
                    floorTimes--;
                    UITools.SetNumberText(m_CountDown, floorTimes, false);
                }
            }, 0, count).SetEase(Ease.Linear).OnComplete(() =>
            {
                Close();
                _countDownTw = null;
            });

        }

        private void OnCarryOnBtnClick()
        {
            Close();
        }

        /// <summary>
        /// Leaves the game through UIGame42Root before closing the panel.
        /// </summary>
        private void OnStandUpBtnClick()
        {
            UIGame42Root.GetInstance().ExitGame();
            Close();
        }


        /// <summary>
        /// Does nothing once _ptr is null, so repeated calls from the buttons and the countdown
        /// close the panel only once.
        /// </summary>
        internal static void Close()
        {
            if (_ptr != null)
            {
                MLPanelMgr.Close(MLPanelMgr.Game42Result);
                _ptr = null;
            }
        }

        private void OnDestroy()
        {
            KillSeq();
        }
    }
}
