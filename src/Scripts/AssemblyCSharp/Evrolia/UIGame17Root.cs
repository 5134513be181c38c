/*
 * Client controller for a five-dragon slot table. It turns player actions into JSON game messages
 * sent through WsNetMgr, and it routes server sub-commands and replayed messages to per-type
 * handlers. It also restores the table from a player-state scene after entering or reconnecting,
 * and drives auto spins and jackpot-pool polling from a per-frame Tick. The methods share a few
 * values: game state (_curGameStatus), auto-spin state (_bIsAuto, _iAutoTimes, _bIsAutoPasume) and
 * two timers, where -1 in _fAutoNextTime means no spin is scheduled. Most UI scripts have an
 * optional "V" twin that is updated in step whenever it is present.
 */
using System;
using UnityEngine;
namespace Evrolia
{
	internal sealed partial class UIGame17Root : MonoBehaviour
	{
		/// <summary>
		/// Writes the four pool values to both the jackpot and grand displays, then pushes the next
		/// poll JackpotPoolDelay past now. Tick checks the same Time.time clock, so a fresh update
		/// delays the next query.
		/// </summary>
		private void ShowJackpotPool(long grandScore, long majorScore, long minorScore, long miniScore, bool immediate = false)
		{
			_fUpdateJackpotPoolTime = Time.time + Game17Const.JackpotPoolDelay;
			m_GameTextScp.SetJackpotImageText(grandScore, majorScore, minorScore, miniScore, false);
			m_GameTextScp.SetGameGrandImageText(grandScore, majorScore, minorScore, miniScore, false);
		}
		/// <summary>
		/// Only sends while it is this client's turn; WaitForReply follows the send, as it does for
		/// the other requests that expect an answer.
		/// </summary>
		internal void bhuw(int autoTimes)
		{
			if (!_bIsMyPlayNow)
			{
				return;
			}
			Dragons5Proto.CS_SUBS_SET_AUTO_TIMES request = new Dragons5Proto.CS_SUBS_SET_AUTO_TIMES
			{
				autoTimes = autoTimes
			};
			string json = JsonUtility.ToJson(request);
			WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GetGameId(), (int)Dragons5SubCmd.SUBS_SET_AUTO_TIMES, json);
			WaitForReply();
		}
		/// <summary>
		/// Closes a round. It stops jackpot text and gamble tweens, shows the total win, stops the
		/// reels, and then picks a follow-up from the current game state.
		/// </summary>
		internal void SettleWin(long totalWin, long jackpotScore)
		{
			m_GameTextScp.KillAllTweenerJackpotText();
			if (m_GambleScp != null)
			{
				m_GambleScp.KillTweens();
			}
			// The text shows the win divided by the money unit, while player info gets the raw
			// amount; for example, 1500 with a unit of 100 shows as 15.
			m_GameTextScp.SetGameTotalWinText(Game17Const.ToLongValue(totalWin / GetMoneyUnit()), 0f, false);
			m_PlayerInfoScp.SetTotalWin(totalWin);
			SetWhirling(false);
			if (_curGameStatus == GameStates.enGameState_In_CommonGame)
			{
				// A pending free game is checked first, so when both flags are set the jackpot
				// path is not taken here.
				if (_bIsFreeGameWill)
				{
					if (m_PlayerInfoScp != null && totalWin > 0L)
					{
						m_PlayerInfoScp.AddPendingWin(totalWin);
					}
					OnFreeGameWon(true);
				}
				else if (_bIsJackpotWIll)
				{
					if (m_PlayerInfoScp != null && totalWin > 0L)
					{
						m_PlayerInfoScp.AddPendingWin(totalWin);
					}
					OnJackpotWon(totalWin > 0L);
				}
				else
				{
					// With no bonus pending, the next auto spin is scheduled after the normal
					// delay, and the gamble button only appears for a positive win.
					ScheduleNextAuto(false);
					m_GameButtonScp.ShowGambleButton(totalWin > 0f);
					m_GameButtonScp.SetSpinState(_bIsAuto, _iAutoTimes, false);
					if (m_GameButtonScpV != null)
					{
						m_GameButtonScpV.ShowGambleButton(totalWin > 0f);
						m_GameButtonScpV.SetSpinState(_bIsAuto, _iAutoTimes, false);
					}
					if (m_PlayerInfoScp != null && totalWin > 0L)
					{
						m_PlayerInfoScp.ShowCoin(true);
					}
				}
				// The server's kick flag is honoured only after this branch's UI updates have run.
				if (_bKnickFromServerForGetoutAfterScroll)
				{
					BackToLobby();
				}
			}
			else
			{
				if (_curGameStatus == GameStates.enGameState_In_SmallGame)
				{
					m_GameTextScp.SetFreeGameAllowTimeText(_iFreeGameAllowTimes);
					// Once no free spins remain the free game ends; the kick flag is only checked
					// on the path where spins remain.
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
					return;
				}
				if (_curGameStatus == GameStates.enGameState_In_TURNOVER_DRAGON)
				{
					// Setting the poll time to now makes Tick query the jackpot pool on the next
					// frame after the jackpot round.
					_fUpdateJackpotPoolTime = Time.time;
					EndJackpot(totalWin, jackpotScore);
					return;
				}
				if (_curGameStatus == GameStates.enGameState_In_GAMBLE)
				{
					// In the gamble state the jackpotScore argument, when positive, becomes the
					// new total bet.
					if (m_PlayerInfoScp != null && jackpotScore > 0L)
					{
						m_PlayerInfoScp.SetTotalBet(jackpotScore);
					}
					EndGamble();
					return;
				}
				if (_bKnickFromServerForGetoutAfterScroll)
				{
					BackToLobby();
				}
			}
		}
		/// <summary>
		/// Runs the same steps as PauseAutoOrToggleMenu: the first press pauses a running auto
		/// count, and a later press closes the auto menu.
		/// </summary>
		internal void bhve()
		{
			if (!_bIsAutoPasume && this._iAutoTimes != 0)
			{
				PauseAuto();
				m_GameButtonScp.SetSpinState(false, _iAutoTimes, false);
				if (!(m_GameButtonScpV == null))
				{
					m_GameButtonScpV.SetSpinState(false, _iAutoTimes, false);
					return;
				}
			}
			else
			{
				m_GameButtonScp.ToggleAutoRoot(false);
				if (m_GameButtonScpV != null)
				{
					m_GameButtonScpV.ToggleAutoRoot(false);
				}
			}
		}
		/// <summary>
		/// Sends an empty request body under the jackpot-pool query sub-command. Unlike the other
		/// senders it does not check _bIsMyPlayNow and does not call WaitForReply.
		/// </summary>
		internal void SendQueryJackpotPool()
		{
			Dragons5Proto.CS_SUBS_SET_AUTO_TIMES request = new Dragons5Proto.CS_SUBS_SET_AUTO_TIMES();
			string json = JsonUtility.ToJson(request);
			WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GetGameId(), (int)Dragons5SubCmd.SUBS_QUERY_JACKPOT_POOL, json);
		}
		/// <summary>
		/// Goes through WsNetMgr.Send rather than SendGameMessage, so the room command travels in
		/// the request's cmd field; the loading panel is shown before sending.
		/// </summary>
		internal void LeaveAndReenter()
		{
			LMMonoSingleton<GameManager>.GetInstance().SetCurFunc(GameFunc.enFunc_FiveDragon);
			MLPanelMgr.Show(MLPanelMgr.Loading, false);
			ClientProto.CS_CMD_ROOM_BACKLOBBY request = new ClientProto.CS_CMD_ROOM_BACKLOBBY
			{
				cmd = (int)ProtoIndexes.CMD_ROOM_BACKLOBBY
			};
			string json = JsonUtility.ToJson(request);
			WsNetMgr.Send(json, false);
		}
		/// <summary>
		/// Reactivates a cached gamble panel. Only on first creation does it look up
		/// UIGame17Gamble, hide the win and set the player-only root.
		/// </summary>
		internal void OpenGamblePage()
		{
			if (m_GambleRoot != null)
			{
				m_GambleRoot.SetActive(true);
				return;
			}
			m_GambleRoot = MLPanelMgr.Show(MLPanelMgr.Game17Gamble, GameType.FiveDragon.ToString());
			if (m_GambleRoot != null)
			{
				m_GambleScp = m_GambleRoot.GetComponent<UIGame17Gamble>();
				m_GambleScp.HideWin();
				m_GambleScp.ShowPlayerOnlyRoot(_bIsMyPlayNow);
			}
		}
		/// <summary>
		/// Returns a vector with x = 0, z = ceil(horizontal/step) and y =
		/// -ceil(vertical/step*(1-step)). For example, horizontal 10, vertical 8 and step 0.3 give
		/// z = 34 and y = -19.
		/// </summary>
		private Vector3 bhsj(float horizontal, float vertical, float step)
		{
			Vector3 result = Vector3.zero;
			result.z = (float)Mathf.CeilToInt(horizontal / step);
			result.y = -(float)Mathf.CeilToInt(vertical / step * (1f - step));
			return result;
		}
		/// <summary>
		/// Returns false without sending when it is not this client's turn; posY is always sent as
		/// 0.
		/// </summary>
		internal bool SendTurnOverDragon(int dragonSeqIndex, int posX)
		{
			if (!_bIsMyPlayNow)
			{
				return false;
			}
			Dragons5Proto.CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON request = new Dragons5Proto.CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON
			{
				dragonSeqIndex = dragonSeqIndex,
				posX = posX,
				posY = 0
			};
			string json = JsonUtility.ToJson(request);
			WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GetGameId(), (int)Dragons5SubCmd.SUBS_GAME_JACKPOT_TURNOVER_DRAGON, json);
			WaitForReply();
			return true;
		}
		internal bool IsTableReady()
		{
			return _bTableReady;
		}
		internal void ShowTips(string message)
		{
			GameObject gameObject = MLPanelMgr.Show(MLPanelMgr.GetTipsKey(), false);
			if (gameObject != null)
			{
				UITipsPage component = gameObject.GetComponent<UITipsPage>();
				if (component != null)
				{
					component.ShowTips(message, 1f);
				}
			}
		}
		/// <summary>
		/// Opens the auto menu on both button sets. Auto play resumes only when a count is left,
		/// while a held spin button schedules a spin regardless.
		/// </summary>
		internal void StartAuto()
		{
			this.m_GameButtonScp.ToggleAutoRoot(true);
			m_GameButtonScp.SetSpinState(_bIsAuto, _iAutoTimes, false);
			if (m_GameButtonScpV != null)
			{
				m_GameButtonScpV.ToggleAutoRoot(true);
				m_GameButtonScpV.SetSpinState(_bIsAuto, _iAutoTimes, false);
			}
			if (_iAutoTimes > 0)
			{
				ResumeAuto(false);
			}
			// Unity's Object bool check makes a destroyed spin button count as absent.
			if (m_SpinButton && m_SpinButton.ClickStatus == UIGame17SpinButton.EnClickStatus.LongStatus)
			{
				ScheduleNextAuto(false);
			}
		}
		internal void SendAutoTimes(int autoTimes)
		{
			if (!_bIsMyPlayNow)
			{
				return;
			}
			Dragons5Proto.CS_SUBS_SET_AUTO_TIMES request = new Dragons5Proto.CS_SUBS_SET_AUTO_TIMES
			{
				autoTimes = autoTimes
			};
			string json = JsonUtility.ToJson(request);
			WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GetGameId(), (int)Dragons5SubCmd.SUBS_SET_AUTO_TIMES, json);
			WaitForReply();
		}
		internal string GetSelectedDragon()
		{
			return _selectedDragon;
		}
		/// <summary>
		/// Sets _fAutoNextTime for Tick. The small game always schedules, other states schedule
		/// unless auto is paused, and a long-press spin button forces scheduling. Anything else
		/// stores -1.
		/// </summary>
		private void ScheduleNextAuto(bool immediately)
		{
			bool scheduleNext = false;
			if (_curGameStatus == GameStates.enGameState_In_SmallGame)
			{
				scheduleNext = true;
			}
			else if (_bIsAutoPasume)
			{
				scheduleNext = false;
			}
			else
			{
				scheduleNext = true;
			}
			if (m_SpinButton && m_SpinButton.ClickStatus == UIGame17SpinButton.EnClickStatus.LongStatus)
			{
				scheduleNext = true;
			}
			if (scheduleNext)
			{
				if (immediately)
				{
					// realtimeSinceStartup ignores timeScale and matches the clock Tick compares
					// against.
					this._fAutoNextTime = Time.realtimeSinceStartup;
				}
				else
				{
					this._fAutoNextTime = Time.realtimeSinceStartup + Game17Const.AutoNextDelay;
				}
			}
			else
			{
				this._fAutoNextTime = -1f;
			}
		}
		/// <summary>
		/// Fills the gamble panel from a scene. Suit pays four times the stake and colour twice, so
		/// a displayed stake of 50 shows 200 and 100.
		/// </summary>
		private void ShowGambleScene(string sceneJson)
		{
			Dragons5Proto.Gamble_Scene gambleScene = JsonUtility.FromJson<Dragons5Proto.Gamble_Scene>(sceneJson);
			if (m_GambleScp != null)
			{
				m_GambleScp.SetHistory(gambleScene.cardColorHistory);
				m_GambleScp.SetShownCards(gambleScene.haveShowCard);
				long gambleAmount = Game17Const.ToLongValue(gambleScene.GambleAmount / GetMoneyUnit());
				m_GambleScp.SetGambleAmount(gambleAmount);
				m_GambleScp.SetSuitToWin(gambleAmount * 4L);
				m_GambleScp.SetColorToWin(gambleAmount * 2L);
			}
			// Player info and _lGambleAmount keep the raw amount, not the unit-divided value;
			// SendGambleSelect refuses to send while this is zero or less.
			m_PlayerInfoScp.SetTotalWin(gambleScene.GambleAmount);
			_lGambleAmount = gambleScene.GambleAmount;
		}
		/// <summary>
		/// Same logic as OnRoomEnter: on reconnect it skips rebuilding the table when the server's
		/// logicSeq is non-zero and equals the local one.
		/// </summary>
		private void izj(int eventId, object eventData)
		{
			ClientProto.SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
			if (enterBody == null)
			{
				return;
			}
			if (enterBody.isReconnect)
			{
				ClientProto.FixRoomInfo roomInfo = enterBody.roomInfo;
				Dragons5Proto.TableInfo tableInfo = JsonUtility.FromJson<Dragons5Proto.TableInfo>(roomInfo.fixRoomPrivate);
				if (tableInfo.logicSeq != 0 && tableInfo.logicSeq == GetLogicSeq())
				{
					return;
				}
			}
			SetUpTable();
		}
		/// <summary>
		/// Flips the chosen dragon on both jackpot views and updates coins. An award settles the
		/// round through SettleWin, whose turn-over branch ends the jackpot.
		/// </summary>
		private void OnTurnOverDragon(Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON turnOver)
		{
			m_JackpotScp.TurnOverDragon(turnOver.posX, turnOver.dragonSeqIndex, turnOver.dragon);
			if (m_JackpotScpV != null)
			{
				m_JackpotScpV.TurnOverDragon(turnOver.posX, turnOver.dragonSeqIndex, turnOver.dragon);
			}
			m_PlayerInfoScp.SetCoin(turnOver.curJetton);
			if (turnOver.bAward)
			{
				m_JackpotScp.ShowAward(turnOver.JackPotDragon);
				if (m_JackpotScpV != null)
				{
					m_JackpotScpV.ShowAward(turnOver.JackPotDragon);
				}
				SettleWin(turnOver.totalWin, turnOver.jackPotScore);
			}
			else
			{
				m_PlayerInfoScp.ShowCoin(false);
			}
			_bOpenGamble = turnOver.bOpenGamble;
		}
		/// <summary>
		/// A stake of zero or less shows the localized coin-shortage tip instead of sending.
		/// </summary>
		internal void SendGambleSelect(CardSelect cardSuit)
		{
			if (!_bIsMyPlayNow)
			{
				return;
			}
			if (_lGambleAmount <= 0L)
			{
				ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_TIPS_COIN_SHORTAGE));
				return;
			}
			Dragons5Proto.CS_SUBS_GAMBLE_SELECT request = new Dragons5Proto.CS_SUBS_GAMBLE_SELECT
			{
				selectNextCardSuit = (int)cardSuit
			};
			string json = JsonUtility.ToJson(request);
			WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GetGameId(), (int)Dragons5SubCmd.SUBS_GAMBLE_SELECT, json);
			WaitForReply();
		}
		internal bool IsMyPlayNow()
		{
			return _bIsMyPlayNow;
		}
		/// <summary>
		/// Maps a server player state onto a game state and restores that state's scene. Nothing
		/// happens without player info.
		/// </summary>
		private void ApplyPlayerState(PlayerStates playerState, string sceneJson)
		{
			if (!m_PlayerInfoScp)
			{
				return;
			}
			// Stored before the switch because ReplayGameMessage only replays dragon turn-overs
			// while this is the turn-over state.
			_curPlayerStatus = playerState;
			switch (playerState)
			{
			case default(PlayerStates):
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
				ShowGambleScene(sceneJson);
				break;
			// Offline clears the seat but leaves the game state unchanged.
			case PlayerStates.enPlayerState_OffLine:
				m_PlayerInfoScp.ClearPlayer();
				break;
			default:
				break;
			}
		}
		/// <summary>
		/// Rebuilds one server message for this game into a Dragons5Message holding only the field
		/// for its sub-command, adjusts it for replay, and hands it to HandleMessage with the
		/// restore flag set. Messages for another game id are dropped.
		/// </summary>
		private void ReplayGameMessage(string json)
		{
			if (string.IsNullOrEmpty(json))
			{
				return;
			}
			ClientProto.SC_CMD_GAME_MESSAGE gameMessage = JsonUtility.FromJson<ClientProto.SC_CMD_GAME_MESSAGE>(json);
			if (gameMessage.body.gameid.CompareTo(GetGameId()) != 0)
			{
				return;
			}
			try
			{
				Dragons5Message command = new Dragons5Message();
				command.subcmd = gameMessage.subcmd;
				bool shouldDispatch = true;
				switch ((Dragons5SubCmd)gameMessage.subcmd)
				{
				case Dragons5SubCmd.SUBS_GAME_START:
					command.gameStart = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_START>(gameMessage.body.privatedata);
					// A spin with neither jackpot nor small game pending is replayed without pay
					// lines.
					if (!command.gameStart.bHaveJackPot && !command.gameStart.bHaveSmallGame)
					{
						command.gameStart.winPayLineInfo = null;
					}
					// Total bet is bet count × line count × money unit; for example, 2 × 30 lines
					// × 100 gives 6000.
					m_PlayerInfoScp.SetTotalBet(Convert.ToInt64(_iBetCount * _iLineCount * GetMoneyUnit()));
					m_PlayerInfoScp.SetTotalWin(command.gameStart.iTotalWinScore);
					m_PlayerInfoScp.SetCoin(command.gameStart.curJetton);
					break;
				case Dragons5SubCmd.SUBS_GAME_SMALLGAME_START:
					command.smallGameStart = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START>(gameMessage.body.privatedata);
					command.smallGameStart.winPayLineInfo = null;
					m_GameTextScp.SetFreeGameTotalWinText(Game17Const.ToLongValue(command.smallGameStart.iTotalWinScore / GetMoneyUnit()));
					// When all free spins are used and no dragon selection remains (e.g. 10 of 10
					// used, 0 left), the message is dropped and the table returns to the common
					// game.
					if (command.smallGameStart.curUseFreeTimes - command.smallGameStart.curTotalFreeTimes == 0 && command.smallGameStart.rmaindSelectDragonTimes < 1)
					{
						command.smallGameStart = null;
						shouldDispatch = false;
						SetGameState(GameStates.enGameState_In_CommonGame);
					}
					else
					{
						m_PlayerInfoScp.SetTotalWin(command.smallGameStart.iTotalWinScore);
					}
					break;
				case Dragons5SubCmd.SUBS_UPDATE_JACKPOT_POOL:
					command.jackpotPool = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_UPDATE_JACKPOT_POOL>(gameMessage.body.privatedata);
					break;
				case Dragons5SubCmd.SUBS_GAME_START_JACKPOT:
					command.startJackpot = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_START_JACKPOT>(gameMessage.body.privatedata);
					break;
				case Dragons5SubCmd.SUBS_GAME_JACKPOT_TURNOVER_DRAGON:
					// A turn-over is replayed only when the restored player state is turn-over;
					// otherwise the method returns before dispatch.
					if (_curPlayerStatus != PlayerStates.enPlayerState_TurnOver_Dragon)
					{
						return;
					}
					command.turnOverDragon = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON>(gameMessage.body.privatedata);
					break;
				case Dragons5SubCmd.SUBS_GAME_SMALLGAME_SELECT_DRAGON:
					command.selectDragon = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON>(gameMessage.body.privatedata);
					// A positive remaining-selection count is raised by one before dispatch, so 2
					// becomes 3.
					if (command.selectDragon.rmaindSelectDragonTimes > 0)
					{
						command.selectDragon.rmaindSelectDragonTimes++;
					}
					break;
				case Dragons5SubCmd.SUBS_LEAVE:
					command.leave = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_LEAVE>(gameMessage.body.privatedata);
					break;
				case Dragons5SubCmd.SUBS_BROAD_CHANGE_BET:
					command.changeBet = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_BROAD_CHANGE_BET>(gameMessage.body.privatedata);
					break;
				case Dragons5SubCmd.SUBS_BROAD_CHANGE_LINE:
					shouldDispatch = false;
					break;
				// Gamble start and select messages are never replayed; line-change, close-window
				// and unknown sub-commands are parsed no further and not dispatched.
				case Dragons5SubCmd.SUBS_GAMBLE_SELECT_START:
				case Dragons5SubCmd.SUBS_GAMBLE_SELECT:
					return;
				case Dragons5SubCmd.SUBS_GAMBLE_SELECT_CLOSE_WINDOW:
					shouldDispatch = false;
					break;
				case Dragons5SubCmd.SUBS_SET_AUTO_TIMES:
					command.autoTimes = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_SET_AUTO_TIMES>(gameMessage.body.privatedata);
					break;
				default:
					shouldDispatch = false;
					break;
				}
				if (shouldDispatch)
				{
					HandleMessage(command, true);
				}
			}
			catch (Exception exception)
			{
				// Any parse or handler exception is logged with the sub-command instead of
				// escaping.
				Debug.LogError("reverce last command error! " + exception.Message + " " + gameMessage.subcmd);
			}
		}
		/// <summary>
		/// Drops both cached references so the next OpenGamblePage creates a new panel; ClearGamble
		/// runs even when no panel was open.
		/// </summary>
		internal void CloseGamblePage()
		{
			if (m_GambleRoot != null)
			{
				MLPanelMgr.Close(MLPanelMgr.Game17Gamble);
				m_GambleRoot = null;
				m_GambleScp = null;
			}
			ClearGamble();
		}
		private void ShowBalance(Dragons5Proto.SC_SUBS_REFRESH_BALANCE balance)
		{
			m_PlayerInfoScp.SetCoin(balance.allPacketJetton);
			m_PlayerInfoScp.ShowCoin(false);
		}
		/// <summary>
		/// Any count of zero or below turns auto play off and stores 0.
		/// </summary>
		private void SetAutoTimes(int autoTimes)
		{
			if (autoTimes <= 0)
			{
				_bIsAuto = false;
				_iAutoTimes = 0;
			}
			else
			{
				_bIsAuto = true;
				_iAutoTimes = autoTimes;
				Debug.Log("change auto bool to true" + _iAutoTimes.ToString());
			}
		}
		internal void PauseAutoOrToggleMenu()
		{
			if (!_bIsAutoPasume && this._iAutoTimes != 0)
			{
				PauseAuto();
				m_GameButtonScp.SetSpinState(false, _iAutoTimes, false);
				if (!(m_GameButtonScpV == null))
				{
					m_GameButtonScpV.SetSpinState(false, _iAutoTimes, false);
					return;
				}
			}
			else
			{
				m_GameButtonScp.ToggleAutoRoot(false);
				if (m_GameButtonScpV != null)
				{
					m_GameButtonScpV.ToggleAutoRoot(false);
				}
			}
		}
		/// <summary>
		/// The pause flag must be cleared first, because ScheduleNextAuto reads it to decide
		/// whether to schedule.
		/// </summary>
		private void ResumeAuto(bool immediately)
		{
			this._bIsAutoPasume = false;
			this.ScheduleNextAuto(immediately);
		}
		/// <summary>
		/// A reused page returns true without refreshing its allowed-selection count; only a newly
		/// created page receives _iFreeGameAllowTimes.
		/// </summary>
		internal bool OpenSelectDragonPage()
		{
			if (m_SelectDragonRoot != null)
			{
				m_SelectDragonRoot.SetActive(true);
				return true;
			}
			m_SelectDragonRoot = MLPanelMgr.Show(MLPanelMgr.Game17ChoiceDragon, GameType.FiveDragon.ToString());
			if (m_SelectDragonRoot != null)
			{
				m_SelectDragonPage = m_SelectDragonRoot.GetComponent<UIGame17ChoiceDragonPage>();
				if (m_SelectDragonPage != null)
				{
					m_SelectDragonPage.SetAllowSelectTime(this._iFreeGameAllowTimes);
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Returns false when there is no V frame animation.
		/// </summary>
		internal bool PlayStickerAnimation(int index, UIGame17FrameAnimation.Sticker animationType)
		{
			bool result = false;
			if (m_FrameAniScpV != null)
			{
				result = m_FrameAniScpV.PlayStickerAnimation(index, animationType);
			}
			return result;
		}
		/// <summary>
		/// Sends an empty body under the close-window sub-command and does not call WaitForReply.
		/// </summary>
		internal void SendGambleClose()
		{
			if (!_bIsMyPlayNow)
			{
				return;
			}
			Dragons5Proto.CS_SUBS_GAMBLE_SELECT request = new Dragons5Proto.CS_SUBS_GAMBLE_SELECT();
			string json = JsonUtility.ToJson(request);
			WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GetGameId(), (int)Dragons5SubCmd.SUBS_GAMBLE_SELECT_CLOSE_WINDOW, json);
		}
		/// <summary>
		/// Same steps as ShowTips.
		/// </summary>
		internal void bhvh(string message)
		{
			GameObject gameObject = MLPanelMgr.Show(MLPanelMgr.GetTipsKey(), false);
			if (gameObject != null)
			{
				UITipsPage component = gameObject.GetComponent<UITipsPage>();
				if (component != null)
				{
					component.ShowTips(message, 1f);
				}
			}
		}
		/// <summary>
		/// Restores the remaining auto count from the scene and resumes with the normal delay. The
		/// buttons show the scene's count rather than _iAutoTimes.
		/// </summary>
		private void RestoreCommonGame(string sceneJson)
		{
			Dragons5Proto.CommonGame_Show_Scene commonGameScene = JsonUtility.FromJson<Dragons5Proto.CommonGame_Show_Scene>(sceneJson);
			ApplyAutoTimes(commonGameScene.remaindAutoTimes);
			ResumeAuto(false);
			m_GameButtonScp.SetSpinState(_bIsAuto, commonGameScene.remaindAutoTimes, false);
			if (m_GameButtonScpV != null)
			{
				m_GameButtonScpV.SetSpinState(_bIsAuto, commonGameScene.remaindAutoTimes, false);
			}
		}
		internal static UIGame17Root bhsb()
		{
			return _instance;
		}
		/// <summary>
		/// '+' selects the plus sprite and 'x' or 'X' the multiply sprite; any other sign hides
		/// both icons. The value is shown in every case.
		/// </summary>
		internal void SetLianhuaValue(int value, char sign)
		{
			Sprite sprite = null;
			if (sign == '+')
			{
				sprite = this.m_PlusSpt;
			}
			else if (sign == 'x' || sign == 'X')
			{
				sprite = this.m_MultSpt;
			}
			if (sprite != null)
			{
				if (this.m_LianhuaChar != null)
				{
					this.m_LianhuaChar.gameObject.SetActive(true);
					this.m_LianhuaChar.sprite = sprite;
				}
				if (this.m_LianhuaCharV != null)
				{
					this.m_LianhuaCharV.gameObject.SetActive(true);
					this.m_LianhuaCharV.sprite = sprite;
				}
			}
			else
			{
				if (this.m_LianhuaChar != null)
				{
					this.m_LianhuaChar.gameObject.SetActive(false);
				}
				if (this.m_LianhuaCharV != null)
				{
					this.m_LianhuaCharV.gameObject.SetActive(false);
				}
			}
			m_GameTextScp.SetCommonGameFreeGameEnvelopeTimes(value);
		}
		/// <summary>
		/// Runs three timers: the auto-spin schedule, the jackpot-pool poll and the resend window.
		/// It then checks Escape for leaving.
		/// </summary>
		private void Tick()
		{
			// An auto spin fires only after its time has passed, while the reels are idle, and
			// while no resend window is open.
			if (this._fAutoNextTime != -1f && this._fAutoNextTime < Time.realtimeSinceStartup && !IsWhirling() &&
				this._fLocalResendOrRecetStartTime == -1f)
			{
				// Init is handled like the common game, so an auto spin can start before the first
				// spin.
				if (this._curGameStatus == GameStates.enGameState_In_CommonGame || this._curGameStatus == GameStates.enGameState_Init)
				{
					if (this._bIsAuto)
					{
						// The schedule is cleared before spinning so that each schedule starts one
						// spin; SettleWin schedules the next one.
						this._fAutoNextTime = -1f;
						this.ApplyAutoTimes(this._iAutoTimes);
						StartSpin();
					}
					else if (m_SpinButton && m_SpinButton.ClickStatus == UIGame17SpinButton.EnClickStatus.LongStatus)
					{
						this._fAutoNextTime = -1f;
						StartSpin();
					}
				}
				else if (this._curGameStatus == GameStates.enGameState_In_SmallGame && this._iFreeTimes > 0)
				{
					this._fAutoNextTime = -1f;
					StartFreeSpin();
				}
			}
			// Polling uses scaled Time.time, so a jackpot update (ShowJackpotPool) or a settle
			// (SettleWin) can move the next poll.
			if (this._fUpdateJackpotPoolTime < Time.time)
			{
				QueryJackpotPool();
				this._fUpdateJackpotPoolTime = Time.time + Game17Const.JackpotPoolInterval;
			}
			// While the resend window has passed, every frame cancels a pending auto spin in these
			// states. ShowSmallGameResult is where it goes back to -1.
			if (this._fLocalResendOrRecetStartTime != -1f && this._fLocalResendOrRecetStartTime < Time.realtimeSinceStartup)
			{
				if (this._curGameStatus == GameStates.enGameState_In_CommonGame || this._curGameStatus == GameStates.enGameState_Init)
				{
					this._fAutoNextTime = -1f;
				}
				else if (this._curGameStatus == GameStates.enGameState_In_SmallGame && this._iFreeTimes > 0)
				{
					this._fAutoNextTime = -1f;
				}
			}
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				AskToLeave();
			}
		}
		/// <summary>
		/// Applies a free-spin result: it updates coins, free-spin counts, pool, texts and reels,
		/// then builds a per-line text report.
		/// </summary>
		private void ShowSmallGameResult(Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START smallGame, bool isRestored)
		{
			m_PlayerInfoScp.SetCoin(smallGame.curJetton);
			HideLastRoundEffects();
			_fLocalResendOrRecetStartTime = -1f;
			// Replayed results keep the last server timestamp unchanged.
			if (!isRestored)
			{
				_lLastServerTimestamp = smallGame.timestamp;
			}
			// Remaining free spins are total minus used; for example, 10 total with 3 used leaves
			// 7.
			_iFreeTimes = smallGame.curTotalFreeTimes - smallGame.curUseFreeTimes;
			_lCurTotalWin = smallGame.iTotalWinScore;
			SetGameState(GameStates.enGameState_In_SmallGame);
			UpdateJackpotPool(smallGame.GrandScore, smallGame.MajorScore, smallGame.MinorScore, smallGame.MiniScore, true);
			// Unlike the replay path, this bet text omits the money unit.
			m_GameTextScp.SetGameTotalBetText(Convert.ToInt64(_iBetCount * _iLineCount));
			m_GameTextScp.SetLineCountText(smallGame.PayLineNum);
			m_GameTextScp.SetFreeGameCurrAndTotalTimesText(smallGame.curUseFreeTimes, smallGame.curTotalFreeTimes);
			_iFreeGameAllowTimes = smallGame.rmaindSelectDragonTimes;
			// More than one red envelope shows a "+" count and flags the reels.
			if (smallGame.RedEnvelopeTimes > 1)
			{
				SetLianhuaValue(smallGame.RedEnvelopeTimes, '+');
			}
			if (m_FreeLianhuaRoot != null)
			{
				m_FreeLianhuaRoot.SetActive(false);
			}
			if (m_FreeLianhuaRootV != null)
			{
				m_FreeLianhuaRootV.SetActive(false);
			}
			bool hasRedEnvelope = smallGame.RedEnvelopeTimes > 1;
			m_ScrollWhirlScp.SetLines(ToReelColumns(smallGame.iLineBolck), hasRedEnvelope);
			m_ScrollWhirlScp.SetWinLines(smallGame.winPayLineInfo, _lCurTotalWin);
			m_ScrollWhirlScp.StartScroll(smallGame.timestamp);
			if (m_ScrollWhirlScpV != null)
			{
				m_ScrollWhirlScpV.SetLines(ToReelColumns(smallGame.iLineBolck), hasRedEnvelope);
				m_ScrollWhirlScpV.SetWinLines(smallGame.winPayLineInfo, _lCurTotalWin);
				m_ScrollWhirlScpV.StartScroll(smallGame.timestamp);
			}
			_bIsFreeGameAdd = smallGame.bAddSmallGame;
			if (smallGame.bHaveJackPot == 0)
			{
				Debug.Log("do nothing at jackpot ");
			}
			_lFreeGameTotalWin = smallGame.iTotalWinScore;
			_bOpenGamble = smallGame.bOpenGamble;
			if (smallGame.winPayLineInfo != null)
			{
				string report = string.Empty;
				for (int lineIndex = 0; lineIndex < smallGame.winPayLineInfo.Length; lineIndex++)
				{
					var lineInfo = smallGame.winPayLineInfo[lineIndex];
					report += "Periode : - \n";
					report += "Line : " + lineInfo.iLineNum + "\n";
					report += "combination : " + lineInfo.WinSymbol + "\n";
					report += "Bet amount : " + GetLineBet().ToString() + "\n";
					// Odds are line score × multiplier, and the win is that times the line bet.
					// For example, 5 × 2 gives odds of 10, or 100 on a line bet of 10.
					report += "Odds : " + (lineInfo.winScore * lineInfo.SelectMultiplier).ToString() + "\n";
					report += "Win total : " + (lineInfo.winScore * lineInfo.SelectMultiplier * GetLineBet()).ToString() + "\n";
					report += "......................................\n";
				}
				m_GameTextScp.SetSpecialTextForShow(report);
			}
		}
		private void SetGameId(string value)
		{
			_gameId = value;
		}
		internal void BackToCommonGame()
		{
			HideLastRoundEffects();
			SetGameState(GameStates.enGameState_In_CommonGame);
		}
		/// <summary>
		/// Routes a message to the handler for its sub-command; unknown sub-commands are ignored.
		/// </summary>
		private void DispatchMessage(Dragons5Message command, bool isRestored)
		{
			switch (command.subcmd)
			{
			case (int)Dragons5SubCmd.SUBS_GAME_START:
				OnGameStart(command.gameStart, isRestored);
				break;
			case (int)Dragons5SubCmd.SUBS_GAME_SMALLGAME_START:
				OnSmallGameStart(command.smallGameStart, isRestored);
				break;
			case (int)Dragons5SubCmd.SUBS_UPDATE_JACKPOT_POOL:
				OnJackpotPool(command.jackpotPool);
				break;
			case (int)Dragons5SubCmd.SUBS_GAME_START_JACKPOT:
				OnJackpotStart(command.startJackpot);
				break;
			case (int)Dragons5SubCmd.SUBS_GAME_JACKPOT_TURNOVER_DRAGON:
				OnTurnOverDragon(command.turnOverDragon);
				break;
			case (int)Dragons5SubCmd.SUBS_GAME_SMALLGAME_SELECT_DRAGON:
				OnSelectDragon(command.selectDragon);
				break;
			case (int)Dragons5SubCmd.SUBS_LEAVE:
				OnLeave(command.leave);
				break;
			case (int)Dragons5SubCmd.SUBS_BROAD_CHANGE_BET:
				OnChangeBet(command.changeBet);
				break;
			case (int)Dragons5SubCmd.SUBS_GAMBLE_SELECT_START:
				OnGambleStart(command.gambleStart);
				break;
			case (int)Dragons5SubCmd.SUBS_GAMBLE_SELECT:
				OnGambleSelect(command.gambleSelect);
				break;
			case (int)Dragons5SubCmd.SUBS_GAMBLE_SELECT_CLOSE_WINDOW:
				OnGambleClose();
				break;
			case (int)Dragons5SubCmd.SUBS_SET_AUTO_TIMES:
				OnAutoTimes(command.autoTimes);
				break;
			case (int)Dragons5SubCmd.SUBS_REFRESH_BALANCE:
				OnRefreshBalance(command.refreshBalance);
				break;
			case (int)Dragons5SubCmd.SUBS_QUERY_JACKPOT_POOL:
				OnQueryJackpotPool();
				break;
			default:
				break;
			}
		}
		/// <summary>
		/// Checks the logicSeq of each sequenced payload with CheckNeedRevert. Refresh balance and
		/// the unlisted sub-commands (leave, close window, pool query) give false.
		/// </summary>
		private bool CheckMessageNeedsRevert(Dragons5Message command)
		{
			bool result = false;
			switch (command.subcmd)
			{
			case (int)Dragons5SubCmd.SUBS_GAME_START:
				result = CheckNeedRevert(command.gameStart.logicSeq);
				break;
			case (int)Dragons5SubCmd.SUBS_GAME_SMALLGAME_START:
				result = CheckNeedRevert(command.smallGameStart.logicSeq);
				break;
			case (int)Dragons5SubCmd.SUBS_GAME_START_JACKPOT:
				result = CheckNeedRevert(command.startJackpot.logicSeq);
				break;
			case (int)Dragons5SubCmd.SUBS_GAME_JACKPOT_TURNOVER_DRAGON:
				result = CheckNeedRevert(command.turnOverDragon.logicSeq);
				break;
			case (int)Dragons5SubCmd.SUBS_GAME_SMALLGAME_SELECT_DRAGON:
				result = CheckNeedRevert(command.selectDragon.logicSeq);
				break;
			case (int)Dragons5SubCmd.SUBS_BROAD_CHANGE_BET:
				result = CheckNeedRevert(command.changeBet.logicSeq);
				break;
			case (int)Dragons5SubCmd.SUBS_SET_AUTO_TIMES:
				result = CheckNeedRevert(command.autoTimes.logicSeq);
				break;
			case (int)Dragons5SubCmd.SUBS_GAMBLE_SELECT_START:
				result = CheckNeedRevert(command.gambleStart.logicSeq);
				break;
			case (int)Dragons5SubCmd.SUBS_GAMBLE_SELECT:
				result = CheckNeedRevert(command.gambleSelect.logicSeq);
				break;
			case (int)Dragons5SubCmd.SUBS_UPDATE_JACKPOT_POOL:
				result = CheckNeedRevert(command.jackpotPool.logicSeq);
				break;
			case (int)Dragons5SubCmd.SUBS_REFRESH_BALANCE:
				break;
			}
			return result;
		}
		private void bhsl()
		{
		}
		/// <summary>
		/// On reconnect a matching non-zero logicSeq means the table already holds this state, so
		/// SetUpTable is skipped; a first entry always sets up.
		/// </summary>
		private void OnRoomEnter(int eventId, object eventData)
		{
			ClientProto.SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
			if (enterBody != null)
			{
				if (enterBody.isReconnect)
				{
					ClientProto.FixRoomInfo roomInfo = enterBody.roomInfo;
					Dragons5Proto.TableInfo tableInfo = JsonUtility.FromJson<Dragons5Proto.TableInfo>(roomInfo.fixRoomPrivate);
					if (tableInfo.logicSeq != 0 && tableInfo.logicSeq == GetLogicSeq())
					{
						return;
					}
				}
				SetUpTable();
			}
		}
		/// <summary>
		/// Same steps as ShowGambleScene.
		/// </summary>
		private void bhti(string sceneJson)
		{
			Dragons5Proto.Gamble_Scene gambleScene = JsonUtility.FromJson<Dragons5Proto.Gamble_Scene>(sceneJson);
			if (m_GambleScp != null)
			{
				m_GambleScp.SetHistory(gambleScene.cardColorHistory);
				m_GambleScp.SetShownCards(gambleScene.haveShowCard);
				long gambleAmount = Game17Const.ToLongValue(gambleScene.GambleAmount / GetMoneyUnit());
				m_GambleScp.SetGambleAmount(gambleAmount);
				m_GambleScp.SetSuitToWin(gambleAmount * 4L);
				m_GambleScp.SetColorToWin(gambleAmount * 2L);
			}
			m_PlayerInfoScp.SetTotalWin(gambleScene.GambleAmount);
			_lGambleAmount = gambleScene.GambleAmount;
		}

		/// <summary>
		/// Refreshed from each server result that carries bOpenGamble.
		/// </summary>
		private bool _bOpenGamble = true;
		/// <summary>
		/// Multiplied with the bet count to form the total bet.
		/// </summary>
		private int _iLineCount = 30;
		private float _roomType = 1f;
		/// <summary>
		/// Tick treats Init like the common game when starting auto spins.
		/// </summary>
		private GameStates _curGameStatus = GameStates.enGameState_Init;
		private PlayerStates _curPlayerStatus = PlayerStates.enPlayerState_Init;
		/// <summary>
		/// -1 means no resend window; Tick treats any other value as a time on the
		/// realtimeSinceStartup clock.
		/// </summary>
		private float _fLocalResendOrRecetStartTime = -1f;
		private int lineNume = 1;
	}
}
