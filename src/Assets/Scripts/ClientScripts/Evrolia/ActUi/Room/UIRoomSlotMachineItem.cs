/*
 * Drives one slot-machine room tile: UpdateItem or RefreshItem toggles between the "has game" and
 * "no game" roots from a SoltUnitInfo, shows the player count and, for the dragon game, tweens two
 * image-number labels to the jackpot values parsed from the info's JSON private data. With
 * m_IsNeedUseFake set, the real jackpot path is skipped; instead OnEnable seeds both labels with
 * fixed numbers and starts an endless chain of random count tweens. That chain lives only while
 * _countJumpTweenLst is non-null, so OnDisable both kills the running tweens and stops any further
 * links from being scheduled.
 */
using ClientProto;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    internal sealed class UIRoomSlotMachineItem : MonoBehaviour
    {
        [SerializeField]
        private string m_CurGameId = "-1";

        [SerializeField]
        private GameObject m_HaveGameAndShowRoot;

        [SerializeField]
        private GameObject m_NoGameAndHideRoot;

        [SerializeField]
        private GameObject m_HaveGamePSRootGo;

        [SerializeField]
        private UIGame17ImageNumberText m_TopImgText;

        [SerializeField]
        private UIGame17ImageNumberText m_BotImgText;

        [SerializeField]
        private Text m_TotalPlayerText;

        /// <summary>
        /// When true, server jackpot values are ignored and the labels run the random fake
        /// animation instead.
        /// </summary>
        [SerializeField]
        private bool m_IsNeedUseFake;

        private Tweener _topTextTweener;

        private Tweener _botTextTweener;

        /// <summary>
        /// Non-null only between OnEnable (fake mode) and OnDisable; AddNumRunEffectData checks it
        /// to decide whether to keep chaining.
        /// </summary>
        private List<Tween> _countJumpTweenLst;

        // Evrolia.UIRoomSlotMachineItem
        private void UpdateDragonJackpot(string jsonData)
        {
            // privateData is expected to be a JSON object carrying grandJackpot and majorJackPot;
            // the top label shows the grand value and the bottom label shows the major value.
            Dragon5SoltInfo o = JsonUtility.FromJson<Dragon5SoltInfo>(jsonData);

            if (!m_IsNeedUseFake)
            {
                if (m_TopImgText != null)
                {
                    SetImgTextEffect(m_TopImgText, o.grandJackpot, _topTextTweener);
                }

                if (m_BotImgText != null)
                {
                    SetImgTextEffect(m_BotImgText, o.majorJackPot, _botTextTweener);
                }
            }
        }

        // Evrolia.UIRoomSlotMachineItem
        private void ShowOrHideRootObject(bool show)
        {
            if (m_NoGameAndHideRoot != null)
            {
                // The two roots are driven in opposite directions, so exactly one of them is
                // visible whenever both are assigned.
                m_NoGameAndHideRoot.SetActive(!show);
            }

            if (m_HaveGameAndShowRoot != null)
            {
                m_HaveGameAndShowRoot.SetActive(show);
            }

            if (m_HaveGamePSRootGo != null)
            {
                m_HaveGamePSRootGo.SetActive(show);
            }
        }

        internal void OnRideSitEvent()
        {
            ShowOrHideRootObject(false);
        }

        // Evrolia.UIRoomSlotMachineItem
        internal void UpdateItem(SoltUnitInfo info)
        {
            if (info == null)
            {
                ShowOrHideRootObject(false);
            }
            else
            {
                ShowOrHideRootObject(true);

                if (m_TotalPlayerText != null)
                {
                    m_TotalPlayerText.text = info.playerCnt.ToString();
                }

                // Only the dragon game carries jackpot data; other games update just the
                // visibility and the player count.
                if (info.gameId.CompareTo(UIRoomSlotMachine.GameDragonId) == 0)
                {
                    UpdateDragonJackpot(info.privateData);
                }
            }
        }

        // Evrolia.UIRoomSlotMachineItem
        internal string CurGameId
        {
            get { return m_CurGameId; }
        }

        // Evrolia.UIRoomSlotMachineItem
        internal void RefreshItem(SoltUnitInfo info)
        {
            if (info == null)
            {
                ShowOrHideRootObject(false);
            }
            else
            {
                ShowOrHideRootObject(true);

                if (m_TotalPlayerText != null)
                {
                    m_TotalPlayerText.text = info.playerCnt.ToString();
                }

                if (info.gameId.CompareTo(UIRoomSlotMachine.GameDragonId) == 0)
                {
                    UpdateDragonJackpot(info.privateData);
                }
            }
        }

        // Evrolia.UIRoomSlotMachineItem
        private void AddNumRunEffectData(UIGame17ImageNumberText target, int endNum)
        {
            // Once OnDisable has nulled the list, a completing tween's callback lands here and the
            // chain ends.
            if (_countJumpTweenLst == null)
            {
                return;
            }
            int num = 0;
            int max = 7777777;

            // A label that does not parse as an int starts the walk from 0.
            int.TryParse(target.text, out num);

            int randomEndNum = UnityEngine.Random.Range(1, max);

            float seconds = UnityEngine.Random.Range(0.0f, 1.00f);

            // When the label is more than one maximum step away from endNum, the step is pointed
            // toward it. For example, with num 100000000 and endNum 90000000, the difference is
            // 10000000, so the step becomes negative.
            if (Mathf.Abs(num - endNum) > max)
            {
                randomEndNum *= ((num - endNum) > 0 ? -1 : 1);
            }
            else
            {
                // Range(-3, 7) yields one of ten integers from -3 to 6, and seven of them are
                // non-negative, so the step is positive about 70% of the time.
                int randomRes = UnityEngine.Random.Range(-3, 7);

                randomRes = (randomRes >= 0 ? 1 : -1);

                randomEndNum *= randomRes;
            }

            int nextNum = num + randomEndNum;

            Tween tween = null;

            // The count-up waits a random delay of up to one second, so the two labels drift out
            // of step. Because tween is assigned before the callback can run, the closure removes
            // the right instance from the list.
            tween = DOTween.To((v) => target.text = Mathf.RoundToInt(v).ToString(), num, nextNum, UIConfig.NumberRunDuration).SetEase(Ease.Linear).SetDelay(seconds).OnComplete(() =>
            {
                target.text = Mathf.RoundToInt(nextNum).ToString();

                _countJumpTweenLst.Remove(tween);

                // Each completed step schedules the next one from the value it just displayed,
                // giving an open-ended random walk.
                AddNumRunEffectData(target, endNum);

            });
            _countJumpTweenLst.Add(tween);
        }

        private void OnDisable()
        {
            if (_countJumpTweenLst != null)
            {
                foreach (var tempTween in _countJumpTweenLst)
                {
                    tempTween.Kill();
                }
                _countJumpTweenLst = null;
            }
        }

        // Evrolia.UIRoomSlotMachineItem
        internal string CurrentGameId
        {
            get { return m_CurGameId; }
        }

        // Evrolia.UIRoomSlotMachineItem
        internal void HideItem()
        {
            ShowOrHideRootObject(false);
        }

        private void OnEnable()
        {
            if (m_IsNeedUseFake)
            {
                _countJumpTweenLst = new List<Tween>();

                if (m_TopImgText != null)
                {
                    // The text is seeded first because AddNumRunEffectData reads its starting
                    // value back from the label.
                    m_TopImgText.text = 876354290.ToString();
                    AddNumRunEffectData(m_TopImgText, 876354290);
                }

                if (m_BotImgText != null)
                {
                    m_BotImgText.text = 53214795.ToString();
                    AddNumRunEffectData(m_BotImgText, 53214795);
                }
            }

        }

        // Evrolia.UIRoomSlotMachineItem
        private void SetImgTextEffect(UIGame17ImageNumberText target, long endNum, Tweener tween)
        {
            // Kills the previously stored tweener for this label so that two tweens never write
            // the same text at once.
            if (tween != null)
                tween.Kill();

            long num = 0;
            long.TryParse(target.text, out num);

            // Counts from the label's current numeric value (0 if it does not parse) up or down to
            // endNum over UIConfig.NumberRunDuration.
            tween = DOTween.To(() => num, (v) => { num = v; target.text = v.ToString(); }, endNum, UIConfig.NumberRunDuration).OnComplete(() =>
            {
                tween = null;
            });
            // The new tween is stored by identity against m_TopImgText, so any other label is
            // treated as the bottom one.
            if (target == m_TopImgText) _topTextTweener = tween; else _botTextTweener = tween;
        }
    }
}
