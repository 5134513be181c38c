/*
 * One roulette lobby card: SetData fills the limit, player count and recent balls, and a click on
 * its button passes the inspector-set table type to onClick.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 轮盘大厅的一张桌子卡片 (24/36/50 球): 限红, 人数, 最近开的球; 点击选这类桌子
/// </summary>
public class UIRoomCasinoRoulettePageItem : MonoBehaviour
{
    /// <summary>
    /// 一张桌子: 限红, 人数, 房间号, 最近开的球
    /// </summary>
    public class sData
    {
        public string PriceRange;
        public int playerCount;
        public int roomId;
        public int[] ballRecord;
    }

    public delegate void TableClickDelegate(Game7.enTableType tableType);

    public TableClickDelegate onClick;

    [SerializeField]
    private Game7.enTableType mTableType;
    [SerializeField]
    private Button mButton;
    [SerializeField]
    private Text mPriceRangeText;
    [SerializeField]
    private Text mPlayerCountText;
    [SerializeField]
    private Text mBallRecordText;

    private void Awake()
    {
        // Hooked once in Awake, so onClick can be assigned any time before the first click.
        mButton.onClick.AddListener(HandleClick);
    }

    public void SetData(string priceRange, int playerCount, int[] ballRecord)
    {
        mPriceRangeText.text = priceRange;
        mPlayerCountText.text = playerCount.ToString();
        // A null record shows nothing; otherwise numbers are joined by spaces, so {3, 17, 0} shows
        // "3 17 0".
        mBallRecordText.text = ballRecord == null ? string.Empty : string.Join(" ", ballRecord);
    }

    private void HandleClick()
    {
        if (onClick != null)
        {
            onClick(mTableType);
        }
    }
}
