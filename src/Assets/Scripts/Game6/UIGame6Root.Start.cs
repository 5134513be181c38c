/*
 * Connects the table page's history button and starts the page by calling MyStart from Unity's
 * Start. A click plays a sound, shows the wait panel, then shows the history page and asks it to
 * load this game and room.
 */
using Game6;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 机台页: 打开后开始 (MyStart); 页上带着横竖屏切换; 历史按钮打开这台机台的历史
/// </summary>
[RequireComponent(typeof(UIGame6PositionChange))]
public partial class UIGame6Root
{
    [SerializeField]
    private Button mHistoryButton;

    private void Start()
    {
        mHistoryButton.onClick.AddListener(OnHistoryClick);
        MyStart();
    }

    /// <summary>
    /// 等历史的应答时显示等待页, 历史页收到后关掉
    /// </summary>
    private void OnHistoryClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_CLICK));
        MLPanelMgr.Show(MLPanelMgr.Wait, false);
        GameObject page = MLPanelMgr.Show(UIGame6Config.S_GAME6_HISTORYPAGE, false);
        if (page != null)
        {
            // int.Parse throws if GameId or RoomId is not a numeric string.
            page.GetComponent<UIGame6HistoryPage>().OpenHistoryPage(int.Parse(GameId), int.Parse(RoomId));
        }
    }
}
