using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using com.fenmevio.sdk.lib;
using com.fenmevio.sdk.lib.render;
using com.fenmevio.sdk.lib.assets;

namespace Valravik {
/// <summary>
/// 玩家桌位
/// </summary>
internal class UIGame42Player:UnityEngine.MonoBehaviour {


	[Space(10)][Header("Child Script Horizontal")]
	[SerializeField]
	UIGame42PlayerUI m_UIScpH;
	[SerializeField]
	UIGame42PlayerCard m_CardScpH;
	[SerializeField]
	UIGame42PlayerLack m_LackScpH;
    [SerializeField]
    UIGame42PlayerTalk m_TalkScpH;

	[Header("Child Script Vertical")]
	[SerializeField]
	UIGame42PlayerUI m_UIScpV;
	[SerializeField]
	UIGame42PlayerCard m_CardScpV;
	[SerializeField]
	UIGame42PlayerLack m_LackScpV;
    [SerializeField]
    UIGame42PlayerTalk m_TalkScpV;

	[Space(10)]
	Tweener _countdownTw;
	List<Tweener> _flycardTwLst = new List<Tweener>();
	List<int> _cardDisplayLst = new List<int>();
	Sequence _flychipsSeq;

	GAPLEProto.ChairStatus _data;
	int _headIcon;
	bool _isMySeat;
	bool _isRobot;
	bool _isD;

	private void Start () {
		if (m_UIScpH != null) {
			m_UIScpH.onHeadBtnClick += BtnHeadClickHandler;
			m_UIScpH.onNoSeatBtnClick += Sit;
		}
		if (m_UIScpV != null) {
			m_UIScpV.onHeadBtnClick += BtnHeadClickHandler;
			m_UIScpV.onNoSeatBtnClick += Sit;
		}

		if (m_CardScpH != null) {
			m_CardScpH.Init(UIWhirlScp.Type.Horizontal);
			m_CardScpH.onDragEndCardSync += UpdateMyHoleCards;
		}
		if (m_CardScpV != null) {
			m_CardScpV.Init(UIWhirlScp.Type.Vertical);
			m_CardScpV.onDragEndCardSync += UpdateMyHoleCards;
		}
	}

	/// <summary>
	/// 玩家坐下
	/// </summary>
	/// <param name="data"></param>
	public void SitDown(GAPLEProto.ChairStatus data, ClientProto.RoomMember member, bool isMySeat) {
		if (data == null) {
			return;
		}
		_data = data;
		_isMySeat = isMySeat;
		_isRobot = false;
		if (member != null) {
			int.TryParse(member.icon, out _headIcon);
		}
		LoadingInfo();
	}

	/// <summary>
	/// 加载一个重进牌桌的人
	/// </summary>
	/// <param name="member"></param>
	public void LoadReEnterTablePlayer(ClientProto.RoomMember member, bool playing)
	{
		if (member == null) {
			return;
		}
		_data.charId = member.chair;
		_data.bIsSet = member.bReady;
		_data.playerid = member.id;
		_data.playerNickName = member.name;
		_data.totalJetton = member.jetton;
		_data.allPacketJetton = member.jetton;
		_data.cardCount = 0;
		_data.isPlaying = playing;
		_isMySeat = false;
		_isD = false;
		_isRobot = false;
		int.TryParse(member.icon, out _headIcon);
		LoadingInfo();
	}

	public void SetCompareInfo(GAPLEProto.CmpPlayer player)
	{
		if (player == null) {
			return;
		}
		_data.charId = player.CharId;
		_data.playerid = player.playerid;
		_data.playerNickName = player.nickName;
		LoadingInfo();
		HighLightCards(false, -1, -1);
		_data.totalJetton = player.finalJetton;
		_data.allPacketJetton = player.allPacketJetton;
	}

    /// <summary>
    /// 玩家下注
    /// </summary>
    public void ShowBetJettons(long allBetJetton, bool effectEnable)
    {
		if (m_UIScpH != null) {
			m_UIScpH.ShowBetJettonsNumber(allBetJetton, effectEnable);
		}
		if (m_UIScpV != null) {
			m_UIScpV.ShowBetJettonsNumber(allBetJetton, effectEnable);
		}
        _data.totalJetton = allBetJetton;
    }

