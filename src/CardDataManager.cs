/*
 * Keeps the local player's Big Two hand: it turns server card numbers into suit*100+rank values,
 * lets the player raise loose cards or groups they have made, works out what kind of play the
 * raised set is, and checks or suggests plays that beat the previous one. Loose cards live in
 * _originalCard, and the index-aligned _originalCopy holds the same cards with A and 2 as ranks 14
 * and 15. Groups live in cardGroup and are drawn in six group slots. Every visual change is made
 * on two parallel UI trees, the plain one and the S-suffixed one. Hints go through CheakSort,
 * which builds candidate lists once per previous play and then steps through them, and then
 * through the groups, on each further call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using np = Big2CardType;

public class CardDataManager : MonoBehaviour
{
    /// <summary>
    /// Parent of the hand slots. Its children are named "1" to "13", and each has a "back" child
    /// that is shown while the card is raised. ShouldEnable tells this parent apart from the group
    /// parent by the GameObject name "CardNormal".
    /// </summary>
    [SerializeField] private Transform cardNormal;
    /// <summary>
    /// Parent of the six group slots "1" to "6". Each slot has Image1 to Image5 for the cards and
    /// at least five children that carry a "back" overlay.
    /// </summary>
    [SerializeField] private Transform groupCard;
    /// <summary>
    /// Shared GROUP/UNGROUP button. CheakType swaps its Image sprite and Text label, and shows it
    /// only when the raised set forms a pair or better.
    /// </summary>
    [SerializeField] private Button groupBtn;
    /// <summary>
    /// img[0] is the GROUP face of the button and img[1] the UNGROUP face.
    /// </summary>
    [SerializeField] private Sprite[] img;
    [SerializeField] private GameObject[] gruopButton;

    /// <summary>
    /// The S-suffixed fields are a second copy of the same hand, group slots and button. Every
    /// position, overlay and sprite change below is made on both trees so they stay in step.
    /// </summary>
    [SerializeField] private Transform cardNormalS;
    [SerializeField] private Transform groupCardS;
    [SerializeField] private Button groupBtnS;
    [SerializeField] private GameObject[] gruopButtonS;


    private Vector3 _firstCard = new Vector3(-342, 0, 0);
    /// <summary>
    /// Loose hand cards, each encoded as suit*100+rank with rank 1 to 13 (A is 1, 2 is 2). Cards
    /// moved into a group are removed from here. Position i is drawn in hand slot i+1.
    /// </summary>
    private List<int> _originalCard = new List<int>();
    /// <summary>
    /// Index-aligned copy of _originalCard in which A and 2 become 14 and 15, so a plain rank
    /// compare follows Big Two order. All candidate searches store indices into this list.
    /// </summary>
    private List<int> _originalCopy = new List<int>();
    /// <summary>
    /// Indices into _originalCard of the currently raised loose cards.
    /// </summary>
    [HideInInspector] public List<int> cardIndex = new List<int>();

    /// <summary>
    /// User groups keyed 1 to 6. Removing a group shifts the later groups down, so the keys stay
    /// 1..Count; loops such as for (i = 1; i &lt;= cardGroup.Count) depend on that.
    /// </summary>
    [HideInInspector] public Dictionary<int, List<int>> cardGroup = new Dictionary<int, List<int>>();
    /// <summary>
    /// Candidate lists for pairs, triples, quads or straight flushes, keyed from 0, each holding
    /// indices into _originalCopy.
    /// </summary>
    private Dictionary<int, List<int>> _lastCardType = new Dictionary<int, List<int>>();
    /// <summary>
    /// Scratch map: either pairs used to build full houses, or suit buckets 1 to 4 used to build
    /// flushes.
    /// </summary>
    private Dictionary<int, List<int>> _fairType = new Dictionary<int, List<int>>();
    /// <summary>
    /// Five-card candidates (full houses, four of a kinds, straights, flushes), keyed from 0 and
    /// holding indices into _originalCopy.
    /// </summary>
    private Dictionary<int, List<int>> _fiveCardType = new Dictionary<int, List<int>>();

    /// <summary>
    /// The previous player's cards, converted and sorted; GetLastMax reads its deciding card from
    /// here.
    /// </summary>
    private List<int> _acceptCard = new List<int>();

    /// <summary>
    /// Cursor into the current candidate map. -1 means none chosen or run out. -2 means the group
    /// list also ran out, and the next search restarts at 0.
    /// </summary>
    private int _index = -1;
    /// <summary>
    /// Next group key a hint search checks, or -1 when the groups are used up. The straight scan
    /// also uses it as the rank it is looking for, so it must be 1 before StraightMatching runs.
    /// </summary>
    private int _start = 1;
    /// <summary>
    /// Run-length counter for the recursive scans. Each scan expects it at 1 and sets it back to 1
    /// when it ends.
    /// </summary>
    private int _start2 = 1;

    /// <summary>
    /// Key of the selected group, or 0 when no group is selected.
    /// </summary>
    private int _groupIndex;
    /// <summary>
    /// True once CheakSort has built candidates for the current previous play. The searches then
    /// reuse the cached lists, and OnBackCardClick leaves _originalCopy alone, so the cached
    /// indices still point at the same cards.
    /// </summary>
    private bool _screenCard = false;


    /// <summary>
    /// Set to true when a five-card hint search finds no further hand. Nothing in this class sets
    /// it back to false.
    /// </summary>
    [HideInInspector] public bool isClickBth;
    /// <summary>
    /// Result of CheckCanOut: whether the raised selection may be played.
    /// </summary>
    [HideInInspector] public bool isOutOfLastCard;
    /// <summary>
    /// Set to true by a hint search run in probe mode (getmt) when a beating hand exists. This
    /// class only ever sets it to true.
    /// </summary>
    [HideInInspector] public bool MThanL;

    /// <summary>
    /// Whether the current selection comes from loose cards or from a group. It decides whether the
    /// button makes a group or breaks one up.
    /// </summary>
    private enum SelectType
    {
        normal, group,
    }

    private SelectType _type;

    /// <summary>
    /// Deciding card used by the previous CheakSort call. A change here, or in _pType, makes
    /// CheakSort rebuild the caches.
    /// </summary>
    private int _lastNum = -1;
    private np _pType;//上家牌的类型
    /// <summary>
    /// Kind of the current selection, as worked out by CheakType or set by a hint.
    /// </summary>
    [HideInInspector] public np handCType;

    /// <summary>
    /// Set in Awake. Getinstance returns null until this component has woken.
    /// </summary>
    private static CardDataManager _instence;
    /// <summary>
    /// Scratch index list used while collecting straights and flushes.
    /// </summary>
    private List<int> _copy = new List<int>();

    /// <summary>
    /// Card chosen by SelectMustCard, or 0 when none is chosen.
    /// </summary>
    private int _mustHCard = 0;//必须要出的牌
    /// <summary>
    /// Number of a suit's cards that FlushScreen slides over.
    /// </summary>
    private int _length;

    private void Awake()
    {
        _instence = this;
    }

    void Start()
    {
    }

    private void Update()
    {
    }

    public static CardDataManager Getinstance()
    {
        return _instence;
    }

    /// <summary>
    /// Counts loose cards only; cards inside groups are not included.
    /// </summary>
    public int CardOriginalCount
    {
        get { return _originalCard.Count; }
    }

    /// <summary>
    /// Replaces the hand with the server's cards after clearing the caches, the groups and the
    /// selection. Numbers the converter does not know are stored as -1. Nothing is redrawn here.
    /// </summary>
    public void InitCard(List<int> cards)
    {
        _originalCard.Clear();
        OnAnalysisReset();
        cardGroup.Clear();
        cardIndex.Clear();
        _groupIndex = 0;
        for (int i = 0; i < cards.Count; i++)
        {
            _originalCard.Add(GetRealCardInt(cards[i]));
        }
    }

    /// <summary>
    /// Maps a server card number to suit*100+rank. The blocks 1-13, 17-29, 33-45 and 49-61 become
    /// suits 1, 3, 2 and 4. For example, 20 becomes rank 20-16 = 4 in suit 3, that is 304. Any
    /// other number logs an error and returns -1.
    /// </summary>
    public int GetRealCardInt(int num)
    {
        int temp = 0;
        if (num >= 1 && num <= 13)
        {
            temp = num;
            return temp + 100;
        }
        else if (num >= 17 && num <= 29)
        {
            temp = num - 16;
            return temp + 300;
        }
        else if (num >= 33 && num <= 45)
        {
            temp = num - 32;
            return temp + 200;
        }
        else if (num >= 49 && num <= 61)
        {
            temp = num - 48;
            return temp + 400;
        }
        else
        {
            Debug.LogError("服务器发送下来的数字为++++++++++++++++++++ " + num);
            return -1;
        }
    }

    /// <summary>
    /// Breaks up the group at _groupIndex. Its cards go back to the loose hand, with any rank 14 or
    /// 15 turned back into 1 or 2, and later groups shift down one key. With three groups and
    /// _groupIndex 2, group 3 moves to key 2 and key 3 is removed.
    /// </summary>
    private void OnAnalysisGroupClick()
    {
        Debug.Log("当前要移除的组合数组为 " + _groupIndex);
        for (int i = 0; i < cardGroup[_groupIndex].Count; i++)
        {
            if (cardGroup[_groupIndex][i] % 100 == 14 || cardGroup[_groupIndex][i] % 100 == 15)
            {
                cardGroup[_groupIndex][i] = cardGroup[_groupIndex][i] - 13;
            }
            _originalCard.Add(cardGroup[_groupIndex][i]);
        }

        // The last group needs no shifting. For any other key, each group is overwritten by its
        // successor before the top key is dropped.
        if (_groupIndex == cardGroup.Count)
        {
            cardGroup.Remove(_groupIndex);
        }
        else
        {
            for (int i = _groupIndex; i < cardGroup.Count; i++)
            {
                cardGroup[i] = cardGroup[i + 1];
            }
            cardGroup.Remove(cardGroup.Count);
        }

        // Sorting redraws the hand. ShouldEnable(cardNormal) then reactivates slots for the larger
        // hand. The GameObject overload, whose argument is not named CardNormal, hides slot
        // Count+1 and lays the remaining groups out again.
        OnAnalysisSortClick();
        ShouldEnable(cardNormal);
        ShouldEnable(groupCard.Find(_groupIndex.ToString()).gameObject, null);
        _groupIndex = 0;
    }

    /// <summary>
    /// Handler for the GROUP/UNGROUP button. With loose cards selected, it turns cardIndex into a
    /// new group and shows the group slots. With a group selected, it breaks that group up. In both
    /// cases the cached hint state is dropped and all cards are lowered first.
    /// </summary>
    public void OnAnalysisUNGroupClick()
    {
        _screenCard = false;
        groupBtn.gameObject.SetActive(false);
        groupBtnS.gameObject.SetActive(false);
        EnableAll();
        switch (_type)
        {
            case SelectType.normal:
                ShouldEnable(cardNormal.gameObject, cardIndex);
                ShouldEnable(groupCard);
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.BigTwo_Group);
                break;
            case SelectType.group:
                OnAnalysisGroupClick();
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.BigTwo_UnGroup);
                break;
        }
    }

    /// <summary>
    /// Orders the loose hand by rank 1 to 13 and then by suit, then moves the aces and then the
    /// twos to the tail, giving 3..K, A, 2, and redraws the hand.
    /// </summary>
    public void OnAnalysisSortClick()
    {
        _originalCard = Sort(_originalCard, np.zero);
        MoveCardToEnd(1);
        MoveCardToEnd(2);
        ResetHandUI(_originalCard);
    }

    /// <summary>
    /// Moves each card of rank num to the end of _originalCard by shifting the cards after it to
    /// the left. Cards of that rank keep their suit order. For example, [101, 201, 103, 104] with
    /// num 1 becomes [103, 104, 101, 201].
    /// </summary>
    private void MoveCardToEnd(int num)
    {
        for (int i = 0; i < _originalCard.Count - 1; i++)
        {
            for (int j = 0; j < _originalCard.Count - 1 - i; j++)
            {
                if (_originalCard[j] % 100 == num && _originalCard[j] / 10 % 10 == 0)
                {
                    int temp = _originalCard[j];
                    for (int k = j; k < _originalCard.Count - 1; k++)
                    {
                        _originalCard[k] = _originalCard[k + 1];
                    }
                    _originalCard[_originalCard.Count - 1] = temp;
                }
            }
        }
    }

    /// <summary>
    /// Forgets all hint candidates and cursors, so the next CheakSort or end call rebuilds them
    /// from the current hand.
    /// </summary>
    public void OnAnalysisReset()
    {
        EndF();
        _screenCard = false;
        _fairType.Clear();
        _lastCardType.Clear();
        _fiveCardType.Clear();
        _copy.Clear();
    }

    /// <summary>
    /// Sets the cursor back to "none" and the group and run counters back to 1, the values the
    /// searches expect on entry.
    /// </summary>
    public void EndF()
    {
        _index = -1;
        _start = 1;
        _start2 = 1;
    }

    #region 界面

    /// <summary>
    /// Lowers every group slot and hand slot in both trees to y 0 and hides their overlays. It
    /// expects six group slots and thirteen hand slots to exist.
    /// </summary>
    public void EnableAll()
    {
        for (int i = 1; i <= 6; i++)
        {
            groupCard.Find(i.ToString()).localPosition = new Vector3(groupCard.Find(i.ToString()).localPosition.x, 0f, 0f);
            SetCardBack(groupCard.Find(i.ToString()).gameObject, false);
            groupCardS.Find(i.ToString()).localPosition = new Vector3(groupCardS.Find(i.ToString()).localPosition.x, 0f, 0f);
            SetCardBack(groupCardS.Find(i.ToString()).gameObject, false);
        }

        for (int i = 1; i <= 13; i++)
        {
            cardNormal.Find(i.ToString()).localPosition = new Vector3(cardNormal.Find(i.ToString()).localPosition.x, 0f, 0f);
            cardNormal.Find(i.ToString() + "/back").gameObject.SetActive(false);
            cardNormalS.Find(i.ToString()).localPosition = new Vector3(cardNormalS.Find(i.ToString()).localPosition.x, 0f, 0f);
            cardNormalS.Find(i.ToString() + "/back").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Lowers the selected group slot, if there is one, and clears the group selection.
    /// </summary>
    public void GroupCardDown()
    {
        if (_groupIndex != 0)
        {
            groupCard.Find(_groupIndex.ToString()).localPosition = new Vector3(groupCard.Find(_groupIndex.ToString()).localPosition.x, 0f, 0f);
            SetCardBack(groupCard.Find(_groupIndex.ToString()).gameObject, false);
            groupCardS.Find(_groupIndex.ToString()).localPosition = new Vector3(groupCardS.Find(_groupIndex.ToString()).localPosition.x, 0f, 0f);
            SetCardBack(groupCardS.Find(_groupIndex.ToString()).gameObject, false);
        }

        _groupIndex = 0;
    }

    //是否是组合卡组  
    public void OnCardNormalClick(GameObject name)
    {
        // The clicked group slot's name is its key. A slot that is not the selected group is
        // raised to y 34 with overlays; the selected one is lowered. This method reads _groupIndex
        // but does not change it, so callers run it before ClickGroup updates the selection.
        int temp = int.Parse(name.name);
        Debug.Log("当前组合卡组为:" + temp + "当前的groupIndex" + _groupIndex);
        if (_groupIndex == 0 || _groupIndex != temp)
        {
            Debug.Log("组合卡组抬起");
            groupCard.Find(temp.ToString()).localPosition=new Vector3(groupCard.Find(temp.ToString()).localPosition.x,34f,0f);
            groupCardS.Find(temp.ToString()).localPosition=new Vector3(groupCardS.Find(temp.ToString()).localPosition.x,34f,0f);
            SetCardBack(groupCard.Find(temp.ToString()).gameObject, true);
            SetCardBack(groupCardS.Find(temp.ToString()).gameObject, true);
        }
        else if (_groupIndex == temp)
        {
            Debug.Log("组合卡组放下");
            groupCard.Find(temp.ToString()).localPosition = new Vector3(groupCard.Find(temp.ToString()).localPosition.x, 0f, 0f);
            groupCardS.Find(temp.ToString()).localPosition = new Vector3(groupCardS.Find(temp.ToString()).localPosition.x, 0f, 0f);
            SetCardBack(groupCard.Find(temp.ToString()).gameObject, false);
            SetCardBack(groupCardS.Find(temp.ToString()).gameObject, false);
            // Lowering the selected group also hides the button, because nothing stays selected.
            groupBtn.gameObject.SetActive(false);
            groupBtnS.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles a hand slot named 1 to 13; its card index is the name minus one. A card not in
    /// cardIndex is raised to y 34 with its overlay, and a listed card is lowered. cardIndex itself
    /// is left for the caller to update.
    /// </summary>
    public void OnBackClick(GameObject name)
    {
        Debug.Log("点击原始卡组  要把组合卡组归零");
        if (!cardIndex.Contains(int.Parse(name.name) - 1))
        {
            Debug.Log("原始卡组抬起++++++++");
            name.transform.Find("back").gameObject.SetActive(true);
            name.transform.localPosition = new Vector3(name.transform.localPosition.x, 34, 0);
        }
        else
        {
            Debug.Log("原始卡组放下++++++++++++");
            name.transform.localPosition = new Vector3(name.transform.localPosition.x, 0, 0);
            name.transform.Find("back").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the loose and group selection without moving any slot.
    /// </summary>
    public void CardNormalClear()
    {
        cardIndex.Clear();
        _groupIndex = 0;
    }

    /// <summary>
    /// Shows or hides the "back" overlay on the first five children of a group slot, whatever the
    /// size of the group.
    /// </summary>
    private void SetCardBack(GameObject obj, bool show)
    {
        for (int i = 0; i < 5; i++)
        {
            obj.transform.GetChild(i).Find("back").gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// For the CardNormal object, turns the listed indices into a new group. For any other object,
    /// it hides slot Count+1 and lays out every group from slot 1. Each slot sits left of the
    /// previous one by previous size*21+70-10, for example 165 after a five-card group. Each S slot
    /// shifts by (size-2)*30+140, for example 230.
    /// </summary>
    private void ShouldEnable(GameObject obj, List<int> list)
    {
        if (obj.name == "CardNormal")
        {
            AddCardGroup(list);
        }
        else
        {
            // After a group is removed, the slot past the last key still shows old cards, so it is
            // hidden.
            groupCard.Find((cardGroup.Count + 1).ToString()).gameObject.SetActive(false);
            groupCardS.Find((cardGroup.Count + 1).ToString()).gameObject.SetActive(false);
            foreach (int key in cardGroup.Keys)
            {
                GameObject group = groupCard.Find(key.ToString()).gameObject;
                group.SetActive(true);
                if (key > 1)
                {
                    group.transform.localPosition = new Vector3(groupCard.Find((key - 1).ToString()).localPosition.x - (cardGroup[key - 1].Count * 21 + 70) + 10f, 0f, 0f);
                }

                SetGroupSprite(group.transform, cardGroup[key]);

                GameObject groupS = groupCardS.Find(key.ToString()).gameObject;
                groupS.SetActive(true);
                if (key > 1)
                {
                    groupS.transform.localPosition = new Vector3(groupCardS.Find((key - 1).ToString()).localPosition.x - ((cardGroup[key - 1].Count - 2) * 30 + 140), 0f, 0f);
                }

                SetGroupSprite(groupS.transform, cardGroup[key]);
            }
        }
    }

    /// <summary>
    /// Activates hand slots 1 up to the hand size, or every group slot whose key is not yet active.
    /// Each new group slot is placed from the previous slot's x; here the S tree shifts by
    /// size*27+113, for example 248 after five cards. Slots that are already active keep their
    /// position and sprites.
    /// </summary>
    private void ShouldEnable(Transform parent)
    {
        if (parent.name == "CardNormal")
        {
            for (int i = 1; i <= _originalCard.Count; i++)
            {
                if (!cardNormal.Find(i.ToString()).gameObject.activeSelf)
                {
                    cardNormal.Find(i.ToString()).gameObject.SetActive(true);
                    cardNormalS.Find(i.ToString()).gameObject.SetActive(true);
                }
            }
        }
        else
        {
            // With no groups there is nothing to show.
            if (cardGroup.Count == 0)
            {
                return;
            }

            foreach (int key in cardGroup.Keys)
            {
                GameObject group = groupCard.Find(key.ToString()).gameObject;
                if (!group.activeSelf)
                {
                    group.SetActive(true);
                    if (key > 1)
                    {
                        group.transform.localPosition = new Vector3(groupCard.Find((key - 1).ToString()).localPosition.x - (cardGroup[key - 1].Count * 21 + 70) + 10f, 0f, 0f);
                    }

                    SetGroupSprite(group.transform, cardGroup[key]);
                }

                GameObject groupS = groupCardS.Find(key.ToString()).gameObject;
                if (!groupS.activeSelf)
                {
                    groupS.SetActive(true);
                    if (key > 1)
                    {
                        groupS.transform.localPosition = new Vector3(groupCardS.Find((key - 1).ToString()).localPosition.x - (cardGroup[key - 1].Count * 27 + 113), 0f, 0f);
                    }

                    SetGroupSprite(groupS.transform, cardGroup[key]);
                }
            }
        }
    }

    /// <summary>
    /// Fills Image1 to Image5 of a group slot with the group's cards and hides images past the
    /// group's size. The sprite index is the rank plus 0, 32, 16 or 48 for suits 1 to 4, which
    /// reverses GetRealCardInt. For example, 213 gives 13+32 = 45.
    /// </summary>
    private void SetGroupSprite(Transform group, List<int> cards)
    {
        for (int i = 0; i < 5; i++)
        {
            if (i >= cards.Count)
            {
                group.Find("Image" + (i + 1)).gameObject.SetActive(false);
            }
            else
            {
                group.Find("Image" + (i + 1)).gameObject.SetActive(true);
                // Ranks 14 and 15 are written back into the group list as 1 and 2, so this call
                // also changes the stored group.
                if (cards[i] % 100 == 14 || cards[i] % 100 == 15)
                {
                    cards[i] -= 13;
                }

                switch (cards[i] / 100)
                {
                    case 1:
                        group.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(cards[i] % 100);
                        break;
                    case 2:
                        group.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(cards[i] % 100 + 32);
                        break;
                    case 3:
                        group.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(cards[i] % 100 + 16);
                        break;
                    case 4:
                        group.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(cards[i] % 100 + 48);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Redraws the hand slots from list, or from _originalCard when list is null. Every overlay is
    /// cleared, slots past the list are hidden, and the rest get their card's sprite by the same
    /// index rule as SetGroupSprite. It does not reactivate hidden slots; ShouldEnable(Transform)
    /// does that.
    /// </summary>
    public void ResetHandUI(List<int> list)
    {
        if (list == null)
        {
            list = _originalCard;
        }

        for (int i = 0; i < 6; i++)
        {
            SetCardBack(groupCard.Find((i + 1).ToString()).gameObject, false);
            SetCardBack(groupCardS.Find((i + 1).ToString()).gameObject, false);
        }

        for (int i = 0; i < 13; i++)
        {
            cardNormal.Find((i + 1).ToString() + "/back").gameObject.SetActive(false);
            cardNormalS.Find((i + 1).ToString() + "/back").gameObject.SetActive(false);
            if (i >= list.Count)
            {
                cardNormal.Find((i + 1).ToString()).gameObject.SetActive(false);
                cardNormalS.Find((i + 1).ToString()).gameObject.SetActive(false);
            }
            else
            {
                switch (list[i] / 100)
                {
                    case 1:
                        cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(list[i] % 100);
                        cardNormalS.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(list[i] % 100);
                        break;
                    case 2:
                        cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(list[i] % 100 + 32);
                        cardNormalS.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(list[i] % 100 + 32);
                        break;
                    case 3:
                        cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(list[i] % 100 + 16);
                        cardNormalS.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(list[i] % 100 + 16);
                        break;
                    case 4:
                        cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(list[i] % 100 + 48);
                        cardNormalS.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(list[i] % 100 + 48);
                        break;
                }
            }
        }

        // Ends by clearing the selection and, unless a hint search is cached, rebuilding
        // _originalCopy to match the new order.
        OnBackCardClick();
    }

    /// <summary>
    /// Clears the selection. Outside a cached search it rebuilds _originalCopy from _originalCard
    /// with ranks 1 and 2 raised by 13; for example, 302 becomes 315. While _screenCard is true the
    /// copy is kept, so the cached indices stay valid.
    /// </summary>
    public void OnBackCardClick()
    {
        cardIndex.Clear();
        if (_screenCard)
        {
            return;
        }

        _originalCopy.Clear();
        for (int i = 0; i < _originalCard.Count; i++)
        {
            _originalCopy.Add(_originalCard[i]);
        }

        for (int i = 0; i < _originalCopy.Count; i++)
        {
            if (_originalCopy[i] % 100 <= 2)
            {
                _originalCopy[i] += 13;
            }
        }
    }

    #endregion

    #region 组合卡组

    /// <summary>
    /// Makes a group from hand indices. All values are read first, because removing cards would
    /// shift the indices still to be read. Five-card groups are stored by raw rank, highest first,
    /// so an ace (1) sorts last. The group takes the lowest free key from 1 to 6, its cards leave
    /// _originalCard by value, and the hand is redrawn.
    /// </summary>
    private void AddCardGroup(List<int> list)
    {
        List<int> temp = new List<int>();
        for (int i = 0; i < list.Count; i++)
        {
            temp.Add(_originalCard[list[i]]);
        }

        if (temp.Count == 5)
        {
            for (int i = 0; i < temp.Count - 1; i++)
            {
                for (int j = 0; j < temp.Count - 1 - i; j++)
                {
                    if (temp[j] % 100 < temp[j + 1] % 100)
                    {
                        int value = temp[j];
                        temp[j] = temp[j + 1];
                        temp[j + 1] = value;
                    }
                }
            }

            for (int i = 0; i < temp.Count; i++)
            {
                Debug.Log("当前存入的组合卡组为" + temp[i]);
            }
        }

        for (int i = 1; i <= 6; i++)
        {
            if (!cardGroup.ContainsKey(i))
            {
                cardGroup.Add(i, temp);
                cardIndex.Clear();
                break;
            }
        }

        for (int i = 0; i < temp.Count; i++)
        {
            _originalCard.Remove(temp[i]);
        }

        ResetHandUI(_originalCard);
    }

    /// <summary>
    /// Selects group num and works out its kind, or deselects it when it is already selected. Any
    /// loose selection is dropped, since only one kind of selection is held at a time.
    /// </summary>
    public void ClickGroup(int num)
    {
        _type = SelectType.group;
        cardIndex.Clear();
        if (_groupIndex == 0 || _groupIndex != num)
        {
            CheakType(_type, num.ToString());
            _groupIndex = num;
        }
        else
        {
            _groupIndex = 0;
        }
    }

    /// <summary>
    /// Replaces the loose selection with the given indices into _originalCard and works out its
    /// kind.
    /// </summary>
    public void ClickCardAll(List<int> list)
    {
        cardIndex.Clear();
        _type = SelectType.normal;
        for (int i = 0; i < list.Count; i++)
        {
            cardIndex.Add(list[i]);
        }

        CheakType(_type);
    }

    /// <summary>
    /// 出牌后移除手牌
    /// </summary>
    public void ClickCard(int[] v)
    {
        bool boo = false;
        List<int> temp = new List<int>();
        //处理成数值存到数组中
        for (int i = 0; i < v.Length; i++)
        {
            temp.Add(GetRealCardInt(v[i]));
        }

        //如果组合卡组中有该元素的话   选择组合卡组
        if (cardGroup.Count > 0)
        {
            // A played card that is still inside a group is found by value. That group is broken
            // up first, so its cards are loose again and CheckEndF can remove them from
            // _originalCard.
            for (int i = 0; i < cardGroup.Count; i++)
            {
                for (int j = 0; j < cardGroup[i + 1].Count; j++)
                {
                    for (int z = 0; z < v.Length; z++)
                    {
                        if (temp[z] == cardGroup[i + 1][j])
                        {
                            _groupIndex = i + 1;
                            OnAnalysisGroupClick();
                            boo = true;
                            break;
                        }
                    }

                    if (boo)
                    {
                        break;
                    }
                }
            }
        }

        // All slots are lowered before the played cards are removed and the hand is redrawn.
        EnableAll();
        CheckEndF(temp);
    }

    /// <summary>
    /// Removes the played values from the loose hand and rebuilds _originalCopy with A and 2 as 14
    /// and 15, whatever the cache state. It then clears the selection and redraws the hand.
    /// </summary>
    private void CheckEndF(List<int> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            _originalCard.Remove(list[i]);
        }
        _originalCopy.Clear();
        for (int i = 0; i < _originalCard.Count; i++)
        {
            _originalCopy.Add(_originalCard[i]);
        }

        for (int i = 0; i < _originalCopy.Count; i++)
        {
            if (_originalCopy[i] % 100 <= 2)
            {
                _originalCopy[i] += 13;
            }
        }

        cardIndex.Clear();
        ResetHandUI(_originalCard);
    }

    /// <summary>
    /// Raises the card that must be played, given as suit*100+rank. If the card sits in a group,
    /// that whole group is raised and selected; otherwise its hand slot is raised and added to
    /// cardIndex. Calling again while a card is set lowers everything and clears the choice
    /// instead.
    /// </summary>
    public void SelectMustCard(int card)
    {
        if (_mustHCard != 0)
        {
            EnableAll();
            GroupCardDown();
            _mustHCard = 0;
            _groupIndex = 0;
            cardIndex.Clear();
            return;
        }

        _mustHCard = card;
        // Group keys run from 1 to Count, so this loop visits every group.
        for (int i = 1; i < cardGroup.Count + 1; i++)
        {
            for (int j = 0; j < cardGroup[i].Count; j++)
            {
                if (card == cardGroup[i][j])
                {
                    _groupIndex = i;
                    groupCard.Find(i.ToString()).localPosition = new Vector3(groupCard.Find(i.ToString()).localPosition.x, 34f, 0f);
                    groupCardS.Find(i.ToString()).localPosition = new Vector3(groupCardS.Find(i.ToString()).localPosition.x, 34f, 0f);
                    for (int k = 0; k < cardGroup[i].Count; k++)
                    {
                        groupCard.Find(i.ToString()).GetChild(k).Find("back").gameObject.SetActive(true);
                        groupCardS.Find(i.ToString()).GetChild(k).Find("back").gameObject.SetActive(true);
                    }

                    return;
                }
            }
        }

        for (int i = 0; i < _originalCard.Count; i++)
        {
            if (card == _originalCard[i])
            {
                cardIndex.Add(i);
                cardNormal.GetChild(i).localPosition = new Vector3(cardNormal.GetChild(i).localPosition.x, 34f, 0f);
                cardNormalS.GetChild(i).localPosition = new Vector3(cardNormalS.GetChild(i).localPosition.x, 34f, 0f);
                cardNormal.GetChild(i).Find("back").gameObject.SetActive(true);
                cardNormalS.GetChild(i).Find("back").gameObject.SetActive(true);
                return;
            }
        }
    }

    /// <summary>
    /// Returns the values of the current selection: the raised loose cards if there are any,
    /// otherwise the selected group's cards as a new list. It returns null when nothing is
    /// selected.
    /// </summary>
    public List<int> GetAcceptList()
    {
        List<int> temp = new List<int>();

        if (cardIndex.Count != 0)
        {
            foreach (int i in cardIndex)
            {
                temp.Add(_originalCard[i]);
            }

            return temp;
        }
        else if (_groupIndex == 0)
        {
            return null;
        }

        for (int i = 0; i < cardGroup[_groupIndex].Count; i++)
        {
            temp.Add(cardGroup[_groupIndex][i]);
        }
        if (temp.Count == 0)
        {
            return null;
        }
        return temp;
    }

    /// <summary>
    /// Adds a code for each kind found in each five-card group: 4 straight flush, 0 straight, 1
    /// flush, 2 full house, 3 four of a kind. A straight flush therefore adds 4, 0 and 1. Straight
    /// reorders the group by rank in place first, and the position checks in FullHouse and FourKind
    /// need rank order.
    /// </summary>
    public List<int> GetGroupTypes()
    {
        int cardType = -1;
        List<int> types = new List<int>();
        if (cardGroup.Count > 0)
        {
            for (int i = 1; i <= cardGroup.Count; i++)
            {
                if (cardGroup[i].Count == 5)
                {
                    if (Straight(cardGroup[i]) && Flush(cardGroup[i]))
                    {
                        cardType = 4;
                        types.Add(cardType);
                    }

                    if (Straight(cardGroup[i]))
                    {
                        cardType = 0;
                        types.Add(cardType);
                    }

                    if (Flush(cardGroup[i]))
                    {
                        cardType = 1;
                        types.Add(cardType);
                    }

                    if (FullHouse(cardGroup[i]))
                    {
                        cardType = 2;
                        types.Add(cardType);
                    }

                    if (FourKind(cardGroup[i]))
                    {
                        cardType = 3;
                        types.Add(cardType);
                    }
                }
            }
        }

        return types;
    }

    #endregion

    #region 牌型判断

    /// <summary>
    /// 判断选中的牌型  刷新组合按钮
    /// </summary>
    private void CheakType(SelectType type, string btnName = null)
    {
        // Builds temp from the selection and sets the button face. It then works out handCType;
        // the last kind that matches wins, and straight plus flush becomes SFlush. Two to five
        // cards that match no kind, such as four cards, leave handCType at zero.
        List<int> temp = new List<int>();
        groupBtn.gameObject.SetActive(false);
        groupBtnS.gameObject.SetActive(false);
        if (type == SelectType.normal)
        {
            groupBtn.transform.Find("Image").GetComponent<Image>().sprite = img[0];
            groupBtn.transform.Find("Text").GetComponent<Text>().text = "GROUP";
            groupBtnS.transform.Find("Image").GetComponent<Image>().sprite = img[0];
            groupBtnS.transform.Find("Text").GetComponent<Text>().text = "GROUP";
            // cardIndex is put in descending index order, so temp lists the highest slot first.
            if (cardIndex.Count >= 2)
            {
                cardIndex.Sort(SortDescending);
            }

            for (int i = 0; i < cardIndex.Count; i++)
            {
                Debug.Log("当前点击起来的数为" + cardIndex[i] + "转换后为" + _originalCard[cardIndex[i]]);
                temp.Add(_originalCard[cardIndex[i]]);
            }
        }
        else
        {
            groupBtn.transform.Find("Image").GetComponent<Image>().sprite = img[1];
            groupBtn.transform.Find("Text").GetComponent<Text>().text = "UNGROUP";
            groupBtnS.transform.Find("Image").GetComponent<Image>().sprite = img[1];
            groupBtnS.transform.Find("Text").GetComponent<Text>().text = "UNGROUP";
            // The group key is the last character of the slot name, so keys must be single digits.
            int index = int.Parse(btnName.Substring(btnName.Length - 1, 1));
            for (int i = 0; i < cardGroup[index].Count; i++)
            {
                temp.Add(cardGroup[index][i]);
            }
        }

        bool isflush = false;
        bool isstraight = false;
        handCType = np.zero;
        // With two or more cards, any recognised pair, triple or five-card kind shows the button.
        // Straight runs before FourKind and FullHouse and sorts temp by rank in place, which their
        // position checks need.
        if (temp.Count >= 2)
        {
            //判断是否可组合按钮
            if (IsPair(temp))
            {
                groupBtn.gameObject.SetActive(true);
                groupBtnS.gameObject.SetActive(true);
                Debug.Log("是对子");
            }

            if (Triple(temp))
            {
                groupBtn.gameObject.SetActive(true);
                groupBtnS.gameObject.SetActive(true);
                Debug.Log("是三条");
            }

            if (Straight(temp))
            {
                handCType = np.straight;
                groupBtn.gameObject.SetActive(true);
                groupBtnS.gameObject.SetActive(true);
                isstraight = true;
                Debug.Log("是顺子");
            }

            if (Flush(temp))
            {
                handCType = np.flush;
                groupBtn.gameObject.SetActive(true);
                groupBtnS.gameObject.SetActive(true);
                isflush = true;
                Debug.Log("是同花");
            }

            if (isflush && isstraight)
            {
                handCType = np.SFlush;
                groupBtn.gameObject.SetActive(true);
                groupBtnS.gameObject.SetActive(true);
                Debug.Log("是同花顺");
            }

            if (FourKind(temp))
            {
                handCType = np.fourKind;
                groupBtn.gameObject.SetActive(true);
                groupBtnS.gameObject.SetActive(true);
                Debug.Log("是四带一");
            }

            if (FullHouse(temp))
            {
                handCType = np.fullHouse;
                groupBtn.gameObject.SetActive(true);
                groupBtnS.gameObject.SetActive(true);
                Debug.Log("是三代二");
            }
        }
        else if (temp.Count == 1)
        {
            // A single card counts as a play but leaves the button hidden, so it cannot be
            // grouped.
            handCType = np.single;
        }
        else
        {
            // No cards means nothing is selected.
            Debug.Log("什么牌型都不是");
            handCType = np.zero;
        }
    }

    /// <summary>
    /// 点击按钮是对子
    /// </summary>
    /// <returns></returns>
    private bool IsPair(List<int> a)
    {
        // True for exactly two cards of equal rank; it also records pair in handCType.
        if (a.Count == 2 && a[0] % 100 == a[1] % 100)
        {
            handCType = np.pair;
            Debug.Log("是对子");
            return true;
        }

        return false;
    }

    /// <summary>
    /// 点击按钮是三条
    /// </summary>
    /// <returns></returns>
    private bool Triple(List<int> a)
    {
        // True for exactly three cards of one rank.
        if (a.Count == 3 && a[0] % 100 == a[1] % 100 && a[2] % 100 == a[1] % 100)
        {
            handCType = np.triple;
            Debug.Log("是三条");
            return true;
        }

        return false;
    }

    /// <summary>
    /// 顺子
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    private bool Straight(List<int> a)
    {
        // Only five cards can form a straight.
        if (a.Count != 5)
        {
            return false;
        }
        // Sorts the caller's list in place, ascending by rank only.
        a.Sort(SortAscending);
        Debug.Log("排序后的数组为 ：" + a[0] + a[1] + a[2] + a[3] + a[4]);
        // When both an A and a K are present, the ace moves to the end as rank 14, so
        // [1,10,11,12,13] becomes [10,11,12,13,14] and passes. A-2-3-4-5 stays [1..5] and also
        // passes. J-Q-K-A-2 becomes [2,11,12,13,14] and fails.
        if (a[0] % 100 == 1 && a[4] % 100 == 13)
        {
            int temp = a[0] + 13;
            for (int i = 0; i < 4; i++)
            {
                a[i] = a[i + 1];
            }

            a[4] = temp;
        }

        Debug.Log("如果是10JQKA ：" + a[0] + a[1] + a[2] + a[3] + a[4]);
        // Each gap between neighbours must be exactly 1.
        if (Math.Abs(a[4] % 100 - a[3] % 100) == Math.Abs(a[3] % 100 - a[2] % 100) &&
            Math.Abs(a[3] % 100 - a[2] % 100) == Math.Abs(a[2] % 100 - a[1] % 100) &&
            Math.Abs(a[2] % 100 - a[1] % 100) == Math.Abs(a[1] % 100 - a[0] % 100) &&
            Math.Abs(a[1] % 100 - a[0] % 100) == 1)
        {
            // On both paths the ace is written back as rank 1. The list keeps the same cards but
            // stays in its new order.
            StraightChange(a);
            return true;
        }

        StraightChange(a);

        return false;
    }

    /// <summary>
    /// Undoes the ace promotion: any of the five ranks above 13 drops by 13.
    /// </summary>
    private void StraightChange(List<int> a)
    {
        for (int i = 0; i < 5; i++)
        {
            if (a[i] % 100 > 13)
            {
                a[i] -= 13;
            }
        }
    }

    /// <summary>
    /// 判断是否是同花
    /// </summary>
    /// <returns></returns>
    private bool Flush(List<int> a)
    {
        // True for five cards that all share one suit (value / 100). Any other count gives false.
        bool isFlush = false;
        if (a.Count == 5)
        {
            for (int i = 0; i < 4; i++)
            {
                if (a[i] / 100 == a[i + 1] / 100)
                {
                    isFlush = true;
                }
                else
                {
                    isFlush = false;
                    break;
                }
            }
        }

        return isFlush;
    }

    /// <summary>
    /// Expects the five cards ordered by rank. True when the first three and the last two match, as
    /// in [3,3,3,9,9], or the first two and the last three, as in [4,4,9,9,9].
    /// </summary>
    private bool FullHouse(List<int> a)
    {
        if (a.Count != 5)
        {
            return false;
        }

        Debug.Log("当前是否是三代二 ：" + a[0] + a[1] + a[2] + a[3] + a[4]);
        if (a[2] % 100 == a[0] % 100)
        {
            if (a[2] % 100 == a[1] % 100 && a[3] % 100 == a[4] % 100)
            {
                Debug.Log("是三代二");
                return true;
            }
        }
        else if (a[2] % 100 == a[4] % 100 && a[2] % 100 == a[3] % 100 && a[1] % 100 == a[0] % 100)
        {
            Debug.Log("是三代二");
            return true;
        }

        return false;
    }

    /// <summary>
    /// Expects rank order. True when four equal cards sit at the front, as in [5,5,5,5,8], or at
    /// the back, as in [4,8,8,8,8].
    /// </summary>
    private bool FourKind(List<int> a)
    {
        if (a.Count != 5)
        {
            return false;
        }

        if (a[0] % 100 == a[2] % 100)
        {
            if (a[0] % 100 == a[1] % 100 && a[2] % 100 == a[3] % 100)
            {
                Debug.Log("四带一");
                return true;
            }
        }
        else if (a[4] % 100 == a[2] % 100 && a[4] % 100 == a[3] % 100 && a[1] % 100 == a[2] % 100)
        {
            Debug.Log("四带一");
            return true;
        }

        return false;
    }

    #endregion

    #region 上家比较

    /// <summary>
    /// 获取上家出牌中用于比较的值
    /// </summary>
    private void GetLastMax(np type, List<int> handList, ref int lastMax)
    {
        // There is nothing to compare when no cards were played and no value was set.
        if (lastMax == 0 && handList.Count == 0)
        {
            return;
        }

        // Picks the deciding card from the sorted _acceptCard. For a play of 1 to 4 cards it is
        // the last card. For a full house or four of a kind it is index 2, which is always part of
        // the triple or quad in rank order; [4,4,9,9,9] gives 9. For other five-card plays it is
        // the fifth card.
        if (handList.Count < 5)
        {
            lastMax = _acceptCard[_acceptCard.Count - 1];
        }
        else if (type == np.fullHouse || type == np.fourKind)
        {
            lastMax = _acceptCard[_acceptCard.Count - 3];
        }
        else
        {
            lastMax = _acceptCard[4];
        }

        // A and 2 are raised to 14 and 15 so they compare in Big Two order. For example, a pair
        // [202, 402] gives 402+13 = 415.
        if (lastMax % 100 == 1 || lastMax % 100 == 2)
        {
            lastMax = lastMax + 13;
        }
    }

    /// <summary>
    /// 检查选中的牌能否大于上家
    /// </summary>
    public void CheckCanOut(np lastType, List<int> lastCards, int mustCard = 0)
    {
        // Judges the raised loose cards, or else the selected group, against the previous play and
        // stores the answer in isOutOfLastCard. An empty selection leaves it false.
        int lastMax = 0;
        _acceptCard.Clear();
        isOutOfLastCard = false;
        List<int> hand = new List<int>();
        if (cardIndex.Count > 0)
        {
            for (int i = 0; i < cardIndex.Count; i++)
            {
                hand.Add(_originalCard[cardIndex[i]]);
            }
        }
        else if (_groupIndex != 0)
        {
            // A copy, so the sorting below leaves the stored group untouched.
            hand = new List<int>(cardGroup[_groupIndex]);
        }

        if (hand.Count == 0)
        {
            return;
        }

        // With a required card, the selection must contain it. Containing it already sets the flag
        // to true. Later branches only set it to true, so it stays true unless handCType is zero.
        if (mustCard > 0)
        {
            for (int i = 0; i < hand.Count; i++)
            {
                if (mustCard == hand[i])
                {
                    isOutOfLastCard = true;
                    break;
                }

                if (i == hand.Count - 1)
                {
                    Debug.Log("当前必须包含" + mustCard);
                    return;
                }
            }
        }

        if (lastCards.Count > 0)
        {
            for (int i = 0; i < lastCards.Count; i++)
            {
                _acceptCard.Add(GetRealCardInt(lastCards[i]));
            }

            // Sort reorders _acceptCard in place and, for five cards, may raise its aces to 14.
            _acceptCard = Sort(_acceptCard, lastType);
            Debug.Log("当前上家出的牌最大1的数为" + _acceptCard[_acceptCard.Count - 1]);
            GetLastMax(lastType, lastCards, ref lastMax);
            Debug.Log("当前上家出的牌最大2的数为" + lastMax);
        }

        // A selection with no recognised kind is refused, except that a lone required card is
        // accepted as a single.
        if (handCType == np.zero)
        {
            if (mustCard > 0 && hand.Count == 1)
            {
                handCType = np.single;
            }
            else
            {
                isOutOfLastCard = false;
            }

            return;
        }

        // Five-card plays: the same kind compares by the deciding card, and a kind later in the
        // declared order of Big2CardType wins outright.
        if (lastCards.Count == 5)
        {
            // Sort raises aces to 14 for five cards. SortByValueDescending then moves higher ranks
            // ahead.
            hand = Sort(hand, handCType);
            hand.Sort(SortByValueDescending);
            if (handCType == lastType)
            {
                switch (lastType)
                {
                    case np.fullHouse:
                    case np.fourKind:
                        // For full houses and four of a kinds, hand[2] gives the rank of the
                        // triple or quad, with 2 counting as 15 and A as 14.
                        if (lastMax % 100 < (hand[2] % 100 == 2 ? 15 : hand[2] % 100 == 1 ? 14 : hand[2] % 100))
                        {
                            isOutOfLastCard = true;
                        }
                        break;
                    case np.straight:
                    case np.flush:
                    case np.SFlush:
                        Debug.Log("当前我的最大值为：" + hand[0]);
                        // Straights and flushes win on the top card's rank, or on suit when the
                        // ranks are equal.
                        if (lastMax % 100 < hand[0] % 100)
                        {
                            isOutOfLastCard = true;
                        }
                        else if (lastMax % 100 == hand[0] % 100 && lastMax / 100 < hand[0] / 100)
                        {
                            isOutOfLastCard = true;
                        }
                        break;
                }
            }
            else if (handCType > lastType)
            {
                isOutOfLastCard = true;
            }
        }
        else if (handCType == lastType)
        {
            // Plays of 1 to 4 cards: hand[0] is compared with the deciding card, rank first (A as
            // 14, 2 as 15), then suit. For example, lastMax 413 against hand [102] gives 13 < 15,
            // so the hand may be played.
            if (lastMax % 100 < (hand[0] % 100 == 2 ? 15 : hand[0] % 100 == 1 ? 14 : hand[0] % 100))
            {
                isOutOfLastCard = true;
            }
            else if (lastMax % 100 == (hand[0] % 100 == 2 ? 15 : hand[0] % 100 == 1 ? 14 : hand[0] % 100) && lastMax / 100 < hand[0] / 100)
            {
                isOutOfLastCard = true;
            }
        }
        else if (lastType == np.zero && handCType != np.zero)
        {
            // With no previous play (lastType zero), any selection with a recognised kind may
            // lead.
            isOutOfLastCard = true;
        }
    }

    /// <summary>
    /// 寻找能大于上家的牌
    /// </summary>
    public void CheakSort(np type, List<int> handList, np cHand = np.zero, bool getmt = false)
    {
        // maxNumbers becomes the deciding card of the previous play, or stays 0 when there was
        // none.
        int maxNumbers = 0;
        _acceptCard.Clear();
        if (handList.Count != 0)
        {
            for (int i = 0; i < handList.Count; i++)
            {
                _acceptCard.Add(GetRealCardInt(handList[i]));
            }

            _acceptCard = Sort(_acceptCard, type);
            Debug.Log("当前上家出的牌最大的数为.." + _acceptCard[_acceptCard.Count - 1]);
            if (_acceptCard.Count == 5)
            {
                Debug.Log("修改后上家的牌为：" + _acceptCard[0] + _acceptCard[1] + _acceptCard[2] + _acceptCard[3] + _acceptCard[4]);
            }

            GetLastMax(type, handList, ref maxNumbers);
            Debug.Log("当前上家最大的数为.." + maxNumbers);
        }

        // In probe mode (getmt) the raised cards are left as they are. Otherwise everything is
        // lowered before the next hint is raised.
        if (getmt == false)
        {
            EnableAll();
        }

        // Cached candidates are reused only while the same play is being answered. A new type or a
        // new deciding card drops them.
        if (!_screenCard || _pType != type || _lastNum != maxNumbers)
        {
            Debug.Log("进入状态重置");
            OnAnalysisReset();
            _pType = type;
        }

        _lastNum = maxNumbers;
        Debug.Log("当前牌组类型为  " + type + "   当前getMt为" + getmt);
        // With nothing to beat, it reports that a play exists and stops, leaving _screenCard
        // unset.
        if (type == np.zero)
        {
            MThanL = true;
            return;
        }

        // Each case first builds or advances a candidate list, then raises the current candidate.
        // When the loose candidates run out, it walks the groups from _start. Repeated calls
        // therefore cycle through loose candidates, then groups, then start over.
        switch (type)
        {
            case np.single:
                SingleSearching(maxNumbers);
                Single(getmt);
                break;
            case np.pair:
                PairSearching(maxNumbers);
                Pair(maxNumbers, getmt);
                break;
            case np.triple:
                TripleSearching(maxNumbers);
                ThreeCardsMatching(maxNumbers, getmt);
                break;
            case np.fullHouse:
                // When cHand ranks below the kind being searched, every hand of this kind
                // qualifies, so the threshold becomes 0. The other five-card kinds below follow
                // the same rule.
                if (cHand < np.fullHouse)
                {
                    maxNumbers = 0;
                }

                FullHouseSearching(maxNumbers);
                FullHouse(maxNumbers, getmt, cHand);
                break;
            case np.fourKind:
                if (cHand < np.fourKind)
                {
                    maxNumbers = 0;
                }

                FourKindSearching(maxNumbers);
                FourKind(maxNumbers, getmt, cHand);
                break;
            case np.straight:
                FiveSearching(maxNumbers);
                StraightSearching(maxNumbers, getmt, cHand);
                break;
            case np.flush:
                if (cHand < np.flush)
                {
                    maxNumbers = 0;
                }

                FlushSearching(maxNumbers);
                CheckFlush(maxNumbers, getmt, cHand);
                break;
            case np.SFlush:
                if (cHand < np.SFlush)
                {
                    maxNumbers = 0;
                }

                SFlushSearching(maxNumbers);
                SFlush(maxNumbers, getmt, cHand);
                break;
        }

        // Marks the caches as built for this play, so the next call steps through them instead of
        // rebuilding.
        _screenCard = true;
    }

    /// <summary>
    /// Rebuilds the candidates with no threshold and reports whether the loose hand holds at least
    /// one hand of the coded kind: 4 straight, 5 flush, 6 full house, 7 four of a kind, 8 straight
    /// flush. Any other code returns false, because the five-card map is empty after the reset.
    /// </summary>
    public bool end(int Type)
    {
        OnAnalysisReset();
        switch (Type)
        {
            case 4:
                FiveSearching(0);
                break;
            case 5:
                FlushSearching(0);
                break;
            case 6:
                FullHouseSearching(0);
                break;
            case 7:
                FourKindSearching(0);
                break;
            case 8:
                Debug.Log("进入同花顺判断");
                SFlushSearching(0);
                Debug.Log("当前有多少个同花顺" + _lastCardType.Count);
                if (_lastCardType.Count > 0)
                {
                    return true;
                }
                return false;
        }
        if (_fiveCardType.Count > 0)
        {
            Debug.Log("Type为" + Type);
            return true;
        }
        return false;
    }

    #endregion

    #region 单张

    /// <summary>
    /// Moves _index to the next loose card that beats lastmax: the same rank with a higher suit, or
    /// a higher rank, with A and 2 counting as 14 and 15. For example, lastmax 313 is beaten by 413
    /// or by any ace. Passing the end sets _index to -1, and the call after that starts again from
    /// the first card.
    /// </summary>
    private void SingleSearching(int lastmax)
    {
        if (_index != -1)
        {
            _index++;
            if (_index >= _originalCopy.Count)
            {
                _index = -1;
                return;
            }
        }


        for (int j = _index == -1 ? 0 : _index; j < _originalCopy.Count; j++)
        {
            if (_originalCopy[j] % 100 == lastmax % 100 &&
                _originalCopy[j] / 100 > lastmax / 100)
            {
                _index = j;
                return;
            }

            if (_originalCopy[j] % 100 > lastmax % 100)
            {
                _index = j;
                return;
            }
        }
    }

    /// <summary>
    /// Raises the card that was found and selects it as a single. In probe mode it only sets
    /// MThanL. Groups are not searched for singles.
    /// </summary>
    private void Single(bool getMt)
    {
        if (_index != -1)
        {
            if (getMt == true)
            {
                MThanL = true;
                return;
            }

            cardIndex.Add(_index);
            cardNormal.GetChild(_index).localPosition =
                new Vector3(cardNormal.GetChild(_index).localPosition.x, 34f, 0f);
            groupBtn.gameObject.SetActive(false);
            cardNormalS.GetChild(_index).localPosition=new Vector3(cardNormalS.GetChild(_index).localPosition.x,34f,0f);
            groupBtnS.gameObject.SetActive(false);
            handCType = np.single;
        }
    }

    #endregion

    #region 对子

    /// <summary>
    /// 筛选手牌对子
    /// </summary>
    private void PairSearching(int lastMax)
    {
        // On a repeat call the cursor steps to the next cached pair. Stepping past the last one
        // sets -1, so Pair turns to the groups.
        if (_index > -1)
        {
            _index++;
            if (_index >= _lastCardType.Count)
            {
                _index = -1;
                return;
            }
        }

        Debug.Log("index" + _index);
        // Cached pairs are kept while _screenCard holds. The value -2, left by Pair after the
        // groups ran out, restarts at the first pair.
        if (_screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            if (_index == -2)
            {
                _index = 0;
            }

            return;
        }

        // Scans neighbouring cards of _originalCopy, with next one past i, and needs equal ranks
        // to sit together. A pair of lastMax's rank counts only when its second card has a higher
        // suit; a higher rank always counts. For example, ranks [5,5,9,9] against a pair of 6s
        // record only indices (2,3).
        int next = 1;
        for (int i = 0; i < _originalCopy.Count - 1; i++)
        {
            if (next >= _originalCopy.Count)
            {
                next = _originalCopy.Count - 1;
            }

            if (_originalCopy[i] % 100 == _originalCopy[next] % 100 && _originalCopy[next] % 100 == lastMax % 100)
            {
                if (_originalCopy[next] / 100 > lastMax / 100)
                {
                    List<int> temp = new List<int>();
                    _index++;
                    _lastCardType.Add(_index, temp);
                    _lastCardType[_index].Add(i);
                    _lastCardType[_index].Add(next);
                }
            }
            else if (_originalCopy[i] % 100 == _originalCopy[next] % 100 && _originalCopy[next] % 100 > lastMax % 100)
            {
                List<int> temp = new List<int>();
                _index++;
                _lastCardType.Add(_index, temp);
                _lastCardType[_index].Add(i);
                _lastCardType[_index].Add(next);
                if (next + 1 >= _originalCopy.Count)
                {
                    break;
                }

                // If the card after next has the same rank, i is held so it also pairs with that
                // card; otherwise i jumps to next.
                if (_originalCopy[i] % 100 == _originalCopy[next + 1] % 100)
                {
                    i--;
                }
                else
                {
                    i = next - 1;
                }
            }

            next++;
        }

        // The cursor starts at the first pair even when none were found; Pair checks the count
        // before using it.
        _index = 0;
        Debug.Log(_lastCardType.Count);
    }

    /// <summary>
    /// Raises the current loose pair and works out its kind, or only probes. Without loose pairs,
    /// it walks the groups from _start and picks the first two-card group that beats lastNumbers,
    /// with A and 2 promoted; group [101, 201] gives (101+13) % 100 = 14. When no group is left, it
    /// hides the button and sets _start = 1 and _index = -2 to prepare a restart.
    /// </summary>
    private void Pair(int lastNumbers, bool getMt)
    {
        if (_lastCardType.Count > 0 && _index != -1)
        {
            if (getMt == true)
            {
                MThanL = true;
                return;
            }

            //原始手牌有对子 并且大于上家
            cardNormal.GetChild(_lastCardType[_index][0]).localPosition =
                new Vector3(cardNormal.GetChild(_lastCardType[_index][0]).localPosition.x, 34f, 0f);
            cardNormal.GetChild(_lastCardType[_index][1]).localPosition =
                new Vector3(cardNormal.GetChild(_lastCardType[_index][1]).localPosition.x, 34f, 0f);

            cardNormalS.GetChild(_lastCardType[_index][0]).localPosition=new Vector3(cardNormalS.GetChild(_lastCardType[_index][0]).localPosition.x,34f,0f);
            cardNormalS.GetChild(_lastCardType[_index][1]).localPosition=new Vector3(cardNormalS.GetChild(_lastCardType[_index][1]).localPosition.x,34f,0f);

            cardIndex.Add(_lastCardType[_index][0]);
            cardIndex.Add(_lastCardType[_index][1]);
            _type = SelectType.normal;
            Debug.Log("点击对子++++++++++++");
            CheakType(_type);

        }
        else if (cardGroup.Count > 0 && _start > -1)
        {
            //组合手牌
            for (int i = _start; i <= cardGroup.Count; i++)
            {
                if (cardGroup[i].Count == 2 && cardGroup[i][0] % 100 == lastNumbers % 100 &&
                    cardGroup[i][0] / 100 > lastNumbers / 100)
                {
                    if (getMt == true)
                    {
                        MThanL = true;
                        return;
                    }
                    // OnCardNormalClick must run before ClickGroup, because it compares against
                    // the old _groupIndex that ClickGroup replaces.
                    OnCardNormalClick(groupCard.Find(i.ToString()).gameObject);
                    ClickGroup(i);
                    // The next call continues after this group; _start becomes -1 once the last
                    // group has been used.
                    _start = i + 1;
                    if (_start > cardGroup.Count)
                    {
                        _start = -1;
                    }

                    break;
                }
                else if (cardGroup[i].Count == 2)
                {
                    int value = cardGroup[i][0] % 100 == 1 || cardGroup[i][0] % 100 == 2
                        ? (cardGroup[i][0] + 13) % 100
                        : cardGroup[i][0] % 100;
                    if (value > lastNumbers % 100)
                    {
                        if (getMt == true)
                        {
                            MThanL = true;
                            return;
                        }
                        OnCardNormalClick(groupCard.Find(i.ToString()).gameObject);
                        ClickGroup(i);
                        _start = i + 1;
                        if (_start > cardGroup.Count)
                        {
                            _start = -1;
                        }

                        break;
                    }
                }

                if (i >= cardGroup.Count)
                {
                    Debug.Log("进入pair隐藏组合按钮了");
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    _start = 1;
                    _index = -2;
                    _groupIndex = 0;
                }
            }
        }
        else
        {
            Debug.Log("进入pair隐藏组合按钮了");
            groupBtn.gameObject.SetActive(false);
            groupBtnS.gameObject.SetActive(false);
            _start = 1;
            _index = -2;
            _groupIndex = 0;
        }

        Debug.Log("index++++++++++" + _index + _start);
    }

    //列出能出对子的集合
    private void PairScreen(int start, int end)
    {
        // Lists pairs for full houses: the first card of each run of equal ranks paired with every
        // later card in that run, with no threshold. Ranks [4,4,4,7,7] give (0,1), (0,2) and
        // (3,4). Equal ranks must sit together, and the scan ends with _index at -1.
        if (end >= _originalCopy.Count)
        {
            _index = -1;
            return;
        }

        if (_originalCopy[start] % 100 == _originalCopy[end] % 100)
        {
            List<int> temp = new List<int>();
            _index++;
            _fairType.Add(_index, temp);
            _fairType[_index].Add(start);
            _fairType[_index].Add(end);
        }
        else
        {
            start = end;
        }

        PairScreen(start, end + 1);
    }

    #endregion

    #region 3张 三带二

    /// <summary>
    /// Follows the same cursor and cache rules as PairSearching, for triples.
    /// </summary>
    private void TripleSearching(int lastMax)
    {
        if (_index > -1)
        {
            _index++;
            if (_index >= _lastCardType.Count)
            {
                _index = -1;
                return;
            }
        }

        Debug.Log("index" + _index);
        if (_screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            if (_index == -2)
            {
                _index = 0;
            }

            return;
        }

        // ThreeScreen keeps only triples whose rank is above lastMax's rank.
        ThreeScreen(0, 1, lastMax);
        _index = 0;
        Debug.Log(_lastCardType.Count);
    }

    /// <summary>
    /// 三张筛选
    /// </summary>
    private void ThreeScreen(int start, int end, int lastNum)
    {
        // Walks _originalCopy recursively, counting in _start2 the current run of equal ranks
        // above lastNum. From the third card on, it records (start, start+1, end), so ranks
        // [6,6,6,6] above 5 give (0,1,2) and (0,1,3). At the end it sets _start2 back to 1 and
        // _index to -1.
        if (end >= _originalCopy.Count)
        {
            _start2 = 1;
            _index = -1;
            return;
        }

        if (_originalCopy[start] % 100 == _originalCopy[end] % 100 && _originalCopy[end] % 100 > lastNum % 100)
        {
            _start2++;
            if (_start2 >= 3)
            {
                List<int> temp = new List<int>();
                _index++;
                _lastCardType.Add(_index, temp);
                _lastCardType[_index].Add(start);
                _lastCardType[_index].Add(start + 1);
                _lastCardType[_index].Add(end);
            }
        }
        else
        {
            _start2 = 1;
            start = end;
        }

        ThreeScreen(start, end + 1, lastNum);
    }

    /// <summary>
    /// Raises the current loose triple. Failing that, it picks the next three-card group whose
    /// rank, with A and 2 promoted, beats lastMax. Failing both, it prepares a restart the same way
    /// Pair does.
    /// </summary>
    private void ThreeCardsMatching(int lastMax, bool getMt)
    {
        if (_lastCardType.Count > 0 && _index != -1)
        {
            if (getMt == true)
            {
                MThanL = true;
                return;
            }

            for (int i = 0; i < 3; i++)
            {
                cardIndex.Add(_lastCardType[_index][i]);
                cardNormal.GetChild(_lastCardType[_index][i]).localPosition =
                    new Vector3(cardNormal.GetChild(_lastCardType[_index][i]).localPosition.x, 34f, 0f);
                cardNormalS.GetChild(_lastCardType[_index][i]).localPosition=new Vector3(cardNormalS.GetChild(_lastCardType[_index][i]).localPosition.x,34f,0f);
            }

            _type = SelectType.normal;
            CheakType(_type);
        }
        else if (cardGroup.Count > 0 && _start > -1)
        {
            //组合手牌
            for (int i = _start; i <= cardGroup.Count; i++)
            {
                if (cardGroup[i].Count == 3)
                {
                    if ((cardGroup[i][0] % 100 == 1 || cardGroup[i][0] % 100 == 2
                            ? (cardGroup[i][0] + 13) % 100
                            : cardGroup[i][0] % 100) > lastMax % 100)
                    {
                        if (getMt == true)
                        {
                            MThanL = true;
                            return;
                        }

                        OnCardNormalClick(groupCard.Find(i.ToString()).gameObject);
                        ClickGroup(i);
                        _start = i + 1;
                        if (_start > cardGroup.Count)
                        {
                            _start = -1;
                        }

                        break;
                    }
                }

                //判断是否是最后一个数
                if (i >= cardGroup.Count)
                {
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    _start = 1;
                    _index = -2;
                    _groupIndex = 0;
                }
            }
        }
        else
        {
            groupBtn.gameObject.SetActive(false);
            groupBtnS.gameObject.SetActive(false);
            _start = 1;
            _index = -2;
            _groupIndex = 0;
        }

        Debug.Log("index++++++++++" + _index + _start);
    }

    #endregion

    #region 葫芦

    /// <summary>
    /// Steps through _fiveCardType with the same cursor and caching rules as PairSearching.
    /// </summary>
    private void FullHouseSearching(int lastMax)
    {
        if (_index > -1)
        {
            _index++;
            if (_index >= _fiveCardType.Count)
            {
                _index = -1;
                return;
            }
        }

        if (_screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            if (_index == -2)
            {
                _index = 0;
            }

            return;
        }

        // ThreeScreen leaves _index at -1, so PairScreen's keys start at 0, and PairScreen does
        // the same for the combined keys. Each triple is joined with every pair whose first card
        // differs from the triple's first card. Ranks [4,4,8,8,8] against 5 give triple (2,3,4)
        // and pairs (0,1), (2,3), (2,4), so only (2,3,4,0,1) is kept.
        ThreeScreen(0, 1, lastMax);
        PairScreen(0, 1);
        for (int i = 0; i < _lastCardType.Count; i++)
        {
            for (int j = 0; j < _fairType.Count; j++)
            {
                if (_lastCardType[i][0] != _fairType[j][0])
                {
                    List<int> temp = new List<int>();
                    _index++;
                    _fiveCardType.Add(_index, temp);
                    _fiveCardType[_index].Add(_lastCardType[i][0]);
                    _fiveCardType[_index].Add(_lastCardType[i][1]);
                    _fiveCardType[_index].Add(_lastCardType[i][2]);
                    _fiveCardType[_index].Add(_fairType[j][0]);
                    _fiveCardType[_index].Add(_fairType[j][1]);
                }
            }
        }

        _index = 0;
    }

    /// <summary>
    /// Raises the current loose full house or probes. In probe mode a group full house answers at
    /// once when type (CheakSort's cHand) differs: a lower type sets MThanL, and a higher one
    /// returns without setting it. Otherwise a group wins when its card at index 2, part of the
    /// triple, beats lastmax. Running out of groups sets isClickBth.
    /// </summary>
    private void FullHouse(int lastmax, bool getMt, np type)
    {
        if (_fiveCardType.Count > 0 && _index != -1)
        {
            if (getMt == true)
            {
                MThanL = true;
                return;
            }

            for (int i = 0; i < 5; i++)
            {
                cardIndex.Add(_fiveCardType[_index][i]);
                cardNormal.GetChild(_fiveCardType[_index][i]).localPosition =
                    new Vector3(cardNormal.GetChild(_fiveCardType[_index][i]).localPosition.x, 34f, 0f);
                cardNormalS.GetChild(_fiveCardType[_index][i]).localPosition=new Vector3(cardNormalS.GetChild(_fiveCardType[_index][i]).localPosition.x,34f,0f);
            }

            _type = SelectType.normal;
            CheakType(_type);
        }
        else if (cardGroup.Count > 0 && _start > -1)
        {
            //组合卡组
            //手动点击筛选后从start开始找
            for (int i = _start; i <= cardGroup.Count; i++)
            {
                if (getMt == true && FullHouse(cardGroup[i]))
                {
                    if (type > np.fullHouse)
                    {
                        Debug.Log("上家的牌型 大于 三代二");
                        return;
                    }
                    else if (type < np.fullHouse)
                    {
                        MThanL = true;
                        Debug.Log("上家的牌型 小于 三代二");
                        return;
                    }
                }

                if (FullHouse(cardGroup[i]))
                {
                    int value = cardGroup[i][2] % 100 == 1 || cardGroup[i][2] % 100 == 2
                        ? (cardGroup[i][2] + 13) % 100
                        : cardGroup[i][2] % 100;
                    if (value > lastmax % 100)
                    {
                        if (getMt == true)
                        {
                            MThanL = true;
                            Debug.Log("组合卡组 三代二 能大于上家");
                            return;
                        }

                        OnCardNormalClick(groupCard.Find(i.ToString()).gameObject);
                        ClickGroup(i);
                        _start = i + 1;
                        if (_start > cardGroup.Count)
                        {
                            _start = -1;
                        }

                        break;
                    }
                }

                if (i >= cardGroup.Count)
                {
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    isClickBth = true;
                    _start = 1;
                    _index = -2;
                }
            }
        }
        else
        {
            groupBtn.gameObject.SetActive(false);
            groupBtnS.gameObject.SetActive(false);
            isClickBth = true;
            _start = 1;
            _index = -2;
            _groupIndex = 0;
        }

        Debug.Log("index++++++++++" + _index + _start);
    }

    #endregion

    #region 四带一

    /// <summary>
    /// Steps through _fiveCardType with the same cursor and caching rules as PairSearching.
    /// </summary>
    private void FourKindSearching(int lastMax)
    {
        if (_index > -1)
        {
            _index++;
            if (_index >= _fiveCardType.Count)
            {
                _index = -1;
                return;
            }
        }

        if (_screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            if (_index == -2)
            {
                _index = 0;
            }

            return;
        }

        // Each quad above lastMax is joined with every loose card of another rank as the fifth
        // card. For example, ranks [3,9,9,9,9] give (1,2,3,4,0).
        FourScreen(0, 1, lastMax);

        //四张加任意一张不同的牌
        for (int i = 0; i < _lastCardType.Count; i++)
        {
            for (int j = 0; j < _originalCopy.Count; j++)
            {
                if (_originalCopy[_lastCardType[i][0]] % 100 != _originalCopy[j] % 100)
                {
                    List<int> temp = new List<int>();
                    _index++;

                    _fiveCardType.Add(_index, temp);
                    _fiveCardType[_index].Add(_lastCardType[i][0]);
                    _fiveCardType[_index].Add(_lastCardType[i][1]);
                    _fiveCardType[_index].Add(_lastCardType[i][2]);
                    _fiveCardType[_index].Add(_lastCardType[i][3]);
                    _fiveCardType[_index].Add(j);
                }
            }
        }

        _index = 0;
    }

    /// <summary>
    /// Works like ThreeScreen, but records (start, start+1, start+2, end) from the fourth equal
    /// card on.
    /// </summary>
    private void FourScreen(int start, int end, int lastNum)
    {
        if (end >= _originalCopy.Count)
        {
            _start2 = 1;
            _index = -1;
            return;
        }

        if (_originalCopy[start] % 100 == _originalCopy[end] % 100 && _originalCopy[end] % 100 > lastNum % 100)
        {
            _start2++;
            if (_start2 >= 4)
            {
                List<int> temp = new List<int>();
                _index++;
                _lastCardType.Add(_index, temp);
                _lastCardType[_index].Add(start);
                _lastCardType[_index].Add(start + 1);
                _lastCardType[_index].Add(start + 2);
                _lastCardType[_index].Add(end);
            }
        }
        else
        {
            _start2 = 1;
            start = end;
        }

        FourScreen(start, end + 1, lastNum);
    }

    /// <summary>
    /// Applies the four-of-a-kind search with the same group and probe rules as FullHouse. In a
    /// five-card group in rank order, index 2 is always one of the four.
    /// </summary>
    private void FourKind(int lastmax, bool getmt, np type)
    {
        if (_fiveCardType.Count > 0 && _index != -1)
        {
            if (getmt == true)
            {
                MThanL = true;
                return;
            }

            for (int i = 0; i < 5; i++)
            {
                cardIndex.Add(_fiveCardType[_index][i]);
                cardNormal.GetChild(_fiveCardType[_index][i]).localPosition =
                    new Vector3(cardNormal.GetChild(_fiveCardType[_index][i]).localPosition.x, 34f, 0f);
                cardNormalS.GetChild(_fiveCardType[_index][i]).localPosition=new Vector3(cardNormalS.GetChild(_fiveCardType[_index][i]).localPosition.x,34f,0f);
            }

            _type = SelectType.normal;
            CheakType(_type);
        }
        else if (cardGroup.Count > 0 && _start > -1)
        {
            //组合卡组
            //手动点击筛选后从start开始找
            for (int i = _start; i <= cardGroup.Count; i++)
            {
                if (getmt == true && FourKind(cardGroup[i]))
                {
                    if (type > np.fourKind)
                    {
                        Debug.Log("我有四带一  上家的牌型大于四带一");
                        return;
                    }
                    else if (type < np.fourKind)
                    {
                        MThanL = true;
                        Debug.Log("我有四带一  上家的牌型小于四带一");
                        return;
                    }
                }

                if (FourKind(cardGroup[i]))
                {
                    int value = cardGroup[i][2] % 100 == 1 || cardGroup[i][2] % 100 == 2
                        ? (cardGroup[i][2] + 13) % 100
                        : cardGroup[i][2] % 100;
                    if (value > lastmax % 100)
                    {
                        if (getmt == true)
                        {
                            MThanL = true;
                            return;
                        }

                        OnCardNormalClick(groupCard.Find(i.ToString()).gameObject);
                        ClickGroup(i);
                        _start = i + 1;
                        if (_start > cardGroup.Count)
                        {
                            _start = -1;
                        }

                        break;
                    }
                }

                if (i >= cardGroup.Count)
                {
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    isClickBth = true;
                    _start = 1;
                    _index = -2;
                    _groupIndex = 0;
                }
            }
        }
        else
        {
            groupBtn.gameObject.SetActive(false);
            groupBtnS.gameObject.SetActive(false);
            isClickBth = true;
            _start = 1;
            _index = -2;
            _groupIndex = 0;
        }

        Debug.Log("index++++++++++" + _index + _start);
    }

    #endregion

    #region 顺子

    /// <summary>
    /// Steps the cursor on repeat calls without checking it against the count; StraightSearching
    /// treats an out-of-range cursor as run out. A fresh build ignores lastMax and lists every
    /// straight; the threshold is applied when one is picked.
    /// </summary>
    private void FiveSearching(int lastMax)
    {
        if (_index > -1)
        {
            _index++;
        }

        if (_screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            return;
        }

        StraightMatching();
    }

    /// <summary>
    /// 筛选手牌中所有五连
    /// </summary>
    private void StraightMatching()
    {
        // Collects A-2-3-4-5, then 2-3-4-5-6, then every run starting from 3 upward. _start must
        // be 1 on entry and is 1 again afterwards. The cursor is left at -1 so the pick scans from
        // the first entry.
        SFlushAnalysis();
        StraightAnalysis();
        // StraightScreen expects _copy to already hold its start index.
        _copy.Add(0);
        StraightScreen(0, 1);
        _index = -1;
    }

    /// <summary>
    /// 分析A2345
    /// </summary>
    private void SFlushAnalysis()
    {
        // Finds A-2-3-4-5 by looking for a card of rank _start (14 and 15 read as 1 and 2), taking
        // the first such card and rescanning from 0 for the next rank. When _start reaches 6, the
        // five indices are stored and FiveAnalysis1 adds versions that use later 5s. _start is
        // left at 2 for StraightAnalysis.
        _copy.Clear();
        for (int i = 0; i < _originalCopy.Count; i++)
        {
            if ((_originalCopy[i] % 100 == 14 || _originalCopy[i] % 100 == 15
                    ? _originalCopy[i] % 100 - 13
                    : _originalCopy[i] % 100) == _start)
            {
                _start++;
                _copy.Add(i);
                if (_start == 6)
                {
                    _index++;
                    List<int> temp = new List<int>();
                    _fiveCardType.Add(_index, temp);
                    _fiveCardType[_index].Add(_copy[0]);
                    _fiveCardType[_index].Add(_copy[1]);
                    _fiveCardType[_index].Add(_copy[2]);
                    _fiveCardType[_index].Add(_copy[3]);
                    _fiveCardType[_index].Add(_copy[4]);
                    FiveAnalysis1(ref _index, ref i);
                    break;
                }

                // Setting i to -1 makes the loop restart at index 0 for the next rank.
                i = -1;
            }
        }

        _start = 2;
    }

    /// <summary>
    /// 分析23456
    /// </summary>
    private void StraightAnalysis()
    {
        // Runs the same search for 2-3-4-5-6, with _start going from 2 to 7, then sets _start back
        // to 1.
        _copy.Clear();
        for (int i = 0; i < _originalCopy.Count; i++)
        {
            if ((_originalCopy[i] % 100 == 14 || _originalCopy[i] % 100 == 15
                    ? _originalCopy[i] % 100 - 13
                    : _originalCopy[i] % 100) == _start)
            {
                _start++;
                _copy.Add(i);
                if (_start == 7)
                {
                    _index++;
                    List<int> temp = new List<int>();
                    _fiveCardType.Add(_index, temp);
                    _fiveCardType[_index].Add(_copy[0]);
                    _fiveCardType[_index].Add(_copy[1]);
                    _fiveCardType[_index].Add(_copy[2]);
                    _fiveCardType[_index].Add(_copy[3]);
                    _fiveCardType[_index].Add(_copy[4]);
                    FiveAnalysis1(ref _index, ref i);
                    break;
                }

                i = -1;
            }
        }
        _copy.Clear();
        _start = 1; //普通5连判断start=1
    }

    /// <summary>
    /// 最后一张有相同点数时  追加五连
    /// </summary>
    private void FiveAnalysis1(ref int key, ref int last)
    {
        // While the card after last has the same rank, it adds another straight with that card as
        // the fifth, advancing last and key through ref. Only the top card gets variants, and its
        // duplicates must sit next to it.
        if (last + 1 >= _originalCopy.Count)
        {
            return;
        }

        if (_originalCopy[last] % 100 == _originalCopy[last + 1] % 100)
        {
            last = last + 1;
            key = key + 1;
            List<int> temp = new List<int>();
            _fiveCardType.Add(key, temp);
            _fiveCardType[key].Add(_copy[0]);
            _fiveCardType[key].Add(_copy[1]);
            _fiveCardType[key].Add(_copy[2]);
            _fiveCardType[key].Add(_copy[3]);
            _fiveCardType[key].Add(last);
            FiveAnalysis1(ref key, ref last);
        }
    }

    /// <summary>
    /// Scans runs recursively, with A as 14; reaching a 2 ends the scan. _start2 counts the run,
    /// and end extends it when its rank equals start's rank plus _start2. Ranks [3,4,5,6,7,7,8]
    /// give (0,1,2,3,4), the variant (0,1,2,3,5), and then, restarting at the 4, (1,2,3,4,6).
    /// </summary>
    private void StraightScreen(int start, int end)
    {
        if (end >= _originalCopy.Count)
        {
            _start2 = 1;
            _index = -1;
            return;
        }

        // end continues the run; cards of rank 15 (the 2s) never join.
        if (_originalCopy[start] % 100 + _start2 == _originalCopy[end] % 100 && _originalCopy[end] % 100 < 15)
        {
            _start2++;
            _copy.Add(end);
            if (_start2 >= 5)
            {
                List<int> temp = new List<int>();
                _index++;
                Debug.Log("当前五连的idenx为" + _index);
                _fiveCardType.Add(_index, temp);
                _fiveCardType[_index].Add(_copy[0]);
                _fiveCardType[_index].Add(_copy[1]);
                _fiveCardType[_index].Add(_copy[2]);
                _fiveCardType[_index].Add(_copy[3]);
                _fiveCardType[_index].Add(end);
                _start2 = 1;
                FiveAnalysis1(ref _index, ref end);
                // After a find, the next scan starts at the first card whose rank differs from
                // start's, so overlapping runs such as 4-8 after 3-7 are found.
                for (int i = start + 1; i < _originalCopy.Count; i++)
                {
                    if (_originalCopy[i] % 100 != _originalCopy[start] % 100)
                    {
                        start = i;
                        _copy.Clear();
                        _copy.Add(start);
                        StraightScreen(start, start + 1);
                        return;
                    }
                }
            }

            StraightScreen(start, end + 1);
        }
        else if (_originalCopy[start] % 100 + _start2 > _originalCopy[end] % 100 && _originalCopy[end] % 100 < 15)
        {
            // end repeats a rank already in the run, so it is skipped.
            StraightScreen(start, end + 1);
        }
        else if (_originalCopy[end] % 100 < 15)
        {
            // The run is broken, so it starts over from end. A 2 matches none of these branches,
            // which ends the recursion.
            _start2 = 1;
            start = end;
            _copy.Clear();
            _copy.Add(start);
            Debug.Log("此时既不相等也不相连");
            StraightScreen(start, end + 1);
        }
    }

    /// <summary>
    /// With the cursor at -1, takes the first cached straight whose top card beats lastmax. A and 2
    /// are read back as 1 and 2 so Sort can rank the straight: A-2-3-4-5 tops at 5, 2-3-4-5-6 at 6,
    /// and 10-J-Q-K-A at 14. Equal ranks are won by the higher suit. It then raises that straight
    /// or probes, and otherwise walks the groups.
    /// </summary>
    private void StraightSearching(int lastmax, bool MthanL, np lastC)
    {
        Debug.Log("当前原始手牌是否有能大于上家的五连" + _fiveCardType.Count);
        if (_index == -1)
        {
            for (int i = 0; i < _fiveCardType.Count; i++)
            {
                int cur = 0;
                List<int> temp2 = new List<int>();
                for (int j = 0; j < 5; j++)
                {
                    temp2.Add(_originalCopy[_fiveCardType[i][j]] % 100 > 13
                        ? _originalCopy[_fiveCardType[i][j]] - 13
                        : _originalCopy[_fiveCardType[i][j]]);
                }

                cur = Sort(temp2, np.SFlush)[4];
                if (cur % 100 > lastmax % 100)
                {
                    _index = i;
                    break;
                }

                if (cur % 100 == lastmax % 100 && cur > lastmax)
                {
                    _index = i;
                    break;
                }
            }
        }

        if (_fiveCardType.Count > 0 && _index > -1 && _index < _fiveCardType.Count)
        {
            if (MthanL == true)
            {
                Debug.Log("手牌五连能大于上家");
                MThanL = true;
                return;
            }

            //五连能大于上家
            for (int i = 0; i < 5; i++)
            {
                cardIndex.Add(_fiveCardType[_index][i]);
                cardNormal.GetChild(_fiveCardType[_index][i]).localPosition =
                    new Vector3(cardNormal.GetChild(_fiveCardType[_index][i]).localPosition.x, 34f, 0f);
                cardNormalS.GetChild(_fiveCardType[_index][i]).localPosition=new Vector3(cardNormalS.GetChild(_fiveCardType[_index][i]).localPosition.x,34f,0f);
            }

            _type = SelectType.normal;
            CheakType(_type);
        }
        else if (cardGroup.Count > 0 && _start > -1)
        {
            //5连在组合牌组中
            for (int i = _start; i <= cardGroup.Count; i++)
            {
                // Straight sorts the group in place, which puts its top card at index 4 for the
                // checks below.
                if (Straight(cardGroup[i]))
                {
                    Debug.Log("如果我有五连  那么数组中第一个数为" + cardGroup[i][0] + "最后一个数为" + cardGroup[i][4]);
                }

                // In probe mode a group straight answers at once when the previous kind differs: a
                // lower kind sets MThanL, and a higher one returns without setting it. An equal
                // kind falls through to the value checks.
                if (MthanL == true && Straight(cardGroup[i]))
                {
                    if (lastC > np.straight)
                    {
                        Debug.Log("我有五连   上家的牌型大于五连");
                        return;
                    }
                    else if (lastC < np.straight)
                    {
                        MThanL = true;
                        Debug.Log("我有五连   上家的牌型也不会小于五连");
                        return;
                    }

                    Debug.Log("组合牌组  上家的牌型等于五连");
                }

                if (Straight(cardGroup[i]))
                {
                    // A top ace counts as 14; for example, a group ending in 301 gives (301+13) %
                    // 100 = 14.
                    if ((cardGroup[i][4] % 100 == 1 ? (cardGroup[i][4] + 13) % 100 : cardGroup[i][4] % 100) >
                        lastmax % 100)
                    {
                        if (MthanL == true)
                        {
                            Debug.Log("组合牌组五连能大于上家  数字大于上家");
                            MThanL = true;
                            return;
                        }

                        OnCardNormalClick(groupCard.Find(i.ToString()).gameObject);
                        ClickGroup(i);
                        _start = i + 1;
                        if (_start > cardGroup.Count)
                        {
                            _start = -1;
                        }

                        break;
                    }
                }

                // Same top rank, but a higher suit.
                if (Straight(cardGroup[i]) && cardGroup[i][4] % 100 == lastmax % 100 && cardGroup[i][4] > lastmax)
                {
                    if (MthanL == true)
                    {
                        Debug.Log("组合牌组五连能大于上家  花色大于上家");
                        MThanL = true;
                        return;
                    }

                    OnCardNormalClick(groupCard.Find(i.ToString()).gameObject);
                    ClickGroup(i);
                    _start = i + 1;
                    if (_start > cardGroup.Count)
                    {
                        _start = -1;
                    }

                    break;
                }

                if (i >= cardGroup.Count)
                {
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    isClickBth = true;
                    _start = 1;
                    _index = -1;
                    _groupIndex = 0;
                }
            }
        }
        else
        {
            groupBtnS.gameObject.SetActive(false);
            groupBtn.gameObject.SetActive(false);
            isClickBth = true;
            _start = 1;
            _index = -1;
            _groupIndex = 0;
        }
    }

    #endregion

    #region 同花

    /// <summary>
    /// Like FiveSearching, it steps the cursor on repeat calls and builds only when nothing is
    /// cached.
    /// </summary>
    private void FlushSearching(int lastMax)
    {
        if (_index > -1)
        {
            _index++;
        }

        if (_screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            return;
        }

        FlushAnalysis();
    }

    /// <summary>
    /// 按花色分组
    /// </summary>
    private void FlushAnalysis()
    {
        // Buckets loose-card indices by suit into _fairType keys 1 to 4. The map must be empty,
        // since Dictionary.Add throws on an existing key; OnAnalysisReset makes sure of that.
        // Result keys start at _index+1, which is 0 after a reset.
        List<int> suit1 = new List<int>();
        List<int> suit2 = new List<int>();
        List<int> suit3 = new List<int>();
        List<int> suit4 = new List<int>();
        _fairType.Add(1, suit1);
        _fairType.Add(2, suit2);
        _fairType.Add(3, suit3);
        _fairType.Add(4, suit4);
        for (int i = 0; i < _originalCard.Count; i++)
        {
            switch (_originalCard[i] / 100)
            {
                case 1:
                    _fairType[1].Add(i);
                    break;
                case 2:
                    _fairType[2].Add(i);
                    break;
                case 3:
                    _fairType[3].Add(i);
                    break;
                case 4:
                    _fairType[4].Add(i);
                    break;
            }
        }

        FlushScreen(1, _index + 1);
    }

    /// <summary>
    /// For each suit with five or more cards, stores every flush made of the suit's first four
    /// cards plus one later card. Seven cards a..g give abcde, abcdf and abcdg. With six or more
    /// cards and a 2 among them, the suit's last card is left out. Recursion then moves on through
    /// suits 1 to 4.
    /// </summary>
    private void FlushScreen(int suit, int key)
    {
        if (_fairType.ContainsKey(suit) && _fairType[suit].Count >= 5)
        {
            _copy.Clear();
            _length = _fairType[suit].Count;
            if (_fairType[suit].Count >= 6)
            {
                for (int i = 0; i < _fairType[suit].Count; i++)
                {
                    if (_originalCopy[_fairType[suit][i]] % 100 == 15)
                    {
                        _length = _fairType[suit].Count - 1;
                        break;
                    }
                }
            }

            for (int i = 0; i < _length; i++)
            {
                _copy.Add(_fairType[suit][i]);
                if (_copy.Count == 5)
                {
                    List<int> temp = new List<int>();
                    _fiveCardType.Add(key, temp);
                    _fiveCardType[key].Add(_copy[0]);
                    _fiveCardType[key].Add(_copy[1]);
                    _fiveCardType[key].Add(_copy[2]);
                    _fiveCardType[key].Add(_copy[3]);
                    _fiveCardType[key].Add(_copy[4]);
                    key++;
                    // Dropping the fifth card lets the next card take its place while the first
                    // four stay.
                    _copy.RemoveAt(4);
                }
            }
        }

        if (suit > 4)
        {
            return;
        }

        FlushScreen(suit + 1, key);
    }

    /// <summary>
    /// Picks the first flush whose fifth card beats lastMax by rank, or by suit when the ranks are
    /// equal, reading ranks from _originalCopy so A and 2 count as 14 and 15. It then raises that
    /// flush, probes, or walks the groups as StraightSearching does.
    /// </summary>
    private void CheckFlush(int lastMax, bool getMt, np type)
    {
        Debug.Log("在同花顺中判断同花的 index为:" + _index + " 当前的typelast" + type);
        if (_index == -1)
        {
            for (int i = 0; i < _fiveCardType.Count; i++)
            {
                if (_originalCopy[_fiveCardType[i][4]] % 100 > lastMax % 100)
                {
                    _index = i;
                    break;
                }

                if (_originalCopy[_fiveCardType[i][4]] % 100 == lastMax % 100 &&
                    _originalCopy[_fiveCardType[i][4]] / 100 > lastMax / 100)
                {
                    _index = i;
                    break;
                }
            }
        }

        if (_fiveCardType.Count > 0 && _index > -1 && _index < _fiveCardType.Count)
        {
            //当前数组中有同花 并且大于上一次的值
            if (getMt == true)
            {
                Debug.Log("手牌同花能大于上家");
                MThanL = true;
                return;
            }

            for (int i = 0; i < 5; i++)
            {
                cardIndex.Add(_fiveCardType[_index][i]);
                cardNormal.GetChild(_fiveCardType[_index][i]).localPosition =
                    new Vector3(cardNormal.GetChild(_fiveCardType[_index][i]).localPosition.x, 34f, 0f);
                cardNormalS.GetChild(_fiveCardType[_index][i]).localPosition=new Vector3(cardNormalS.GetChild(_fiveCardType[_index][i]).localPosition.x,34f,0f);
            }

            _type = SelectType.normal;
            CheakType(_type);
        }
        else if (cardGroup.Count > 0 && _start > -1)
        {
            for (int i = _start; i <= cardGroup.Count; i++)
            {
                if (getMt == true && Flush(cardGroup[i]))
                {
                    if (type > np.flush)
                    {
                        Debug.Log("我有同花   上家的牌型大于同花");
                        return;
                    }

                    if (type < np.flush)
                    {
                        MThanL = true;
                        Debug.Log("我有同花   上家的牌型小于同花");
                        return;
                    }

                    Debug.Log("组合牌组  上家的牌型等于同花");
                }

                if (Flush(cardGroup[i]))
                {
                    if ((cardGroup[i][4] % 100 == 1 ? (cardGroup[i][4] + 13) % 100 : cardGroup[i][4] % 100) >
                        lastMax % 100)
                    {
                        if (getMt == true)
                        {
                            Debug.Log("组合卡组 同花 中  数字大于上家");
                            MThanL = true;
                            return;
                        }

                        OnCardNormalClick(groupCard.Find(i.ToString()).gameObject);
                        ClickGroup(i);
                        _start = i + 1;
                        if (_start > cardGroup.Count)
                        {
                            _start = -1;
                        }

                        break;
                    }
                }

                //相等数值大于上家
                if (Flush(cardGroup[i]) && cardGroup[i][4] % 100 == lastMax % 100 &&
                    cardGroup[i][4] > lastMax)
                {
                    if (getMt == true)
                    {
                        Debug.Log("组合卡组 同花 中  花色大于上家");
                        MThanL = true;
                        return;
                    }

                    OnCardNormalClick(groupCard.Find(i.ToString()).gameObject);
                    ClickGroup(i);
                    _start = i + 1;
                    if (_start > cardGroup.Count)
                    {
                        _start = -1;
                    }

                    break;
                }

                if (i >= cardGroup.Count)
                {
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    isClickBth = true;
                    _start = 1;
                    _index = -1;
                    _groupIndex = 0;
                }
            }
        }
        else
        {
            groupBtn.gameObject.SetActive(false);
            groupBtnS.gameObject.SetActive(false);
            isClickBth = true;
            _start = 1;
            _index = -1;
            _groupIndex = 0;
        }
    }

    #endregion

    #region 同花顺

    private void SFlushSearching(int lastMax)
    {
        if (_index > -1)
        {
            _index++;
        }

        if (_screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            return;
        }

        // Builds all straights, then keeps those whose five cards share a suit in _lastCardType,
        // keyed from 0. The lists are shared with _fiveCardType, not copied.
        StraightMatching();

        List<int> tepmList = new List<int>();

        for (int i = 0; i < _fiveCardType.Count; i++)
        {
            for (int j = 0; j < _fiveCardType[i].Count; j++)
            {
                tepmList.Add(_originalCopy[_fiveCardType[i][j]]);
            }

            if (Flush(tepmList))
            {
                if (_index == -1)
                {
                    _index++;
                }

                _lastCardType.Add(_index, _fiveCardType[i]);
                _index++;
            }

            tepmList.Clear();
        }

        _index = -1;
    }

    /// <summary>
    /// 同花顺
    /// </summary>
    private void SFlush(int lastmax, bool MthanL, np type)
    {
        // Uses the same pick as StraightSearching, over _lastCardType: the first straight flush
        // whose top card beats lastmax.
        if (_index == -1)
        {
            //不要依序筛选  而是寻找最小值
            for (int i = 0; i < _lastCardType.Count; i++)
            {
                int cur = 0;
                List<int> temp2 = new List<int>();
                for (int j = 0; j < 5; j++)
                {
                    temp2.Add(_originalCopy[_lastCardType[i][j]] % 100 > 13
                        ? _originalCopy[_lastCardType[i][j]] - 13
                        : _originalCopy[_lastCardType[i][j]]);
                }

                cur = Sort(temp2, np.SFlush)[4];
                if (cur % 100 > lastmax % 100)
                {
                    _index = i;
                    break;
                }

                if (cur % 100 == lastmax % 100 && cur > lastmax)
                {
                    _index = i;
                    break;
                }
            }
        }

        if (_lastCardType.Count > 0 && _index > -1 && _index < _lastCardType.Count)
        {
            if (MthanL == true)
            {
                MThanL = true;
                return;
            }

            for (int i = 0; i < 5; i++)
            {
                cardIndex.Add(_lastCardType[_index][i]);
                cardNormal.GetChild(_lastCardType[_index][i]).localPosition =
                    new Vector3(cardNormal.GetChild(_lastCardType[_index][i]).localPosition.x, 34f, 0f);
                cardNormalS.GetChild(_lastCardType[_index][i]).localPosition=new Vector3(cardNormalS.GetChild(_lastCardType[_index][i]).localPosition.x,34f,0f);
            }

            _type = SelectType.normal;
            CheakType(_type);
        }
        else if (cardGroup.Count > 0 && _start > -1)
        {
            for (int i = _start; i <= cardGroup.Count; i++) //i为组合卡组中的某一张卡组
            {
                // A group counts only if it is both a flush and a straight; the probe and value
                // rules match StraightSearching.
                if (MthanL == true && Flush(cardGroup[i]) && Straight(cardGroup[i]))
                {
                    if (type > np.SFlush)
                    {
                        Debug.Log("我有同花顺   上家的牌型也不能大于同花");
                        return;
                    }
                    else if (type < np.SFlush)
                    {
                        MThanL = true;
                        Debug.Log("我有同花顺   上家的牌型小于同花顺");
                        return;
                    }

                    Debug.Log("组合牌组  上家的牌型等于同花顺");
                }

                if (Flush(cardGroup[i]) && Straight(cardGroup[i]))
                {
                    if ((cardGroup[i][4] % 100 == 1 ? (cardGroup[i][4] + 13) % 100 : cardGroup[i][4] % 100) >
                        lastmax % 100)
                    {
                        if (MthanL == true)
                        {
                            MThanL = true;
                            return;
                        }

                        OnCardNormalClick(groupCard.Find(i.ToString()).gameObject);
                        ClickGroup(i);
                        _start = i + 1;
                        if (_start > cardGroup.Count)
                        {
                            _start = -1;
                        }

                        break;
                    }
                }

                if (Flush(cardGroup[i]) && Straight(cardGroup[i]) && cardGroup[i][4] % 100 == lastmax % 100 &&
                    cardGroup[i][4] > lastmax)
                {
                    if (MthanL == true)
                    {
                        MThanL = true;
                        return;
                    }

                    OnCardNormalClick(groupCard.Find(i.ToString()).gameObject);
                    ClickGroup(i);
                    _start = i + 1;
                    if (_start > cardGroup.Count)
                    {
                        _start = -1;
                    }

                    break;
                }

                if (i >= cardGroup.Count)
                {
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    isClickBth = true;
                    _start = 1;
                    _index = -1;
                    _groupIndex = 0;
                }
            }
        }
        else
        {
            groupBtn.gameObject.SetActive(false);
            groupBtnS.gameObject.SetActive(false);
            isClickBth = true;
            _start = 1;
            _index = -1;
            _groupIndex = 0;
        }

        Debug.Log(isClickBth);
    }

    #endregion

    #region 排序

    //npType中的5种牌类型排序
    private List<int> Sort(List<int> list, np type)
    {
        // Sorts list in place and returns it, by rank and then by suit within a rank. For five
        // cards an ace becomes 14, but for a straight or straight flush that contains a 3, the
        // first 14 goes back to 1. So A-2-3-4-5 sorts as [1,2,3,4,5] and 10-J-Q-K-A as
        // [10,11,12,13,14]. 2s are not raised.
        bool boolean = false;
        if (list.Count == 5)
        {
            for (int i = 0; i < 5; i++)
            {
                if (list[i] % 100 == 3)
                {
                    boolean = true;
                }

                if (list[i] % 100 == 1)
                {
                    list[i] = list[i] + 13;
                }
            }
        }


        if (boolean == true && (type == np.straight || type == np.SFlush))
        {
            for (int i = 0; i < 5; i++)
            {
                if (list[i] % 100 == 14)
                {
                    list[i] = list[i] - 13;
                    break;
                }
            }
        }

        for (int i = 0; i < list.Count - 1; i++)
        {
            for (int j = 0; j < list.Count - 1 - i; j++)
            {
                if (list[j] % 100 > list[j + 1] % 100)
                {
                    int index = list[j];
                    list[j] = list[j + 1];
                    list[j + 1] = index;
                }
            }
        }

        // Second pass: within equal ranks the lower suit goes first, so [313, 113] becomes [113,
        // 313].
        for (int i = 0; i < list.Count - 1; i++)
        {
            for (int j = 0; j < list.Count - 1 - i; j++)
            {
                if (list[j] % 100 == list[j + 1] % 100 && list[j] / 100 > list[j + 1] / 100)
                {
                    int index = list[j];
                    list[j] = list[j + 1];
                    list[j + 1] = index;
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Compares by rank only and ignores suits.
    /// </summary>
    private static int SortAscending(int x, int y)
    {
        if (x % 100 > y % 100)
        {
            return 1;
        }

        if (x % 100 < y % 100)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Compares whole values, larger first; CheakType uses it on index lists.
    /// </summary>
    private static int SortDescending(int x, int y)
    {
        if (x > y)
        {
            return -1;
        }

        if (x < y)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Puts x ahead only when its rank is higher, and returns 0 in every other case.
    /// </summary>
    private static int SortByValueDescending(int x, int y)
    {
        if (x % 100 > y % 100)
        {
            return -1;
        }

        return 0;
    }

    #endregion
}
