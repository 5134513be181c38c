/*
 * Drives one seat at the card table and mirrors each change onto two parallel sets of child
 * components, one for the horizontal layout and one for the vertical layout; nearly every call
 * skips a layout whose component is unassigned. Seat state is held in a ChairStatus record plus
 * flags for own seat, robot, dealer and head icon. Entry points such as SitDown, UpdatePlayerData,
 * LoadReEnterTablePlayer and ClearPlayerData update that state and then call LoadingInfo, which
 * resets the seat through LoadingTablePlayer and redraws it from the record. For the local
 * player's seat, a list keeps the hole cards in display order, and dealing, playing and
 * drag-reordering all index into it. DOTween tweens drive the countdown, card flights and chip
 * flights, and they are kept in fields so that a new animation or round can kill the old one.
 */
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


	/// <summary>
	/// Each seat feature has a horizontal and a vertical component, and the methods below send the
	/// same call to both, so either one may be left unassigned in the scene.
	/// </summary>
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
	/// <summary>
	/// Card-flight tweens, three per flown card per layout; GetFriendGetCardAnim kills them before
	/// each flight, but only PlayerNextRoundChear empties the list.
	/// </summary>
	List<Tweener> _flycardTwLst = new List<Tweener>();
	/// <summary>
	/// Local seat's hole cards in the order shown; a card's position here is the slot index passed
	/// to FlyCardCK and PutOutCK. It is only filled for the own seat, because DisplayCards returns
	/// early otherwise.
	/// </summary>
	List<int> _cardDisplayLst = new List<int>();
	/// <summary>
	/// Null when no chip flight is running; FlyChipToEnd resets it on completion, and
	/// WaitFlyChipsComplete checks it.
	/// </summary>
	Sequence _flychipsSeq;

	/// <summary>
	/// Null until SitDown, UpdatePlayerData or ReSetNoSeatInfo assigns it; the properties guard
	/// against null, but most methods dereference it directly and need one of those to run first.
	/// </summary>
	GAPLEProto.ChairStatus _data;
	int _headIcon;
	bool _isMySeat;
	bool _isRobot;
	bool _isD;

	/// <summary>
	/// Wires both layouts' head and empty-seat buttons, and initialises each card component with
	/// its orientation; a drag-end in either layout reports the new card order to
	/// UpdateMyHoleCards.
	/// </summary>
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
		// A null record is ignored and the previous seat state stays; with a null member the
		// previous head icon is kept.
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
		// Overwrites the existing record in place, so _data must already exist; both jetton fields
		// take the member's single jetton value and the card count restarts at zero.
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
		// A non-numeric icon string leaves _headIcon at 0.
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
		// LoadingInfo runs before the jetton fields change, so the redraw shows the previous
		// totalJetton; the new values are only stored for later reads such as the profile page.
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
			m_UIScpH.SetChipsAnimated(allBetJetton, effectEnable);
		}
		if (m_UIScpV != null) {
			m_UIScpV.SetChipsAnimated(allBetJetton, effectEnable);
		}
        // Stored after the animated update so that a later LoadingInfo shows the same amount.
        _data.totalJetton = allBetJetton;
    }

    /// <summary>
    /// 玩家赢钱
    /// </summary>
	public void PlayerWinScoreRoll()
    {
        if (m_UIScpH != null) {
            m_UIScpH.ShowWinTip(true);
        }
        if (m_UIScpV != null) {
            m_UIScpV.ShowWinTip(true);
        }
    }

    public void ShowGetJettonsNumber(long addjetton)
    {
		if (m_UIScpH != null) {
			m_UIScpH.ShowChipsWin(addjetton);
		}
		if (m_UIScpV != null) {
			m_UIScpV.ShowChipsWin(addjetton);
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
		// Stored so that LoadingInfo re-applies the same dice after a redraw.
		_data.notHaveDice = lackDice;
	}

	public void PlayerSendMsg(bool robot, string content){
        if (m_TalkScpH != null) {
            m_TalkScpH.PlayTalkShow(robot, content, UIGame42ResHelper.Instance.GetEmojAllSpriteList());
        }
        if (m_TalkScpV != null) {
            m_TalkScpV.PlayTalkShow(robot, content, UIGame42ResHelper.Instance.GetEmojAllSpriteList());
        }
	}

	/// <summary>
	/// Snaps each fly-chip image back to its anchor and tweens it to a target world position:
	/// tranList[0] for horizontal and tranList[1] for vertical. Chip i starts at i * 0.08 s and
	/// takes 2 s, so 5 chips finish at 0.32 + 2 = 2.32 s. The returned value is a fixed 2 - 0.4 =
	/// 1.6 s, whatever the chip count.
	/// </summary>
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
			m_UIScpH.PlayFlyChips();
			Image[] imageLst = m_UIScpH.GetFlyChips();
			for (int i = 0; i < imageLst.Length; i++) {
				imageLst [i].rectTransform.anchoredPosition = Vector3.zero;
				_flychipsSeq.Insert (i * insTime, imageLst [i].rectTransform.DOMove(tranList[0].position, time).SetEase(ease));
			}
		}
		if (m_UIScpV != null) {
			m_UIScpV.PlayFlyChips ();
			Image[] imageLst = m_UIScpV.GetFlyChips ();
			for (int i = 0; i < imageLst.Length; i++) {
				imageLst [i].rectTransform.anchoredPosition = Vector3.zero;
				_flychipsSeq.Insert (i * insTime, imageLst [i].rectTransform.DOMove(tranList[1].position, time).SetEase(ease));
			}
		}
		// On completion the chips are hidden and the field is cleared, which lets
		// WaitFlyChipsComplete see that no flight is pending.
		_flychipsSeq.OnComplete (FlyChipToEnd);
		return time - 0.4f;
	}

	/// <summary>
	/// Yields until the current chip sequence finishes; with no sequence it waits a single frame.
	/// </summary>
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
			m_UIScpH.SetHead(HeadIconUtil.GetHeadIcon(icon), Color.white);
		}
		if (m_UIScpV != null) {
			m_UIScpV.SetHead(HeadIconUtil.GetHeadIcon(icon), Color.white);
		}
	}

	public void GetFriendGetCardAnim(int i, Transform[] tranList)
	{
		// Killing earlier flights first keeps old tweens from fighting new ones on the same card
		// transforms.
		_flycardTwLst.ForEach (KillTweener);
		if (m_CardScpH != null) {
			GetFriendGetCard (m_CardScpH, i, tranList[0]);
		}
		if (m_CardScpV != null) {
			GetFriendGetCard (m_CardScpV, i, tranList[1]);
		}
	}

	/// <summary>
	/// For the own seat, picks the card in slot index; for any other seat, picks one from the count
	/// pile regardless of index. The card is parented to startPos with a zeroed local pose, then
	/// reparented back with world pose kept, so it starts at startPos's world position and
	/// rotation. It then tweens to its local origin, rotation and scale. The start scale 0.6 /
	/// parent scale x cancels the parent's own scale: with a parent scale of 0.5 the card starts at
	/// local 1.2.
	/// </summary>
	private void GetFriendGetCard(UIGame42PlayerCard cardControl, int index, Transform startPos)
	{
		UIGame42Card card = null;
		if (_isMySeat) {
			card = cardControl.FlyCardCK (index);
		} else {
			card = cardControl.FlyCardFromCntCK ();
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
		// A card dealt into slot index brings the hand to index + 1 cards, e.g. slot 3 gives 4;
		// the count and the displayed cards are refreshed only after the scale tween finishes.
		_flycardTwLst.Add (card.transform.DOScale (Vector3.one, 0.12f).OnComplete (delegate() {
			UpdatePlayerOtherHoleCardCount (index + 1);
			cardControl.ResetCardAry ();
			cardControl.CardDisplay (index + 1);
		}));
	}

    /// <summary>
    /// Clearing the list first forces ClearCardDisplayLstContains to adopt the dragged order even
    /// when the cards are the same set.
    /// </summary>
    private void UpdateMyHoleCards(int[] arg)
    {
        _cardDisplayLst.Clear();
        SetHoleCards(arg);
        DisplayCards();

        if (m_CardScpH != null) {
            m_CardScpH.RefreshPlayTurnInfo();
        }
        if (m_CardScpV != null) {
            m_CardScpV.RefreshPlayTurnInfo();
        }
    }

	private void FlyChipToEnd()
	{
		if (m_UIScpH != null) {
			m_UIScpH.HideFlyChips();
		}
		if (m_UIScpV != null) {
			m_UIScpV.HideFlyChips();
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

	/// <summary>
	/// Keeps the current display order unless the set of cards changed. If the lengths differ or
	/// any input value is missing from the list, the list is replaced in input order. Example: list
	/// [5,2,9] with input [9,5,2] keeps [5,2,9], but input [9,5,7] replaces it. Expects a non-null
	/// array.
	/// </summary>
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
		// A zero-length countdown kills any running one, and its completion clears the ring, stops
		// card drags and stops the warning sound.
		ShowCountDown (0, 0);
		if (m_UIScpH != null) {
			m_UIScpH.SetDealer(_isD);
			m_UIScpH.SetHeadColor(Color.white);
			m_UIScpH.SetRobot(_isRobot, _isMySeat);
			m_UIScpH.ShowPass(false);
			m_UIScpH.SetWait(false);
			m_UIScpH.SetWillLobby(_data.willLobby);
			m_UIScpH.SetWillStandup(_data.willStandUp);

			m_UIScpH.HideFlyChips();
		}
		if (m_UIScpV != null) {
			m_UIScpV.SetDealer(_isD);
			m_UIScpV.SetHeadColor(Color.white);
			m_UIScpV.SetRobot(_isRobot, _isMySeat);
			m_UIScpV.ShowPass(false);
			m_UIScpV.SetWait(false);
			m_UIScpV.SetWillLobby(_data.willLobby);
			m_UIScpV.SetWillStandup(_data.willStandUp);

			m_UIScpV.HideFlyChips();
		}
		// Empties both card UIs with an empty array, then makes the card containers visible.
		SetTableHoleCardDisplay ();
		ShowCards (true);
		if (m_CardScpH != null) {
			m_CardScpH.ReInit();
			m_CardScpH.StopMoveCard();
		}
		if (m_CardScpV != null) {
			m_CardScpV.ReInit();
			m_CardScpV.StopMoveCard();
		}
	}

	public void SetTableHoleCardDisplay()
	{
		int[] inputCards = new int[0];
		if (m_CardScpH != null) {
			m_CardScpH.SetCardUI(inputCards);
		}
		if (m_CardScpV != null) {
			m_CardScpV.SetCardUI(inputCards);
		}
	}

	public void ShowCards(bool show)
	{
		if (m_CardScpH != null) {
			m_CardScpH.gameObject.SetActive (show);
		}
		if (m_CardScpV != null) {
			m_CardScpV.gameObject.SetActive (show);
		}
	}

	/// <summary>
	/// Only the own seat highlights playable cards; (false, -1, -1) is the form used elsewhere to
	/// clear the highlight.
	/// </summary>
	public void HighLightCards(bool enable, int playType, int max)
	{
		if (!_isMySeat) {
			return;
		}
		if (m_CardScpH != null) {
			m_CardScpH.SetPlayTurnInfo (enable, playType, max);
		}
		if (m_CardScpV != null) {
			m_CardScpV.SetPlayTurnInfo (enable, playType, max);
		}
	}

	/// <summary>
	/// A null array leaves cardCount unchanged but still stores null as the hole cards.
	/// </summary>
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

	/// <summary>
	/// Returns a pair of [horizontal, vertical] cards. For the own seat, the card's slot is its
	/// index in the display list, and an entry is null when the value is not held or the layout is
	/// missing. Other seats always take a card from the count pile.
	/// </summary>
	public UIGame42Card[] GetPlayCards(int cardValue)
	{
		UIGame42Card[] cards = new UIGame42Card[2];
		int index = _isMySeat ? _cardDisplayLst.FindIndex (x => x == cardValue) : 0;
		if (m_CardScpH != null) {
			cards [0] = !_isMySeat ? m_CardScpH.FlyCardFromCntCK () : (index == -1 ? null : m_CardScpH.FlyCardCK (index));
		} else {
			cards [0] = null;
		}
		if (m_CardScpV != null) {
			cards [1] = !_isMySeat ? m_CardScpV.FlyCardFromCntCK () : (index == -1 ? null : m_CardScpV.FlyCardCK (index));
		} else {
			cards [1] = null;
		}
		return cards;
	}

	/// <summary>
	/// The index is read before removal so that the UI slot matches the list position; Remove drops
	/// the same first occurrence that FindIndex found. The call does nothing when the card is not
	/// in the list, which is always the case for other seats.
	/// </summary>
	public void PlayerOutCard(int cardValue)
	{
		int index = _cardDisplayLst.FindIndex (x => x == cardValue);
		if (index != -1) {
			_cardDisplayLst.Remove (cardValue);
			_data.holeCards = _cardDisplayLst.ToArray ();
			if (m_CardScpH != null) {
				m_CardScpH.PutOutCK (index);
			}
			if (m_CardScpV != null) {
				m_CardScpV.PutOutCK (index);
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
			m_CardScpH.LeftCardCnt (cardCount);
		}
		if (m_CardScpV != null) {
			m_CardScpV.LeftCardCnt (cardCount);
		}
		_data.cardCount = cardCount;
	}

	/// <summary>
	/// Kill(false) does not run OnComplete callbacks, so FlyChipToEnd will not clear _flychipsSeq
	/// and it is nulled here. The displayed count comes from the display list, which is zero for
	/// seats other than the own seat.
	/// </summary>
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
			m_CardScpH.HideFlyCard ();
			m_CardScpH.ResetCardAry ();
			m_CardScpH.ResetCardAry ();
			m_CardScpH.HideOpenCards (7);
			m_CardScpH.LeftCardCnt (_cardDisplayLst.Count);
		}
		if (m_CardScpV != null) {
			m_CardScpV.HideFlyCard ();
			m_CardScpV.ResetCardAry ();
			m_CardScpV.ResetCardAry ();
			m_CardScpV.HideOpenCards (7);
			m_CardScpV.LeftCardCnt (_cardDisplayLst.Count);
		}
		if (m_UIScpH != null) {
			m_UIScpH.ResetAnimations ();
		}
		if (m_UIScpV != null) {
			m_UIScpV.ResetAnimations ();
		}
	}

	public void UpdatePlayerWillLobby(bool wait)
	{
		_data.willLobby = wait;
		if (m_UIScpH != null) {
			m_UIScpH.SetWillLobby (wait);
		}
		if (m_UIScpV != null) {
			m_UIScpV.SetWillLobby (wait);
		}
	}

	public void PlayerConsoling(bool enable)
	{
		if (m_UIScpH != null) {
			m_UIScpH.ShowPass (enable);
		}
		if (m_UIScpV != null) {
			m_UIScpV.ShowPass (enable);
		}
	}

	public void UpdatePlayerD(bool isD)
	{
		_isD = isD;
		if (m_UIScpH != null) {
			m_UIScpH.SetDealer (isD);
		}
		if (m_UIScpV != null) {
			m_UIScpV.SetDealer (isD);
		}
	}

	//玩家空座等待的信息设置
	public void ReSetNoSeatInfo()
	{
		// Only the chair id survives, so SeatIndex still gives the right seat for a sit-down
		// request from the empty seat.
		GAPLEProto.ChairStatus oldData = _data;
		_data = new GAPLEProto.ChairStatus ();
		if (oldData != null) {
			_data.charId = oldData.charId;
		}
		_headIcon = 0;
		_isMySeat = false;
		_isD = false;
		if (m_UIScpH != null) {
			m_UIScpH.SetSitdown (false);
		}
		if (m_UIScpV != null) {
			m_UIScpV.SetSitdown (false);
		}
	}

	/// <summary>
	/// Waits one frame, then sweeps a window across the open-card sprite frames. At step i, card j
	/// shows frame i - j for every j from max(count, 0) up to i, so earlier cards are further into
	/// the animation, and cards below count are hidden and halted. With 3 frames, count starts at
	/// -2; at step 2 count is 0, card 0 shows frame 2, card 1 frame 1 and card 2 frame 0. Steps run
	/// 0.02 s apart until count exceeds input.Length.
	/// </summary>
	public IEnumerator DealCardAnimation(int[] input)
	{
		yield return null;
		UnityEngine.Sprite[] flyCardLst = UIGame42ResHelper.Instance.GetCardOpenSpt ();
		int i = 0;
		int count = -flyCardLst.Length + 1;
		while (count <= input.Length) {
			for(int j = count; j <= i; j++)
			{
				if (j < 0) {
					continue;
				}
				if (m_CardScpH != null) {
					m_CardScpH.ShowOpenCard (j, flyCardLst[i - j]);
				}
				if (m_CardScpV != null) {
					m_CardScpV.ShowOpenCard (j, flyCardLst[i - j]);
				}
			}

			if (m_CardScpH != null) {
				m_CardScpH.HideOpenCards (count);
				m_CardScpH.CardHalt (count);
			}
			if (m_CardScpV != null) {
				m_CardScpV.HideOpenCards (count);
				m_CardScpV.CardHalt (count);
			}
			i++;
			count++;
			yield return new WaitForSeconds (0.02f);
		}
	}

	/// <summary>
	/// Both arguments are in milliseconds. The previous countdown is completed rather than only
	/// killed, so its cleanup callback runs before the new one starts. All card components are
	/// switched back to usable on each call.
	/// </summary>
	public void ShowCountDown (int time, int total){
		if (_countdownTw != null) {
			_countdownTw.Kill (true);
			_countdownTw = null;
		}
		if (m_CardScpH != null) {
			m_CardScpH.SetAllCardsUse ();
		}
		if (m_CardScpV != null) {
			m_CardScpV.SetAllCardsUse ();
		}
		float totalTime = UITools.MsToSeconds (total);
		float leftTime = UITools.MsToSeconds (time);
		bool isRing = false;

		// Tweens the remaining time from its start value down to 0 over that many seconds with
		// linear ease, so it tracks real time: 15000 ms runs for 15 s. isRing is local to this
		// call, so the warning sound plays once per countdown, when 3 s or less remain.
		_countdownTw = DOTween.To (() => leftTime, value => {
			leftTime = value;

			if (m_UIScpH != null) {
				m_UIScpH.SetCountdown(leftTime, totalTime);
			}
			if (m_UIScpV != null) {
				m_UIScpV.SetCountdown(leftTime, totalTime);
			}
			if (leftTime <= 3f && !isRing)
			{
				isRing = true;
				SoundManager.GetInstance().PlaySound(Game42LocManager.GetInstance().GetSoundPath(SoundIndex.PLAYER_LAST5S));
			}
		}, 0f, leftTime).OnComplete(delegate(){
			if (m_UIScpH != null) {
				m_UIScpH.SetCountdown(0f, 0f);
			}
			if (m_UIScpV != null) {
				m_UIScpV.SetCountdown(0f, 0f);
			}
			if (m_CardScpH != null) {
				m_CardScpH.StopMoveCard();
				m_CardScpH.ResetCardAry();
			}
			if (m_CardScpV != null) {
				m_CardScpV.StopMoveCard();
				m_CardScpV.ResetCardAry();
			}
			SoundManager.GetInstance().StopSound(Game42LocManager.GetInstance().GetSoundPath(SoundIndex.PLAYER_LAST5S));
		}).SetEase(Ease.Linear);
	}

	//UI表层的显示
	void LoadingInfo() {
		LoadingTablePlayer ();
		if (m_UIScpH != null) {
			m_UIScpH.SetSitdown (_data.bIsSet);
			m_UIScpH.SetMySeatLayout (_isMySeat);
      
			if (_data.bIsSet) {
				m_UIScpH.SetNickname (_data.playerNickName);
				m_UIScpH.SetChips (_data.totalJetton);

				m_UIScpH.SetWait(!_data.isPlaying && _isMySeat);

				Color playingcol = _data.isPlaying ? Color.white : Color.gray;

				Sprite headicon = HeadIconUtil.GetHeadIcon(_headIcon);
				m_UIScpH.SetHead (headicon, playingcol);
			}
			m_UIScpH.SetCountdown (0f, 0f);
        }
		if (m_UIScpV != null) {
			m_UIScpV.SetSitdown (_data.bIsSet);
			m_UIScpV.SetMySeatLayout (_isMySeat);
      
			if (_data.bIsSet) {
				m_UIScpV.SetNickname (_data.playerNickName);
				m_UIScpV.SetChips (_data.totalJetton);
	
				m_UIScpV.SetWait(!_data.isPlaying && _isMySeat);

				Color playingcol = _data.isPlaying ? Color.white : Color.gray;

				Sprite headicon = HeadIconUtil.GetHeadIcon(_headIcon);
				m_UIScpV.SetHead (headicon, playingcol);
			}
			m_UIScpV.SetCountdown (0f, 0f);
		}
		DisplayCards ();
		if (m_CardScpH != null) {
			m_CardScpH.StartSelfGame(_isMySeat, _data.isPlaying);
			m_CardScpH.LeftCardCnt(_data.cardCount);
		}
		if (m_CardScpV != null) {
			m_CardScpV.StartSelfGame(_isMySeat, _data.isPlaying);
			m_CardScpV.LeftCardCnt(_data.cardCount);
		}
		if (m_LackScpH != null) {
			m_LackScpH.SetLackDice(_data.notHaveDice);
		}
		if (m_LackScpV != null) {
			m_LackScpV.SetLackDice(_data.notHaveDice);
		}
	}

	/// <summary>
	/// Clears the player's identity and round data but keeps the same record and its chair id; the
	/// head icon becomes -1. There is no full redraw here, only the seated flag is turned off.
	/// </summary>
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

		// Runs after _isMySeat is reset, so the robot indicator is redrawn with the layout for a
		// seat that is not the player's own.
		IsRobot (false);
		if (m_UIScpH != null) {
			m_UIScpH.SetSitdown (false);
		}
		if (m_UIScpV != null) {
			m_UIScpV.SetSitdown (false);
		}
	}

	/// <summary>
	/// There is no null check: the card component for the given layout must be assigned.
	/// </summary>
	public void SetPlayerUIChildInfo(UIWhirlScp.Type type)
	{
		if (type == UIWhirlScp.Type.Horizontal) {
			m_CardScpH.ResetCardPst();
		} else {
			m_CardScpV.ResetCardPst();
		}
	}

	/// <summary>
	/// Re-syncs the display order from the record while keeping the user's order when the card set
	/// is unchanged, then pushes cards and the count to both layouts.
	/// </summary>
	public void DisplayCards()
	{
		if (!_isMySeat) {
			return;
		}
		ClearCardDisplayLstContains (_data.holeCards);
		if (m_CardScpH != null) {
			m_CardScpH.StartSelfGame(_isMySeat, _data.isPlaying);
			m_CardScpH.SetCardUI(_cardDisplayLst.ToArray());
			m_CardScpH.CardDisplay(_data.cardCount);
			m_CardScpH.HideDisplayCards();
		}
		if (m_CardScpV != null) {
			m_CardScpV.StartSelfGame(_isMySeat, _data.isPlaying);
			m_CardScpV.SetCardUI(_cardDisplayLst.ToArray());
			m_CardScpV.CardDisplay(_data.cardCount);
			m_CardScpV.HideDisplayCards();
		}
	}

	public void PlayerWillStandUp(bool wait)
	{
		_data.willStandUp = wait;
		if (m_UIScpH != null) {
			m_UIScpH.SetWillStandup(wait);
		}
		if (m_UIScpV != null) {
			m_UIScpV.SetWillStandup(wait);
		}
	}

	/// <summary>
	/// The own seat only drops its play highlight; other seats reveal the given cards.
	/// </summary>
	public void ShowOtherHoleCards(int[] cards)
	{
		if (IsMySeat) {
			if (m_CardScpH != null) {
				m_CardScpH.SetPlayTurnInfo(false, -1, -1);
			}
			if (m_CardScpV != null) {
				m_CardScpV.SetPlayTurnInfo(false, -1, -1);
			}
		} else {
			if (m_CardScpH != null) {
				m_CardScpH.ShowDisplayCards(cards);
			}
			if (m_CardScpV != null) {
				m_CardScpV.ShowDisplayCards(cards);
			}
		}
	}

	public void SetTotalJetton(long jetton)
	{
		_data.totalJetton = jetton;
	}

	/// <summary>
	/// Also redraws the indicator, using the current own-seat flag.
	/// </summary>
	internal void IsRobot(bool robot) {
		_isRobot = robot;
		if (m_UIScpH != null) {
			m_UIScpH.SetRobot(_isRobot, _isMySeat);
		}
		if (m_UIScpV != null) {
			m_UIScpV.SetRobot(_isRobot, _isMySeat);
		}
	}

	/// <summary>
	/// Same index convention as the tranList parameters of ColsePoker and GetFriendGetCardAnim: 0
	/// is horizontal, 1 is vertical, and null where a layout is missing.
	/// </summary>
	public UnityEngine.Transform[] GetOutcomePigaiTranList()
	{
		UnityEngine.Transform[] targetTranList = new UnityEngine.Transform[2];
		if (m_UIScpH != null) {
			targetTranList [0] = m_UIScpH.GetTransform ();
		} else {
			targetTranList [0] = null;
		}
		if (m_UIScpV != null) {
			targetTranList[1] = m_UIScpV.GetTransform ();
		} else {
			targetTranList [1] = null;
		}

		return targetTranList;
	}

	private void BtnHeadClickHandler() {
		UIGame42ProfilePage.Show(_headIcon, _data.playerNickName, _data.totalJetton, _data.allPacketJetton, _isMySeat);
	}

	/// <summary>
	/// SeatIndex is -1 when no record exists yet.
	/// </summary>
	private void Sit() {
		UIGame42Root.GetInstance().RequestSitDown(1, SeatIndex);
	}

	public void PlayerSureToStayOn()
	{
		if (m_UIScpH != null) {
			m_UIScpH.SetWait (true);
		}
		if (m_UIScpV != null) {
			m_UIScpV.SetWait (true);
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

    /// <summary>
    /// Chair id from the record, or -1 before any record is assigned.
    /// </summary>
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

	/// <summary>
	/// Round state is reset only while a player id is present, and the identity fields are kept.
	/// Dealer and robot flags are always cleared, and the full redraw always runs.
	/// </summary>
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

	/// <summary>
	/// Kill(false) skips OnComplete, so an interrupted card flight never updates the card count or
	/// display.
	/// </summary>
	private static void KillTweener(Tweener tw)
	{
		tw.Kill (false);
	}

	/// <summary>
	/// 使用牌或者退出清理牌头
	/// </summary>
	public void ReadyCleanCardSide(UIWhirlScp.Type type)
	{
		// Only the layout matching type is stopped; the other keeps its head effect running.
		if (m_UIScpH != null && type == UIWhirlScp.Type.Horizontal) {
			m_UIScpH.StopHeadExplosion ();
		}
		if (m_UIScpV != null && type == UIWhirlScp.Type.Vertical) {
			m_UIScpV.StopHeadExplosion ();
		}
	}
}
}