    /// <summary>
    /// 玩家赢钱
    /// </summary>
	public void PlayerWinScoreRoll()
    {
        if (m_UIScpH != null) {
            m_UIScpH.ScoreRoll();
        }
        if (m_UIScpV != null) {
            m_UIScpV.ScoreRoll();
        }
    }

    public void ShowGetJettonsNumber(long addjetton)
    {
		if (m_UIScpH != null) {
			m_UIScpH.ShowGetJettonsNumber(addjetton);
		}
		if (m_UIScpV != null) {
			m_UIScpV.ShowGetJettonsNumber(addjetton);
		}
	}

	public void PlayerDoStandUp()
	{
		if (m_UIScpH != null) {
			m_UIScpH.gameObject.SetActive(false);
		}
		if (m_UIScpV != null) {
			m_UIScpV.gameObject.SetActive(false);
		}
	}

	public void PlayerDoSitDown()
	{
		if (m_UIScpH != null) {
			m_UIScpH.gameObject.SetActive(true);
		}
		if (m_UIScpV != null) {
			m_UIScpV.gameObject.SetActive(true);
		}
	}

	public void PlayerGetLackDice(int[] lackDice)
	{
		if (m_LackScpH != null) {
			m_LackScpH.SetLackDice(lackDice);
		}
		if (m_LackScpV != null) {
			m_LackScpV.SetLackDice(lackDice);
		}
		_data.notHaveDice = lackDice;
	}

	public void PlayerSendMsg(bool robot, string content){
        if (m_TalkScpH != null) {
            m_TalkScpH.PlayTalkShow(robot, content, UIGame42ResHelper.GetInstance().gameDice);
        }
        if (m_TalkScpV != null) {
            m_TalkScpV.PlayTalkShow(robot, content, UIGame42ResHelper.GetInstance().gameDice);
        }
	}

	public float ColsePoker(UnityEngine.Transform[] tranList)
	{
		if (_flychipsSeq != null) {
			_flychipsSeq.Kill(false);
		}
		_flychipsSeq = DOTween.Sequence();
		float time = 2f;
		float insTime = 0.08f;
		Ease ease = Ease.InOutQuint;
		//Player Flychip Info
		if (m_UIScpH != null) {
			m_UIScpH.ReadyColseFlyChips();
			Image[] imageLst = m_UIScpH.GetFlyChipsImg();
			for (int i = 0; i < imageLst.Length; i++) {
				imageLst [i].rectTransform.anchoredPosition = Vector3.zero;
				_flychipsSeq.Insert (i * insTime, imageLst [i].rectTransform.DOMove(tranList[0].position, time).SetEase(ease));
			}
		}
		if (m_UIScpV != null) {
			m_UIScpV.ReadyColseFlyChips ();
			Image[] imageLst = m_UIScpV.GetFlyChipsImg ();
			for (int i = 0; i < imageLst.Length; i++) {
				imageLst [i].rectTransform.anchoredPosition = Vector3.zero;
				_flychipsSeq.Insert (i * insTime, imageLst [i].rectTransform.DOMove(tranList[1].position, time).SetEase(ease));
			}
		}
		_flychipsSeq.OnComplete (FlyChipToEnd);
		return time - 0.4f;
	}

	public IEnumerator WaitFlyChipsComplete()
	{
		if (_flychipsSeq != null) {
			yield return _flychipsSeq.WaitForCompletion ();
		} else {
			yield return null;
		}
	}

	public void UpdatePlayerIcon(int icon) {
		if (m_UIScpH != null) {
			m_UIScpH.SetHeadIcon(icon);
		}
		if (m_UIScpV != null) {
			m_UIScpV.SetHeadIcon(icon);
		}
	}

	public void GetFriendGetCardAnim(int i, Transform[] tranList)
	{
		_flycardTwLst.ForEach (KillTweener);
		if (m_CardScpH != null) {
			GetFriendGetCard (m_CardScpH, i, tranList[0]);
		}
		if (m_CardScpV != null) {
			GetFriendGetCard (m_CardScpV, i, tranList[1]);
		}
	}

