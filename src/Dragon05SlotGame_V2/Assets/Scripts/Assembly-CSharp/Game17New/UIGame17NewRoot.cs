using System;
using UnityEngine;
using UnityEngine.UI;
namespace Game17New
{
	internal sealed partial class UIGame17NewRoot : MonoBehaviour
{
	private void birc(Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START startMsg, bool isRestore)
	{
		m_GameButtonScp.jmb();
		m_PlayerInfoScp.jrr(startMsg.curJetton);
		juy();
		_fLocalResendOrRecetStartTime = -1f;
		if (!isRestore)
		{
			_lLastServerTimestamp = startMsg.timestamp;
		}
		_iFreeTimes = startMsg.curTotalFreeTimes - startMsg.curUseFreeTimes;
		long lWinDelta = startMsg.iTotalWinScore - _lCurTotalWin;
		_lCurTotalWin = startMsg.iTotalWinScore;
		juj(jl.enGameState_In_SmallGame);
		jva(startMsg.GrandScore, startMsg.MajorScore, startMsg.MinorScore, startMsg.MiniScore, true);
		m_GameTextScp.kaj(Convert.ToInt64(_iBetCount * _iLineCount));
		m_GameTextScp.kai(startMsg.PayLineNum);
		m_GameTextScp.kar(startMsg.curUseFreeTimes, startMsg.curTotalFreeTimes);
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
		m_ScrollWhirlScp.jxx(jum(startMsg.iLineBolck), startMsg.RedEnvelopeTimes > 1);
		m_ScrollWhirlScp.jxy(startMsg.winPayLineInfo, _lCurTotalWin, lWinDelta);
		m_ScrollWhirlScp.jxw(startMsg.timestamp, _bIsTurbo);
		if (m_ScrollWhirlScpV != null)
		{
			m_ScrollWhirlScpV.jxx(jum(startMsg.iLineBolck), startMsg.RedEnvelopeTimes > 1);
			m_ScrollWhirlScpV.jxy(startMsg.winPayLineInfo, _lCurTotalWin, lWinDelta);
			m_ScrollWhirlScpV.jxw(startMsg.timestamp, _bIsTurbo);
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
			m_GameTextScp.kaw(text);
		}
	}
   
