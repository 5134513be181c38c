using System;
using UnityEngine;
using UnityEngine.UI;
namespace Game17New
{
	internal sealed partial class UIGame17NewRoot : MonoBehaviour
{
	private void birc(Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START startMsg, bool isRestore)
	{
		m_GameButtonScp.CloseBetMenu();
		m_PlayerInfoScp.SetCoin(startMsg.curJetton);
		juy();
		_fLocalResendOrRecetStartTime = -1f;
		if (!isRestore)
		{
			_lLastServerTimestamp = startMsg.timestamp;
		}
		_iFreeTimes = startMsg.curTotalFreeTimes - startMsg.curUseFreeTimes;
		long lWinDelta = startMsg.iTotalWinScore - _lCurTotalWin;
		_lCurTotalWin = startMsg.iTotalWinScore;
		juj(GameStates.enGameState_In_SmallGame);
		jva(startMsg.GrandScore, startMsg.MajorScore, startMsg.MinorScore, startMsg.MiniScore, true);
		m_GameTextScp.SetGameTotalBetText(Convert.ToInt64(_iBetCount * _iLineCount));
		m_GameTextScp.SetLineCountText(startMsg.PayLineNum);
		m_GameTextScp.SetFreeGameCurrAndTotalTimesText(startMsg.curUseFreeTimes, startMsg.curTotalFreeTimes);
		_iFreeGameAllowTimes = startMsg.rmaindSelectDragonTimes;
		if (startMsg.RedEnvelopeTimes > 1)
		{
			jwa(startMsg.RedEnvelopeTimes, '+');
		}
		if (m_FreeLianhuaRoot != null)
		{
			m_FreeLianhuaRoot.SetActive(false);
		}
		if (m_FreeLianhuaRootV != null)
		{
			m_FreeLianhuaRootV.SetActive(false);
		}
		m_ScrollWhirlScp.SetLines(jum(startMsg.iLineBolck), startMsg.RedEnvelopeTimes > 1);
		m_ScrollWhirlScp.SetWinLines(startMsg.winPayLineInfo, _lCurTotalWin, lWinDelta);
		m_ScrollWhirlScp.StartScroll(startMsg.timestamp, _bIsTurbo);
		if (m_ScrollWhirlScpV != null)
		{
			m_ScrollWhirlScpV.SetLines(jum(startMsg.iLineBolck), startMsg.RedEnvelopeTimes > 1);
			m_ScrollWhirlScpV.SetWinLines(startMsg.winPayLineInfo, _lCurTotalWin, lWinDelta);
			m_ScrollWhirlScpV.StartScroll(startMsg.timestamp, _bIsTurbo);
		}
		_bIsFreeGameAdd = startMsg.bAddSmallGame;
		if (startMsg.bHaveJackPot == 0)
		{
			Debug.Log("do nothing at jackpot ");
		}
		_lFreeGameTotalWin = startMsg.iTotalWinScore;
		_bOpenGamble = startMsg.bOpenGamble;
		if (startMsg.winPayLineInfo != null)
		{
			string text = string.Empty;
			for (int i = 0; i < startMsg.winPayLineInfo.Length; i++)
			{
				text += "Periode : - \n";
				string text2 = text;
				text = text2 + "Line : " + startMsg.winPayLineInfo[i].iLineNum + "\n";
				text = text + "combination : " + startMsg.winPayLineInfo[i].WinSymbol + "\n";
				text = text + "Bet amount : " + jsy() + "\n";
				text = text + "Odds : " + startMsg.winPayLineInfo[i].winScore * startMsg.winPayLineInfo[i].SelectMultiplier + "\n";
				text = text + "Win total : " + startMsg.winPayLineInfo[i].winScore * startMsg.winPayLineInfo[i].SelectMultiplier * jsy() + "\n";
				text += "......................................\n";
			}
			m_GameTextScp.SetSpecialTextForShow(text);
		}
	}
   
