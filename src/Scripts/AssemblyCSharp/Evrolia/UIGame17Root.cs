using System;
using UnityEngine;
namespace Evrolia
{
	internal sealed partial class UIGame17Root : MonoBehaviour
	{
		private void bhui(long grandScore, long majorScore, long minorScore, long miniScore, bool immediate = false)
		{
			_fUpdateJackpotPoolTime = Time.time + on.bzy;
			m_GameTextScp.jgg(grandScore, majorScore, minorScore, miniScore, false);
			m_GameTextScp.jgh(grandScore, majorScore, minorScore, miniScore, false);
		}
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
			int subCommand = 15;
			mt.baz(@in.CMD_GAME_MESSAGE, iyl(), subCommand, json);
			jbc();
		}
		internal void jbz(long totalWin, long jackpotScore)
		{
			m_GameTextScp.jgf();
			if (m_GambleScp != null)
			{
				m_GambleScp.ivh();
			}
			long lCommonTotalWin = totalWin;
			long lJackpotPool = jackpotScore;
			m_GameTextScp.jgq(on.itn(lCommonTotalWin / iyv()), 0f, false);
			iyq(false);
			if (_curGameStatus == jl.enGameState_In_CommonGame)
			{
				if (_bIsFreeGameWill)
				{
					if (m_PlayerInfoScp != null && lCommonTotalWin > 0L)
					{
						m_PlayerInfoScp.ixr(lCommonTotalWin);
					}
					jag(true);
				}
				else if (_bIsJackpotWIll)
				{
					if (m_PlayerInfoScp != null && lCommonTotalWin > 0L)
					{
						m_PlayerInfoScp.ixr(lCommonTotalWin);
					}
					jad(totalWin > 0L);
				}
				else
				{
					jan(false);
					m_GameButtonScp.iri(lCommonTotalWin > 0f);
					m_GameButtonScp.ise(_bIsAuto, _iAutoTimes, false);
					if (m_GameButtonScpV != null)
					{
						m_GameButtonScpV.iri(lCommonTotalWin > 0f);
						m_GameButtonScpV.ise(_bIsAuto, _iAutoTimes, false);
					}
					if (m_PlayerInfoScp != null && lCommonTotalWin > 0L)
					{
						m_PlayerInfoScp.ixo(true);
					}
				}
				if (_bKnickFromServerForGetoutAfterScroll)
				{
					ize();
				}
			}
			else
			{
				if (_curGameStatus == jl.enGameState_In_SmallGame)
				{
					m_GameTextScp.jgw(_iFreeGameAllowTimes);
					if (_iFreeTimes == 0)
					{
						jaf();
					}
					else
					{
						jan(false);
						if (_bKnickFromServerForGetoutAfterScroll)
						{
							ize();
						}
					}
					return;
				}
				if (_curGameStatus == jl.enGameState_In_TURNOVER_DRAGON)
				{
					_fUpdateJackpotPoolTime = Time.time;
					jac(lCommonTotalWin, lJackpotPool);
					return;
				}
				if (_curGameStatus == jl.enGameState_In_GAMBLE)
				{
					if (m_PlayerInfoScp != null && lJackpotPool > 0L)
					{
						m_PlayerInfoScp.ixs(lJackpotPool);
					}
					jah();
					return;
				}
				if (_bKnickFromServerForGetoutAfterScroll)
				{
					ize();
				}
			}
		}
		internal void bhve()
		{
			if (!_bIsAutoPasume && this._iAutoTimes != 0)
			{
				jao();
				m_GameButtonScp.ise(false, _iAutoTimes, false);
				if (!(m_GameButtonScpV == null))
				{
					m_GameButtonScpV.ise(false, _iAutoTimes, false);
					return;
				}
			}
			else
			{
				m_GameButtonScp.isf(false);
				if (m_GameButtonScpV != null)
				{
					m_GameButtonScpV.isf(false);
				}
			}
		}
		internal void jbr()
		{
			Dragons5Proto.CS_SUBS_SET_AUTO_TIMES request = new Dragons5Proto.CS_SUBS_SET_AUTO_TIMES();
			string json = JsonUtility.ToJson(request);
			int subCommand = 19;
			mt.baz(@in.CMD_GAME_MESSAGE, iyl(), subCommand, json);
		}
		internal void bhur()
		{
			LMMonoSingleton<GameManager>.GetInstance().bfm(nc.enFunc_FiveDragon);
			mt.bav(mt.sk, false);
			ClientProto.CS_CMD_ROOM_BACKLOBBY request = new ClientProto.CS_CMD_ROOM_BACKLOBBY
			{
				cmd = 32
			};
			string json = JsonUtility.ToJson(request);
			ng.bzg(json, false);
		}
		internal void bhvu()
		{
			if (m_GambleRoot != null)
			{
				m_GambleRoot.SetActive(true);
				return;
			}
			m_GambleRoot = mt.bau(mt.vb, mx.xp);
			if (m_GambleRoot != null)
			{
				m_GambleScp = m_GambleRoot.GetComponent<UIGame17Gamble>();
				m_GambleScp.ivm();
				m_GambleScp.ivn(_bIsMyPlayNow);
			}
		}
		private Vector3 bhsj(float horizontal, float vertical, float step)
		{
			Vector3 result = Vector3.zero;
			result.z = (float)Mathf.CeilToInt(horizontal / step);
			result.y = -(float)Mathf.CeilToInt(vertical / step * (1f - step));
			return result;
		}
		internal bool bhup(int dragonSeqIndex, int posX)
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
			int subCommand = 5;
			mt.baz(@in.CMD_GAME_MESSAGE, iyl(), subCommand, json);
			jbc();
			return true;
		}
		internal bool bhrv()
		{
			return atk;
		}
		internal void jby(string message)
		{
			GameObject gameObject = mt.bav(mt.zv(), false);
			if (gameObject != null)
			{
				UITipsPage component = gameObject.GetComponent<UITipsPage>();
				if (component != null)
				{
					component.cfb(message, 1f);
				}
			}
		}
		internal void jbt()
		{
			this.m_GameButtonScp.isf(true);
			m_GameButtonScp.ise(_bIsAuto, _iAutoTimes, false);
			if (m_GameButtonScpV != null)
			{
				m_GameButtonScpV.isf(true);
				m_GameButtonScpV.ise(_bIsAuto, _iAutoTimes, false);
			}
			if (_iAutoTimes > 0)
			{
				jap(false);
			}
			if (m_SpinButton && m_SpinButton.jfi() == UIGame17SpinButton.b.LongStatus)
			{
				jan(false);
			}
		}
		internal void jbn(int autoTimes)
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
			int subCommand = 15;
			mt.baz(@in.CMD_GAME_MESSAGE, iyl(), subCommand, json);
			jbc();
		}
		internal string bhrr()
		{
			return atj;
		}
		private void jan(bool immediately)
		{
			bool scheduleNext = false;
			if (_curGameStatus == jl.enGameState_In_SmallGame)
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
			if (m_SpinButton && m_SpinButton.jfi() == UIGame17SpinButton.b.LongStatus)
			{
				scheduleNext = true;
			}
			if (scheduleNext)
			{
				if (immediately)
				{
					this._fAutoNextTime = Time.realtimeSinceStartup;
				}
				else
				{
					this._fAutoNextTime = Time.realtimeSinceStartup + on.cat;
				}
			}
			else
			{
				this._fAutoNextTime = -1f;
			}
		}
		private void izz(string sceneJson)
		{
			Dragons5Proto.Gamble_Scene gambleScene = JsonUtility.FromJson<Dragons5Proto.Gamble_Scene>(sceneJson);
			if (m_GambleScp != null)
			{
				m_GambleScp.ivi(gambleScene.cardColorHistory);
				m_GambleScp.ivk(gambleScene.haveShowCard);
				long gambleAmount = on.itn(gambleScene.GambleAmount / iyv());
				m_GambleScp.ivo(gambleAmount);
				m_GambleScp.ivq(gambleAmount * 4L);
				m_GambleScp.ivs(gambleAmount * 2L);
			}
			m_PlayerInfoScp.ixt(gambleScene.GambleAmount);
			_lGambleAmount = gambleScene.GambleAmount;
		}
		private void izj(int eventId, object eventData)
		{
			ClientProto.SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().bkj();
			if (enterBody == null)
			{
				return;
			}
			if (enterBody.isReconnect)
			{
				ClientProto.FixRoomInfo roomInfo = enterBody.roomInfo;
				Dragons5Proto.TableInfo tableInfo = JsonUtility.FromJson<Dragons5Proto.TableInfo>(roomInfo.fixRoomPrivate);
				if (tableInfo.logicSeq != 0 && tableInfo.logicSeq == iyj())
				{
					return;
				}
			}
			izd();
		}
		private void izo(Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON turnOver)
		{
			m_JackpotScp.ixc(turnOver.posX, turnOver.dragonSeqIndex, turnOver.dragon);
			if (m_JackpotScpV != null)
			{
				m_JackpotScpV.ixc(turnOver.posX, turnOver.dragonSeqIndex, turnOver.dragon);
			}
			m_PlayerInfoScp.ixn(turnOver.curJetton);
			if (turnOver.bAward)
			{
				m_JackpotScp.ixe(turnOver.JackPotDragon);
				if (m_JackpotScpV != null)
				{
					m_JackpotScpV.ixe(turnOver.JackPotDragon);
				}
				jbz(turnOver.totalWin, turnOver.jackPotScore);
			}
			else
			{
				m_PlayerInfoScp.ixo(false);
			}
			_bOpenGamble = turnOver.bOpenGamble;
		}
		internal void jbl(jj cardSuit)
		{
			if (!_bIsMyPlayNow)
			{
				return;
			}
			if (_lGambleAmount <= 0L)
			{
				jby(LMMonoSingleton<LocManager>.GetInstance().buq(m.KEY_EVROLIA_TIPS_COIN_SHORTAGE));
				return;
			}
			Dragons5Proto.CS_SUBS_GAMBLE_SELECT request = new Dragons5Proto.CS_SUBS_GAMBLE_SELECT
			{
				selectNextCardSuit = (int)cardSuit
			};
			string json = JsonUtility.ToJson(request);
			int subCommand = 13;
			mt.baz(@in.CMD_GAME_MESSAGE, iyl(), subCommand, json);
			jbc();
		}
		internal bool iyh()
		{
			return _bIsMyPlayNow;
		}
		private void bhts(jm playerState, string sceneJson)
		{
			if (!m_PlayerInfoScp)
			{
				return;
			}
			_curPlayerStatus = playerState;
			switch (playerState)
			{
			case default(jm):
			case jm.enPlayerState_Init:
				m_PlayerInfoScp.ixk();
				jai(jl.enGameState_In_CommonGame);
				break;
			case jm.enPlayerState_Sit:
				m_PlayerInfoScp.ixp(false);
				jai(jl.enGameState_In_CommonGame);
				break;
			case jm.enPlayerState_Playing_CommonGame_Show:
				m_PlayerInfoScp.ixp(false);
				jai(jl.enGameState_In_CommonGame);
				izy(sceneJson);
				break;
			case jm.enPlayerState_Playing_Small_Game_Show:
				m_PlayerInfoScp.ixp(false);
				jai(jl.enGameState_In_SmallGame);
				jaa(sceneJson);
				break;
			case jm.enPlayerState_TurnOver_Dragon:
				m_PlayerInfoScp.ixp(false);
				jai(jl.enGameState_In_TURNOVER_DRAGON);
				jab(sceneJson);
				break;
			case jm.enPlayerState_Gamble:
				m_PlayerInfoScp.ixp(false);
				jai(jl.enGameState_In_GAMBLE);
				izz(sceneJson);
				break;
			case jm.enPlayerState_OffLine:
				m_PlayerInfoScp.ixk();
				break;
			default:
				break;
			}
		}
		private void bhtt(string json)
		{
			if (string.IsNullOrEmpty(json))
			{
				return;
			}
			ClientProto.SC_CMD_GAME_MESSAGE gameMessage = JsonUtility.FromJson<ClientProto.SC_CMD_GAME_MESSAGE>(json);
			if (gameMessage.gameid.CompareTo(iyl()) != 0)
			{
				return;
			}
			try
			{
				fm command = new fm();
				command.na = gameMessage.subcmd;
				bool shouldDispatch = true;
				switch ((jh)gameMessage.subcmd)
				{
				case jh.SUBS_GAME_START:
					command.nt = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_START>(gameMessage.body.privatedata);
					if (!command.nt.bHaveJackPot && !command.nt.bHaveSmallGame)
					{
						command.nt.winPayLineInfo = null;
					}
					m_PlayerInfoScp.ixs(Convert.ToInt64(_iBetCount * _iLineCount * iyv()));
					m_PlayerInfoScp.ixt(command.nt.iTotalWinScore);
					m_PlayerInfoScp.ixn(command.nt.curJetton);
					break;
				case jh.SUBS_GAME_SMALLGAME_START:
					command.pa = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START>(gameMessage.body.privatedata);
					command.pa.winPayLineInfo = null;
					m_GameTextScp.jgp(on.itn(command.pa.iTotalWinScore / iyv()));
					if (command.pa.curUseFreeTimes - command.pa.curTotalFreeTimes == 0 && command.pa.rmaindSelectDragonTimes < 1)
					{
						command.pa = null;
						shouldDispatch = false;
						jai(jl.enGameState_In_CommonGame);
					}
					else
					{
						m_PlayerInfoScp.ixt(command.pa.iTotalWinScore);
					}
					break;
				case jh.SUBS_UPDATE_JACKPOT_POOL:
					command.pb = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_UPDATE_JACKPOT_POOL>(gameMessage.body.privatedata);
					break;
				case jh.SUBS_GAME_START_JACKPOT:
					command.pc = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_START_JACKPOT>(gameMessage.body.privatedata);
					break;
				case jh.SUBS_GAME_JACKPOT_TURNOVER_DRAGON:
					if (_curPlayerStatus != jm.enPlayerState_TurnOver_Dragon)
					{
						return;
					}
					command.pd = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON>(gameMessage.body.privatedata);
					break;
				case jh.SUBS_GAME_SMALLGAME_SELECT_DRAGON:
					command.pe = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON>(gameMessage.body.privatedata);
					if (command.pe.rmaindSelectDragonTimes > 0)
					{
						command.pe.rmaindSelectDragonTimes++;
					}
					break;
				case jh.SUBS_LEAVE:
					command.@or = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_LEAVE>(gameMessage.body.privatedata);
					break;
				case jh.SUBS_BROAD_CHANGE_BET:
					command.pf = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_BROAD_CHANGE_BET>(gameMessage.body.privatedata);
					break;
				case jh.SUBS_BROAD_CHANGE_LINE:
					shouldDispatch = false;
					break;
				case jh.SUBS_GAMBLE_SELECT_START:
				case jh.SUBS_GAMBLE_SELECT:
					return;
				case jh.SUBS_GAMBLE_SELECT_CLOSE_WINDOW:
					shouldDispatch = false;
					break;
				case jh.SUBS_SET_AUTO_TIMES:
					command.pi = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_SET_AUTO_TIMES>(gameMessage.body.privatedata);
					break;
				default:
					shouldDispatch = false;
					break;
				}
				if (shouldDispatch)
				{
					izg(command, true);
				}
			}
			catch (Exception exception)
			{
				Debug.LogError("reverce last command error! " + exception.Message + " " + gameMessage.subcmd);
			}
		}
		internal void jcm()
		{
			if (m_GambleRoot != null)
			{
				mt.baq(mt.vb);
				m_GambleRoot = null;
				m_GambleScp = null;
			}
			iyz();
		}
		private void bhtf(Dragons5Proto.SC_SUBS_REFRESH_BALANCE balance)
		{
			m_PlayerInfoScp.ixn(balance.allPacketJetton);
			m_PlayerInfoScp.ixo(false);
		}
		private void bhtv(int autoTimes)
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
				Debug.Log(mx.beb(4, "change auto bool to true" + _iAutoTimes.ToString()));
			}
		}
		internal void jbv()
		{
			if (!_bIsAutoPasume && this._iAutoTimes != 0)
			{
				jao();
				m_GameButtonScp.ise(false, _iAutoTimes, false);
				if (!(m_GameButtonScpV == null))
				{
					m_GameButtonScpV.ise(false, _iAutoTimes, false);
					return;
				}
			}
			else
			{
				m_GameButtonScp.isf(false);
				if (m_GameButtonScpV != null)
				{
					m_GameButtonScpV.isf(false);
				}
			}
		}
		private void jap(bool immediately)
		{
			this._bIsAutoPasume = false;
			this.jan(immediately);
		}
		internal bool jcj()
		{
			if (m_SelectDragonRoot != null)
			{
				m_SelectDragonRoot.SetActive(true);
				return true;
			}
			m_SelectDragonRoot = mt.bau(mt.va, mx.xp);
			if (m_SelectDragonRoot != null)
			{
				m_SelectDragonPage = m_SelectDragonRoot.GetComponent<UIGame17ChoiceDragonPage>();
				if (m_SelectDragonPage != null)
				{
					m_SelectDragonPage.ita(this._iFreeGameAllowTimes);
					return true;
				}
			}
			return false;
		}
		internal bool jcq(int index, UIGame17FrameAnimation.a animationType)
		{
			bool result = false;
			if (m_FrameAniScpV != null)
			{
				result = m_FrameAniScpV.iud(index, animationType);
			}
			return result;
		}
		internal void bhuv()
		{
			if (!_bIsMyPlayNow)
			{
				return;
			}
			Dragons5Proto.CS_SUBS_GAMBLE_SELECT request = new Dragons5Proto.CS_SUBS_GAMBLE_SELECT();
			string json = JsonUtility.ToJson(request);
			int subCommand = 14;
			mt.baz(@in.CMD_GAME_MESSAGE, iyl(), subCommand, json);
		}
		internal void bhvh(string message)
		{
			GameObject gameObject = mt.bav(mt.zv(), false);
			if (gameObject != null)
			{
				UITipsPage component = gameObject.GetComponent<UITipsPage>();
				if (component != null)
				{
					component.cfb(message, 1f);
				}
			}
		}
		private void izy(string sceneJson)
		{
			Dragons5Proto.CommonGame_Show_Scene commonGameScene = JsonUtility.FromJson<Dragons5Proto.CommonGame_Show_Scene>(sceneJson);
			jam(commonGameScene.remaindAutoTimes);
			jap(false);
			m_GameButtonScp.ise(_bIsAuto, commonGameScene.remaindAutoTimes, false);
			if (m_GameButtonScpV != null)
			{
				m_GameButtonScpV.ise(_bIsAuto, commonGameScene.remaindAutoTimes, false);
			}
		}
		internal static UIGame17Root bhsb()
		{
			return _instance;
		}
		internal void jcb(int value, char sign)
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
			m_GameTextScp.jgx(value);
		}
		private void bhsk()
		{
			if (this._fAutoNextTime != -1f && this._fAutoNextTime < Time.realtimeSinceStartup && !iyr() &&
				this._fLocalResendOrRecetStartTime == -1f)
			{
				if (this._curGameStatus == jl.enGameState_In_CommonGame || this._curGameStatus == jl.enGameState_Init)
				{
					if (this._bIsAuto)
					{
						this._fAutoNextTime = -1f;
						this.jam(this._iAutoTimes);
						jbd();
					}
					else if (m_SpinButton && m_SpinButton.jfi() == UIGame17SpinButton.b.LongStatus)
					{
						this._fAutoNextTime = -1f;
						jbd();
					}
				}
				else if (this._curGameStatus == jl.enGameState_In_SmallGame && this._iFreeTimes > 0)
				{
					this._fAutoNextTime = -1f;
					jbe();
				}
			}
			if (this._fUpdateJackpotPoolTime < Time.time)
			{
				jbp();
				this._fUpdateJackpotPoolTime = Time.time + on.caa;
			}
			if (this._fLocalResendOrRecetStartTime != -1f && this._fLocalResendOrRecetStartTime < Time.realtimeSinceStartup)
			{
				if (this._curGameStatus == jl.enGameState_In_CommonGame || this._curGameStatus == jl.enGameState_Init)
				{
					this._fAutoNextTime = -1f;
				}
				else if (this._curGameStatus == jl.enGameState_In_SmallGame && this._iFreeTimes > 0)
				{
					this._fAutoNextTime = -1f;
				}
			}
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				jbx();
			}
		}
		private void bhsu(Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START smallGame, bool isRestored)
		{
			m_PlayerInfoScp.ixn(smallGame.curJetton);
			jax();
			_fLocalResendOrRecetStartTime = -1f;
			if (!isRestored)
			{
				_lLastServerTimestamp = smallGame.timestamp;
			}
			_iFreeTimes = smallGame.curTotalFreeTimes - smallGame.curUseFreeTimes;
			_lCurTotalWin = smallGame.iTotalWinScore;
			jai(jl.enGameState_In_SmallGame);
			jaz(smallGame.GrandScore, smallGame.MajorScore, smallGame.MinorScore, smallGame.MiniScore, true);
			m_GameTextScp.jgn(Convert.ToInt64(_iBetCount * _iLineCount));
			m_GameTextScp.jgm(smallGame.PayLineNum);
			m_GameTextScp.jgv(smallGame.curUseFreeTimes, smallGame.curTotalFreeTimes);
			_iFreeGameAllowTimes = smallGame.rmaindSelectDragonTimes;
			if (smallGame.RedEnvelopeTimes > 1)
			{
				jcb(smallGame.RedEnvelopeTimes, '+');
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
			m_ScrollWhirlScp.jdt(jal(smallGame.iLineBolck), hasRedEnvelope);
			m_ScrollWhirlScp.jdu(smallGame.winPayLineInfo, _lCurTotalWin);
			m_ScrollWhirlScp.jds(smallGame.timestamp);
			if (m_ScrollWhirlScpV != null)
			{
				m_ScrollWhirlScpV.jdt(jal(smallGame.iLineBolck), hasRedEnvelope);
				m_ScrollWhirlScpV.jdu(smallGame.winPayLineInfo, _lCurTotalWin);
				m_ScrollWhirlScpV.jds(smallGame.timestamp);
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
					report += "Bet amount : " + iyw().ToString() + "\n";
					report += "Odds : " + (lineInfo.winScore * lineInfo.SelectMultiplier).ToString() + "\n";
					report += "Win total : " + (lineInfo.winScore * lineInfo.SelectMultiplier * iyw()).ToString() + "\n";
					report += "......................................\n";
				}
				m_GameTextScp.jha(report);
			}
		}
		private void bhro(string value)
		{
			ati = value;
		}
		internal void jbw()
		{
			jax();
			jai(jl.enGameState_In_CommonGame);
		}
		private void bhsp(fm command, bool isRestored)
		{
			switch (command.na)
			{
			case 1:
				izk(command.nt, isRestored);
				break;
			case 2:
				izl(command.pa, isRestored);
				break;
			case 3:
				izm(command.pb);
				break;
			case 4:
				izn(command.pc);
				break;
			case 5:
				izo(command.pd);
				break;
			case 6:
				izp(command.pe);
				break;
			case 8:
				izq(command.@or);
				break;
			case 10:
				izr(command.pf);
				break;
			case 12:
				izs(command.pg);
				break;
			case 13:
				izt(command.ph);
				break;
			case 14:
				izv();
				break;
			case 15:
				izu(command.pi);
				break;
			case 18:
				izw(command.nr);
				break;
			case 19:
				izx();
				break;
			default:
				break;
			}
		}
		private bool bhsq(fm command)
		{
			bool result = false;
			switch (command.na)
			{
			case 1:
				result = izi(command.nt.logicSeq);
				break;
			case 2:
				result = izi(command.pa.logicSeq);
				break;
			case 4:
				result = izi(command.pc.logicSeq);
				break;
			case 5:
				result = izi(command.pd.logicSeq);
				break;
			case 6:
				result = izi(command.pe.logicSeq);
				break;
			case 10:
				result = izi(command.pf.logicSeq);
				break;
			case 15:
				result = izi(command.pi.logicSeq);
				break;
			case 12:
				result = izi(command.pg.logicSeq);
				break;
			case 13:
				result = izi(command.ph.logicSeq);
				break;
			case 3:
				result = izi(command.pb.logicSeq);
				break;
			case 18:
				break;
			}
			return result;
		}
		private void bhsl()
		{
		}
		private void bhss(int eventId, object eventData)
		{
			ClientProto.SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().bkj();
			if (enterBody != null)
			{
				if (enterBody.isReconnect)
				{
					ClientProto.FixRoomInfo roomInfo = enterBody.roomInfo;
					Dragons5Proto.TableInfo tableInfo = JsonUtility.FromJson<Dragons5Proto.TableInfo>(roomInfo.fixRoomPrivate);
					if (tableInfo.logicSeq != 0 && tableInfo.logicSeq == iyj())
					{
						return;
					}
				}
				izd();
			}
		}
		private void bhti(string sceneJson)
		{
			Dragons5Proto.Gamble_Scene gambleScene = JsonUtility.FromJson<Dragons5Proto.Gamble_Scene>(sceneJson);
			if (m_GambleScp != null)
			{
				m_GambleScp.ivi(gambleScene.cardColorHistory);
				m_GambleScp.ivk(gambleScene.haveShowCard);
				long gambleAmount = on.itn(gambleScene.GambleAmount / iyv());
				m_GambleScp.ivo(gambleAmount);
				m_GambleScp.ivq(gambleAmount * 4L);
				m_GambleScp.ivs(gambleAmount * 2L);
			}
			m_PlayerInfoScp.ixt(gambleScene.GambleAmount);
			_lGambleAmount = gambleScene.GambleAmount;
		}

		private bool _bOpenGamble = true;
		private int _iLineCount = 30;
		private float _roomType = 1f;
		private jl _curGameStatus = jl.enGameState_Init;
		private jm _curPlayerStatus = jm.enPlayerState_Init;
		private float _fLocalResendOrRecetStartTime = -1f;
		private int lineNume = 1;
	}
}
