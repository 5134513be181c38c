/*
 * Drives one slot-game table. Server messages arrive through DispatchMessage, which picks a
 * handler by sub-command. Those handlers update the reels, the text panels and shared fields such
 * as _curGameStatus, _iFreeTimes, _lCurTotalWin and _bOpenGamble. Player actions go out through
 * methods that JSON-encode a request, send it with WsNetMgr and then call WaitForReply; most of
 * them do nothing unless _bIsMyPlayNow is set. SettleWin runs after a spin is settled and uses the
 * current game state to choose the next step: auto spin, free game, jackpot, gamble end or a
 * deferred kick to the lobby. MyStart must run first, because it wires the reel and button
 * callbacks and the event listeners before SetUpTable builds the table.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace Game17New
{
	internal sealed partial class UIGame17NewRoot : MonoBehaviour
{
	/// <summary>
	/// Applies one free-game spin result. DispatchMessage passes its isReplay flag in as isRestore.
	/// </summary>
	private void OnSmallGameStart(Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START startMsg, bool isRestore)
	{
		m_GameButtonScp.CloseBetMenu();
		m_PlayerInfoScp.SetCoin(startMsg.curJetton);
		HideLastRoundEffects();
		_fLocalResendOrRecetStartTime = -1f;
		if (!isRestore)
		{
			// A replayed message does not overwrite the last server timestamp.
			_lLastServerTimestamp = startMsg.timestamp;
		}
		// Remaining free spins: with 10 in total and 3 used, _iFreeTimes becomes 7. SettleWin ends
		// the free game once this reaches 0.
		_iFreeTimes = startMsg.curTotalFreeTimes - startMsg.curUseFreeTimes;
		// The delta has to be computed before _lCurTotalWin is overwritten on the next line. With
		// a previous total of 500 and a new total of 800, lWinDelta is 300, which goes to
		// SetWinLines.
		long lWinDelta = startMsg.iTotalWinScore - _lCurTotalWin;
		_lCurTotalWin = startMsg.iTotalWinScore;
		SetGameState(GameStates.enGameState_In_SmallGame);
		UpdateJackpotPool(startMsg.GrandScore, startMsg.MajorScore, startMsg.MinorScore, startMsg.MiniScore, true);
		m_GameTextScp.SetGameTotalBetText(Convert.ToInt64(_iBetCount * _iLineCount));
		m_GameTextScp.SetLineCountText(startMsg.PayLineNum);
		m_GameTextScp.SetFreeGameCurrAndTotalTimesText(startMsg.curUseFreeTimes, startMsg.curTotalFreeTimes);
		_iFreeGameAllowTimes = startMsg.rmaindSelectDragonTimes;
		// The lianhua value is set only when RedEnvelopeTimes is above 1. The same test is the
		// flag passed to SetLines.
		if (startMsg.RedEnvelopeTimes > 1)
		{
			SetLianhuaValue(startMsg.RedEnvelopeTimes, '+');
		}
		// Both lianhua roots are hidden at the start of each free spin. ShowLianhua can activate
		// them again later.
		if (m_FreeLianhuaRoot != null)
		{
			m_FreeLianhuaRoot.SetActive(false);
		}
		if (m_FreeLianhuaRootV != null)
		{
			m_FreeLianhuaRootV.SetActive(false);
		}
		m_ScrollWhirlScp.SetLines(ToReelColumns(startMsg.iLineBolck), startMsg.RedEnvelopeTimes > 1);
		m_ScrollWhirlScp.SetWinLines(startMsg.winPayLineInfo, _lCurTotalWin, lWinDelta);
		m_ScrollWhirlScp.StartScroll(startMsg.timestamp, _bIsTurbo);
		// The second reel controller is optional and gets exactly the same lines, win data and
		// start timestamp as the main one.
		if (m_ScrollWhirlScpV != null)
		{
			m_ScrollWhirlScpV.SetLines(ToReelColumns(startMsg.iLineBolck), startMsg.RedEnvelopeTimes > 1);
			m_ScrollWhirlScpV.SetWinLines(startMsg.winPayLineInfo, _lCurTotalWin, lWinDelta);
			m_ScrollWhirlScpV.StartScroll(startMsg.timestamp, _bIsTurbo);
		}
		_bIsFreeGameAdd = startMsg.bAddSmallGame;
		// A zero jackpot flag only writes a log line; no jackpot handling happens here.
		if (startMsg.bHaveJackPot == 0)
		{
			Debug.Log("do nothing at jackpot ");
		}
		// OnSelectDragon reads this total later and divides it by GetMoneyUnit for display.
		_lFreeGameTotalWin = startMsg.iTotalWinScore;
		_bOpenGamble = startMsg.bOpenGamble;
		// Builds one text block per winning line. Odds are winScore × SelectMultiplier, and the
		// win total multiplies that by GetLineBet. For example, winScore 5, multiplier 2 and line
		// bet 3 give odds 10 and a total of 30. An empty array produces an empty string, which
		// clears the shown text.
		if (startMsg.winPayLineInfo != null)
		{
			string text = string.Empty;
			for (int i = 0; i < startMsg.winPayLineInfo.Length; i++)
			{
				text += "Periode : - \n";
				text = text + "Line : " + startMsg.winPayLineInfo[i].iLineNum + "\n";
				text = text + "combination : " + startMsg.winPayLineInfo[i].WinSymbol + "\n";
				text = text + "Bet amount : " + GetLineBet() + "\n";
				text = text + "Odds : " + startMsg.winPayLineInfo[i].winScore * startMsg.winPayLineInfo[i].SelectMultiplier + "\n";
				text = text + "Win total : " + startMsg.winPayLineInfo[i].winScore * startMsg.winPayLineInfo[i].SelectMultiplier * GetLineBet() + "\n";
				text += "......................................\n";
			}
			m_GameTextScp.SetSpecialTextForShow(text);
		}
	}
   
		/// <summary>
		/// Shows the loading panel and sends a plain room command through WsNetMgr.Send, not a game
		/// sub-command; the command id is carried in the cmd field.
		/// </summary>
		internal void SendBackLobby()
		{
			MLPanelMgr.Show(MLPanelMgr.Loading, false);
			string msg = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY
			{
				cmd = (int)ProtoIndexes.CMD_ROOM_BACKLOBBY
			});
			WsNetMgr.Send(msg, false);
		}
		/// <summary>
		/// Calls OnSpinClick only when it is not the local player's turn.
		/// </summary>
		private void biro()
		{
			if (IsMyPlayNow())
			{
				return;
			}
			OnSpinClick();
		}
		internal bool CanGamble()
		{
			return _bOpenGamble;
		}
		/// <summary>
		/// On a reconnect, the table is not rebuilt when the server's logicSeq is nonzero and
		/// matches the local one. For example, local 42 and server 42 return early, while a server
		/// value of 0 always rebuilds.
		/// </summary>
		private void OnRoomEnter(int eventId, object eventData)
		{
			ClientProto.SC_CMD_ROOM_ENTER_body sC_CMD_ROOM_ENTER_body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
			if (sC_CMD_ROOM_ENTER_body == null)
			{
				return;
			}
			if (sC_CMD_ROOM_ENTER_body.isReconnect)
			{
				ClientProto.FixRoomInfo roomInfo = sC_CMD_ROOM_ENTER_body.roomInfo;
				Dragons5Proto.TableInfo tableInfo = JsonUtility.FromJson<Dragons5Proto.TableInfo>(roomInfo.fixRoomPrivate);
				if (tableInfo.logicSeq != 0 && tableInfo.logicSeq == GetLogicSeq())
				{
					return;
				}
			}
			SetUpTable();
		}
		/// <summary>
		/// Stopping the previous coroutine before starting a new one means only one delayed jackpot
		/// entry is pending at a time.
		/// </summary>
		private void OnJackpotWon(bool hasWin)
		{
			if (_jackpotTriggerCor != null)
			{
				StopCoroutine(_jackpotTriggerCor);
			}
			_jackpotTriggerCor = StartCoroutine(EnterJackpotAfterDelay(hasWin));
		}
		/// <summary>
		/// When the gamble window closes, _lGambleAmount is passed to OnWin as both of its amounts.
		/// </summary>
		private void OnGambleClose()
		{
			OnWin(_lGambleAmount, _lGambleAmount);
		}
		/// <summary>
		/// The pause flag must be cleared first, because ScheduleNextAuto treats a paused auto as
		/// not scheduled.
		/// </summary>
		private void ResumeAuto(bool immediately)
		{
			_bIsAutoPasume = false;
			ScheduleNextAuto(immediately);
		}
		/// <summary>
		/// Returns false without sending anything when it is not the player's turn. posY is always
		/// sent as 0.
		/// </summary>
		internal bool SendTurnOverDragon(int dragonIndex, int posX)
		{
			if (!_bIsMyPlayNow)
			{
				return false;
			}
			Dragons5Proto.CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON cS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON = new Dragons5Proto.CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON
			{
				dragonSeqIndex = dragonIndex,
				posX = posX,
				posY = 0
			};
			string msg = JsonUtility.ToJson(cS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON);
			WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GetServerGameId().ToString(), (int)Evrolia.Dragons5SubCmd.SUBS_GAME_JACKPOT_TURNOVER_DRAGON, msg);
			WaitForReply();
			return true;
		}
		internal void SendSelectDragon(string wildName)
		{
			if (!_bIsMyPlayNow)
			{
				return;
			}
			Dragons5Proto.CS_SUBS_GAME_SMALLGAME_SELECT_DRAGON cS_SUBS_GAME_SMALLGAME_SELECT_DRAGON = new Dragons5Proto.CS_SUBS_GAME_SMALLGAME_SELECT_DRAGON
			{
				SelectWildName = wildName
			};
			string msg = JsonUtility.ToJson(cS_SUBS_GAME_SMALLGAME_SELECT_DRAGON);
			WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GetServerGameId().ToString(), (int)Evrolia.Dragons5SubCmd.SUBS_GAME_SMALLGAME_SELECT_DRAGON, msg);
			WaitForReply();
		}
		/// <summary>
		/// A leave message for another player id resets the seat to Init, zeroes the win and bet
		/// texts and refreshes the buttons. The rest of the method handles the local player
		/// leaving.
		/// </summary>
		private void OnLeave(Dragons5Proto.SC_SUBS_LEAVE leaveMsg)
		{
			if (leaveMsg.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
			{
				ApplyPlayerState(PlayerStates.enPlayerState_Init, string.Empty);
				m_GameTextScp.SetFreeGameTotalWinText(0L);
				m_GameTextScp.SetGameTotalBetText(0L);
				RefreshButtons(true);
				return;
			}
			MLPanelMgr.Close(MLPanelMgr.MessageBox);
			_gTuichuBox = null;
			MLPanelMgr.Close(MLPanelMgr.Loading);
			if (leaveMsg.result)
			{
				// Balances at or below -999999999 are not applied to the stored coin.
				if (leaveMsg.jetton > -999999999)
				{
					LMMonoSingleton<LoginManager>.GetInstance().SetTwoCoin(leaveMsg.jetton);
				}
				_sKnickReason = leaveMsg.reason;
				// While the reels are still busy in a common or free game, leaving is deferred:
				// the flag makes SettleWin call BackToLobby once settlement ends. Otherwise
				// bMustOut leaves at once, and any other case also defers through the flag.
				if (m_ScrollWhirlScp.GetStatus() != UIGame17NewScrollWhirlScp.ScrollStatus.Null && (GetGameState() == GameStates.enGameState_In_CommonGame || GetGameState() == GameStates.enGameState_In_SmallGame))
				{
					_bKnickFromServerForGetoutAfterScroll = true;
				}
				else if (leaveMsg.bMustOut)
				{
					BackToLobby();
				}
				else
				{
					_bKnickFromServerForGetoutAfterScroll = true;
				}
			}
			else
			{
				// A failed leave only shows the server's reason as a tip.
				GameManager.ShowMessage(leaveMsg.reason, GameManager.MessageType.enType_Tip, string.Empty);
			}
		}
		/// <summary>
		/// Plays the red-envelope fly on each frame animator that is present, then plays the
		/// matching sound once.
		/// </summary>
		internal void OnRedEnvelopeFly(int[][] positions)
		{
			if (m_FrameAniScp != null)
			{
				m_FrameAniScp.PlayRedEnvelopeFly(positions);
			}
			if (m_FrameAniScpV != null)
			{
				m_FrameAniScpV.PlayRedEnvelopeFly(positions);
			}
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_WIN_REDBAG_FREEGAME));
		}
		/// <summary>
		/// Sends a CS_SUBS_SET_AUTO_TIMES with default fields under the literal sub-command 3, then
		/// waits for the reply.
		/// </summary>
		internal void SendSpin()
		{
			Dragons5Proto.CS_SUBS_SET_AUTO_TIMES cS_SUBS_SET_AUTO_TIMES = new Dragons5Proto.CS_SUBS_SET_AUTO_TIMES();
			string msg = JsonUtility.ToJson(cS_SUBS_SET_AUTO_TIMES);
			WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GetServerGameId().ToString(), 3, msg);
			WaitForReply();
		}
		/// <summary>
		/// The rule page is created once and after that only reactivated.
		/// </summary>
		internal void ShowRules()
		{
			if (m_RuleRoot != null)
			{
				m_RuleRoot.SetActive(true);
			}
			else
			{
				m_RuleRoot = MLPanelMgr.ShowGamePage(GameType.FiveDragonNew, MLPanelMgr.PageKind.RulePage, 0);
			}
		}
		/// <summary>
		/// Only the Null status clears _bIsWhirlingNow; Scrolling, ScrollEnd and Settlement all set
		/// it. Bet buttons are enabled only when the reels are idle and it is the player's turn.
		/// </summary>
		private void OnScrollStatusChange(UIGame17NewScrollWhirlScp.ScrollStatus status)
		{
			if (status == UIGame17NewScrollWhirlScp.ScrollStatus.Null)
			{
				_bIsWhirlingNow = false;
			}
			else if (status == UIGame17NewScrollWhirlScp.ScrollStatus.Scrolling)
			{
				_bIsWhirlingNow = true;
			}
			else if (status == UIGame17NewScrollWhirlScp.ScrollStatus.ScrollEnd)
			{
				_bIsWhirlingNow = true;
			}
			else if (status == UIGame17NewScrollWhirlScp.ScrollStatus.Settlement)
			{
				_bIsWhirlingNow = true;
			}
			if (_bIsWhirlingNow || !_bIsMyPlayNow)
			{
				m_GameButtonScp.DisableBetButtons();
			}
			else
			{
				m_GameButtonScp.EnableBetButtons();
			}
			m_GameButtonScp.RefreshSpinState(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
		}
		private void RestoreCommonGame(string json)
		{
			Dragons5Proto.CommonGame_Show_Scene commonGame_Show_Scene = JsonUtility.FromJson<Dragons5Proto.CommonGame_Show_Scene>(json);
			// Restoring a common game resumes auto play after the normal delay, not immediately.
			ResumeAuto(false);
		}
		/// <summary>
		/// The guards run in order: not my turn, no bet table, free game, then bet change not
		/// allowed. The last two also close the bet menu.
		/// </summary>
		internal void SendChangeBet(int betIndex)
		{
			if (!_bIsMyPlayNow)
			{
				return;
			}
			if (_iBetAray == null)
			{
				return;
			}
			if (_curGameStatus == GameStates.enGameState_In_SmallGame)
			{
				m_GameButtonScp.CloseBetMenu();
				return;
			}
			if (!CanChangeBet())
			{
				m_GameButtonScp.CloseBetMenu();
				return;
			}
			Dragons5Proto.CS_SUBS_BROAD_CHANGE_BET cS_SUBS_BROAD_CHANGE_BET = new Dragons5Proto.CS_SUBS_BROAD_CHANGE_BET
			{
				bet = _iBetAray[betIndex]
			};
			string msg = JsonUtility.ToJson(cS_SUBS_BROAD_CHANGE_BET);
			WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GetServerGameId().ToString(), (int)Evrolia.Dragons5SubCmd.SUBS_BROAD_CHANGE_BET, msg);
			WaitForReply();
		}
		/// <summary>
		/// Sends only on the player's turn. Unlike the other senders, it does not call
		/// WaitForReply.
		/// </summary>
		internal void SendGambleClose()
		{
			if (_bIsMyPlayNow)
			{
				Dragons5Proto.CS_SUBS_GAMBLE_SELECT cS_SUBS_GAMBLE_SELECT = new Dragons5Proto.CS_SUBS_GAMBLE_SELECT();
				string msg = JsonUtility.ToJson(cS_SUBS_GAMBLE_SELECT);
				WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GetServerGameId().ToString(), (int)Evrolia.Dragons5SubCmd.SUBS_GAMBLE_SELECT_CLOSE_WINDOW, msg);
			}
		}
		/// <summary>
		/// Moves into the dragon-selection state and plays the chosen dragon's animation, with
		/// OnSelectDragonAniDone as its callback.
		/// </summary>
		private void OnSelectDragon(Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON selectMsg)
		{
			HideLastRoundEffects();
			SetGameState(GameStates.enGameState_In_Select_Dragons);
			if (m_SelectDragonPage != null)
			{
				m_SelectDragonPage.PlayDragonAni(selectMsg.SelectWildName, OnSelectDragonAniDone);
			}
			m_GameTextScp.SetLineCountText(selectMsg.PayLineNum);
			m_GameTextScp.SetFreeGameAllowTimeText(selectMsg.rmaindSelectDragonTimes);
			// The server bet is scaled by ten, so iBet 25 shows as 2.5. ChangeBetStep multiplies
			// _iBetCount by 10 to compare against the bet table in the same units.
			m_GameTextScp.SetGameOneBetText((float)selectMsg.iBet / 10f, _iLineCount);
			UpdateJackpotPool(selectMsg.GrandScore, selectMsg.MajorScore, selectMsg.MinorScore, selectMsg.MiniScore, false);
			m_GameTextScp.SetFreeGameCurrAndTotalTimesText(selectMsg.curFreeTimes, selectMsg.curTotalFreeTimes);
			m_GameTextScp.SetFreeGameTotalWinText(Evrolia.Game17Const.ToLongValue(_lFreeGameTotalWin / GetMoneyUnit()));
			SetSelectedDragon(selectMsg.SelectWildName);
			_iFreeGameAllowTimes = selectMsg.rmaindSelectDragonTimes;
			_bOpenGamble = selectMsg.bOpenGamble;
		}
		/// <summary>
		/// The value -1 marks that no auto spin is scheduled; ScheduleNextAuto uses the same value.
		/// </summary>
		private void PauseAuto()
		{
			_bIsAutoPasume = true;
			_fAutoNextTime = -1f;
		}
		/// <summary>
		/// The new turbo flag is passed to StartScroll on later spins and is shown at once on the
		/// spin controls.
		/// </summary>
		private void ToggleTurbo()
		{
			_bIsTurbo = !_bIsTurbo;
			m_GameButtonScp.RefreshSpinState(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
		}
		/// <summary>
		/// Re-opens auto selection and refreshes the spin controls. Auto play resumes only when
		/// auto spins remain.
		/// </summary>
		internal void biti()
		{
			m_GameButtonScp.ToggleAutoSelect(true);
			m_GameButtonScp.RefreshSpinState(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
			if (_iAutoTimes > 0)
			{
				ResumeAuto(false);
			}
		}
		/// <summary>
		/// Works as a toggle. During the player's own free game it only shows a tip, an open
		/// confirm box gets closed, and otherwise a confirm box opens that reports back to
		/// OnLeaveBoxClosed.
		/// </summary>
		internal void bitm()
		{
			if (IsMyPlayNow() && GetGameState() == GameStates.enGameState_In_SmallGame)
			{
				ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_FREEGAME_LEAVE_LIMIT));
			}
			else if (_gTuichuBox != null)
			{
				MLPanelMgr.Close(MLPanelMgr.MessageBox);
				_gTuichuBox = null;
			}
			else
			{
				_gTuichuBox = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
				UIMessageBoxPage component = _gTuichuBox.GetComponent<UIMessageBoxPage>();
				if (component != null)
				{
					component.ShowMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BACKPAGE_BACK_MAKESURE), OnLeaveBoxClosed);
				}
			}
		}
		internal int GetLogicSeq()
		{
			return _logicSeq;
		}
		/// <summary>
		/// Runs after a spin's win is known and chooses the follow-up from _curGameStatus.
		/// resultScore is shown after division by the money unit but stored raw in the player info.
		/// </summary>
		internal void SettleWin(long resultScore, long actualScore)
		{
			m_GameTextScp.KillAllTweenerJackpotText();
			if (m_GambleScp != null)
			{
				m_GambleScp.KillTweens();
			}
			m_GameTextScp.SetGameTotalWinText(Evrolia.Game17Const.ToLongValue(resultScore / GetMoneyUnit()));
			m_PlayerInfoScp.SetTotalWin(resultScore);
			_bIsWhirlingNow = false;
			if (_curGameStatus == GameStates.enGameState_In_CommonGame)
			{
				// In a common game a pending free game takes priority over a pending jackpot. Both
				// first add a positive win to the pending win, and only the plain case shows the
				// gamble button.
				if (_bIsFreeGameWill)
				{
					if (m_PlayerInfoScp != null && resultScore > 0)
					{
						m_PlayerInfoScp.AddPendingWin(resultScore);
					}
					OnFreeGameWon(true);
				}
				else if (_bIsJackpotWIll)
				{
					if (m_PlayerInfoScp != null && resultScore > 0)
					{
						m_PlayerInfoScp.AddPendingWin(resultScore);
					}
					OnJackpotWon(resultScore > 0);
				}
				else
				{
					// Auto play continues only while auto spins remain; ScheduleNextAuto also
					// respects the pause flag.
					if (_iAutoTimes <= 0)
					{
						StopAuto();
					}
					else
					{
						ScheduleNextAuto(false);
					}
					m_GameButtonScp.ShowGambleButton(resultScore > 0f);
					if (m_PlayerInfoScp != null && resultScore > 0)
					{
						m_PlayerInfoScp.ShowCoin(true);
					}
				}
				// A kick deferred in OnLeave takes effect here, after any free game or jackpot
				// hand-off has been started.
				if (_bKnickFromServerForGetoutAfterScroll)
				{
					BackToLobby();
				}
				// Resetting the total means the next OnSmallGameStart measures its win delta from
				// zero.
				_lCurTotalWin = 0L;
			}
			else if (_curGameStatus == GameStates.enGameState_In_SmallGame)
			{
				m_GameTextScp.SetFreeGameAllowTimeText(_iFreeGameAllowTimes);
				// A count of zero ends the free game. Otherwise the next free spin is scheduled,
				// and ScheduleNextAuto always schedules in this state. A deferred kick is acted on
				// only in that branch.
				if (_iFreeTimes == 0)
				{
					EndFreeGame();
				}
				else
				{
					ScheduleNextAuto(false);
					if (_bKnickFromServerForGetoutAfterScroll)
					{
						BackToLobby();
					}
				}
			}
			else if (_curGameStatus == GameStates.enGameState_In_TURNOVER_DRAGON)
			{
				// Records the pool update time before the jackpot ends.
				_fUpdateJackpotPoolTime = Time.time;
				EndJackpot(resultScore, actualScore);
			}
			else if (_curGameStatus == GameStates.enGameState_In_GAMBLE)
			{
				// In the gamble state a positive actualScore is written as the total bet before
				// the gamble ends.
				if (m_PlayerInfoScp != null && actualScore > 0)
				{
					m_PlayerInfoScp.SetTotalBet(actualScore);
				}
				EndGamble();
			}
			else if (_bKnickFromServerForGetoutAfterScroll)
			{
				BackToLobby();
			}
		}
		private void OnWhirlChange(UIWhirlScp.Type status)
		{
		}
		/// <summary>
		/// Returns without recording the state when the player info component is missing. Each
		/// playing state sets the matching game state and then restores its scene from the JSON.
		/// OffLine clears the player but leaves the game state unchanged.
		/// </summary>
		private void ApplyPlayerState(PlayerStates state, string sceneJson)
		{
			if (!m_PlayerInfoScp)
			{
				return;
			}
			_curPlayerStatus = state;
			switch (state)
			{
				case PlayerStates.enPlayerState_Null:
				case PlayerStates.enPlayerState_Init:
					m_PlayerInfoScp.ClearPlayer();
					SetGameState(GameStates.enGameState_In_CommonGame);
					break;
				case PlayerStates.enPlayerState_Sit:
					m_PlayerInfoScp.ShowPlayer(false);
					SetGameState(GameStates.enGameState_In_CommonGame);
					break;
				case PlayerStates.enPlayerState_Playing_CommonGame_Show:
					m_PlayerInfoScp.ShowPlayer(false);
					SetGameState(GameStates.enGameState_In_CommonGame);
					RestoreCommonGame(sceneJson);
					break;
				case PlayerStates.enPlayerState_Playing_Small_Game_Show:
					m_PlayerInfoScp.ShowPlayer(false);
					SetGameState(GameStates.enGameState_In_SmallGame);
					RestoreSmallGame(sceneJson);
					break;
				case PlayerStates.enPlayerState_TurnOver_Dragon:
					m_PlayerInfoScp.ShowPlayer(false);
					SetGameState(GameStates.enGameState_In_TURNOVER_DRAGON);
					RestoreJackpot(sceneJson);
					break;
				case PlayerStates.enPlayerState_Gamble:
					m_PlayerInfoScp.ShowPlayer(false);
					SetGameState(GameStates.enGameState_In_GAMBLE);
					RestoreGamble(sceneJson);
					break;
				case PlayerStates.enPlayerState_OffLine:
					m_PlayerInfoScp.ClearPlayer();
					break;
			}
		}
		/// <summary>
		/// Sub-commands not listed are ignored. The replay flag is forwarded only to the two start
		/// handlers.
		/// </summary>
		private void DispatchMessage(Evrolia.Dragons5Message message, bool isReplay)
		{
			switch (message.subcmd)
			{
				case (int)Evrolia.Dragons5SubCmd.SUBS_GAME_START:
					OnGameStart(message.gameStart, isReplay);
					break;
				case (int)Evrolia.Dragons5SubCmd.SUBS_GAME_SMALLGAME_START:
					OnSmallGameStart(message.smallGameStart, isReplay);
					break;
				case (int)Evrolia.Dragons5SubCmd.SUBS_UPDATE_JACKPOT_POOL:
					OnJackpotPool(message.jackpotPool);
					break;
				case (int)Evrolia.Dragons5SubCmd.SUBS_GAME_START_JACKPOT:
					OnJackpotStart(message.startJackpot);
					break;
				case (int)Evrolia.Dragons5SubCmd.SUBS_GAME_JACKPOT_TURNOVER_DRAGON:
					OnTurnOverDragon(message.turnOverDragon);
					break;
				case (int)Evrolia.Dragons5SubCmd.SUBS_GAME_SMALLGAME_SELECT_DRAGON:
					OnSelectDragon(message.selectDragon);
					break;
				case (int)Evrolia.Dragons5SubCmd.SUBS_LEAVE:
					OnLeave(message.leave);
					break;
				case (int)Evrolia.Dragons5SubCmd.SUBS_BROAD_CHANGE_BET:
					OnChangeBet(message.changeBet);
					break;
				case (int)Evrolia.Dragons5SubCmd.SUBS_GAMBLE_SELECT_START:
					OnGambleStart(message.gambleStart);
					break;
				case (int)Evrolia.Dragons5SubCmd.SUBS_GAMBLE_SELECT:
					OnGambleSelect(message.gambleSelect);
					break;
				case (int)Evrolia.Dragons5SubCmd.SUBS_GAMBLE_SELECT_CLOSE_WINDOW:
					OnGambleClose();
					break;
				case (int)Evrolia.Dragons5SubCmd.SUBS_SET_AUTO_TIMES:
					OnAutoTimes(message.autoTimes);
					break;
				case (int)Evrolia.Dragons5SubCmd.SUBS_REFRESH_BALANCE:
					OnRefreshBalance(message.refreshBalance);
					break;
				case (int)Evrolia.Dragons5SubCmd.SUBS_QUERY_JACKPOT_POOL:
					OnQueryJackpotPool();
					break;
			}
		}
		/// <summary>
		/// OK leaves for the slot hall without closing the box here. Any other answer closes it and
		/// clears _gTuichuBox, so the next AskToLeave opens a fresh box.
		/// </summary>
		private void OnLeaveBoxClosed(MessageBoxResult result)
		{
			if (result == MessageBoxResult.enMessageBoxResult_OK)
			{
				LeaveToSlotHall();
				return;
			}
			MLPanelMgr.Close(MLPanelMgr.MessageBox);
			_gTuichuBox = null;
		}
		/// <summary>
		/// Flips the dragon and updates the coin. A winning flip shows the award and passes
		/// totalWin and jackPotScore to OnWin; otherwise the coin is shown without that win.
		/// </summary>
		private void OnTurnOverDragon(Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON turnoverMsg)
		{
			m_JackpotScp.TurnOverDragon(turnoverMsg.posX, turnoverMsg.dragonSeqIndex, turnoverMsg.dragon);
			m_PlayerInfoScp.SetCoin(turnoverMsg.curJetton);
			if (turnoverMsg.bAward)
			{
				m_JackpotScp.ShowAward(turnoverMsg.JackPotDragon);
				OnWin(turnoverMsg.totalWin, turnoverMsg.jackPotScore);
			}
			else
			{
				m_PlayerInfoScp.ShowCoin(false);
			}
			_bOpenGamble = turnoverMsg.bOpenGamble;
		}
		/// <summary>
		/// Has the same three-way toggle as bitm: a tip during the player's own free game, closing
		/// an open box, or opening the leave confirmation.
		/// </summary>
		internal void AskToLeave()
		{
			if (IsMyPlayNow() && GetGameState() == GameStates.enGameState_In_SmallGame)
			{
				ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_FREEGAME_LEAVE_LIMIT));
			}
			else if (_gTuichuBox != null)
			{
				MLPanelMgr.Close(MLPanelMgr.MessageBox);
				_gTuichuBox = null;
			}
			else
			{
				_gTuichuBox = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
				UIMessageBoxPage component = _gTuichuBox.GetComponent<UIMessageBoxPage>();
				if (component != null)
				{
					component.ShowMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BACKPAGE_BACK_MAKESURE), OnLeaveBoxClosed);
				}
			}
		}
		internal double biqi()
		{
			return _roomType;
		}
		/// <summary>
		/// Accepts a sequence equal to the local one or up to two ahead and stores it. With local
		/// 10, the values 10, 11 and 12 are accepted, while 9 or 13 set the local sequence to -1,
		/// move the heartbeat time 2 seconds forward, request a scene revert and return true.
		/// </summary>
		private bool CheckNeedRevert(int seq)
		{
			Debug.LogError("ISEQ:" + seq + ":" + GetLogicSeq());
			if (GetLogicSeq() != seq && GetLogicSeq() != seq - 1 && GetLogicSeq() != seq - 2)
			{
				Debug.LogError("ProcessNeedRevertGame:" + seq + ":" + GetLogicSeq());
				SetLogicSeq(-1);
				WsNetMgr.SetLastSendHeartBeatTime(Time.realtimeSinceStartup + 2f);
				WsNetMgr.SendSceneRevert();
				return true;
			}
			SetLogicSeq(seq);
			return false;
		}
		/// <summary>
		/// One button covers four stages, chosen from the main reel controller's status. Idle in a
		/// common game starts a spin. Scrolling stops both reel sets and, on the player's turn,
		/// schedules auto after the stop. ScrollEnd skips the end animation. Settlement stops the
		/// frame animations and then skips the settlement.
		/// </summary>
		internal void SpinOrSkip()
		{
			if (m_ScrollWhirlScp.GetStatus() == UIGame17NewScrollWhirlScp.ScrollStatus.Null && GetGameState() == GameStates.enGameState_In_CommonGame)
			{
				if (StartSpin())
				{
					m_GameButtonScp.RefreshSpinState(false, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
				}
				return;
			}
			if (m_ScrollWhirlScp.GetStatus() == UIGame17NewScrollWhirlScp.ScrollStatus.Scrolling)
			{
				if (m_ScrollWhirlScp != null)
				{
					m_ScrollWhirlScp.StopScroll();
				}
				if (m_ScrollWhirlScpV != null)
				{
					m_ScrollWhirlScpV.StopScroll();
				}
				if (IsMyPlayNow())
				{
					ScheduleAutoAfterStop();
				}
				return;
			}
			if (m_ScrollWhirlScp.GetStatus() == UIGame17NewScrollWhirlScp.ScrollStatus.ScrollEnd)
			{
				if (m_ScrollWhirlScp != null)
				{
					m_ScrollWhirlScp.SkipScrollEnd();
				}
				if (m_ScrollWhirlScpV != null)
				{
					m_ScrollWhirlScpV.SkipScrollEnd();
				}
				return;
			}
			if (m_ScrollWhirlScp.GetStatus() == UIGame17NewScrollWhirlScp.ScrollStatus.Settlement)
			{
				if (m_FrameAniScp != null)
				{
					m_FrameAniScp.StopAllAnimation();
				}
				if (m_FrameAniScpV != null)
				{
					m_FrameAniScpV.StopAllAnimation();
				}
				if (m_ScrollWhirlScp != null)
				{
					m_ScrollWhirlScp.SkipSettlement();
				}
				if (m_ScrollWhirlScpV != null)
				{
					m_ScrollWhirlScpV.SkipSettlement();
				}
			}
		}
		/// <summary>
		/// True only on the player's turn, with auto off, in the Init or common-game state and with
		/// the main reels idle.
		/// </summary>
		internal bool CanStartSpin()
		{
			bool result = false;
			if (!IsMyPlayNow())
			{
				return false;
			}
			if (_bIsAuto)
			{
				return false;
			}
			if ((GetGameState() == GameStates.enGameState_Init || GetGameState() == GameStates.enGameState_In_CommonGame) && m_ScrollWhirlScp.GetStatus() == UIGame17NewScrollWhirlScp.ScrollStatus.Null)
			{
				result = true;
			}
			return result;
		}
		/// <summary>
		/// Reacts only when it is not the local player's turn, and then calls OnSpinClick.
		/// </summary>
		private void OnQueryJackpotPool()
		{
			if (IsMyPlayNow())
			{
				return;
			}
			OnSpinClick();
		}
		/// <summary>
		/// Clearing both references means the selection page has to be created again the next time
		/// it is needed.
		/// </summary>
		internal void CloseSelectDragonPage()
		{
			if (m_SelectDragonRoot != null)
			{
				MLPanelMgr.CloseGamePage(GameType.FiveDragonNew, MLPanelMgr.PageKind.ExtraPage, 0);
				m_SelectDragonRoot = null;
				m_SelectDragonPage = null;
			}
		}
		/// <summary>
		/// Acts only while the game state is "CStateGame". It switches to home and shows the
		/// localized reason stored by OnLeave.
		/// </summary>
		private void ReturnHome()
		{
			if (MainRoot.GetCurGameState() == "CStateGame")
			{
				MainRoot.ChangeCtrl("CStateHome", false);
				LMMonoSingleton<LobbyManager>.GetInstance().ShowLeaveRoomReason(GameManager.GetLocalizeMessage(_sKnickReason));
			}
		}
		/// <summary>
		/// Finds the index of the current bet by comparing _iBetCount × 10 with each table entry,
		/// adds step and wraps. With 5 entries, index 4 plus 1 wraps to 0 and index 0 minus 1 wraps
		/// to 4. When no entry matches, num stays 0 and the first bet is sent.
		/// </summary>
		internal void ChangeBetStep(int step)
		{
			if (!_bIsMyPlayNow)
			{
				return;
			}
			if (_curGameStatus == GameStates.enGameState_In_SmallGame)
			{
				m_GameButtonScp.CloseBetMenu();
				return;
			}
			if (!CanChangeBet())
			{
				return;
			}
			int num = 0;
			for (int i = 0; i < _iBetAray.Length; i++)
			{
				if (Convert.ToInt64(_iBetCount * 10f) == _iBetAray[i])
				{
					num = i + step;
					break;
				}
			}
			if (num < 0)
			{
				num = _iBetAray.Length - 1;
			}
			if (num >= _iBetAray.Length)
			{
				num = 0;
			}
			Dragons5Proto.CS_SUBS_BROAD_CHANGE_BET cS_SUBS_BROAD_CHANGE_BET = new Dragons5Proto.CS_SUBS_BROAD_CHANGE_BET
			{
				bet = _iBetAray[num]
			};
			string msg = JsonUtility.ToJson(cS_SUBS_BROAD_CHANGE_BET);
			WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GetServerGameId().ToString(), (int)Evrolia.Dragons5SubCmd.SUBS_BROAD_CHANGE_BET, msg);
			WaitForReply();
		}
		private void SetLogicSeq(int value)
		{
			_logicSeq = value;
		}
		/// <summary>
		/// Returns when neither lianhua root exists, and when every existing root is already
		/// active. An immediate show activates the roots, the frame-animation lianhua and the
		/// multiplier roots. Otherwise a single ShowLianhuaAfterCoinFly coroutine is restarted.
		/// </summary>
		internal void ShowLianhua(bool immediately)
		{
			Debug.Log("---------------SHow lian hua --------------------");
			if (m_FreeLianhuaRoot == null && m_FreeLianhuaRootV == null)
			{
				Debug.Log("App error");
				return;
			}
			if ((m_FreeLianhuaRoot == null || m_FreeLianhuaRoot.activeSelf) && (m_FreeLianhuaRootV == null || m_FreeLianhuaRootV.activeSelf))
			{
				return;
			}
			if (immediately)
			{
				if (m_FreeLianhuaRoot != null)
				{
					m_FreeLianhuaRoot.SetActive(true);
				}
				if (m_FreeLianhuaRootV != null)
				{
					m_FreeLianhuaRootV.SetActive(true);
				}
				if (m_FrameAniScp != null)
				{
					m_FrameAniScp.ShowLianhua(true);
				}
				if (m_FrameAniScpV != null)
				{
					m_FrameAniScpV.ShowLianhua(true);
				}
				if (m_FreeMuliteRoot != null)
				{
					m_FreeMuliteRoot.SetActive(true);
				}
				if (m_FreeMuliteRootV != null)
				{
					m_FreeMuliteRootV.SetActive(true);
				}
				return;
			}
			if (_freeGameShowLianhuaCor != null)
			{
				StopCoroutine(_freeGameShowLianhuaCor);
			}
			_freeGameShowLianhuaCor = StartCoroutine(ShowLianhuaAfterCoinFly());
		}
		/// <summary>
		/// Setup order matters. Ids, localization and sounds come first, and the logic-sequence
		/// getter is registered with WsNetMgr. Then the sub-controllers are started and their
		/// callbacks attached, listeners are added, and finally the jackpot and lianhua are reset
		/// before SetUpTable.
		/// </summary>
		internal void MyStart()
		{
			SetServerGameId(17.ToString());
			LMMonoSingleton<LocManager>.GetInstance().Init<LocKey>();
			WsNetMgr.AddActiveSeqGetter(GetLogicSeq);
			LMMonoSingleton<GameManager>.GetInstance().SetCurFunc(GameFunc.enFunc_FiveDragonNew);
			LMMonoSingleton<GameManager>.GetInstance().SetLastGameId(1017.ToString());
			LMMonoSingleton<SoundManager>.GetInstance().AddGameSounds(GameType.FiveDragonNew, typeof(AudioKey));
			LMMonoSingleton<SoundManager>.GetInstance().PlayMusic(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_BG_DRAGON), true);
			_bKnickFromServerForGetoutAfterScroll = false;
			m_GameButtonScp.MyStart();
			// Button callbacks are assigned with = and so replace any earlier handlers.
			m_GameButtonScp.onAutoClickCheck = IsAuto;
			m_GameButtonScp.onTurboClick = ToggleTurbo;
			m_GameButtonScp.onAutoSelectClick = SendAutoTimes;
			m_ScrollWhirlScp.MyStart();
			if (m_ScrollWhirlScpV != null)
			{
				m_ScrollWhirlScpV.MyStart();
			}
			m_JackpotScp.MyStart();
			if (m_ScrollWhirlScp != null)
			{
				// Status, win and red-bag events are subscribed only on the main reel controller,
				// so each is handled once. The second controller forwards only its scroll
				// animation.
				m_ScrollWhirlScp.onScrollStatusChangeEvent += OnScrollStatusChange;
				m_ScrollWhirlScp.onScrollWinEvent += OnWin;
				m_ScrollWhirlScp.onRedBagFlyEvent += OnRedEnvelopeFly;
				m_ScrollWhirlScp.onPlayRechargedEvent += OnPlayRecharged;
				m_ScrollWhirlScp.onPlayScrollAniEvent += OnPlayScrollAni;
				m_ScrollWhirlScp.onPlaySound += OnPlaySound;
				m_ScrollWhirlScp.onPlayLianhuaEvent += OnPlayLianhua;
				m_ScrollWhirlScp.onSetLianhuaValueEvent += SetLianhuaValue;
				m_ScrollWhirlScp.onStopFrameAniEvent += StopFrameAnimations;
			}
			if (m_ScrollWhirlScpV != null)
			{
				m_ScrollWhirlScpV.onPlayScrollAniEvent += OnPlayScrollAniV;
			}
			// Queued broadcast messages are cleared before the GAME_MESSAGE listener is
			// registered.
			LMMonoSingleton<LobbyManager>.GetInstance().GetBroadcastMsgs().Clear();
			LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EventKey.GAME_MESSAGE, OnGameMessage);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EventKey.ROOM_ENTER, OnRoomEnter);
			ResetJackpotAndLianhua();
			SetUpTable();
			m_GameTextScp.SetSpecialTextForShow(string.Empty);
			if (m_WhrilScp != null)
			{
				m_WhrilScp.AddHandFunction(OnWhirlChange);
			}
		}
		internal void jwk()
		{
			if (m_SelectDragonRoot != null)
			{
				MLPanelMgr.CloseGamePage(GameType.FiveDragonNew, MLPanelMgr.PageKind.ExtraPage, 0);
				m_SelectDragonRoot = null;
				m_SelectDragonPage = null;
			}
		}
		/// <summary>
		/// Has the same body as biti: it reopens auto selection, refreshes the spin controls and
		/// resumes auto only while auto spins remain.
		/// </summary>
		internal void jvs()
		{
			m_GameButtonScp.ToggleAutoSelect(true);
			m_GameButtonScp.RefreshSpinState(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
			if (_iAutoTimes > 0)
			{
				ResumeAuto(false);
			}
		}
		/// <summary>
		/// In a free game the next spin is always scheduled, even while auto is paused. Otherwise a
		/// pause blocks it, and any nonzero _iAutoTimes schedules it. An immediate schedule uses
		/// the current real time; otherwise Game17Const.AutoNextDelay is added. -1 means nothing is
		/// pending.
		/// </summary>
		private void ScheduleNextAuto(bool immediately)
		{
			bool flag = false;
			if (_curGameStatus == GameStates.enGameState_In_SmallGame)
			{
				flag = true;
			}
			else if (_bIsAutoPasume)
			{
				flag = false;
			}
			else if (_iAutoTimes != 0)
			{
				flag = true;
			}
			else
			{
				flag = false;
			}
			if (flag)
			{
				if (immediately)
				{
					_fAutoNextTime = Time.realtimeSinceStartup;
				}
				else
				{
					_fAutoNextTime = Time.realtimeSinceStartup + Evrolia.Game17Const.AutoNextDelay;
				}
			}
			else
			{
				_fAutoNextTime = -1f;
			}
		}
	}
}
