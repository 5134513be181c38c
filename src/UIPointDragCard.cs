/*
 * Runs a card-peek gesture: the player drags a card within bounds. If it is pulled far enough, it
 * counts as opened and settles at an end anchor; otherwise it springs back to its start anchor.
 * Drag callbacks turn pointer movement into a damped, clamped offset on the card's local x and z.
 * OnEndDrag picks the target, and FixedUpdate eases the card toward it. StartPean and EndPean
 * reset the shared flags.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using DG.Tweening;

public class UIPointDragCard : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler, IPointerClickHandler {
    [SerializeField]
    private GameObject mCardGo;
    [SerializeField]
    private Transform m_CardStartTf;
    [SerializeField]
    private Transform m_CardEndTf;
    [SerializeField]
    private float m_CardMoveMultiple;

    public Action onClick;

    [SerializeField]
    private float m_OpenCardX = 0.32f;
    [SerializeField]
    private float m_OpenCardY = 0.19f;

    // 返回速度.
    public float mBackSpeed = 10;
    // 增加移动力.
    public float mMoveModulus = 20;
    /// <summary>
    /// mIsDragCard allows dragging until the card opens, mIsDragBack makes FixedUpdate ease the
    /// card, mIsCardBack makes the end anchor the drag origin, and mIsBackStart makes the start
    /// anchor the easing target.
    /// </summary>
    private bool mIsDragCard = true;
    private bool mIsDragBack = false;
    private bool mIsCardBack = false;
    private bool mIsBackStart = true;
    private Vector2 moveOffset = new Vector2(0, 0);
    private Vector2 mMoucePtn = new Vector2(0, 0);
    private bool mIsDragNow = false;

    /// <summary>
    /// 拖动手牌最大位置坐标
    /// </summary>
    private float _fHandMaxPstX = 46 / 100.0f;
    private float _fHandMaxPstY = 38 / 100.0f;
    /// <summary>
    /// 拖动手牌最小位置坐标
    /// </summary>
    private float _fHandMinPstX = -46 / 100.0f;
    private float _fHandMinPstY = -38 / 100.0f;

    /// <summary>
    /// Together these mark a blocked corner, x at most -0.10 and z at least 0.07, that OnDrag keeps
    /// the card out of.
    /// </summary>
    private float _fHandLimitLeftPstX = -10 / 100.0f;
    private float _fHandLimitUpPstY = 7 / 100.0f;

    private float _fLastClickTime = -1;
    private float _fDoubleClickTimeInterval = 0.4f;

    /// <summary>
    /// Records the pointer start in the parent rect's local space so OnDrag can measure
    /// displacement from it.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData) {
        if (eventData.pointerDrag.name != gameObject.name)
            return;
        moveOffset = Vector2.zero;
        mIsDragNow = true;

        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out mMoucePtn);
    }

    public void OnDrag(PointerEventData eventData) {
        if (eventData.pointerDrag.name != gameObject.name)
            return;
        if (mIsDragCard == true) {
            mIsDragBack = false;
            Vector2 localPoint = new Vector2();
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out localPoint)) {
                Vector2 dir = localPoint - mMoucePtn;

                Vector3 targetPosition = Vector3.zero;
                Vector3 realPosition = Vector3.zero;
                Vector3 changeVal = Vector3.zero;

                ////和鼠标实际拖动大小的映射关系，自己觉得值越大越可以实现从下往上滑动完成打牌操作。
                ////值太大的话就是鼠标刚开始拖动牌就飞了，但是视觉上过于生硬且不可控。
                ////这个值越小就越有种使劲摁着往下拖，的感觉，但是也可能因为正负影响拖拽的易用性。
                dir = dir.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(dir.x, dir.y), Vector2.zero)) * mMoveModulus);

                // dir now has length sqrt(distance * mMoveModulus), so the card lags ever further
                // behind the pointer. With modulus 20, a 5-unit drag gives 10 and a 45-unit drag
                // gives 30, and screen y maps to local z.
                changeVal = new Vector3(dir.x, 0, dir.y) * m_CardMoveMultiple;

                realPosition = mCardGo.transform.localPosition;

                targetPosition = mIsCardBack ? m_CardEndTf.localPosition + changeVal : m_CardStartTf.localPosition + changeVal;


                targetPosition.x = Mathf.Clamp(targetPosition.x, _fHandMinPstX, _fHandMaxPstX);
                targetPosition.z = Mathf.Clamp(targetPosition.z, _fHandMinPstY, _fHandMaxPstY);

                // Pushes a target out of the blocked corner. If the card is already left of the
                // corner, its z is held at the edge; if already above, its x is. Otherwise it
                // leaves along the smaller overshoot: for (-0.15, 0.09), the overshoot is 0.05
                // left and 0.02 up, so z becomes 0.07.
                if (targetPosition.x <= _fHandLimitLeftPstX && targetPosition.z >= _fHandLimitUpPstY) {
                    if (mCardGo.transform.localPosition.x < _fHandLimitLeftPstX) {
                        targetPosition.z = _fHandLimitUpPstY;
                    }
                    else if (mCardGo.transform.localPosition.z > _fHandLimitUpPstY) {
                        targetPosition.x = _fHandLimitLeftPstX;
                    }
                    else {
                        float val1 = _fHandLimitLeftPstX - targetPosition.x;
                        float val2 = targetPosition.z - _fHandLimitUpPstY;

                        if (val1 > val2) {
                            targetPosition.z = _fHandLimitUpPstY;
                        }
                        else if (val1 < val2) {
                            targetPosition.x = _fHandLimitLeftPstX;
                        }
                        else {
                            targetPosition.x = _fHandLimitLeftPstX;
                            targetPosition.z = _fHandLimitUpPstY;
                        }
                    }
                }

                moveOffset = localPoint - mMoucePtn;

                mCardGo.transform.localPosition = targetPosition;
            }
        }

    }

    /// <summary>
    /// Easing always starts on release. If either axis reached its open threshold, the card is
    /// marked opened, dragging stops and the target becomes the end anchor; otherwise the card
    /// eases back to the start.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData) {
        if (eventData.pointerDrag.name != gameObject.name)
            return;
        if (mIsDragCard == true) {
            mIsDragBack = true;
            moveOffset = Vector2.zero;
            if (Mathf.Abs(mCardGo.transform.localPosition.x) >= m_OpenCardX || Mathf.Abs(mCardGo.transform.localPosition.z) >= m_OpenCardY) {
                mIsCardBack = true;
                mIsBackStart = false;
                mIsDragCard = false;
            }
        }

        mIsDragNow = false;
    }

    /// <summary>
    /// While the card can be dragged, only a second click within 0.4 s fires onClick, and after
    /// opening any click does. Because the last click time starts at -1, the first click's interval
    /// is at least 1 s, so it is never a double click.
    /// </summary>
    void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
        float currentTime = Time.time;

        if (mIsDragCard) {
            Debug.LogFormat("last : {0} ---- cur : {1} ---- : clip time : {2} ", _fLastClickTime, currentTime, currentTime - _fLastClickTime);

            if (currentTime - _fLastClickTime < _fDoubleClickTimeInterval && onClick != null) {
                onClick();
            }
        }
        else if (onClick != null) {
            onClick();
        }

        _fLastClickTime = currentTime;
    }

    /// <summary>
    /// The card is placed exactly on its easing target, so the next FixedUpdate snaps it and clears
    /// mIsDragBack.
    /// </summary>
    public void StartPean() {
        gameObject.SetActive(true);
        mCardGo.transform.parent.gameObject.SetActive(true);
        mIsDragCard = true;
        mIsDragBack = true;
        mIsCardBack = false;
        mIsBackStart = true;
        mCardGo.transform.localPosition = m_CardStartTf.localPosition;
        SoundManager.GetInstance().PlaySound(SoundDefine.DominoPeepCard);
    }

    public void EndPean() {
        gameObject.SetActive(false);
        mCardGo.transform.parent.gameObject.SetActive(false);
        mIsDragCard = false;
        mIsDragBack = false;
        mIsCardBack = true;
        mIsDragNow = false;
        mCardGo.transform.localPosition = m_CardEndTf.localPosition;
    }

    private void OnDisable() {

    }

    private void OnEnable() {
    }

    private void OnDestroy() {


    }

    private void Start() {
    }

    private void Update() {
    }

    /// <summary>
    /// Each physics step moves the card a fraction mBackSpeed * Time.deltaTime of the remaining
    /// distance, which is 0.2 with speed 10 at a 0.02 s step. Within 0.00375 on both x and z, it
    /// snaps and stops easing.
    /// </summary>
    private void FixedUpdate() {
        if (mIsDragBack) {
            Vector3 effect = mIsBackStart ? m_CardStartTf.localPosition : m_CardEndTf.localPosition;
            if (Mathf.Abs(mCardGo.transform.localPosition.x - effect.x) <= 0.00375f) {
                if (Mathf.Abs(mCardGo.transform.localPosition.z - effect.z) <= 0.00375f) {
                    mCardGo.transform.localPosition = effect;
                    mIsDragBack = false;
                }
            }

            mCardGo.transform.localPosition = Vector3.Lerp(mCardGo.transform.localPosition, effect, mBackSpeed * Time.deltaTime);
        }
    }
}
