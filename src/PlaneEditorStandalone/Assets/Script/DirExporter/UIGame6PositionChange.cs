/*
 * Switches the game screen between landscape and portrait layouts by animating live UI elements
 * onto the positions of template transforms. A button click, or an outside call to
 * UIPositionChange, picks the horizontal or vertical template root. That root's children 0, 1 and
 * 2 supply targets for the top, middle and bottom areas. Each target is matched by child index to
 * an element found by path under this object. Moves and rotations run as 0.5-second tweens kept in
 * tweenerLst, while size and scale snap at once, and a new change finishes and clears the earlier
 * tweens before starting its own.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game6
{
public class UIGame6PositionChange : LMMonoSingleton<UIGame6PositionChange>
{
    #region 结构
    /// <summary>
    /// 界面位置改变
    /// </summary>
    public enum enPositionType
    {
        HorizontalScreen = 0,
        VerticalScreen = 1
    }


    public delegate void HandleUIWhirlDelegate();

    /// <summary>
    /// Holds every tween started by the current layout change, so StopTween can finish them before
    /// the next change begins.
    /// </summary>
    private List<Tweener> tweenerLst = new List<Tweener>();
  
    #endregion


    #region 变量
    const int FIRST_JACKPOT_TEXT_POSITION_X = -156;
    const int FIRST_JACKPOT_TEXT_POSITION_Y = 95;
    const float TIME_DOTWEEN = 0.5f;

    [SerializeField]
    private Button mChangeButton;

    [SerializeField]
    private Transform mHorizontalTf;

    [SerializeField]
    private Transform mVerticalTf;

    public HandleUIWhirlDelegate onWhirlEvent;

    /// <summary>
    /// 位置类型
    /// </summary>
    private enPositionType curPositionType;

    public float DotweenTime
    {
        get { return TIME_DOTWEEN; }
    }

    public enPositionType CurPositionType
    {
        get { return curPositionType; }
    }
    #endregion



    #region 方法

    void StopTween()
    {
        if (tweenerLst.Count > 0)
        {
            for (int i = 0; i < tweenerLst.Count; i++)
            {
                // Passing true completes the tween before killing it, so the element lands on its
                // old target instead of stopping partway.
                tweenerLst[i].Kill(true);
            }
            tweenerLst.Clear();
        }
    }

    public void UIPositionChange(enPositionType eType)
    {
        // curPositionType starts as HorizontalScreen, the enum's zero value, so a first call
        // asking for horizontal does nothing.
        if (eType == curPositionType) return;
        StopTween();

        Transform tempTf = null;
        // Set before the area methods run, because ResetJackpotTextColumn reads it to choose the
        // column layout.
        curPositionType = eType;
        
        switch (eType)
        {
            case enPositionType.HorizontalScreen:
                tempTf = mHorizontalTf;
                break;

            case enPositionType.VerticalScreen:
                tempTf = mVerticalTf;
                break;

            default:
                tempTf = mHorizontalTf;
                Debug.LogError("positon change error! cur position tye is " + eType);
                break;
        }

        UITopPositionChange(tempTf);
        UIMidPositionChange(tempTf);
        UIDownPositionChange(tempTf);

        // Fires as soon as the tweens are started, not when they finish.
        if (onWhirlEvent != null)
        {
            onWhirlEvent();
        }
    }


    void OnEnable()
    {
        mChangeButton.onClick.AddListener(HandleChangeButtonClick);
        // Finishes any tweens left over from a change made before the object was disabled.
        StopTween();
    }

    void OnDisable()
    {
        mChangeButton.onClick.RemoveListener(HandleChangeButtonClick);
    }

    void OnDestroy()
    {
        mChangeButton = null;
        mHorizontalTf = null;
        mVerticalTf = null;
        onWhirlEvent = null;
    }


    void DoPositionChange(string curPath, Transform targetTf)
    {
  
        Transform curTf = transform.Find(curPath);
        // An element missing under this object is skipped, but the matching target child must
        // still exist, since the callers index it first.
        if (curTf == null)
        {
            return;
        }

        tweenerLst.Add(curTf.DOMove(targetTf.position, TIME_DOTWEEN).OnComplete(() => { curTf.position = targetTf.position; }));
        tweenerLst.Add(curTf.DORotate(targetTf.rotation.eulerAngles, TIME_DOTWEEN).OnComplete(() => { curTf.rotation = targetTf.rotation; }));
        // Both transforms need a RectTransform; size and scale are copied at once rather than
        // tweened.
        curTf.GetComponent<RectTransform>().sizeDelta = targetTf.GetComponent<RectTransform>().sizeDelta;
        curTf.localScale = targetTf.localScale;
    }

    void DoLocalPositionChange(Transform curTf, Vector3 targetPosition)
    {
        tweenerLst.Add(curTf.DOLocalMove(targetPosition, TIME_DOTWEEN).OnComplete(() => { curTf.localPosition = targetPosition; }));
    }
    #region TOP
    void UITopPositionChange(Transform eParentTf)
    {
        Transform paretnTf = eParentTf.GetChild(0);
        DoPositionChange("Top", paretnTf.GetChild(0));
        DoPositionChange("Top/Broadcast/Icon", paretnTf.GetChild(1));
    }
    #endregion

    #region MID

    void UIMidPositionChange(Transform t)
    {
        Transform parentTf = t.GetChild(1);
        DoPositionChange("Mid/BetAndJackpotText/BetText", parentTf.GetChild(0));
        DoPositionChange("Mid/BetAndJackpotText/JackpotText", parentTf.GetChild(1));
        ResetJackpotTextColumn();
        DoPositionChange("Mid/Center", parentTf.GetChild(2));
    }
    /// <summary>
    /// Moves jackpot text children 5 to 9 as a group: in portrait they continue the first column
    /// downwards, in landscape they form a second column one entry width to the right. With an
    /// entry size of 200 by 40, portrait puts child 5 at (-156, -105) and child 9 at (-156, -265);
    /// landscape puts child 5 at (44, 95) and child 9 at (44, -65).
    /// </summary>
    void ResetJackpotTextColumn()
    {
        Transform jackpotTextTf = transform.Find("Mid/BetAndJackpotText/JackpotText");
        // The size of child 0 is used as the size of every entry.
        Vector2 jackpotTextSize = jackpotTextTf.GetChild(0).GetComponent<RectTransform>().sizeDelta;
        Vector3 targetPosition = curPositionType == enPositionType.VerticalScreen
                                 ? new Vector3(FIRST_JACKPOT_TEXT_POSITION_X, FIRST_JACKPOT_TEXT_POSITION_Y - jackpotTextSize.y * 5)
                                 : new Vector3(FIRST_JACKPOT_TEXT_POSITION_X + jackpotTextSize.x, FIRST_JACKPOT_TEXT_POSITION_Y);

        DoLocalPositionChange(jackpotTextTf.GetChild(5), targetPosition);
        for (int i = 6; i < 10; i++)
        {
            var z = i;
            DoLocalPositionChange(jackpotTextTf.GetChild(z), targetPosition - new Vector3(0, jackpotTextSize.y * (z - 5)));
        }

    }
    #endregion

    #region DOWN
    void UIDownPositionChange(Transform tf)
    {
        Transform parentTf = tf.GetChild(2);
        DoPositionChange("Down/DoubleButton", parentTf.GetChild(0));
        DoPositionChange("Down/CoinButton", parentTf.GetChild(1));
        DoPositionChange("Down/DownBar/DownBg", parentTf.GetChild(2));
        DoPositionChange("Down/DownBar/RoomIdText", parentTf.GetChild(3));
        DoPositionChange("Down/DownBar/PlayerNameText", parentTf.GetChild(4));
        DoPositionChange("Down/DownBar/CashText", parentTf.GetChild(5));
        DoPositionChange("Down/DownBar/RoomUniqueIdText", parentTf.GetChild(6));
        DoPositionChange("Down/GameButton", parentTf.GetChild(7));
    }

    #endregion
    #endregion

    #region 回调

    /// <summary>
    /// Toggles between the two layouts; any value other than HorizontalScreen switches back to
    /// horizontal.
    /// </summary>
    void HandleChangeButtonClick()
    {
        if (curPositionType == enPositionType.HorizontalScreen)
        {
            UIPositionChange(enPositionType.VerticalScreen);
        }
        else
        {
            UIPositionChange(enPositionType.HorizontalScreen);
        }
    }
    #endregion
}
}
