/*
 * Passes pointer input on this card to the card manager reached through UIGame14Root, which calls
 * SelectSwitch back to show or hide the card's first child as a selection highlight.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class CardMove : MonoBehaviour, IPointerDownHandler,IPointerEnterHandler
{
    /// <summary>
    /// First child of the card, cached in Start and switched on or off to mark the card as
    /// selected.
    /// </summary>
    Transform select;

    public void Click(PointerEventData ponit)
    {
        UIGame14Root.GetInstance().cardManager.Drag(transform);
    }

    private void Start()
    {
        select = transform.GetChild(0);
    }


    public void OnPointerDown(PointerEventData eventData)
    {
        UIGame14Root.GetInstance().cardManager.DragEvery(transform);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        UIGame14Root.GetInstance().cardManager.Drag(transform);
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        UIGame14Root.GetInstance().cardManager.DragEvery(transform);

    }

    public void SelectSwitch(bool flag)
    {
        // Also looked up here because the manager may call this before Start has run.
        if (select == null)
        {
            select = transform.GetChild(0);
        }
        select.gameObject.SetActive(flag);
    }

    private void ResetSelect()
    {
        select = transform.GetChild(0);
    }

    public void selectSwith(bool flag)
    {
        if (select == null)
        {
            select = transform.GetChild(0);
        }
        select.gameObject.SetActive(flag);
    }

}