	private void GetFriendGetCard(UIGame42PlayerCard cardControl, int index, Transform startPos)
	{
		UIGame42Card card = null;
		if (_isMySeat) {
			card = cardControl.GetCard (index);
		} else {
			card = cardControl.GetBackCard ();
		}
		if (card == null) {
			return;
		}
		Transform copyFather = null;
		copyFather = card.transform.parent;
		card.transform.SetParent (startPos);
		card.transform.localPosition = Vector3.zero;
		card.transform.localRotation = Quaternion.identity;
		card.transform.localScale = Vector3.one;
		card.transform.SetParent (copyFather);
		card.gameObject.SetActive (true);
		card.transform.localScale = Vector3.one * 0.6f / card.transform.parent.localScale.x;
		_flycardTwLst.Add (card.transform.DOLocalMove (Vector3.zero, 0.12f));
		_flycardTwLst.Add (card.transform.DORotate (Vector3.zero, 0.12f));
		_flycardTwLst.Add (card.transform.DOScale (Vector3.one, 0.12f).OnComplete (delegate() {
			UpdatePlayerOtherHoleCardCount (index + 1);
			cardControl.ResetCardsInfo ();
			cardControl.BuyCardAnim (index + 1);
		}));
	}

    private void UpdateMyHoleCards(int[] arg)
    {
        _cardDisplayLst.Clear();
        SetHoleCards(arg);
        DisplayCards();

        if (m_CardScpH != null) {
            m_CardScpH.UpdateCardsInfo();
        }
        if (m_CardScpV != null) {
            m_CardScpV.UpdateCardsInfo();
        }
    }

	private void FlyChipToEnd()
	{
		if (m_UIScpH != null) {
			m_UIScpH.ColseFlyChips();
		}
		if (m_UIScpV != null) {
			m_UIScpV.ColseFlyChips();
		}
		_flychipsSeq = null;
	}

	public void UpdatePlayerData(GAPLEProto.ChairStatus arg)
	{
		if (arg == null) {
			return;
		}
		_data = arg;
		LoadingInfo();
	}

	void ClearCardDisplayLstContains(int[] input)
	{
		if (input.Length != _cardDisplayLst.Count) {
			_cardDisplayLst.Clear();
			_cardDisplayLst.AddRange(input);
			return;
		}
		for (int i = 0; i < input.Length; i++) {
			if (!_cardDisplayLst.Contains(input[i])) {
					_cardDisplayLst.Clear();
					_cardDisplayLst.AddRange(input);
					break;
			}
		}
	}

	/// <summary>
	/// 桌位显示更新
	/// </summary>
	public void LoadingTablePlayer()
	{
		ShowCountDown (0, 0);
		if (m_UIScpH != null) {
			m_UIScpH.PlayerHeadGray(_isD);
			m_UIScpH.PlayerIconBrighten(Color.white);
			m_UIScpH.PlayerIconAnimState(_isRobot, _isMySeat);
			m_UIScpH.PlayerConsoling(false);
			m_UIScpH.PlayerSureToStayOn(false);
			m_UIScpH.PlayerWillLobby(_data.willLobby);
			m_UIScpH.PlayerWillStandUp(_data.willStandUp);

			m_UIScpH.ColseFlyChips();
		}
		if (m_UIScpV != null) {
			m_UIScpV.PlayerHeadGray(_isD);
			m_UIScpV.PlayerIconBrighten(Color.white);
			m_UIScpV.PlayerIconAnimState(_isRobot, _isMySeat);
			m_UIScpV.PlayerConsoling(false);
			m_UIScpV.PlayerSureToStayOn(false);
			m_UIScpV.PlayerWillLobby(_data.willLobby);
			m_UIScpV.PlayerWillStandUp(_data.willStandUp);

			m_UIScpV.ColseFlyChips();
		}
		SetTableHoleCardDisplay ();
		ShowCards (true);
		if (m_CardScpH != null) {
			m_CardScpH.InitPlayerCardUI();
			m_CardScpH.PlayCardOrigPos();
		}
		if (m_CardScpV != null) {
			m_CardScpV.InitPlayerCardUI();
			m_CardScpV.PlayCardOrigPos();
		}
	}