		internal void bisz()
		{
			MLPanelMgr.Show(MLPanelMgr.Loading, false);
			string msg = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY
			{
				cmd = 32
			});
			WsNetMgr.Send(msg, false);
		}
		private void biro()
		{
			if (jsl())
			{
				return;
			}
			jwc();
		}
		internal bool biqg()
		{
			return _bOpenGamble;
		}
		private void bira(int eventId, object eventData)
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
				if (tableInfo.logicSeq != 0 && tableInfo.logicSeq == jsn())
				{
					return;
				}
			}
			jte();
		}
		private void jue(bool hasWin)
		{
			if (_jackpotTriggerCor != null)
			{
				StopCoroutine(_jackpotTriggerCor);
			}
			_jackpotTriggerCor = StartCoroutine(jut(hasWin));
		}
		private void jtw()
		{
			jvy(_lGambleAmount, _lGambleAmount);
		}
		private void bisg(bool immediately)
		{
			_bIsAutoPasume = false;
			juo(immediately);
		}
		internal bool bisx(int dragonIndex, int posX)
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
			WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, jsp().ToString(), 5, msg);
			jvd();
			return true;
		}
		internal void bisy(string wildName)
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
			WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, jsp().ToString(), 6, msg);
			jvd();
		}
		private void jtr(Dragons5Proto.SC_SUBS_LEAVE leaveMsg)
		{
			if (leaveMsg.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
			{
				juk(PlayerStates.enPlayerState_Init, string.Empty);
				m_GameTextScp.SetFreeGameTotalWinText(0L);
				m_GameTextScp.SetGameTotalBetText(0L);
				jwb(true);
				return;
			}
			MLPanelMgr.Close(MLPanelMgr.MessageBox);
			_gTuichuBox = null;
			MLPanelMgr.Close(MLPanelMgr.Loading);
			if (leaveMsg.result)
			{
				if (leaveMsg.jetton > -999999999)
				{
					LMMonoSingleton<LoginManager>.GetInstance().SetTwoCoin(leaveMsg.jetton);
				}
				_sKnickReason = leaveMsg.reason;
				if (m_ScrollWhirlScp.GetStatus() != UIGame17NewScrollWhirlScp.ScrollStatus.Null && (jss() == GameStates.enGameState_In_CommonGame || jss() == GameStates.enGameState_In_SmallGame))
				{
					_bKnickFromServerForGetoutAfterScroll = true;
				}
				else if (leaveMsg.bMustOut)
				{
					jtf();
				}
				else
				{
					_bKnickFromServerForGetoutAfterScroll = true;
				}
			}
			else
			{
				GameManager.ShowMessage(leaveMsg.reason, GameManager.MessageType.enType_Tip, string.Empty);
			}
		}
		internal void biuh(int[][] positions)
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
		internal void bitf()
		{
			Dragons5Proto.CS_SUBS_SET_AUTO_TIMES cS_SUBS_SET_AUTO_TIMES = new Dragons5Proto.CS_SUBS_SET_AUTO_TIMES();
			string msg = JsonUtility.ToJson(cS_SUBS_SET_AUTO_TIMES);
			int serverGameLogicId = jsp();
			WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, serverGameLogicId.ToString(), 3, msg);
			jvd();
		}
		internal void bitx()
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
		private void juz(UIGame17NewScrollWhirlScp.ScrollStatus status)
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
		private void jtz(string json)
		{
			Dragons5Proto.CommonGame_Show_Scene commonGame_Show_Scene = JsonUtility.FromJson<Dragons5Proto.CommonGame_Show_Scene>(json);
			bisg(false);
		}
		internal void bitb(int betIndex)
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
			if (!jwe())
			{
				m_GameButtonScp.CloseBetMenu();
				return;
			}
			Dragons5Proto.CS_SUBS_BROAD_CHANGE_BET cS_SUBS_BROAD_CHANGE_BET = new Dragons5Proto.CS_SUBS_BROAD_CHANGE_BET
			{
				bet = _iBetAray[betIndex]
			};
			string msg = JsonUtility.ToJson(cS_SUBS_BROAD_CHANGE_BET);
			WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, jsp().ToString(), 10, msg);
			jvd();
		}
		internal void bitd()
		{
			if (_bIsMyPlayNow)
			{
				Dragons5Proto.CS_SUBS_GAMBLE_SELECT cS_SUBS_GAMBLE_SELECT = new Dragons5Proto.CS_SUBS_GAMBLE_SELECT();
				string msg = JsonUtility.ToJson(cS_SUBS_GAMBLE_SELECT);
				int serverGameLogicId = jsp();
				WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, serverGameLogicId.ToString(), 14, msg);
			}
		}
		private void birg(Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON selectMsg)
		{
			juy();
			juj(GameStates.enGameState_In_Select_Dragons);
			if (m_SelectDragonPage != null)
			{
				m_SelectDragonPage.PlayDragonAni(selectMsg.SelectWildName, juf);
			}
			m_GameTextScp.SetLineCountText(selectMsg.PayLineNum);
			m_GameTextScp.SetFreeGameAllowTimeText(selectMsg.rmaindSelectDragonTimes);
			m_GameTextScp.SetGameOneBetText((float)selectMsg.iBet / 10f, _iLineCount);
			jva(selectMsg.GrandScore, selectMsg.MajorScore, selectMsg.MinorScore, selectMsg.MiniScore, false);
			m_GameTextScp.SetFreeGameCurrAndTotalTimesText(selectMsg.curFreeTimes, selectMsg.curTotalFreeTimes);
			m_GameTextScp.SetFreeGameTotalWinText(Evrolia.Game17Const.ToLongValue(_lFreeGameTotalWin / jsx()));
			jsq(selectMsg.SelectWildName);
			_iFreeGameAllowTimes = selectMsg.rmaindSelectDragonTimes;
			_bOpenGamble = selectMsg.bOpenGamble;
		}
		private void jup()
		{
			_bIsAutoPasume = true;
			_fAutoNextTime = -1f;
		}
		private void biul()
		{
			_bIsTurbo = !_bIsTurbo;
			m_GameButtonScp.RefreshSpinState(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
		}
		internal void biti()
		{
			m_GameButtonScp.ToggleAutoSelect(true);
			m_GameButtonScp.RefreshSpinState(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
			if (_iAutoTimes > 0)
			{
				bisg(false);
			}
		}
		internal void bitm()
		{
			if (jsl() && jss() == GameStates.enGameState_In_SmallGame)
			{
				jvx(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_FREEGAME_LEAVE_LIMIT));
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
					component.ShowMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BACKPAGE_BACK_MAKESURE), jwx);
				}
			}
		}
		internal int jsn()
		{
			return atq;
		}
		internal void bito(long resultScore, long actualScore)
		{
			m_GameTextScp.KillAllTweenerJackpotText();
			if (m_GambleScp != null)
			{
				m_GambleScp.ivh();
			}
			long lResultScore = resultScore;
			long lActualScore = actualScore;
			m_GameTextScp.SetGameTotalWinText(Evrolia.Game17Const.ToLongValue(lResultScore / jsx()));
			m_PlayerInfoScp.SetTotalWin(lResultScore);
			_bIsWhirlingNow = false;
			if (_curGameStatus == GameStates.enGameState_In_CommonGame)
			{
				if (_bIsFreeGameWill)
				{
					if (m_PlayerInfoScp != null && lResultScore > 0)
					{
						m_PlayerInfoScp.AddPendingWin(lResultScore);
					}
					juh(true);
				}
				else if (_bIsJackpotWIll)
				{
					if (m_PlayerInfoScp != null && lResultScore > 0)
					{
						m_PlayerInfoScp.AddPendingWin(lResultScore);
					}
					jue(resultScore > 0);
				}
				else
				{
					if (_iAutoTimes <= 0)
					{
						jvt();
					}
					else
					{
						juo(false);
					}
					m_GameButtonScp.ShowGambleButton(lResultScore > 0f);
					if (m_PlayerInfoScp != null && lResultScore > 0)
					{
						m_PlayerInfoScp.ShowCoin(true);
					}
				}
				if (_bKnickFromServerForGetoutAfterScroll)
				{
					jtf();
				}
				_lCurTotalWin = 0L;
			}
			else if (_curGameStatus == GameStates.enGameState_In_SmallGame)
			{
				m_GameTextScp.SetFreeGameAllowTimeText(_iFreeGameAllowTimes);
				if (_iFreeTimes == 0)
				{
					jug();
				}
				else
				{
					juo(false);
					if (_bKnickFromServerForGetoutAfterScroll)
					{
						jtf();
					}
				}
			}
			else if (_curGameStatus == GameStates.enGameState_In_TURNOVER_DRAGON)
			{
				_fUpdateJackpotPoolTime = Time.time;
				jud(lResultScore, lActualScore);
			}
			else if (_curGameStatus == GameStates.enGameState_In_GAMBLE)
			{
				if (m_PlayerInfoScp != null && lActualScore > 0)
				{
					m_PlayerInfoScp.SetTotalBet(lActualScore);
				}
				jui();
			}
			else if (_bKnickFromServerForGetoutAfterScroll)
			{
				jtf();
			}
		}
		private void biqo(UIWhirlScp.Type status)
		{
		}
		private void juk(PlayerStates state, string sceneJson)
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
					juj(GameStates.enGameState_In_CommonGame);
					break;
				case PlayerStates.enPlayerState_Sit:
					m_PlayerInfoScp.ShowPlayer(false);
					juj(GameStates.enGameState_In_CommonGame);
					break;
				case PlayerStates.enPlayerState_Playing_CommonGame_Show:
					m_PlayerInfoScp.ShowPlayer(false);
					juj(GameStates.enGameState_In_CommonGame);
					jtz(sceneJson);
					break;
				case PlayerStates.enPlayerState_Playing_Small_Game_Show:
					m_PlayerInfoScp.ShowPlayer(false);
					juj(GameStates.enGameState_In_SmallGame);
					jub(sceneJson);
					break;
				case PlayerStates.enPlayerState_TurnOver_Dragon:
					m_PlayerInfoScp.ShowPlayer(false);
					juj(GameStates.enGameState_In_TURNOVER_DRAGON);
					juc(sceneJson);
					break;
				case PlayerStates.enPlayerState_Gamble:
					m_PlayerInfoScp.ShowPlayer(false);
					juj(GameStates.enGameState_In_GAMBLE);
					jua(sceneJson);
					break;
				case PlayerStates.enPlayerState_OffLine:
					m_PlayerInfoScp.ClearPlayer();
					break;
			}
		}
		private void biqx(Evrolia.Dragons5Message message, bool isReplay)
		{
			switch (message.subcmd)
			{
				case 1:
					jtl(message.gameStart, isReplay);
					break;
				case 2:
					birc(message.smallGameStart, isReplay);
					break;
				case 3:
					jtn(message.jackpotPool);
					break;
				case 4:
					jto(message.startJackpot);
					break;
				case 5:
					birf(message.turnOverDragon);
					break;
				case 6:
					birg(message.selectDragon);
					break;
				case 8:
					jtr(message.leave);
					break;
				case 10:
					jts(message.changeBet);
					break;
				case 12:
					jtt(message.gambleStart);
					break;
				case 13:
					jtu(message.gambleSelect);
					break;
				case 14:
					jtw();
					break;
				case 15:
					jtv(message.autoTimes);
					break;
				case 18:
					jtx(message.refreshBalance);
					break;
				case 19:
					jty();
					break;
			}
		}
		private void jwx(MessageBoxResult result)
		{
			if (result == MessageBoxResult.enMessageBoxResult_OK)
			{
				jvj();
				return;
			}
			MLPanelMgr.Close(MLPanelMgr.MessageBox);
			_gTuichuBox = null;
		}
		private void birf(Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON turnoverMsg)
		{
			m_JackpotScp.TurnOverDragon(turnoverMsg.posX, turnoverMsg.dragonSeqIndex, turnoverMsg.dragon);
			m_PlayerInfoScp.SetCoin(turnoverMsg.curJetton);
			if (turnoverMsg.bAward)
			{
				m_JackpotScp.ShowAward(turnoverMsg.JackPotDragon);
				jvy(turnoverMsg.totalWin, turnoverMsg.jackPotScore);
			}
			else
			{
				m_PlayerInfoScp.ShowCoin(false);
			}
			_bOpenGamble = turnoverMsg.bOpenGamble;
		}
		internal void jvw()
		{
			if (jsl() && jss() == GameStates.enGameState_In_SmallGame)
			{
				jvx(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_FREEGAME_LEAVE_LIMIT));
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
					component.ShowMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BACKPAGE_BACK_MAKESURE), jwx);
				}
			}
		}
		internal double biqi()
		{
			return _roomType;
		}
		private bool biqz(int seq)
		{
			Debug.LogError("ISEQ:" + seq + ":" + jsn());
			if (jsn() != seq && jsn() != seq - 1 && jsn() != seq - 2)
			{
				Debug.LogError("ProcessNeedRevertGame:" + seq + ":" + jsn());
				jsm(-1);
				WsNetMgr.SetLastSendHeartBeatTime(Time.realtimeSinceStartup + 2f);
				WsNetMgr.SendSceneRevert();
				return true;
			}
			jsm(seq);
			return false;
		}
		internal void bits()
		{
			if (m_ScrollWhirlScp.GetStatus() == UIGame17NewScrollWhirlScp.ScrollStatus.Null && jss() == GameStates.enGameState_In_CommonGame)
			{
				if (jve())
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
				if (jsl())
				{
					jvr();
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
		internal bool bitu()
		{
			bool result = false;
			if (!jsl())
			{
				return false;
			}
			if (_bIsAuto)
			{
				return false;
			}
			if ((jss() == GameStates.enGameState_Init || jss() == GameStates.enGameState_In_CommonGame) && m_ScrollWhirlScp.GetStatus() == UIGame17NewScrollWhirlScp.ScrollStatus.Null)
			{
				result = true;
			}
			return result;
		}
		private void jty()
		{
			if (jsl())
			{
				return;
			}
			jwc();
		}
		internal void biua()
		{
			if (m_SelectDragonRoot != null)
			{
				MLPanelMgr.CloseGamePage(GameType.FiveDragonNew, MLPanelMgr.PageKind.ExtraPage, 0);
				m_SelectDragonRoot = null;
				m_SelectDragonPage = null;
			}
		}
		private void biqv()
		{
			if (MainRoot.GetCurGameState() == "CStateGame")
			{
				MainRoot.ChangeCtrl("CStateHome", false);
				LMMonoSingleton<LobbyManager>.GetInstance().ShowLeaveRoomReason(GameManager.GetLocalizeMessage(_sKnickReason));
			}
		}
		internal void jvk(int step)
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
			if (!jwe())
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
			int serverGameLogicId = jsp();
			WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, serverGameLogicId.ToString(), 10, msg);
			jvd();
		}
		private void jsm(int value)
		{
			atq = value;
		}
		internal void bitp(bool immediately)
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
			_freeGameShowLianhuaCor = StartCoroutine(juw());
		}
		internal void MyStart()
		{
			jso(17.ToString());
			LMMonoSingleton<LocManager>.GetInstance().Init<LocKey>();
			WsNetMgr.AddActiveSeqGetter(jsn);
			LMMonoSingleton<GameManager>.GetInstance().SetCurFunc(GameFunc.enFunc_FiveDragonNew);
			LMMonoSingleton<GameManager>.GetInstance().SetLastGameId(1017.ToString());
			LMMonoSingleton<SoundManager>.GetInstance().AddGameSounds(GameType.FiveDragonNew, typeof(AudioKey));
			LMMonoSingleton<SoundManager>.GetInstance().PlayMusic(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_BG_DRAGON), true);
			_bKnickFromServerForGetoutAfterScroll = false;
			m_GameButtonScp.MyStart();
			m_GameButtonScp.onAutoClickCheck = jwu;
			m_GameButtonScp.onTurboClick = biul;
			m_GameButtonScp.onAutoSelectClick = jww;
			m_ScrollWhirlScp.MyStart();
			if (m_ScrollWhirlScpV != null)
			{
				m_ScrollWhirlScpV.MyStart();
			}
			m_JackpotScp.MyStart();
			if (m_ScrollWhirlScp != null)
			{
				m_ScrollWhirlScp.onScrollStatusChangeEvent += juz;
				m_ScrollWhirlScp.onScrollWinEvent += jvy;
				m_ScrollWhirlScp.onRedBagFlyEvent += biuh;
				m_ScrollWhirlScp.onPlayRechargedEvent += jws;
				m_ScrollWhirlScp.onPlayScrollAniEvent += jwp;
				m_ScrollWhirlScp.onPlaySound += jwt;
				m_ScrollWhirlScp.onPlayLianhuaEvent += jvz;
				m_ScrollWhirlScp.onSetLianhuaValueEvent += jwa;
				m_ScrollWhirlScp.onStopFrameAniEvent += jux;
			}
			if (m_ScrollWhirlScpV != null)
			{
				m_ScrollWhirlScpV.onPlayScrollAniEvent += jwq;
			}
			LMMonoSingleton<LobbyManager>.GetInstance().GetBroadcastMsgs().Clear();
			LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, jtg);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, bira);
			jwi();
			jte();
			m_GameTextScp.SetSpecialTextForShow(string.Empty);
			if (m_WhrilScp != null)
			{
				m_WhrilScp.AddHandFunction(biqo);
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
		internal void jvs()
		{
			m_GameButtonScp.ToggleAutoSelect(true);
			m_GameButtonScp.RefreshSpinState(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
			if (_iAutoTimes > 0)
			{
				bisg(false);
			}
		}
		private void juo(bool immediately)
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
