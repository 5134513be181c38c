/*
 * Shared Game6 UI settings and static helpers: tween timings, tip texts, panel keys and prefab
 * paths (some chosen by LoginManager.IsVerticalMode), plus converters from integer card codes to
 * sprite, color code and text color, and from short card strings to suit-symbol text. Nothing here
 * uses instance state.
 */
namespace Game6
{
public class UIGame6Config : UnityEngine.MonoBehaviour
{
	public static readonly float TWEEN_JPTEXT_TIME = 0.5f;
	public static readonly float TWEEN_JAPPY_TIME_ALL = 9f;
	public static readonly float TWEEN_PLAY_TIME = 0.5f;
	public static readonly float TWEEN_COUNT_JUMP_TIME = 0.5f;
	public static readonly float TWEEN_FLASHING_TIME_IMG = 0.1f;
	public static readonly float TWEEN_FLASHING_TIME_TEXT = 0.2f;
	public static readonly float TWEEN_SHOWCARD_TIME = 0.15f;
	public static readonly float TWEEN_JAPPY_COUNT = 2f;
	public static readonly float TWEEN_BUTTON_FLY_TIME = 1f;
	public static readonly float TWEEN_SELECT_WITE_TIME = 0.4f;
	public static readonly string TIPS_NO_LEAVE_CHIPS = "The game is not over yet or There are still chips not taken out";
	public static readonly string TIPS_DAY_FIRST_IN_ROOM = "Cash/Chips: 10/1 in this room";

	/// <summary>
	/// Recomputed on every read, and both orientation branches return the same panel key,
	/// MLPanelMgr.Game6History.
	/// </summary>
	public static string S_GAME6_HISTORYPAGE
	{
		get
		{
			//验证是否处于竖屏状态
			if(LoginManager.IsVerticalMode)
			{
				return MLPanelMgr.Game6History;
			}
			else
			{
				return MLPanelMgr.Game6History;
			}
		}
	}

	/// <summary>
	/// Chooses the prefab path on each read: the vertical path when LoginManager.IsVerticalMode is
	/// true, the Game6 folder path otherwise.
	/// </summary>
	public static string S_GAME6_HISTORYPAGE_EX
	{
		get
		{
			if(LoginManager.IsVerticalMode)
			{
				return "Prefabs/Special/Game6HistoryPageVertical";
			}
			return "Prefabs/Game6/Game6HistoryPage";
		}
	}

	public delegate void CountJumpDelegate();
		
	public static readonly string S_GAME6_TIPSPAGE = MLPanelMgr.Tips;
	public static readonly string S_GAME6_EDITFULPAGE = MLPanelMgr.Game6EditFul;
	public static readonly string S_GAME6_CHIPSPAGE = "Prefabs/Game6/Game6BuyChipsPage";
	public static readonly string S_GAME6_TISHIPAGE = MLPanelMgr.MessageBox;
	public static readonly string S_GAME6_RULERPAGE = "Prefabs/Game6/Game6RulesPage";

	/// <summary>
	/// Static fields initialize in textual order, so the keys above are already set here; placed
	/// above them, this array would hold nulls. S_GAME6_HISTORYPAGE is read only once, at type
	/// initialization.
	/// </summary>
	public static string[] S_GAME6_PREFABS = 
		new string[]{ S_GAME6_TIPSPAGE, S_GAME6_EDITFULPAGE, S_GAME6_CHIPSPAGE, S_GAME6_HISTORYPAGE, S_GAME6_TISHIPAGE, S_GAME6_RULERPAGE };

	/// <summary>
	/// Index order matters: GetPokerString maps D to 0, H to 1, C to 2 and S to 3.
	/// </summary>
	public static string[] CARD_TYPE_SHOW = 
		new string[]{ "♦", "♥", "♣", "♠" };

	/// <summary>
	/// Zero yields an empty string; any other value, negatives included, gets the prefix, e.g. 12
	/// gives "P :12".
	/// </summary>
	internal static string GetPeriodeStr(int periode)
	{
		return periode == 0 ? string.Empty : "P :" + periode.ToString();
	}

	internal static string GetPeriodeStr2(int periode)
	{
		return periode == 0 ? string.Empty : "P :" + periode.ToString();
	}