	public void SetTableHoleCardDisplay()
	{
		int[] inputCards = new int[0];
		if (m_CardScpH != null) {
			m_CardScpH.SetCardNumber(inputCards);
		}
		if (m_CardScpV != null) {
			m_CardScpV.SetCardNumber(inputCards);
		}
	}

	public void ShowCards(bool show)
	{
		if (m_CardScpH != null) {
			m_CardScpH.ShowCards (show);
		}
		if (m_CardScpV != null) {
			m_CardScpV.ShowCards (show);
		}
	}

	public void HighLightCards(bool enable, int playType, int max)
	{
		if (!_isMySeat) {
			return;
		}
		if (m_CardScpH != null) {
			m_CardScpH.HighLightCards (enable, playType, max);
		}
		if (m_CardScpV != null) {
			m_CardScpV.HighLightCards (enable, playType, max);
		}
	}

	void SetHoleCards(int[] holeCard)
	{
		if (holeCard != null) {
			_data.cardCount = holeCard.Length;
		}
		_data.holeCards = holeCard;
	}

	public void UpdataPlayerAdd(int[] input)
	{
		SetHoleCards(input);
		DisplayCards ();
	}

	public int[] GetHoleCards()
	{
		return _cardDisplayLst.ToArray ();
	}

	public UIGame42Card[] GetPlayCards(int cardValue)
	{
		UIGame42Card[] cards = new UIGame42Card[2];
		int index = _isMySeat ? _cardDisplayLst.FindIndex (x => x == cardValue) : 0;
		if (m_CardScpH != null) {
			cards [0] = !_isMySeat ? m_CardScpH.GetBackCard () : (index == -1 ? null : m_CardScpH.GetCard (index));
		} else {
			cards [0] = null;
		}
		if (m_CardScpV != null) {
			cards [1] = !_isMySeat ? m_CardScpV.GetBackCard () : (index == -1 ? null : m_CardScpV.GetCard (index));
		} else {
			cards [1] = null;
		}
		return cards;
	}

	public void PlayerOutCard(int cardValue)
	{
		int index = _cardDisplayLst.FindIndex (x => x == cardValue);
		if (index != -1) {
			_cardDisplayLst.Remove (cardValue);
			_data.holeCards = _cardDisplayLst.ToArray ();
			if (m_CardScpH != null) {
				m_CardScpH.RemoveCard (index);
			}
			if (m_CardScpV != null) {
				m_CardScpV.RemoveCard (index);
			}
		}
	}

	/// <summary>
	/// 设置牌数量
	/// </summary>
	/// <param name="cardCount"></param>
	public void UpdatePlayerOtherHoleCardCount(int cardCount)
	{
		if (m_CardScpH != null) {
			m_CardScpH.SetCardNumber (cardCount);
		}
		if (m_CardScpV != null) {
			m_CardScpV.SetCardNumber (cardCount);
		}
		_data.cardCount = cardCount;
	}

	public void PlayerNextRoundChear()
	{
		if (_countdownTw != null) {
			_countdownTw.Kill (false);
			_countdownTw = null;
		}
		_flycardTwLst.ForEach (KillTweener);
		_flycardTwLst.Clear ();
		if (_flychipsSeq != null) {
			_flychipsSeq.Kill (false);
			_flychipsSeq = null;
		}

		if (m_CardScpH != null) {
			m_CardScpH.ReadyToPlayCardAnim ();
			m_CardScpH.ResetCardsInfo ();
			m_CardScpH.ReadyToPlayCardOrignalPos ();
			m_CardScpH.SetCardLayOut (7);
			m_CardScpH.SetCardNumber (_cardDisplayLst.Count);
		}
		if (m_CardScpV != null) {
			m_CardScpV.ReadyToPlayCardAnim ();
			m_CardScpV.ResetCardsInfo ();
			m_CardScpV.ReadyToPlayCardOrignalPos ();
			m_CardScpV.SetCardLayOut (7);
			m_CardScpV.SetCardNumber (_cardDisplayLst.Count);
		}
		if (m_UIScpH != null) {
			m_UIScpH.ReSetJettonValueNoCutDown ();
		}
		if (m_UIScpV != null) {
			m_UIScpV.ReSetJettonValueNoCutDown ();
		}
	}