		internal void bisz()
		{
			mt.bav(mt.sk, false);
			string msg = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY
			{
				cmd = 32
			});
			ng.bzg(msg, false);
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
			ClientProto.SC_CMD_ROOM_ENTER_body sC_CMD_ROOM_ENTER_body = LMMonoSingleton<LobbyManager>.GetInstance().bkj();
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
			mt.baz(@in.CMD_GAME_MESSAGE, jsp(), 5, msg);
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
			mt.baz(@in.CMD_GAME_MESSAGE, jsp(), 6, msg);
			jvd();
		}
		private void jtr(Dragons5Proto.SC_SUBS_LEAVE leaveMsg)
		{
			if (leaveMsg.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().bxv().id) != 0)
			{
				juk(jm.enPlayerState_Init, string.Empty);
				m_GameTextScp.kal(0L);
				m_GameTextScp.kaj(0L);
				jwb(true);
				return;
			}
			mt.baq(mt.zr());
			_gTuichuBox = null;
			mt.baq(mt.sk);
			if (leaveMsg.result)
			{
				if (leaveMsg.jetton > -999999999)
				{
					LMMonoSingleton<LoginManager>.GetInstance().bxw(leaveMsg.jetton);
				}
				_sKnickReason = leaveMsg.reason;
				if (m_ScrollWhirlScp.jxu() != UIGame17NewScrollWhirlScp.a.Null && (jss() == jl.enGameState_In_CommonGame || jss() == jl.enGameState_In_SmallGame))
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
				GameManager.bfy(leaveMsg.reason, GameManager.a.enType_Tip, string.Empty);
			}
		}
		internal void biuh(int[][] positions)
		{
			if (m_FrameAniScp != null)
			{
				m_FrameAniScp.jop(positions);
			}
			if (m_FrameAniScpV != null)
			{
				m_FrameAniScpV.jop(positions);
			}
			LMMonoSingleton<SoundManager>.GetInstance().cbm(bf.FIVEDRAGON_WIN_REDBAG_FREEGAME);
		}
		internal void bitf()
		{
			Dragons5Proto.CS_SUBS_SET_AUTO_TIMES cS_SUBS_SET_AUTO_TIMES = new Dragons5Proto.CS_SUBS_SET_AUTO_TIMES();
			string msg = JsonUtility.ToJson(cS_SUBS_SET_AUTO_TIMES);
			int serverGameLogicId = jsp();
			mt.baz(@in.CMD_GAME_MESSAGE, serverGameLogicId, 3, msg);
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
				m_RuleRoot = mt.bao(mx.a.FiveDragonNew, mt.a.RulePage, 0);
			}
		}
		private void juz(UIGame17NewScrollWhirlScp.a status)
		{
			if (status == UIGame17NewScrollWhirlScp.a.Null)
			{
				_bIsWhirlingNow = false;
			}
			else if (status == UIGame17NewScrollWhirlScp.a.Scrolling)
			{
				_bIsWhirlingNow = true;
			}
			else if (status == UIGame17NewScrollWhirlScp.a.ScrollEnd)
			{
				_bIsWhirlingNow = true;
			}
			else if (status == UIGame17NewScrollWhirlScp.a.Settlement)
			{
				_bIsWhirlingNow = true;
			}
			if (_bIsWhirlingNow || !_bIsMyPlayNow)
			{
				m_GameButtonScp.jlg();
			}
			else
			{
				m_GameButtonScp.jlf();
			}
			m_GameButtonScp.jly(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
		}
		private void jtz(string json)
		{
			Dragons5Proto.CommonGame_Show_Scene commonGame_Show_Scene = JsonUtility.FromJson<Dragons5Proto.CommonGame_Show_Scene>(json);
			juq(false);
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
			if (_curGameStatus == jl.enGameState_In_SmallGame)
			{
				m_GameButtonScp.jmb();
				return;
			}
			if (!jwe())
			{
				m_GameButtonScp.jmb();
				return;
			}
			Dragons5Proto.CS_SUBS_BROAD_CHANGE_BET cS_SUBS_BROAD_CHANGE_BET = new Dragons5Proto.CS_SUBS_BROAD_CHANGE_BET
			{
				bet = _iBetAray[betIndex]
			};
			string msg = JsonUtility.ToJson(cS_SUBS_BROAD_CHANGE_BET);
			mt.baz(@in.CMD_GAME_MESSAGE, jsp(), 10, msg);
			jvd();
		}
		internal void bitd()
		{
			if (_bIsMyPlayNow)
			{
				Dragons5Proto.CS_SUBS_GAMBLE_SELECT cS_SUBS_GAMBLE_SELECT = new Dragons5Proto.CS_SUBS_GAMBLE_SELECT();
				string msg = JsonUtility.ToJson(cS_SUBS_GAMBLE_SELECT);
				int serverGameLogicId = jsp();
				mt.baz(@in.CMD_GAME_MESSAGE, serverGameLogicId, 14, msg);
			}
		}
		private void birg(Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON selectMsg)
		{
			juy();
			juj(jl.enGameState_In_Select_Dragons);
			if (m_SelectDragonPage != null)
			{
				m_SelectDragonPage.jnj(selectMsg.SelectWildName, juf);
			}
			m_GameTextScp.kai(selectMsg.PayLineNum);
			m_GameTextScp.kas(selectMsg.rmaindSelectDragonTimes);
			m_GameTextScp.kav((float)selectMsg.iBet / 10f, _iLineCount);
			jva(selectMsg.GrandScore, selectMsg.MajorScore, selectMsg.MinorScore, selectMsg.MiniScore, false);
			m_GameTextScp.kar(selectMsg.curFreeTimes, selectMsg.curTotalFreeTimes);
			m_GameTextScp.kal(oo.joa(_lFreeGameTotalWin / jsx()));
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
			m_GameButtonScp.jly(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
		}
		internal void biti()
		{
			m_GameButtonScp.jlz(true);
			m_GameButtonScp.jly(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
			if (_iAutoTimes > 0)
			{
				juq(false);
			}
		}
		internal void bitm()
		{
			if (jsl() && jss() == jl.enGameState_In_SmallGame)
			{
				jvx(LMMonoSingleton<LocManager>.GetInstance().buq(m.KEY_EVROLIA_FREEGAME_LEAVE_LIMIT));
			}
			else if (_gTuichuBox != null)
			{
				mt.baq(mt.zr());
				_gTuichuBox = null;
			}
			else
			{
				_gTuichuBox = mt.bav(mt.zr(), false);
				UIMessageBoxPage component = _gTuichuBox.GetComponent<UIMessageBoxPage>();
				if (component != null)
				{
					component.cdc(nm.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().buf(global::a.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().buf(global::a.KEY_BACKPAGE_BACK_MAKESURE), jwx);
				}
			}
		}
		internal int jsn()
		{
			return atq;
		}
		internal void bito(long resultScore, long actualScore)
		{
			m_GameTextScp.kab();
			if (m_GambleScp != null)
			{
				m_GambleScp.jpm();
			}
			long lResultScore = resultScore;
			long lActualScore = actualScore;
			m_GameTextScp.kam(oo.joa(lResultScore / jsx()), 0f, false);
			_bIsWhirlingNow = false;
			if (_curGameStatus == jl.enGameState_In_CommonGame)
			{
				if (_bIsFreeGameWill)
				{
					if (m_PlayerInfoScp != null && lResultScore > 0)
					{
						m_PlayerInfoScp.jrv(lResultScore);
					}
					juh(true);
				}
				else if (_bIsJackpotWIll)
				{
					if (m_PlayerInfoScp != null && lResultScore > 0)
					{
						m_PlayerInfoScp.jrv(lResultScore);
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
					m_GameButtonScp.jlc(lResultScore > 0f);
					if (m_PlayerInfoScp != null && lResultScore > 0)
					{
						m_PlayerInfoScp.jrs(true);
					}
				}
				if (_bKnickFromServerForGetoutAfterScroll)
				{
					jtf();
				}
				_lCurTotalWin = 0L;
			}
			else if (_curGameStatus == jl.enGameState_In_SmallGame)
			{
				m_GameTextScp.kas(_iFreeGameAllowTimes);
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
			else if (_curGameStatus == jl.enGameState_In_TURNOVER_DRAGON)
			{
				_fUpdateJackpotPoolTime = Time.time;
				jud(lResultScore, lActualScore);
			}
			else if (_curGameStatus == jl.enGameState_In_GAMBLE)
			{
				if (m_PlayerInfoScp != null && lActualScore > 0)
				{
					m_PlayerInfoScp.jrw(lActualScore);
				}
				jui();
			}
			else if (_bKnickFromServerForGetoutAfterScroll)
			{
				jtf();
			}
		}
		private void biqo(UIWhirlScp.a status)
		{
		}
		private void juk(jm state, string sceneJson)
		{
			if (!m_PlayerInfoScp)
			{
				return;
			}
			_curPlayerStatus = state;
			switch (state)
			{
				case jm.enPlayerState_Null:
				case jm.enPlayerState_Init:
					m_PlayerInfoScp.jro();
					juj(jl.enGameState_In_CommonGame);
					break;
				case jm.enPlayerState_Sit:
					m_PlayerInfoScp.jrt(false);
					juj(jl.enGameState_In_CommonGame);
					break;
				case jm.enPlayerState_Playing_CommonGame_Show:
					m_PlayerInfoScp.jrt(false);
					juj(jl.enGameState_In_CommonGame);
					jtz(sceneJson);
					break;
				case jm.enPlayerState_Playing_Small_Game_Show:
					m_PlayerInfoScp.jrt(false);
					juj(jl.enGameState_In_SmallGame);
					jub(sceneJson);
					break;
				case jm.enPlayerState_TurnOver_Dragon:
					m_PlayerInfoScp.jrt(false);
					juj(jl.enGameState_In_TURNOVER_DRAGON);
					juc(sceneJson);
					break;
				case jm.enPlayerState_Gamble:
					m_PlayerInfoScp.jrt(false);
					juj(jl.enGameState_In_GAMBLE);
					jua(sceneJson);
					break;
				case jm.enPlayerState_OffLine:
					m_PlayerInfoScp.jro();
					break;
			}
		}
		private void biqx(fm message, bool isReplay)
		{
			switch (message.na)
			{
				case 1:
					jtl(message.nt, isReplay);
					break;
				case 2:
					jtm(message.pa, isReplay);
					break;
				case 3:
					jtn(message.pb);
					break;
				case 4:
					jto(message.pc);
					break;
				case 5:
					jtp(message.pd);
					break;
				case 6:
					jtq(message.pe);
					break;
				case 8:
					jtr(message.@or);
					break;
				case 10:
					jts(message.pf);
					break;
				case 12:
					jtt(message.pg);
					break;
				case 13:
					jtu(message.ph);
					break;
				case 14:
					jtw();
					break;
				case 15:
					jtv(message.pi);
					break;
				case 18:
					jtx(message.nr);
					break;
				case 19:
					jty();
					break;
			}
		}
		private void jwx(nn result)
		{
			if (result == nn.enMessageBoxEvent_Yes)
			{
				jvj();
				return;
			}
			mt.baq(mt.zr());
			_gTuichuBox = null;
		}
		private void birf(Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON turnoverMsg)
		{
			m_JackpotScp.jre(turnoverMsg.posX, turnoverMsg.dragonSeqIndex, turnoverMsg.dragon);
			m_PlayerInfoScp.jrr(turnoverMsg.curJetton);
			if (turnoverMsg.bAward)
			{
				m_JackpotScp.jri(turnoverMsg.JackPotDragon);
				jvy(turnoverMsg.totalWin, turnoverMsg.jackPotScore);
			}
			else
			{
				m_PlayerInfoScp.jrs(false);
			}
			_bOpenGamble = turnoverMsg.bOpenGamble;
		}
		internal void jvw()
		{
			if (jsl() && jss() == jl.enGameState_In_SmallGame)
			{
				jvx(LMMonoSingleton<LocManager>.GetInstance().buq(m.KEY_EVROLIA_FREEGAME_LEAVE_LIMIT));
			}
			else if (_gTuichuBox != null)
			{
				mt.baq(mt.zr());
				_gTuichuBox = null;
			}
			else
			{
				_gTuichuBox = mt.bav(mt.zr(), false);
				UIMessageBoxPage component = _gTuichuBox.GetComponent<UIMessageBoxPage>();
				if (component != null)
				{
					component.cdc(nm.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().buf(global::a.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().buf(global::a.KEY_BACKPAGE_BACK_MAKESURE), jwx);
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
				ng.bzd(Time.realtimeSinceStartup + 2f);
				ng.bzu();
				return true;
			}
			jsm(seq);
			return false;
		}
		internal void bits()
		{
			if (m_ScrollWhirlScp.jxu() == UIGame17NewScrollWhirlScp.a.Null && jss() == jl.enGameState_In_CommonGame)
			{
				if (jve())
				{
					m_GameButtonScp.jly(false, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
				}
				return;
			}
			if (m_ScrollWhirlScp.jxu() == UIGame17NewScrollWhirlScp.a.Scrolling)
			{
				if (m_ScrollWhirlScp != null)
				{
					m_ScrollWhirlScp.jyb();
				}
				if (m_ScrollWhirlScpV != null)
				{
					m_ScrollWhirlScpV.jyb();
				}
				if (jsl())
				{
					jvr();
				}
				return;
			}
			if (m_ScrollWhirlScp.jxu() == UIGame17NewScrollWhirlScp.a.ScrollEnd)
			{
				if (m_ScrollWhirlScp != null)
				{
					m_ScrollWhirlScp.jyc();
				}
				if (m_ScrollWhirlScpV != null)
				{
					m_ScrollWhirlScpV.jyc();
				}
				return;
			}
			if (m_ScrollWhirlScp.jxu() == UIGame17NewScrollWhirlScp.a.Settlement)
			{
				if (m_FrameAniScp != null)
				{
					m_FrameAniScp.jov();
				}
				if (m_FrameAniScpV != null)
				{
					m_FrameAniScpV.jov();
				}
				if (m_ScrollWhirlScp != null)
				{
					m_ScrollWhirlScp.jyd();
				}
				if (m_ScrollWhirlScpV != null)
				{
					m_ScrollWhirlScpV.jyd();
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
			if ((jss() == jl.enGameState_Init || jss() == jl.enGameState_In_CommonGame) && m_ScrollWhirlScp.jxu() == UIGame17NewScrollWhirlScp.a.Null)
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
				mt.bap(mx.a.FiveDragonNew, mt.a.ExtraPage, 0);
				m_SelectDragonRoot = null;
				m_SelectDragonPage = null;
			}
		}
		private void biqv()
		{
			if (ms.yu() == "CStateGame")
			{
				ms.yl("CStateHome", false);
				LMMonoSingleton<LobbyManager>.GetInstance().bkm(GameManager.bfx(_sKnickReason));
			}
		}
		internal void jvk(int step)
		{
			if (!_bIsMyPlayNow)
			{
				return;
			}
			if (_curGameStatus == jl.enGameState_In_SmallGame)
			{
				m_GameButtonScp.jmb();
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
			mt.baz(@in.CMD_GAME_MESSAGE, serverGameLogicId, 10, msg);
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
					m_FrameAniScp.jou(true);
				}
				if (m_FrameAniScpV != null)
				{
					m_FrameAniScpV.jou(true);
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
			LMMonoSingleton<LocManager>.GetInstance().Init<op>();
			ng.bzl(jtb);
			LMMonoSingleton<GameManager>.GetInstance().bfm(nc.enFunc_FiveDragonNew);
			LMMonoSingleton<GameManager>.GetInstance().bfk(1017.ToString());
			LMMonoSingleton<SoundManager>.GetInstance().cbd(mx.a.FiveDragonNew, typeof(bf));
			LMMonoSingleton<SoundManager>.GetInstance().cbg(bf.FIVEDRAGON_BG_DRAGON, true);
			_bKnickFromServerForGetoutAfterScroll = false;
			m_GameButtonScp.MyStart();
			m_GameButtonScp.onAutoClickCheck = jwu;
			m_GameButtonScp.onTurboClick = jwv;
			m_GameButtonScp.onAutoSelectClick = jww;
			m_ScrollWhirlScp.MyStart();
			m_ScrollWhirlScpV.MyStart();
			m_JackpotScp.MyStart();
			if (m_ScrollWhirlScp != null)
			{
				m_ScrollWhirlScp.onScrollStatusChangeEvent += juz;
				m_ScrollWhirlScp.onScrollWinEvent += jvy;
				m_ScrollWhirlScp.onRedBagFlyEvent += jwr;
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
			LMMonoSingleton<LobbyManager>.GetInstance().bks().Clear();
			LMMonoSingleton<GlobalEventNotify>.GetInstance().ta(9, jtg);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().ta(14, jtk);
			jwi();
			jte();
			m_GameTextScp.kaw(string.Empty);
			if (m_WhrilScp != null)
			{
				m_WhrilScp.njq(jtc);
			}
		}
		internal void jwk()
		{
			if (m_SelectDragonRoot != null)
			{
				mt.bap(mx.a.FiveDragonNew, mt.a.ExtraPage, 0);
				m_SelectDragonRoot = null;
				m_SelectDragonPage = null;
			}
		}
		internal void jvs()
		{
			m_GameButtonScp.jlz(true);
			m_GameButtonScp.jly(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
			if (_iAutoTimes > 0)
			{
				juq(false);
			}
		}
		private void juo(bool immediately)
		{
			bool flag = false;
			if (_curGameStatus == jl.enGameState_In_SmallGame)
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
					_fAutoNextTime = Time.realtimeSinceStartup + oo.cat;
				}
			}
			else
			{
				_fAutoNextTime = -1f;
			}
		}
	}
}
