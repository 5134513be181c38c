/*
 * Collects the cards a finger presses or slides across during one touch, then moves them all when
 * the touch lifts. Update watches the first touch: Began turns drag mode on, and Ended or Canceled
 * moves every collected card, hides its highlight and empties the list. DragEvery, called on
 * press, always records the card. Drag, called on pointer enter, records cards only while drag
 * mode is on, and entering an already collected card backs out the latest one.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class SelectManager : MonoBehaviour
{

    public static SelectManager Instance;
    float originY;
    List<Transform> cards = new List<Transform>();
    List<int> cardIndexs = new List<int>();

    bool isDrag = false;
    /// <summary>
    /// Raised local Y for a selected card, paired with originY, which is never assigned here and so
    /// stays 0.
    /// </summary>
    float targetY = 34f;
    private bool isReset = false;


    public void Drag(Transform card)
    {
        Debug.Log("当前拖拽状态" + isDrag);

        if (isDrag)
        {
            if (!cards.Contains(card))
            {
                cards.Add(card);
                // int.Parse throws FormatException when the card's name is not a whole number, so
                // card objects must be named with integers.
                cardIndexs.Add(int.Parse(card.name));
                card.GetComponent<CardMove>().SelectSwitch(true);
            }
            else
            {
                // Re-entering any collected card removes the most recent one, not the entered
                // card, so sliding back along the path undoes it one card at a time.
                cards[cards.Count - 1].GetComponent<CardMove>().SelectSwitch(false);
                cards.RemoveAt(cards.Count - 1);
                cardIndexs.RemoveAt(cardIndexs.Count - 1);
            }
        }
    }

    public void DragEvery(Transform card)
    {
        // Has no Contains check, so pressing a card already in the list adds it a second time.
        cards.Add(card);
        cardIndexs.Add(int.Parse(card.name));
        card.GetComponent<CardMove>().SelectSwitch(true);
        Debug.Log("当前点击起来的卡组为" + cards.Count);
        isReset = true;
    }

    private void Update()
    {
        // Only touch 0 is read, and with no touches nothing changes.
        if (Input.touchCount == 0)
        {
            return;
        }

        if (Input.GetTouch(0).phase == TouchPhase.Began)
        {
            isDrag = true;
        }
        if (Input.GetTouch(0).phase == TouchPhase.Ended||Input.GetTouch(0).phase == TouchPhase.Canceled)
        {
            isDrag = false;
            ResetCards();

            cards.Clear();
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    void SetInstance()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        cards = new List<Transform>();
        isDrag = false;
        cards.Clear();
    }

    void ResetCards()
    {
        isReset = false;
        for (int i = 0; i < cards.Count; i++)
        {

            // Toggles each card's height: a card at Y 0 goes to 34, a card at 34 goes to 0, and
            // any other height goes to 0, each over 0.3 seconds.
            var t = cards[i].localPosition.y == originY ? targetY : originY;
            cards[i].DOLocalMoveY(t, 0.3f);
            cards[i].GetComponent<CardMove>().SelectSwitch(false);


        }
    }

    void uReset()
    {
        isReset = false;
        for (int i = 0; i < cards.Count; i++)
        {

            var t = cards[i].localPosition.y == originY ? targetY : originY;
            cards[i].DOLocalMoveY(t, 0.3f);
            cards[i].GetComponent<CardMove>().SelectSwitch(false);


        }
    }

    void Update1()
    {

        if (Input.GetTouch(0).phase == TouchPhase.Began)
        {
            isDrag = true;
        }
        if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
        {
            isDrag = false;
            ResetCards();

            cards.Clear();
        }
    }

    public void Drag1(Transform card)
    {
        Debug.Log("当前拖拽状态" + isDrag);

        if (isDrag)
        {
            if (!cards.Contains(card))
            {
                cards.Add(card);
                cardIndexs.Add(int.Parse(card.name));
                card.GetComponent<CardMove>().SelectSwitch(true);
            }
            else
            {
                cards[cards.Count - 1].GetComponent<CardMove>().SelectSwitch(false);
                cards.RemoveAt(cards.Count - 1);
                cardIndexs.RemoveAt(cardIndexs.Count - 1);
            }
        }
    }

    void Start1()
    {
        cards = new List<Transform>();
        isDrag = false;
        cards.Clear();
    }

    public void DragEvery1(Transform card)
    {
        cards.Add(card);
        cardIndexs.Add(int.Parse(card.name));
        card.GetComponent<CardMove>().SelectSwitch(true);
        Debug.Log("当前点击起来的卡组为" + cards.Count);
        isReset = true;
    }
}