	public void UpdatePlayerWillLobby(bool wait)
	{
		_data.willLobby = wait;
		if (m_UIScpH != null) {
			m_UIScpH.PlayerWillLobby (wait);
		}
		if (m_UIScpV != null) {
			m_UIScpV.PlayerWillLobby (wait);
		}
	}

	public void PlayerConsoling(bool enable)
	{
		if (m_UIScpH != null) {
			m_UIScpH.PlayerConsoling (enable);
		}
		if (m_UIScpV != null) {
			m_UIScpV.PlayerConsoling (enable);
		}
	}

	public void UpdatePlayerD(bool isD)
	{
		_isD = isD;
		if (m_UIScpH != null) {
			m_UIScpH.PlayerHeadGray (isD);
		}
		if (m_UIScpV != null) {
			m_UIScpV.PlayerHeadGray (isD);
		}
	}

	//玩家空座等待的信息设置
	public void ReSetNoSeatInfo()
	{
		_data = new GAPLEProto.ChairStatus ();
		_headIcon = 0;
		_isMySeat = false;
		_isD = false;
		if (m_UIScpH != null) {
			m_UIScpH.SetInfo (false);
		}
		if (m_UIScpV != null) {
			m_UIScpV.SetInfo (false);
		}
	}

	public IEnumerator DealCardAnimation(int[] input)
	{
		yield return null;
		UnityEngine.Sprite[] flyCardLst = UIGame42ResHelper.GetInstance ().GetGameCardBack ();
		int i = 0;
		int count = -flyCardLst.Length + 1;
		while (count <= input.Length) {
			for(int j = count; j <= i; j++)
			{
				if (j < 0) {
					continue;
				}
				if (m_CardScpH != null) {
					m_CardScpH.SetFlyCardInfo (j, flyCardLst[i - j]);
				}
				if (m_CardScpV != null) {
					m_CardScpV.SetFlyCardInfo (j, flyCardLst[i - j]);
				}
			}

			if (m_CardScpH != null) {
				m_CardScpH.SetCardLayOut (count);
				m_CardScpH.PlayerFlyCard (count);
			}
			if (m_CardScpV != null) {
				m_CardScpV.SetCardLayOut (count);
				m_CardScpV.PlayerFlyCard (count);
			}
			i++;
			count++;
			yield return new WaitForSeconds (0.02f);
		}
	}

	public void ShowCountDown (int time, int total){
		if (_countdownTw != null) {
			_countdownTw.Kill (true);
			_countdownTw = null;
		}
		if (m_CardScpH != null) {
			m_CardScpH.EraseCardLight ();
		}
		if (m_CardScpV != null) {
			m_CardScpV.EraseCardLight ();
		}
		float totalTime = TimeUtil.ToSeconds (total);
		float leftTime = TimeUtil.ToSeconds (time);
		bool isRing = false;

		_countdownTw = DOTween.To (() => leftTime, stw => {
			leftTime = stw;

			if (m_UIScpH != null) {
				m_UIScpH.SetCountDown(leftTime, totalTime);
			}
			if (m_UIScpV != null) {
				m_UIScpV.SetCountDown(leftTime, totalTime);
			}
			if (leftTime <= 3f && !isRing)
			{
				isRing = true;
				SoundManager.GetInstance().PlayAudioSource(Game42LocManager.GetInstance().SoundData(SoundType.PLAYER_LAST5S));
			}
		}, 0f, leftTime).OnComplete(delegate(){
			if (m_UIScpH != null) {
				m_UIScpH.SetCountDown(0f, 0f);
			}
			if (m_UIScpV != null) {
				m_UIScpV.SetCountDown(0f, 0f);
			}
			if (m_CardScpH != null) {
				m_CardScpH.PlayCardOrigPos();
				m_CardScpH.ReadyToPlayCardOrignalPos();
			}
			if (m_CardScpV != null) {
				m_CardScpV.PlayCardOrigPos();
				m_CardScpV.ReadyToPlayCardOrignalPos();
			}
			SoundManager.GetInstance().StopLoopAudioSource(Game42LocManager.GetInstance().SoundData(SoundType.PLAYER_LAST5S));
		}).SetEase(Ease.Linear);
	}

