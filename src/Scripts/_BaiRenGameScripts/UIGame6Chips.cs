/*
 * Drives a Unity UI panel for a poker-hand jackpot table. It writes credit, bet, cash, bonus,
 * per-position chip amounts and ten jackpot-row values into Text components, and animates them
 * with DOTween and coroutines. Many public Set/Update/Show/Play/End methods only forward to one
 * another, and they all end in a few private writers: SetTextFormat writes a value at once,
 * LetNumberJump counts linearly, OnlyWinTextJump counts in digit-group stages and returns its
 * duration, and ControlTextFlashing blinks alpha. Win methods usually run a panel value down by
 * the payout while SetTFCrditValue adds the same amount to credit over the returned duration.
 * Tweens are tracked in two lists and a five-slot array so that Init, StopTweens and OnDestroy can
 * kill them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

///筹码面板脚本
namespace Game6
{
    /// <summary>
    /// The panel keeps no numeric model of its own: the displayed texts are the state. Several win
    /// methods parse numbers back out of them with commas stripped, so a text that is empty or
    /// holds only a label makes long.Parse throw.
    /// </summary>
    public class UIGame6Chips : MonoBehaviour
    {
        /// <summary>
        /// 牌型类型
        /// </summary>
        public enum enJoppyType
        {
            /// <summary>
            /// Ordinals 0–9 double as child indices under mJackPotRoot and as indices into
            /// mJappyValueTexts. Server-side indices k from 1 to 10 map here as 10 - k, so k = 10
            /// is RoyalFlush and k = 1 is AcePair.
            /// </summary>
            RoyalFlush = 0,
            FiveOfKind,
            StraightFlush,
            FourOfKind,
            FullHouse,
            Flush,
            Straight,
            ThreeOfKind,
            TwoPair,
            AcePair
        }

        #region Public Methods

        /// <summary>
        /// 设置筹码面板信息
        /// </summary>
        /// <param name="a_SC_SUBS_GAME_STATUS">游戏状态</param>
        public void SetChipsInfo(Poker7Proto.SC_SUBS_GAME_STATUS a_SC_SUBS_GAME_STATUS)
        {
            // Credit is written at once (isJump false, isShow true), replacing whatever number the
            // credit child text held.
            SetTFCrditValue(a_SC_SUBS_GAME_STATUS.nowPlayer.totalJetton,false, true, false, 0,-1,false);
            // 1 % 13 = 1, which maps to "A", so after this call the FUL label reads the localized
            // FUL word followed by A.
            SetFulShow(1);
            // bBet is shown in reverse order on the chip count texts; see SetChipsPrize.
            SetChipsPrize(a_SC_SUBS_GAME_STATUS.bBet);
            // Passing false makes SetChipsCount write the bonus and jackpot rows without count
            // animations.
            SetChipsCount(a_SC_SUBS_GAME_STATUS.gameStatus, false, a_SC_SUBS_GAME_STATUS.nowPlayer.betLists);
            // Zero clears the shadow bonus text and kills its blink.
            SetShadowBonusValue(0);
            SetCash(a_SC_SUBS_GAME_STATUS.nowPlayer.allPacketJetton,false);
        }

        /// <summary>
        /// Forwards unchanged, so either name can be called.
        /// </summary>
        public void RefreshChipsInfo(Poker7Proto.SC_SUBS_GAME_STATUS a_SC_SUBS_GAME_STATUS)
        {
            SetChipsInfo(a_SC_SUBS_GAME_STATUS);
        }


        /// <summary>
        /// 重新播放Jappy bonus 动画
        /// </summary>
        public void PlayJappyBonusAnimation(enJoppyType a_starType, enJoppyType a_jappyType, long a_jappyCount, System.Action a_soundAction)
        {
            // Stopping first stops the previous sweep coroutine, kills every mJappyTween slot and
            // clears all row masks, so a restart begins from an unlit table.
            StopJappyTween();
            // StartCoroutine runs JappyBonusAnimation immediately up to its first yield, so slots
            // 1 and 2 of mJappyTween are already filled when OnlyJPTextFlash below fills slot 0.
            mJappyAniCor = StartCoroutine(JappyBonusAnimation(a_starType, a_jappyType, a_jappyCount, a_soundAction));

            OnlyJPTextFlash();
        }

        public void StartJappyBonusAnimation(enJoppyType a_starType, enJoppyType a_jappyType, long a_jappyCount, System.Action a_soundAction)
        {
            PlayJappyBonusAnimation(a_starType, a_jappyType, a_jappyCount, a_soundAction);
        }

        public void PlayJappyBonus(enJoppyType a_starType, enJoppyType a_jappyType, long a_jappyCount, System.Action a_soundAction)
        {
            PlayJappyBonusAnimation(a_starType, a_jappyType, a_jappyCount, a_soundAction);
        }

        public void ShowCash()
        {
            mCashText.gameObject.SetActive(true);
        }

        public void ShowCashText()
        {
            ShowCash();
        }


        public void SetTFFulValue(string a_Value)
        {
            // A null or empty value shows the literal "error". Otherwise the text is the localized
            // FUL label, a space and the value, e.g. the label followed by " A".
            if (!string.IsNullOrEmpty(a_Value))
            {
                mTFFULText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_TEXT_FUL) + " " + a_Value;
            }
            else
            {
                mTFFULText.text = "error";
            }
        }

        public void UpdateTFFulValue(string a_Value)
        {
            SetTFFulValue(a_Value);
        }


        /// <summary>
        /// 隐藏台子上的cash
        /// </summary>
        public void HideCash()
        {
            mCashText.gameObject.SetActive(false);
        }

        public void HideCashText()
        {
            HideCash();
        }


        /// <summary>
        /// 设置筹码义池数值
        /// </summary>
        /// <param name="chips">奖池数值</param>
        public void SetChipsPrize(params int[] chips)
        {

            // Copies the chips in reverse order: {a, b, c} becomes {c, b, a}, so the last server
            // entry lands on mChipsCountTexts[0]. Calling with no arguments gives an empty array,
            // and SetChipsShow then blanks every text.
            int[] tempList = new int[chips.Length];
            for (int i = 0; i < tempList.Length; i++)
            {
                tempList[tempList.Length - 1 - i] = chips[i];
            }
            SetChipsShow(tempList, mChipsCountTexts, false);
        }

        public void UpdateChipsPrize(int[] chips)
        {
            SetChipsPrize(chips);
        }

        /// <summary>
        /// 设置筹码义池数值
        /// </summary>
        /// <param name="a_nowGameStat">游戏状态</param>
        /// <param name="a_isAddComma">是否加逗号</param>
        /// <param name="a_prizes">奖池数值</param>
        public void SetChipsCount(GameState a_nowGameStat, bool a_isAddComma, int[] a_prizes)
        {
            // The loop sums all bets and keeps only the last entry as the current bet. For
            // example, {5, 5, 10} gives a total of 20, which becomes a bonus of 200 after the ×10
            // below, and a current bet of 10.
            int tempTotalBet = 0;
            int tempCurBet = 0;

            if (a_prizes != null)
            {
                for (int i = 0; i < a_prizes.Length; i++)
                {
                    tempTotalBet += a_prizes[i];
                    tempCurBet = a_prizes[i];
                }
            }
            tempTotalBet *= 10;

            // Each dealing/betting state pair runs the same three steps. a_isAddComma doubles as
            // the animation flag for the jackpot rows. These branches read a_prizes.Length, so
            // they need a non-null array; only the default branch accepts null.
            switch (a_nowGameStat)
            {
                case GameState.enGameState_sendCard_1:
                case GameState.enGameState_waitBet_2:
                    SetChipsShow(a_prizes, mChipsValueTexts, true);
                    SetBonus(tempTotalBet, a_isAddComma, 0);
                    // The jackpot rate is current bet × bet count. With {5, 5, 10} that is 10 × 3
                    // = 30 times each WinGetList entry.
                    SetJappyValue(a_prizes.Length, enJoppyType.FourOfKind, a_isAddComma,tempCurBet);
                    break;
                case GameState.enGameState_sendCard_2:
                case GameState.enGameState_waitBet_3:
                    SetChipsShow(a_prizes, mChipsValueTexts, true);
                    SetBonus(tempTotalBet, a_isAddComma, 0);
                    SetJappyValue(a_prizes.Length,enJoppyType.FullHouse, a_isAddComma, tempCurBet);
                    break;
                case GameState.enGameState_sendCard_3:
                case GameState.enGameState_waitBet_4:
                    SetChipsShow(a_prizes, mChipsValueTexts, true);
                    SetBonus(tempTotalBet, a_isAddComma, 0);
                    SetJappyValue(a_prizes.Length,enJoppyType.FullHouse, a_isAddComma, tempCurBet);
                    break;
                case GameState.enGameState_sendCard_4:
                case GameState.enGameState_waitCompareCard:
                    SetChipsShow(a_prizes, mChipsValueTexts, true);
                    SetBonus(tempTotalBet, a_isAddComma, 0);
                    SetJappyValue(a_prizes.Length, enJoppyType.FullHouse, a_isAddComma, tempCurBet);
                    break;
                // Any other state, including enGameState_noStart from Init, shows unscaled
                // WinGetList values without animation. It writes or blanks the chip values through
                // SetChipsShow, and empties the bonus because -1 takes SetBonusText's clear
                // branch.
                default:
                    SetJappyValue(-1,enJoppyType.FullHouse,a_isAddComma,1);
                    SetChipsShow(a_prizes, mChipsValueTexts, true);
                    SetBonus(-1, false, 0);
                    break;
            }
        }

        public void UpdateChipsCount(GameState a_nowGameStat, bool a_isAddComma, int[] a_prizes)
        {
            SetChipsCount(a_nowGameStat, a_isAddComma, a_prizes);
        }

        public void SetJappyValue(int a_betCount, UIGame6Chips.enJoppyType a_type, bool a_isAni, int a_curBet)
        {
            // Builds one value per WinGetList entry. SetJappyText and SetJappyTextWithAni read
            // indices 1 to 10, so the list needs at least 11 entries, and entry 0 is never shown.
            int[] tempValues = new int[UIGame6Root.GetInstance().WinGetList.Length];
            // A bet count of -1 means rate 1, so the raw WinGetList values are shown. Otherwise,
            // for example, curBet 10 with count 3 gives rate 30, and an entry of 50 becomes 1500.
            int tempRate = a_betCount == -1 ? 1 : a_curBet * a_betCount;
            for (int tempI = 0; tempI < tempValues.Length; tempI++)
            {
                tempValues[tempI] = UIGame6Root.GetInstance().WinGetList[tempI] * tempRate;
            }

            // With animation, each row counts from the number it currently shows to the new value;
            // without it, the texts are overwritten at once.
            if (a_isAni)
            {
                SetJappyTextWithAni(tempValues);
            }
            else
            {
                SetJappyText(tempValues);
            }
        }

        public void UpdateJappyValue(int a_betCount, UIGame6Chips.enJoppyType a_type, bool a_isAni, int a_curBet)
        {
            SetJappyValue(a_betCount, a_type, a_isAni, a_curBet);
        }

        /// <summary>
        /// Writes already-scaled values straight to the rows, without the WinGetList scaling of the
        /// overload above. The same 11-entry requirement applies.
        /// </summary>
        public void SetJappyValue(params int[] jappyValue)
        {
            SetJappyText(jappyValue);
        }

        public void SetJappyValue(int a_index)
        {
            // Restarting the JP-point blink replaces the tween held in slot 0 of mJappyTween.
            OnlyJPTextFlash();
            // Index 10 is folded onto the last row (9). Any other index must already be 0–9 for
            // the array access.
            a_index = a_index == 10 ? 9 : a_index;
            mJappyValueTexts[a_index].color = Color.red;
        }

        /// <summary>
        /// 设置bonus值
        /// </summary>
        /// <param name="a_bonusValue">bonus值</param>
        /// <param name="a_isAddComma">是否添加逗号</param>
        /// <param name="a_jumpPlayTime">动画延迟时间</param>
        public void SetBonus(int a_bonusValue, bool a_isAddComma, float a_jumpPlayTime)
        {
            SetBonusText(a_bonusValue, a_isAddComma, a_jumpPlayTime);
        }

        public void UpdateBonus(int a_bonusValue, bool a_isAddComma, float a_jumpPlayTime)
        {
            SetBonusText(a_bonusValue, a_isAddComma, a_jumpPlayTime);
        }

        /// <summary>
        /// 设置shadow Full bonus值
        /// </summary>
        /// <param name="a_value">shadow Full bonus值</param>
        public void SetShadowWin(long a_value)
        {
            UnityEngine.MonoBehaviour.print("shadow bonus win");
            SetShadowBonusValue(a_value);
        }

        public void ShowShadowBonusWin(long a_value)
        {
            SetShadowWin(a_value);
        }

        public void SetShadowBonusValue(long a_shadowBonusValue)
        {
            PriSetShadowBonusValue(a_shadowBonusValue);
        }

        public void UpdateShadowBonusValue(long a_shadowBonusValue)
        {
            PriSetShadowBonusValue(a_shadowBonusValue);
        }


        public void SetOnlyWin(long a_value, int a_index)
        {
            // Accepts a_index 1–10 only, because 10 - a_index must land in 0–9. a_index 10
            // highlights RoyalFlush, 1 highlights AcePair, and anything else does nothing.
            if (10 - a_index >= 0 && 10 - a_index <= 9)
            {
                SetCardType((enJoppyType)(10 - a_index), a_value);
            }
        }

        /// <summary>
        /// Same guard and effect as SetOnlyWin.
        /// </summary>
        public void ShowOnlyWin(long a_value, int a_index)
        {
            if (10 - a_index >= 0 && 10 - a_index <= 9)
            {
                SetCardType((enJoppyType)(10 - a_index), a_value);
            }
        }

        public void SetCardType(enJoppyType a_type, long a_jioppyPrize)
        {
            // The row title is the mJackPotRoot child at the enum ordinal, so the hierarchy order
            // must match enJoppyType.
            Text tempTitleText = mJackPotRoot.transform.GetChild((int)a_type).GetComponent<Text>();
            // Writes the prize with commas into the row value and turns it red. The title then
            // blinks endlessly until StopTweens or Init kills the blink.
            SetTextFormat(a_jioppyPrize, mJappyValueTexts[(int)a_type], true,false,null);
            mJappyValueTexts[(int)a_type].color = Color.red;
            ControlTextFlashing(tempTitleText);
        }

        public void ShowCardType(enJoppyType a_type, long a_jioppyPrize)
        {
            SetCardType(a_type, a_jioppyPrize);
        }

        /// <summary>
        /// 设置ful 胜利动画(减去彩金)
        /// </summary>
        public void SetFulWinAni(long value)
        {
            // long.Parse throws if the bonus text is empty, which SetBonusText produces for 0 or
            // -1, so a numeric bonus must be on screen.
            long tempFulValue = long.Parse(mBonusCountText.text.Replace(",", string.Empty));
            // The target is the current bonus minus the payout, floored at 0. With 500 shown, a
            // payout of 200 runs down to 300, and a payout of 800 runs down to 0.
            tempFulValue = tempFulValue - value < 0 ? 0 : tempFulValue - value;


            // The count starts after a one-second delay. Its returned duration is discarded here,
            // unlike in the End/Play variants.
            OnlyWinTextJump( tempFulValue, mBonusCountText, true, false, null, 1);
        }

        public void PlayFulWinAni(long a_value)
        {
            // Same computation and animation as SetFulWinAni.
            long tempOldValue = long.Parse(mBonusCountText.text.Replace(",", string.Empty));
            tempOldValue = tempOldValue - a_value < 0 ? 0 : tempOldValue - a_value;
            OnlyWinTextJump( tempOldValue, mBonusCountText, true, false, null, 1);
        }


        /// <summary>
        /// 设置Ful 胜利显示
        /// </summary>
        /// <param name="a_value"></param>
        public void SetFullWin(long a_value)
        {
            // Shows the win in the bonus text and sets both the FUL label and the bonus number
            // blinking in endless loops.
            SetTextFormat(a_value, mBonusCountText, true, false, null);

            ControlTextFlashing(mTFFULText);
            ControlTextFlashing(mBonusCountText);
        }

        public void ShowFullWin(long a_value)
        {
            SetTextFormat(a_value, mBonusCountText, true, false, null);
            ControlTextFlashing(mTFFULText);
            ControlTextFlashing(mBonusCountText);
        }

        public void SetCash(long a_playerCash, bool a_bIsLerp)
        {
            SetPlayerCash(a_playerCash, a_bIsLerp);
        }

        public void UpdateCash(long a_playerCash, bool a_bIsLerp)
        {
            SetPlayerCash(a_playerCash, a_bIsLerp);
        }

        /// <summary>
        /// 设置credit值
        /// </summary>
        /// <param name="a_value">数值</param>
        /// <param name="a_isJump">是否播放数字动画</param>
        /// <param name="a_isShow">是否显示</param>
        /// <param name="a_isAdd">是否加上当前值</param>
        /// <param name="a_delayTime">动画延迟时间</param>
        /// <param name="a_tweenT">动画播放时间</param>
        /// <param name="a_isOnlyWin">是否使用OnlyWin动画</param>
        public void SetTFCrditValue(long a_value, bool a_isJump, bool a_isShow, bool a_isAdd = false,
                    float a_delayTime = 0, float a_tweenT = -1, bool a_isOnlyWin = false)
        {
            // GetComponentsInChildren returns mTFCrditText's own Text first, so index 1 is the
            // first descendant Text. That descendant holds the number, while mTFCrditText holds
            // the label.
            Text tempValueText = mTFCrditText.GetComponentsInChildren<Text>()[1];
            if (a_isAdd)
            {
                // Additive mode parses the number currently shown: 1,000 on screen plus a_value
                // 250 targets 1250. It throws if that text is empty, as it is after a call with
                // a_isShow false.
                a_value += long.Parse(tempValueText.text.Replace(",", string.Empty));
            }
            // The label is rewritten from the localization table on every call, whatever the show
            // flag.
            mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_TEXT_CRDIT);
            if (a_isShow)
            {
                if (a_isJump)
                {
                    // OnlyWin mode counts in digit-group stages, with a duration that comes from
                    // the size of the difference. The other mode uses LetNumberJump, where an
                    // a_tweenT of -1 selects the configured default.
                    if (a_isOnlyWin)
                    {
                        OnlyWinTextJump(a_value, tempValueText, true, false, null, a_delayTime, a_tweenT);
                    }
                    else
                    {
                        LetNumberJump(a_value, tempValueText, true, false, null, a_delayTime, a_tweenT);
                    }
                }
                else
                {
                    SetTextFormat(a_value, tempValueText, true, false, null);
                }
            }
            else
            {
                // Hiding empties only the number; the label above is still written.
                tempValueText.text = string.Empty;
            }
        }

        public void UpdateTFCrditValue(long a_value, bool a_isJump, bool a_isShow, bool a_isAdd = false,
                    float a_delayTime = 0, float a_tweenT = -1, bool a_isOnlyWin = false)
        {
            SetTFCrditValue(a_value, a_isJump, a_isShow, a_isAdd, a_delayTime, a_tweenT, a_isOnlyWin);
        }

        /// <summary>
        /// Runs row a_index down by a_value from its current number, floored at 0, and turns it
        /// red. It returns the count duration so callers can time the matching credit increase.
        /// </summary>
        public float PlayJappyWin(long a_value, int a_index)
        {
            // Row a_index (0–9) must show a number; commas are stripped before parsing.
            long tempOldValue = long.Parse(mJappyValueTexts[a_index].text.Replace(",", string.Empty));
            tempOldValue = tempOldValue - a_value < 0 ? 0 : tempOldValue - a_value;
            mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_TEXT_CRDIT);
            mJappyValueTexts[a_index].color = Color.red;
            return OnlyWinTextJump( tempOldValue, mJappyValueTexts[a_index], true, false, null, 0);
        }

        public float PlayChipsPrizeWin(long a_value, int a_index)
        {
            // Same run-down as PlayJappyWin, but on a chip count text and without changing its
            // colour.
            long tempOldValue = long.Parse(mChipsCountTexts[a_index].text.Replace(",", string.Empty));
            tempOldValue = tempOldValue - a_value < 0 ? 0 : tempOldValue - a_value;
            mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_TEXT_CRDIT);
            return OnlyWinTextJump( tempOldValue, mChipsCountTexts[a_index], true, false, null, 0);
        }

        /// <summary>
        /// 播放jappy值
        /// </summary>
        /// <param name="a_value"></param>
        /// <param name="a_index"></param>
        public float SetJappyWin(long a_value, int a_index)
        {
            // Same steps as PlayJappyWin.
            long newValue = long.Parse(mJappyValueTexts[a_index].text.Replace(",", string.Empty));
            newValue = newValue - a_value < 0 ? 0 : newValue - a_value;
            mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_TEXT_CRDIT);

            mJappyValueTexts[a_index].color = Color.red;
            return OnlyWinTextJump( newValue, mJappyValueTexts[a_index], true, false, null, 0);
        }

        /// <summary>
        /// 单个筹码胜利 播放数字动画
        /// </summary>
        /// <param name="a_value"></param>
        /// <param name="a_index"></param>
        public float SetChipsPrizeWin(long a_value, int a_index)
        {
            // Same steps as PlayChipsPrizeWin.
            long newValue = long.Parse(mChipsCountTexts[a_index].text.Replace(",", string.Empty));
            newValue = newValue - a_value < 0 ? 0 : newValue - a_value;
            mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_TEXT_CRDIT);
            return OnlyWinTextJump( newValue, mChipsCountTexts[a_index], true, false, null, 0);
        }

        /// <summary>
        /// 单个jappy胜利 播放数字动画
        /// </summary>
        /// <param name="addType"></param>
        /// <param name="removeType"></param>
        /// <param name="a_value"></param>
        public float PlayJappyMoveWin(enJoppyType addType, enJoppyType removeType, long a_value)
        {
            float time = 0f;
            Text tempTitleText = mJackPotRoot.transform.GetChild((int)addType).GetComponent<Text>();
            Text tempRemoveTitleText = mJackPotRoot.transform.GetChild((int)removeType).GetComponent<Text>();

            // The removed row's text is copied into the added row and then overwritten below by
            // a_value, so the added row ends up showing a_value formatted with commas.
            mJappyValueTexts[(int)addType].text = mJappyValueTexts[(int)removeType].text;
            mJappyValueTexts[(int)addType].color = Color.red;
            // The removed row gets a half-alpha mask and an endless title blink.
            mJackPotRoot.transform.GetChild((int)removeType).transform.Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            ControlTextFlashing(tempRemoveTitleText);

            SetTextFormat(a_value, mJappyValueTexts[(int)addType], true, false, null);
            long tempValue = a_value;
            // The amount to count from is read from the first child Text of the added row's title.
            // If it does not parse, no count runs and 0 is returned.
            if (long.TryParse(mJackPotRoot.transform.GetChild((int)addType).GetChild(0).GetComponent<Text>().text.Replace(",", string.Empty), out tempValue))
            {
                Text tempChipsTitleText = tempTitleText.transform.GetChild(0).GetComponent<Text>();
                Color tempChipsTitleColor = tempChipsTitleText.color;
                tempChipsTitleText.color = Color.red;

                // Counts the added row toward the parsed amount minus a_value, or 0 if that amount
                // is not larger. Credit rises by a_value over the same duration.
                time = OnlyWinTextJump(tempValue > a_value ? tempValue - a_value : 0, mJappyValueTexts[(int)addType], true, false, null, 0);
                SetTFCrditValue(a_value, true, true, true, 0, time, true);

                tempChipsTitleText.color = tempChipsTitleColor;
            }
            return time;
        }

        /// <summary>
        /// 下注框赋值
        /// </summary>
        /// <param name="a_bet"></param>
        public void SetTFBetValue(string a_bet)
        {

            mTFBetText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_TEXT_BET);
            // The bet number child gets an X suffix, so "5" shows as 5X. Null or empty shows
            // "error".
            mTFBetText.GetComponentsInChildren<Text>()[1].text = string.IsNullOrEmpty(a_bet) ? "error" : a_bet + "X";
        }

        public void UpdateTFBetValue(string a_bet)
        {
            SetTFBetValue(a_bet);
        }


        public void SetValueRed(int a_index, long a_value)
        {
            // Folds index 10 onto row 9, as SetJappyValue(int) does.
            a_index = a_index == 10 ? 9 : a_index;
            mJappyValueTexts[a_index].color = Color.red;
            SetTextFormat(a_value, mJappyValueTexts[a_index], true, false, null);
        }

        public void SetJappyValueRed(int a_index, long a_value)
        {
            SetValueRed(a_index, a_value);
        }

        public void SetFulShow(int a_poker)
        {
            // Maps a card number modulo 13 to a face: 1→A, 11→J, 12→Q, 0→K. So 13 and 26 show K,
            // 27 gives 27 % 13 = 1 and shows A, and other remainders show as digits.
            string tempStr = (a_poker % 13).ToString();
            switch (tempStr)
            {
                case "1":
                    tempStr = "A";
                    break;
                case "11":
                    tempStr = "J";
                    break;
                case "12":
                    tempStr = "Q";
                    break;
                case "0":
                    tempStr = "K";
                    break;
                default:
                    break;
            }
            SetTFFulValue(tempStr);
        }

        public void RestartJappyBonusAnimation(enJoppyType a_starType, enJoppyType a_jappyType, long a_jappyCount, System.Action a_soundAction)
        {
            StopJappyTween();
            mJappyAniCor = StartCoroutine(JappyBonusAnimation(a_starType, a_jappyType, a_jappyCount, a_soundAction));

            OnlyJPTextFlash();
        }

        private void OnlyJPTextFlash()
        {
            // The five-slot array is shared with JappyBonusAnimation: slot 0 holds this JP-point
            // blink, slots 1–2 the start row and slots 3–4 the landing row.
            mJappyTween = mJappyTween ?? new Tween[5];
            // The slot-0 reference is replaced. Any earlier slot-0 tween is still tracked in
            // mTextFlashingTweenLst, where StopTweens reaches it.
            mJappyTween[0] = ControlTextFlashing(mJappyPointText, true, UIGame6Config.TWEEN_JPTEXT_TIME);
        }

        private void ResetColor()
        {
            // mChipsValueTexts is indexed by mChipsCountTexts.Length, so it needs at least as many
            // entries. Each chip text gets a fixed colour, the FUL label goes back to white and
            // the bonus to red.
            for (int tempI = 0; tempI < mChipsCountTexts.Length; tempI++)
            {
                mChipsCountTexts[tempI].color = new Color(0, 0.93333334f, 0, 1);
                mChipsValueTexts[tempI].color = new Color(0.9137255f, 0.7019608f, 0.019607844f, 1);
            }
            mTFFULText.color = Color.white;
            mBonusCountText.color = Color.red;
        }
        private void SetTargetTextLetfValue(string[] a_textLs, Text a_targetText, string a_value)
        {
            // Rebuilds a "label: value" text from a string split on ':'. A single part means there
            // was no label, so the value replaces the text. Otherwise every part but the last is
            // concatenated without its colons: "CASH: 1,000" becomes "CASH: 2,500" for value
            // 2,500, while "A:B:9" becomes "AB: " plus the value.
            if (a_textLs.Length != 1)
            {
                a_targetText.text = string.Empty;
                for (int i = 0; i < a_textLs.Length - 1; i++)
                {
                    a_targetText.text += a_textLs[i];
                }
                a_targetText.text += ": " + a_value;
            }
            else
            {
                a_targetText.text = a_value;
            }
        }

        /// <summary>
        /// Animates a_targetText from its current number to a_targetValue in digit-group stages. It
        /// returns the total stage time in seconds, not counting the a_washTime delay. It returns 0
        /// without a tween if the current text does not parse, and writes the target at once when
        /// the difference is 0.
        /// </summary>
        private float OnlyWinTextJump(long a_targetValue, Text a_targetText, bool a_isAddComma,
                    bool a_isAddLeftZero, UIGame6Config.CountJumpDelegate a_onCountJumpEvent,
                    float a_washTime, float a_tweenT = -1)
        {
            // The move sound starts on every call and is stopped only by the tween's OnComplete.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_CHIPS_MOVETO_TABLE));

            float tempTime = 0;
            long curCount = -1;
            // Splitting on ':' keeps any label; only the last part is parsed, with commas removed.
            string[] tempStrs = a_targetText.text.Split(':');
            if (long.TryParse(tempStrs[tempStrs.Length - 1].Replace(",", string.Empty), out curCount))//转换当前金额数值
            {
                long tempAbsValue = curCount - a_targetValue > 0 ? curCount - a_targetValue : a_targetValue - curCount;
                List<float> tempList = new List<float>();
                // Splits the difference into stages by digit position: each pass takes the value
                // mod 1000 as one stage, then drops one decimal place. For 12345, pass 1 takes 345
                // (3.45 s) and leaves 12000 → 1200; pass 2 takes 200 (2.0 s) and leaves 1000 →
                // 100; pass 3 takes 100 (1.0 s) and leaves 0. That totals 6.45 s, and 345×1 +
                // 200×10 + 100×100 = 12345.
                while (tempAbsValue > 0)
                {
                    long tempDivValue = tempAbsValue % 1000;
                    // A remainder under 100 is widened by 1000 when 1000 or more remains: 2050
                    // gives a 1050 stage of 10.5 s, then 100 for 1.0 s. Otherwise it becomes 0, so
                    // a difference below 100 totals 0 s and the text reaches the target on
                    // completion.
                    if (tempDivValue < 100)
                    {
                        tempDivValue = tempAbsValue >= 1000 ? 1000 + tempDivValue : 0;
                    }
                    tempTime += tempDivValue / 100f;
                    tempList.Add(tempDivValue / 100f);
                    tempAbsValue -= tempDivValue;
                    tempAbsValue /= 10;
                }
                // The stage list is empty only when the difference is 0.
                if (tempList.Count <= 0)
                {
                    SetTextFormat(a_targetValue, a_targetText, a_isAddComma, a_isAddLeftZero, tempStrs);
                    return 0;
                }
                UnityEngine.MonoBehaviour.print("all time is " + tempTime);

                long nowCurCount = 0;

                if (mCountJumpTweenLst == null)
                {
                    mCountJumpTweenLst = new List<Tween>();
                }
                nowCurCount = 0;
                // The tween drives a float from 0 to tempTime over tempTime seconds. The value is
                // therefore elapsed seconds, and stage i advances 100×10^i units per second.
                var tempTween = DOTween.To((a) =>
                {
                    float paulCrazy = a;
                    // Inside stage 0 the count is elapsed×100. Past it, earlier stages are added
                    // at full size, and the current stage adds its remaining time × 10^i × 100. At
                    // 4.45 s in the 12345 example this gives 345 + 1.0×10×100 = 1345.
                    if (paulCrazy <= tempList[0])
                    {
                        nowCurCount = (long)(paulCrazy * 100);
                    }
                    else
                    {
                        paulCrazy -= tempList[0];
                        nowCurCount = (long)(tempList[0] * 100);
                        for (int tempI = 1; tempI < tempList.Count; tempI++)
                        {
                            var value = tempList[tempI] - paulCrazy;
                            if (value > 0)
                            {
                                nowCurCount += (long)(paulCrazy * Mathf.Pow(10, tempI) * 100);
                                break;
                            }
                            else
                            {
                                nowCurCount += (long)(tempList[tempI] * Mathf.Pow(10, tempI) * 100);
                                paulCrazy -= tempList[tempI];
                            }
                        }
                    }
                    // The offset is applied in the direction of the change and clamped so the
                    // display never passes a_targetValue.
                    if (curCount > a_targetValue)
                    {
                        nowCurCount = curCount - nowCurCount;
                        if (nowCurCount < a_targetValue)
                        {
                            nowCurCount = a_targetValue;
                        }
                    }
                    else if (curCount < a_targetValue)
                    {
                        nowCurCount = curCount + nowCurCount;
                        if (nowCurCount > a_targetValue)
                        {
                            nowCurCount = a_targetValue;
                        }
                    }
                    SetTextFormat(nowCurCount, a_targetText, a_isAddComma, a_isAddLeftZero, tempStrs);

                    if (a_onCountJumpEvent != null)
                    {
                        a_onCountJumpEvent();
                    }
                },
                0, tempTime, tempTime).SetDelay(a_washTime).SetEase(Ease.Linear).OnComplete(() =>
                {
                    SetTextFormat(a_targetValue, a_targetText, a_isAddComma, a_isAddLeftZero, tempStrs);
                    LMMonoSingleton<SoundManager>.GetInstance().StopSound();
                });
                // Tracked so StopTweens can complete it.
                mCountJumpTweenLst.Add(tempTween);
            }
            return tempTime;
        }

        /// <summary>
        /// Blinks a text by snapping its alpha to 0 and tweening it to 1 in yoyo loops, where -1
        /// loops means endless; a time of -1 selects the configured default. It returns the tween
        /// so callers can keep and kill it.
        /// </summary>
        private Tween ControlTextFlashing(Text a_targetText, bool a_isLoop = true, float a_tweenTime = -1)
        {
            mTextFlashingTweenLst = mTextFlashingTweenLst ?? new List<Tween>();
            a_tweenTime = a_tweenTime == -1 ? UIGame6Config.TWEEN_FLASHING_TIME_TEXT : a_tweenTime;
            // The RGB at call time is kept so that completion restores full alpha without changing
            // colour.
            Color tempOldColor = a_targetText.GetComponent<Text>().color;
            a_targetText.GetComponent<Text>().color = new Color(tempOldColor.r, tempOldColor.g, tempOldColor.b, 0);
            Tween tempTween = null;

            tempTween = DOTween.ToAlpha(
                () => { return a_targetText.GetComponent<Text>().color; },
                (a) => { a_targetText.GetComponent<Text>().color = a; },
                1f, a_tweenTime).OnComplete(() =>
                {
                    // OnComplete fires only for a finite loop count or a Kill(true). It restores
                    // alpha and drops the tween from the list, null-checked because StopTweens
                    // sets the list to null.
                    a_targetText.GetComponent<Text>().color = new Color(tempOldColor.r, tempOldColor.g, tempOldColor.b, 1f);
                    if (mTextFlashingTweenLst != null && mTextFlashingTweenLst.Contains(tempTween))
                    {
                        mTextFlashingTweenLst.Remove(tempTween);
                        tempTween = null;
                    }
                }).SetLoops(a_isLoop ? -1 : 1, LoopType.Yoyo);
            mTextFlashingTweenLst.Add(tempTween);
            return tempTween;
        }

        private IEnumerator JappyBonusAnimation(enJoppyType a_starType, enJoppyType a_jappyType, long a_jappyCount, System.Action a_soundAction)
        {
            // Splits the fixed total time over a step count. For example, start RoyalFlush (0)
            // with target Flush (5) divides by 10×TWEEN_JAPPY_COUNT + 10 + 5.
            float perCellTime = UIGame6Config.TWEEN_JAPPY_TIME_ALL /
                ((10.0f * UIGame6Config.TWEEN_JAPPY_COUNT) + (10 - (int)a_starType) + ((int)a_jappyType));
            mJappyTween = mJappyTween ?? new Tween[5];

            Text tempStartText = mJackPotRoot.transform.GetChild((int)a_starType).GetComponent<Text>();
            Text tempJappyText = mJackPotRoot.transform.GetChild((int)a_jappyType).GetComponent<Text>();

            // The start row's title and its first child both blink, in slots 1 and 2; slots 3–4
            // stay null until the sweep lands.
            mJappyTween[1] = ControlTextFlashing(tempStartText);
            mJappyTween[2] = ControlTextFlashing(tempStartText.transform.GetChild(0).GetComponent<Text>());
            mJappyTween[3] = null;
            mJappyTween[4] = null;

            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_JIPPY_LOOP));


            bool tempIsAniEnd = false;
            // Runs TWEEN_JAPPY_COUNT full laps and then one final partial lap. The bound is
            // inclusive, so the last index marks the final lap.
            for (int tempI = 0; tempI <= UIGame6Config.TWEEN_JAPPY_COUNT; tempI++)
            {
                tempIsAniEnd = tempI == UIGame6Config.TWEEN_JAPPY_COUNT ? true : false;

                enJoppyType tempCurType;
                tempCurType = a_starType;
                // Each step lights a row's Mask at half alpha for perCellTime, then clears it.
                // Full laps wrap from AcePair to RoyalFlush and end on returning to the start row,
                // which is 10 steps. The final lap ends on a_jappyType, so start 2 with target 5
                // lights rows 2, 3, 4 and 5.
                while (true)
                {
                    mJackPotRoot.transform.GetChild((int)tempCurType).transform.Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);

                    yield return new WaitForSeconds(perCellTime);
                    mJackPotRoot.transform.GetChild((int)tempCurType).transform.Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                    if (!tempIsAniEnd || tempCurType != a_jappyType)
                    {
                        tempCurType = tempCurType == enJoppyType.AcePair ? 0 : tempCurType + 1;
                        if (!tempIsAniEnd && tempCurType == a_starType)
                        {
                            break;
                        }
                        continue;
                    }
                    else
                    {
                        // The landing row's mask is lit again and left on. Its title and first
                        // child blink in slots 3–4, unless it is the start row, whose blink is
                        // ended next.
                        mJackPotRoot.transform.GetChild((int)tempCurType).transform.Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                        if (tempJappyText != tempStartText)
                        {
                            mJappyTween[3] = ControlTextFlashing(tempJappyText);
                            mJappyTween[4] = ControlTextFlashing(tempJappyText.transform.GetChild(0).GetComponent<Text>());
                        }
                        break;
                    }
                }

                if (tempIsAniEnd) { break; }
            }

            // Kill(true) completes the start-row blinks, whose OnComplete already restores full
            // alpha and removes them from the list. The explicit Remove and alpha write repeat
            // that for the child text.
            if (mJappyTween[1] != null)
            {
                mJappyTween[1].Kill(true);
                mTextFlashingTweenLst.Remove(mJappyTween[1]);
            }
            if (mJappyTween[2] != null)
            {
                mJappyTween[2].Kill(true);
                mTextFlashingTweenLst.Remove(mJappyTween[2]);
                tempStartText.transform.GetChild(0).GetComponent<Text>().color = new Color(tempStartText.transform.GetChild(0).GetComponent<Text>().color.r, tempStartText.transform.GetChild(0).GetComponent<Text>().color.g, tempStartText.transform.GetChild(0).GetComponent<Text>().color.b, 1f);
            }

            mJappyTween[1] = null;
            mJappyTween[2] = null;

            long tempJappyCount = 0;
            // The prize count runs only if the landing row's first child parses as a number. The
            // count targets a_jappyCount on the start row's child text, shown in red. The win
            // sound, the callback and the save button follow at once, not after the count.
            if (long.TryParse(mJackPotRoot.transform.GetChild((int)a_jappyType).GetChild(0).GetComponent<Text>().text.Replace(",", string.Empty), out tempJappyCount))
            {
                Text tempChipsTitleText = tempStartText.transform.GetChild(0).GetComponent<Text>();
                Color tempChipsTitleColor = tempChipsTitleText.color;
                tempChipsTitleText.color = Color.red;
                LetNumberJump(a_jappyCount, tempChipsTitleText, true, false, null, 0);
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_JIPPY_WIN));

                if (a_soundAction != null)
                {
                    a_soundAction();
                }
                UIGame6Root.GetInstance().ShowSaveButton();
            }
        }

        public float EndOnlyWin(long a_value, int a_index)
        {
            // a_index 1–10 maps to row 10 - a_index. SetCardType first writes a_value into that
            // row, so SetJappyWin reads the amount just written and counts it toward 0 while
            // credit rises by a_value over the same returned time. SetJappyWin indexes 10 -
            // a_index whatever the guard decides, so a_index must still be 1–10.
            if (10 - a_index >= 0 && 10 - a_index <= 9)
            {
                SetCardType((enJoppyType)(10 - a_index), a_value);
            }

            float tempJumpTime = SetJappyWin(a_value, 10 - a_index);
            SetTFCrditValue(a_value, true, true, true, 0, tempJumpTime, true);
            return tempJumpTime;
        }

        public void SetMurinWin(long a_value, int a_index, long a_murniTotalValue)
        {
            UnityEngine.MonoBehaviour.print("murni win" + a_value);
            // GetComponentsInParent starts at the row's own GameObject, so [0] is the row value
            // text itself and [1] is the nearest ancestor Text. The ancestor turns red only when
            // the row shows exactly half of a_murniTotalValue, using integer division, so a total
            // of 101 needs 50.
            long redValue = long.Parse(mJappyValueTexts[10 - a_index].GetComponentsInParent<Text>()[0].text.Replace(",", string.Empty));
            if (redValue == a_murniTotalValue / 2)
            {
                mJappyValueTexts[10 - a_index].GetComponentsInParent<Text>()[1].color = Color.red;
            }
            // The chip count at the same 10 - a_index position blinks endlessly.
            ControlTextFlashing(mChipsCountTexts[10 - a_index]);
        }

        public void ShowMurinWin(long a_value, int a_index, long a_murniTotalValue)
        {
            SetMurinWin(a_value, a_index, a_murniTotalValue);
        }

        public float EndMurinWin(long a_value, int a_index, long a_murniTotalValue)
        {
            return PlayMurinWin(a_value, a_index, a_murniTotalValue);
        }

        public float PlayMurinWin(long a_value, int a_index, long a_murniTotalValue)
        {
            float tempJumpTime = 0f;
            UnityEngine.MonoBehaviour.print("murni win" + a_value);
            // Runs the chip count at 10 - a_index down by a_value, and credits the same amount
            // over that duration.
            tempJumpTime = SetChipsPrizeWin(a_value, 10 - a_index);
            SetTFCrditValue(a_value, true, true, true, 0, tempJumpTime, true);
            long redValue = long.Parse(mJappyValueTexts[10 - a_index].GetComponentsInParent<Text>()[0].text.Replace(",", string.Empty));
            if (redValue == a_murniTotalValue / 2)
            {
                mJappyValueTexts[10 - a_index].GetComponentsInParent<Text>()[1].color = Color.red;
            }
            ControlTextFlashing(mChipsCountTexts[10 - a_index]);
            return tempJumpTime;
        }

        public void FlashJappyValue(int a_index)
        {
            OnlyJPTextFlash();
            // Folds index 10 onto row 9 after restarting the JP-point blink.
            a_index = a_index == 10 ? 9 : a_index;
            mJappyValueTexts[a_index].color = Color.red;
        }

        public void ShowFulValue(int a_poker)
        {
            // Same face mapping as SetFulShow.
            string tempStr = (a_poker % 13).ToString();
            switch (tempStr)
            {
                case "1":
                    tempStr = "A";
                    break;
                case "11":
                    tempStr = "J";
                    break;
                case "12":
                    tempStr = "Q";
                    break;
                case "0":
                    tempStr = "K";
                    break;
                default:
                    break;
            }
            SetTFFulValue(tempStr);
        }

        public float EndShadowWin(long a_value)
        {
            // Writes a_value as a plain number with no commas and starts its blink. It then counts
            // that text down to 0 without commas while credit rises by a_value. With a_value 0 the
            // text is cleared, the parse fails and the returned time is 0.
            SetShadowBonusValue(a_value);

            float tempJumpTime = OnlyWinTextJump(0, mBonusShadowText, false, false, null, 0);
            SetTFCrditValue(a_value, true, true, true, 0, tempJumpTime, true);
            return tempJumpTime;
        }

        public float PlayShadowWin(long a_value)
        {
            return EndShadowWin(a_value);
        }

        public float EndFullWIn(long a_value)
        {
            SetTextFormat(a_value, mBonusCountText, true, false, null);

            float tempJumpTime = 0;
            ControlTextFlashing(mBonusCountText);
            // The win just written is parsed back, so the run-down goes from a_value to a_value
            // minus itself, 0. Credit grows by a_value over the same time, and the bonus keeps
            // blinking throughout.
            long tempFulValue = long.Parse(mBonusCountText.text.Replace(",", string.Empty));

            tempFulValue = tempFulValue - a_value < 0 ? 0 : tempFulValue - a_value;
            tempJumpTime = OnlyWinTextJump(tempFulValue, mBonusCountText, true, false, null, 0);

            SetTFCrditValue(a_value, true, true, true, 0, tempJumpTime, true);

            return tempJumpTime;
        }

        public float PlayFullWin(long a_value)
        {
            return EndFullWIn(a_value);
        }

        public float EndJappyWin(enJoppyType addType, enJoppyType removeType, long a_value)
        {
            float time = 0f;
            // Same steps as PlayJappyMoveWin.
            Text tempTitleText = mJackPotRoot.transform.GetChild((int)addType).GetComponent<Text>();
            Text tempRemoveTitleText = mJackPotRoot.transform.GetChild((int)removeType).GetComponent<Text>();

            mJappyValueTexts[(int)addType].text = mJappyValueTexts[(int)removeType].text;
            mJappyValueTexts[(int)addType].color = Color.red;
            mJackPotRoot.transform.GetChild((int)removeType).transform.Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            ControlTextFlashing(tempRemoveTitleText);

            SetTextFormat(a_value, mJappyValueTexts[(int)addType], true, false, null);
            long tempValue = a_value;
            if (long.TryParse(mJackPotRoot.transform.GetChild((int)addType).GetChild(0).GetComponent<Text>().text.Replace(",", string.Empty), out tempValue))
            {
                Text tempChipsTitleText = tempTitleText.transform.GetChild(0).GetComponent<Text>();
                Color tempChipsTitleColor = tempChipsTitleText.color;
                tempChipsTitleText.color = Color.red;

                time = OnlyWinTextJump(tempValue > a_value ? tempValue - a_value : 0, mJappyValueTexts[(int)addType], true, false, null, 0);
                SetTFCrditValue(a_value, true, true, true, 0, time, true);

                tempChipsTitleText.color = tempChipsTitleColor;
            }
            return time;
        }

        public float PlayOnlyWin(long a_value, int a_index)
        {
            float tempJumpTime = 0f;
            // Same steps as EndOnlyWin.
            if (10 - a_index >= 0 && 10 - a_index <= 9)
            {
                SetCardType((enJoppyType)(10 - a_index), a_value);
            }
            tempJumpTime = SetJappyWin(a_value, 10 - a_index);
            SetTFCrditValue(a_value, true, true, true, 0, tempJumpTime, true);
            return tempJumpTime;
        }

        #endregion Public Methods

        #region Private Fields

        /// <summary>
        /// Holds the localized FUL label, a space and the face value; it also blinks on full wins.
        /// </summary>
        [SerializeField]
        private Text mTFFULText;
        /// <summary>
        /// Holds the credit label; its first descendant Text holds the number (see
        /// SetTFCrditValue).
        /// </summary>
        [SerializeField]
        private Text mTFCrditText;
        /// <summary>
        /// Holds the bet label; its first descendant Text holds the bet with an X suffix.
        /// </summary>
        [SerializeField]
        private Text mTFBetText;
        /// <summary>
        /// Shows a plain number without commas, so EndShadowWin can parse it back.
        /// </summary>
        [SerializeField]
        private Text mBonusShadowText;
        /// <summary>
        /// Shown as "CASH: " plus the amount. The colon lets the count animations keep the label.
        /// </summary>
        [SerializeField]
        private Text mCashText;
        /// <summary>
        /// SetBonusText writes it without commas and the full-win methods write it with commas; the
        /// parsers strip commas either way.
        /// </summary>
        [SerializeField]
        private Text mBonusCountText;
        [SerializeField]
        private Text mCurCardTypeText;
        /// <summary>
        /// Kept at zero alpha until OnlyJPTextFlash blinks it.
        /// </summary>
        [SerializeField]
        private Text mJappyPointText;
        /// <summary>
        /// SetChipsPrize fills these in reverse order, and the win methods index them by 10 -
        /// a_index.
        /// </summary>
        [SerializeField]
        private Text[] mChipsCountTexts;
        /// <summary>
        /// Bet amount per position; must have at least as many entries as mChipsCountTexts.
        /// </summary>
        [SerializeField]
        private Text[] mChipsValueTexts;
        /// <summary>
        /// Ten jackpot row values in enJoppyType order; SetJappyText fills entry i from source
        /// index 10 - i.
        /// </summary>
        [SerializeField]
        private Text[] mJappyValueTexts;
        /// <summary>
        /// Its children 0–9 are the row titles in enJoppyType order. Each needs a "Mask" child with
        /// an Image and a first child Text.
        /// </summary>
        [SerializeField]
        private GameObject mJackPotRoot;

        /// <summary>
        /// Sweep coroutine, stopped by StopJappyTween and StopCor.
        /// </summary>
        private Coroutine mJappyAniCor;
        private Coroutine mJpTextAniCor;
        private Coroutine FullAniCor;
        /// <summary>
        /// Holds every tween from ControlTextFlashing, so StopTweens can kill blinks that callers
        /// did not keep.
        /// </summary>
        private List<Tween> mTextFlashingTweenLst;
        /// <summary>
        /// Holds every count tween from LetNumberJump and OnlyWinTextJump.
        /// </summary>
        private List<Tween> mCountJumpTweenLst;
        /// <summary>
        /// Five slots shared by OnlyJPTextFlash and JappyBonusAnimation.
        /// </summary>
        private Tween[] mJappyTween;
        /// <summary>
        /// Latest shadow-bonus blink, killed when the shadow value is set to 0.
        /// </summary>
        private Tween mFullWinTween;
        private int mDefaultBlind;
        private int mCurBonusCount;

        /// <summary>
        /// Colour for even-indexed jackpot rows and their titles; odd rows are white.
        /// </summary>
        Color TextColor_Yellow = new Color(1f, 0.8f, 0.2f, 1);

        #endregion Private Fields

        #region Private Methods

        public void Init(bool a_isResetChip = true)
        {
            // Resets in order: stops coroutines and tweens, clears masks and hides the JP point
            // text. It then optionally resets the chips, bonus and jackpot rows, and restores
            // default chip, FUL and bonus colours last.
            mCurBonusCount = 0;
            mDefaultBlind = 0;
            StopCor();
            StopTweens();
            HideAllChipsMask();
            mJappyPointText.color = new Color(mJappyPointText.color.r, mJappyPointText.color.g, mJappyPointText.color.b, 0f);
            if (a_isResetChip)
            {
                // noStart falls to SetChipsCount's default branch: chip values are blanked (null),
                // the bonus is emptied and the jackpot rows get unscaled WinGetList values.
                SetChipsCount(GameState.enGameState_noStart, false, null);

            }
            ResetColor();
        }

        public void SetJappyTexts(int[] jappyValue)
        {
            SetJappyText(jappyValue);
        }

        public void ResetChips(bool a_isResetChip = true)
        {
            Init(a_isResetChip);
        }

        private void OnDestroy()
        {
            // StopTweens must run before DestroyGameObject, because it ends in HideAllChipsMask,
            // which walks mJackPotRoot's children and would throw once that field is null.
            StopTweens();
            DestroyText();
            DestroyGameObject();
            StopCor();
        }

        private void DestroyText()
        {
            mBonusShadowText = null;
            mCashText = null;
            mBonusCountText = null;
        }

        private void DestroyGameObject()
        {
            mJackPotRoot = null;
        }

        /// <summary>
        /// 设置jappy奖池数值
        /// </summary>
        /// <param name="jappyValue">奖池数值</param>
        private void SetJappyText(int[] jappyValue)
        {
            // Reversed mapping: source index 10 goes to row 0 (RoyalFlush), down to index 1 on row
            // 9. Index 0 is never used, so jappyValue needs at least 11 entries.
            mJappyValueTexts[0].text = MoneyUtil.FormatMoney(jappyValue[10]);
            mJappyValueTexts[1].text = MoneyUtil.FormatMoney(jappyValue[9]);
            mJappyValueTexts[2].text = MoneyUtil.FormatMoney(jappyValue[8]);
            mJappyValueTexts[3].text = MoneyUtil.FormatMoney(jappyValue[7]);
            mJappyValueTexts[4].text = MoneyUtil.FormatMoney(jappyValue[6]);
            mJappyValueTexts[5].text = MoneyUtil.FormatMoney(jappyValue[5]);
            mJappyValueTexts[6].text = MoneyUtil.FormatMoney(jappyValue[4]);
            mJappyValueTexts[7].text = MoneyUtil.FormatMoney(jappyValue[3]);
            mJappyValueTexts[8].text = MoneyUtil.FormatMoney(jappyValue[2]);
            mJappyValueTexts[9].text = MoneyUtil.FormatMoney(jappyValue[1]);
            // Rows and their titles alternate colours, yellow for even and white for odd, which
            // also clears any red win highlight.
            for (int tempI = 0; tempI < mJappyValueTexts.Length; tempI++)
            {
                if (tempI % 2 == 0)
                {
                    mJackPotRoot.transform.GetChild(tempI).GetComponent<Text>().color = TextColor_Yellow;
                    mJappyValueTexts[tempI].color = TextColor_Yellow;
                }
                else
                {
                    mJappyValueTexts[tempI].color = Color.white;
                    mJackPotRoot.transform.GetChild(tempI).GetComponent<Text>().color = Color.white;
                }
            }
        }

        /// <summary>
        /// 设置shadow full bonus win 值
        /// </summary>
        /// <param name="a_shadowBonusValue">shadow full bonus值</param>
        private void PriSetShadowBonusValue(long a_shadowBonusValue)
        {
            // Zero clears the text and kills the last shadow blink without completing it, so its
            // alpha stays wherever the kill left it. Any other value is written without commas and
            // starts a new endless blink.
            if (a_shadowBonusValue == 0)
            {
                if (mFullWinTween != null) { mFullWinTween.Kill(false); }
                mBonusShadowText.text = string.Empty;
            }
            else
            {
                mBonusShadowText.text = a_shadowBonusValue + string.Empty;
                mFullWinTween = ControlTextFlashing(mBonusShadowText);
            }
        }

        /// <summary>
        /// 设置玩家现金
        /// </summary>
        /// <param name="a_playerCash"></param>
        /// <param name="a_bIsLerp"></param>
        private void SetPlayerCash(long a_playerCash, bool a_bIsLerp)
        {
            // Negative cash is shown as 0.
            a_playerCash = a_playerCash > 0 ? a_playerCash : 0;
            if (a_bIsLerp)
            {
                // The animated path counts from the number after "CASH:" in the current text and
                // keeps that label. It does nothing if the text has no parseable number.
                LetNumberJump(a_playerCash, mCashText, true, false, null, 0);
            }
            else
            {
                mCashText.text = "CASH: " + MoneyUtil.FormatMoney(a_playerCash);
            }
        }

        /// <summary>
        /// 播放Jappy奖池数值动画
        /// </summary>
        /// <param name="jappyValue">奖池数值</param>
        private void SetJappyTextWithAni(int[] jappyValue)
        {
            // Resets the row value colours before counting; unlike SetJappyText, it leaves the
            // title colours as they are.
            for (int tempI = 0; tempI < mJappyValueTexts.Length; tempI++)
            {
                if (tempI % 2 == 0)
                {
                    mJappyValueTexts[tempI].color = TextColor_Yellow;
                }
                else
                {
                    mJappyValueTexts[tempI].color = Color.white;
                }
            }
            // Same reversed mapping as SetJappyText (10→row 0, down to 1→row 9). Each row counts
            // from whatever number it currently shows.
            LetNumberJump(jappyValue[10], mJappyValueTexts[0], true, false, null, 0);
            LetNumberJump(jappyValue[9], mJappyValueTexts[1], true, false, null, 0);
            LetNumberJump(jappyValue[8], mJappyValueTexts[2], true, false, null, 0);
            LetNumberJump(jappyValue[7], mJappyValueTexts[3], true, false, null, 0);
            LetNumberJump(jappyValue[6], mJappyValueTexts[4], true, false, null, 0);
            LetNumberJump(jappyValue[5], mJappyValueTexts[5], true, false, null, 0);
            LetNumberJump(jappyValue[4], mJappyValueTexts[6], true, false, null, 0);
            LetNumberJump(jappyValue[3], mJappyValueTexts[7], true, false, null, 0);
            LetNumberJump(jappyValue[2], mJappyValueTexts[8], true, false, null, 0);
            LetNumberJump(jappyValue[1], mJappyValueTexts[9], true, false, null, 0);
        }

        /// <summary>
        /// 设置筹码奖池数值
        /// </summary>
        /// <param name="a_prizes">奖池数值</param>
        /// <param name="a_texts">目标文本</param>
        /// <param name="a_isAddComma">是否加逗号</param>
        private void SetChipsShow(int[] a_prizes, Text[] a_texts, bool a_isAddComma)
        {
            if (a_prizes == null)
            {
                for (int tempI = 0; tempI < a_texts.Length; tempI++)
                {
                    a_texts[tempI].text = string.Empty;
                }
            }
            else
            {
                // Texts beyond the array are blanked and values beyond the texts are ignored. For
                // example, 3 values on 5 texts fill texts 0–2 and blank 3–4.
                for (int tempI = 0; tempI < a_texts.Length; tempI++)
                {
                    if (tempI < a_prizes.Length)
                    {
                        SetTextFormat(a_prizes[tempI], a_texts[tempI], a_isAddComma, false, null);
                    }
                    else
                    {
                        a_texts[tempI].text = string.Empty;
                    }
                }
            }

        }

        /// <summary>
        /// 设置文本格式
        /// </summary>
        /// <param name="a_value">数值</param>
        /// <param name="a_targetText">目标文本</param>
        /// <param name="a_isAddComma">是否添加逗号</param>
        /// <param name="a_isaAddLeftZero">是否添加左0</param>
        /// <param name="a_texts">字符分割数组</param>
        private void SetTextFormat(long a_value, Text a_targetText, bool a_isAddComma,
                    bool a_isaAddLeftZero, string[] a_texts)
        {
            string tempStr = string.Empty;
            // Zero-padding takes precedence over commas: 1234 becomes 000001234 even when commas
            // were requested.
            if (a_isaAddLeftZero)
            {
                tempStr = a_value.ToString().PadLeft(9, '0');
            }
            else if (a_isAddComma)
            {
                tempStr = MoneyUtil.FormatMoney(a_value);
            }
            else
            {
                tempStr = a_value.ToString();
            }

            // A split label array goes through SetTargetTextLetfValue so the "label:" prefix
            // survives.
            if (a_texts != null && a_texts.Length > 0)
            {
                SetTargetTextLetfValue(a_texts, a_targetText, tempStr);
            }
            else
            {
                a_targetText.text = tempStr;
            }
        }

        /// <summary>
        /// 设置bonus值
        /// </summary>
        /// <param name="a_bonusValue">bonus值</param>
        /// <param name="a_isAddComma">是否添加逗号</param>
        private void SetBonusText(int a_bonusValue, bool a_isAddComma, float a_jumpPlayTime)
        {
            // Both -1 and 0 blank the bonus.
            if (a_bonusValue == -1 || a_bonusValue == 0)
            {
                mBonusCountText.text = string.Empty;
            }
            else
            {
                if (a_isAddComma)
                {
                    // An empty text is seeded with 0 so LetNumberJump can parse a start value and
                    // count up from 0. The count is written without commas even on this path.
                    if (mBonusCountText.text.CompareTo(string.Empty) == 0)
                    {
                        mBonusCountText.text = "0";
                    }
                    LetNumberJump(a_bonusValue, mBonusCountText, false, false, null, a_jumpPlayTime);
                }
                else
                {
                    SetTextFormat(a_bonusValue, mBonusCountText, false, false, null);
                }

            }
        }

        /// <summary>
        /// 停止tween以及corroutine
        /// </summary>
        private void StopTweens()
        {
            if (mCountJumpTweenLst != null)
            {
                for (int tempI = 0; tempI < mCountJumpTweenLst.Count; tempI++)
                {
                    // Count tweens are completed so each text ends on its exact target, and
                    // OnlyWinTextJump's sound is stopped. The list is then dropped, so the next
                    // count allocates a fresh one.
                    mCountJumpTweenLst[tempI].Kill(true);
                }
                mCountJumpTweenLst.Clear();
                mCountJumpTweenLst = null;
            }

            if (mTextFlashingTweenLst != null)
            {
                for (int tempI = 0; tempI < mTextFlashingTweenLst.Count; tempI++)
                {
                    // Blinks are killed without completing, so their OnComplete does not remove
                    // entries from this list while the loop walks it. Alpha is left where each
                    // kill found it.
                    mTextFlashingTweenLst[tempI].Kill(false);
                }
                mTextFlashingTweenLst.Clear();
                mTextFlashingTweenLst = null;
            }

            StopJappyTween();
        }

        /// <summary>
        /// 停止jappy tween
        /// </summary>
        private void StopJappyTween()
        {
            // The coroutines are stopped here but their references are kept; StopCor clears them.
            if (mJappyAniCor != null)
            {
                StopCoroutine(mJappyAniCor);
            }
            if (mJpTextAniCor != null)
            {
                StopCoroutine(mJpTextAniCor);
            }

            if (mJappyTween != null)
            {
                for (int tempI = 0; tempI < mJappyTween.Length; tempI++)
                {
                    // Kill(true) fires each blink's OnComplete, which sets its text back to full
                    // alpha. The JP point text is forced to alpha 0 only afterwards, so it ends
                    // hidden.
                    if (mJappyTween[tempI] != null) { mJappyTween[tempI].Kill(true); mJappyTween[tempI] = null; }
                }
            }
            HideAllChipsMask();
            mJappyPointText.color = new Color(mJappyPointText.color.r, mJappyPointText.color.g, mJappyPointText.color.b, 0f);
        }

        /// <summary>
        /// 隐藏所有牌型遮罩
        /// </summary>
        private void HideAllChipsMask()
        {
            for (int tempI = 0; tempI < mJackPotRoot.transform.childCount; tempI++)
            {
                // transform.Find returns null when a child has no "Mask", and then the
                // GetComponent call throws.
                mJackPotRoot.transform.GetChild(tempI).transform.Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }
        }

        /// <summary>
        /// 停止coroutine
        /// </summary>
        private void StopCor()
        {
            // Unlike StopJappyTween, also clears the references and stops FullAniCor.
            if (mJappyAniCor != null)
            {
                StopCoroutine(mJappyAniCor);
                mJappyAniCor = null;
            }
            if (mJpTextAniCor != null)
            {
                StopCoroutine(mJpTextAniCor);
                mJpTextAniCor = null;
            }
            if (FullAniCor != null)
            {
                StopCoroutine(FullAniCor);
                FullAniCor = null;
            }
        }

        /// <summary>
        /// 播放币滚动动画
        /// </summary>
        /// <param name="a_targetValue">目标值</param>
        /// <param name="a_targetText">目标文本</param>
        /// <param name="a_isAddComma">是否添加逗号</param>
        /// <param name="a_isAddLeftZero">是否添加左0</param>
        /// <param name="a_onCountJumpEvent">jump回调函数</param>
        /// <param name="a_delayTime">动画延迟时间</param>
        /// <param name="a_tweenT">动画播放时间（可填可不填）</param>
        private void LetNumberJump(long a_targetValue, Text a_targetText, bool a_isAddComma,
                   bool a_isAddLeftZero, UIGame6Config.CountJumpDelegate a_onCountJumpEvent,
                   float a_delayTime, float a_tweenT = -1)
        {
            // -1 selects the configured default duration.
            float tempT = a_tweenT == -1 ? UIGame6Config.TWEEN_PLAY_TIME : a_tweenT;
            long tempCurCount = -1;
            string[] tempStrs = a_targetText.text.Split(':');
            // If the current text has no number after its last ':', no tween runs and the text is
            // left unchanged.
            if (long.TryParse(tempStrs[tempStrs.Length - 1].Replace(",", string.Empty), out tempCurCount))//转换当前金额数值
            {
                if (mCountJumpTweenLst == null)
                {
                    mCountJumpTweenLst = new List<Tween>();
                }
                // Tweens a float from the current number to the target and floors each value, so
                // 100→250 shows whole numbers only. OnComplete writes the exact target.
                var tempTween = DOTween.To((a) =>
                {
                    long tempValue = (long)Mathf.Floor(a);
                    long test = tempValue;
                    SetTextFormat(test, a_targetText, a_isAddComma, a_isAddLeftZero, tempStrs);
                    if (a_onCountJumpEvent != null)
                    {
                        a_onCountJumpEvent();
                    }
                }, tempCurCount, a_targetValue, tempT).SetDelay(a_delayTime).OnComplete(() =>
                {
                    SetTextFormat(a_targetValue, a_targetText, a_isAddComma, a_isAddLeftZero, tempStrs);
                });
                mCountJumpTweenLst.Add(tempTween);
            }
        }
    }
    #endregion Private Methods
}