	/// <summary>
	/// Codes fall in four blocks of thirteen based at 0, 16, 32 and 48, and subtracting the base
	/// gives sprite 1–13. The first two blocks give color 2 or 4 with red, the last two give 1 or 3
	/// with blue, so 20 gives sprite 4, color 4, red. Codes 65 and 66 give sprite -1 with color 6
	/// or 5, and any other code gives -1, -1 and white.
	/// </summary>
	public static void GetSportModeImage(int card, out int spprite, out int color, out UnityEngine.Color countcolor)
	{
		if(card >=1 && card <=13)
		{
			spprite = card;
			color = 2;
			countcolor = UnityEngine.Color.red;
		}
		else if(card >= 17 && card <= 29)
		{
			spprite = card - 16;
			color = 4;
			countcolor = UnityEngine.Color.red;
		}
		else if(card >= 33 && card <= 45)
		{
			spprite = card - 32;
			color = 1;
			countcolor = UnityEngine.Color.blue;
		}
		else if(card >= 49 && card <= 61)
		{
			spprite = card - 48;
			color = 3;
			countcolor = UnityEngine.Color.blue;
		}
		else if(card == 65)
		{
			spprite = -1;
			color = 6;
			countcolor = UnityEngine.Color.white;
		}
		else if(card == 66)
		{
			spprite = -1;
			color = 5;
			countcolor = UnityEngine.Color.white;
		}
		else
		{
			spprite = -1;
			color = -1;
			countcolor = UnityEngine.Color.white;
		}
	}

	/// <summary>
	/// Same mapping as GetSportModeImage, case for case.
	/// </summary>
	public static void GetSportModeImage2(int card, out int spprite, out int color, out UnityEngine.Color countcolor)
	{
		if(card >=1 && card <=13)
		{
			spprite = card;
			color = 2;
			countcolor = UnityEngine.Color.red;
		}
		else if(card >= 17 && card <= 29)
		{
			spprite = card - 16;
			color = 4;
			countcolor = UnityEngine.Color.red;
		}
		else if(card >= 33 && card <= 45)
		{
			spprite = card - 32;
			color = 1;
			countcolor = UnityEngine.Color.blue;
		}
		else if(card >= 49 && card <= 61)
		{
			spprite = card - 48;
			color = 3;
			countcolor = UnityEngine.Color.blue;
		}
		else if(card == 65)
		{
			spprite = -1;
			color = 6;
			countcolor = UnityEngine.Color.white;
		}
		else if(card == 66)
		{
			spprite = -1;
			color = 5;
			countcolor = UnityEngine.Color.white;
		}
		else
		{
			spprite = -1;
			color = -1;
			countcolor = UnityEngine.Color.white;
		}
	}

	/// <summary>
	/// Each non-empty entry ending in H, C, D or S becomes its suit symbol, its first character and
	/// a dash; other entries are kept whole. Then every "0" in the joined text becomes "10" and
	/// trailing dashes are trimmed, so {"AH", "0S"} returns "♥A-♠10". Null input returns an empty
	/// string.
	/// </summary>
	public static string GetPokerString(string[] mPokers)
	{
		string mString = string.Empty;
		if(mPokers != null)
		{
			for(int i = 0;i < mPokers.Length;i++)
			{
				if(string.IsNullOrEmpty(mPokers[i]))
					continue;
				
				if(mPokers[i].EndsWith("H"))
					mString = mString + CARD_TYPE_SHOW[1] + mPokers[i].Remove(1)  + "-";
				
				else if(mPokers[i].EndsWith("C"))
					mString = mString + CARD_TYPE_SHOW[2] + mPokers[i].Remove(1)  + "-";
				
				else if(mPokers[i].EndsWith("D"))
					mString = mString + CARD_TYPE_SHOW[0] + mPokers[i].Remove(1)  + "-";
				
				else if(mPokers[i].EndsWith("S"))
					mString = mString + CARD_TYPE_SHOW[3] + mPokers[i].Remove(1)  + "-";
				
				else
					mString = mString + mPokers[i]  + "-";
			}
			mString = mString.Replace("0", "10");
			mString = mString.TrimEnd('-');
		}
		else
		{
			mString = string.Empty;
		}
		return mString;
	}

	/// <summary>
	/// Same output as GetPokerString, but it returns early on null instead of branching.
	/// </summary>
	public static string GetPokerString2(string[] mPokers)
	{
		string mString = string.Empty;
		if(mPokers == null)
		{
			return string.Empty;
		}
		for(int i = 0;i < mPokers.Length;i++)
		{
			if(string.IsNullOrEmpty(mPokers[i]))
				continue;
			
			if(mPokers[i].EndsWith("H"))
				mString = mString + CARD_TYPE_SHOW[1] + mPokers[i].Remove(1)  + "-";
			
			else if(mPokers[i].EndsWith("C"))
				mString = mString + CARD_TYPE_SHOW[2] + mPokers[i].Remove(1)  + "-";
			
			else if(mPokers[i].EndsWith("D"))
				mString = mString + CARD_TYPE_SHOW[0] + mPokers[i].Remove(1)  + "-";
			
			else if(mPokers[i].EndsWith("S"))
				mString = mString + CARD_TYPE_SHOW[3] + mPokers[i].Remove(1)  + "-";
			
			else
				mString = mString + mPokers[i]  + "-";
		}
		mString = mString.Replace("0", "10");
		mString = mString.TrimEnd('-');
		return mString;
	}
}
}