	//UI表层的显示
	void LoadingInfo() {
		LoadingTablePlayer ();
		if (m_UIScpH != null) {
			m_UIScpH.SetInfo (_data.bIsSet);
			m_UIScpH.PlayerIsMe (_isMySeat);
      
			if (_data.bIsSet) {
				m_UIScpH.SetName (_data.playerNickName);
				m_UIScpH.SetJettonValue (_data.totalJetton);

				m_UIScpH.GameUnReady(!_data.isPlaying && _isMySeat);

				Color playingcol = _data.isPlaying ? Color.white : Color.gray;

				Sprite headicon = HeadIconUtil.GetHeadIcon(_headIcon);
				m_UIScpH.HeadIcon (headicon, playingcol);
			}
			m_UIScpH.SetCountDown (0f, 0f);
        }
		if (m_UIScpV != null) {
			m_UIScpV.SetInfo (_data.bIsSet);
			m_UIScpV.PlayerIsMe (_isMySeat);
      
			if (_data.bIsSet) {
				m_UIScpV.SetName (_data.playerNickName);
				m_UIScpV.SetJettonValue (_data.totalJetton);
	
				m_UIScpV.GameUnReady(!_data.isPlaying && _isMySeat);

				Color playingcol = _data.isPlaying ? Color.white : Color.gray;

				Sprite headicon = HeadIconUtil.GetHeadIcon(_headIcon);
				m_UIScpV.HeadIcon (headicon, playingcol);
			}
			m_UIScpV.SetCountDown (0f, 0f);
		}
		DisplayCards ();
		if (m_CardScpH != null) {
			m_CardScpH.SetPlayerUI(_isMySeat, _data.isPlaying);
			m_CardScpH.SetCardNumber(_data.cardCount);
		}
		if (m_CardScpV != null) {
			m_CardScpV.SetPlayerUI(_isMySeat, _data.isPlaying);
			m_CardScpV.SetCardNumber(_data.cardCount);
		}
		if (m_LackScpH != null) {
			m_LackScpH.SetLackDice(_data.notHaveDice);
		}
		if (m_LackScpV != null) {
			m_LackScpV.SetLackDice(_data.notHaveDice);
		}
	}

	public void CleanPlayerData() {
		_data.bIsSet = false;
		_data.playerid = string.Empty;
		_data.playerNickName = string.Empty;
		_data.totalJetton = 0;
		_data.allPacketJetton = 0;
		_data.cardCount = 0;
		_data.isPlaying = false;
		_data.holeCards = new int[0];
		_data.notHaveDice = new int[0];
		_data.playerAction = TPBetState.enTPBetState_WAIT;
		_data.willLobby = false;
		_data.willStandUp = false;

		_headIcon = -1;
		_isMySeat = false;

		IsRobot (false);
		if (m_UIScpH != null) {
			m_UIScpH.SetInfo (false);
		}
		if (m_UIScpV != null) {
			m_UIScpV.SetInfo (false);
		}
	}

	public void SetPlayerUIChildInfo(UIWhirlScp.Type type)
	{
		if (type == UIWhirlScp.Type.Horizontal) {
			m_CardScpH.SetPlayerTableOpenOrClose();
		} else {
			m_CardScpV.SetPlayerTableOpenOrClose();
		}
	}

	public void DisplayCards()
	{
		if (!_isMySeat) {
			return;
		}
		ClearCardDisplayLstContains (_data.holeCards);
		if (m_CardScpH != null) {
			m_CardScpH.SetPlayerUI(_isMySeat, _data.isPlaying);
			m_CardScpH.SetCardNumber(_cardDisplayLst.ToArray());
			m_CardScpH.Ready4DealCard(_data.cardCount);
			m_CardScpH.InitCardsInfo();
		}
		if (m_CardScpV != null) {
			m_CardScpV.SetPlayerUI(_isMySeat, _data.isPlaying);
			m_CardScpV.SetCardNumber(_cardDisplayLst.ToArray());
			m_CardScpV.Ready4DealCard(_data.cardCount);
			m_CardScpV.InitCardsInfo();
		}
	}

	public void PlayerWillStandUp(bool wait)
	{
		_data.willStandUp = wait;
		if (m_UIScpH != null) {
			m_UIScpH.PlayerWillStandUp(wait);
		}
		if (m_UIScpV != null) {
			m_UIScpV.PlayerWillStandUp(wait);
		}
	}

	public void ShowOtherHoleCards(int[] cards)
	{
		if (IsMySeat) {
			if (m_CardScpH != null) {
				m_CardScpH.HighLightCards(false, -1, -1);
			}
			if (m_CardScpV != null) {
				m_CardScpV.HighLightCards(false, -1, -1);
			}
		} else {
			if (m_CardScpH != null) {
				m_CardScpH.SetHoleCards(cards);
			}
			if (m_CardScpV != null) {
				m_CardScpV.SetHoleCards(cards);
			}
		}
	}

	public void SetTotalJetton(long jetton)
	{
		_data.totalJetton = jetton;
	}

	void IsRobot(bool robot) {
		_isRobot = robot;
		if (m_UIScpH != null) {
			m_UIScpH.PlayerIconAnimState(_isRobot, _isMySeat);
		}
		if (m_UIScpV != null) {
			m_UIScpV.PlayerIconAnimState(_isRobot, _isMySeat);
		}
	}

	public UnityEngine.Transform[] GetOutcomePigaiTranList()
	{
		UnityEngine.Transform[] targetTranList = new UnityEngine.Transform[2];
		if (m_UIScpH != null) {
			targetTranList [0] = m_UIScpH.GetHeadIconTran ();
		} else {
			targetTranList [0] = null;
		}
		if (m_UIScpV != null) {
			targetTranList[1] = m_UIScpV.GetHeadIconTran ();
		} else {
			targetTranList [1] = null;
		}

		return targetTranList;
	}

	private void BtnHeadClickHandler() {
		UIGame42ProfilePage.Create(_headIcon, _data.playerNickName, _data.totalJetton, _data.allPacketJetton, _isMySeat);
	}

	private void Sit() {
		UIGame42Root.GetInstance().RequestSitDown(1, SeatIndex);
	}

	public void PlayerSureToStayOn()
	{
		if (m_UIScpH != null) {
			m_UIScpH.PlayerSureToStayOn (true);
		}
		if (m_UIScpV != null) {
			m_UIScpV.PlayerSureToStayOn (true);
		}
	}

    public bool IsMySeat
    {
        get
        {
            return _isMySeat;
        }
    }

    /// <summary>
    /// 获取用户id
    /// </summary>
    /// <value>The user identifier.</value>
	public string UserId
    {
        get
        {
            if (_data == null) {
                return string.Empty;
            }
            return _data.playerid;
        }
    }

	public string NickName
    {
        get
        {
            if (_data == null) {
                return string.Empty;
            }
            return _data.playerNickName;
        }
    }

    public int IconID
    {
        get
        {
            return _headIcon;
        }
    }

	public bool IsPlaying
    {
        get
        {
            if (_data == null) {
                return false;
            }
            return _data.isPlaying;
        }
    }

	public bool IsD
    {
        get
        {
            return _isD;
        }
    }

	public bool IsReady
    {
        get
        {
            if (_data == null) {
                return false;
            }
            return _data.bIsSet;
        }
    }

    public int SeatIndex
    {
        get
        {
            if (_data == null) {
                return -1;
            }
            return _data.charId;
        }
    }

	public void ClearPlayerData()
	{
		if (_data != null && !string.IsNullOrEmpty(_data.playerid)) {
			_data.isPlaying = false;
			_data.cardCount = 0;
			_data.holeCards = new int[0];
			_data.notHaveDice = null;
			_data.playerAction = TPBetState.enTPBetState_WAIT;
		}
		_isD = false;
		_isRobot = false;

		LoadingInfo ();
	}

	private static void KillTweener(Tweener tw)
	{
		tw.Kill (false);
	}

	/// <summary>
	/// 使用牌或者退出清理牌头
	/// </summary>
	public void ReadyCleanCardSide(UIWhirlScp.Type type)
	{
		if (m_UIScpH != null && type == UIWhirlScp.Type.Horizontal) {
			m_UIScpH.ReqestQuitContinue ();
		}
		if (m_UIScpV != null && type == UIWhirlScp.Type.Vertical) {
			m_UIScpV.ReqestQuitContinue ();
		}
	}
}
}
