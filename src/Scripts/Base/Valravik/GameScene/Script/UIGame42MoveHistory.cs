/*
 * Keeps a static, capped log of localized game-event texts such as sit down, stand up, game start,
 * moves and results. Each Add method fetches a template from Game42LocManager, fills its
 * placeholders and passes the text to AddEntry, whose logic bebw repeats. Slot 0 of the list holds
 * a status string, set to "UnDone" on every add. Once the list reaches MAX_HISTOYR_STR_COUNT it
 * becomes a ring buffer over slots 1 to the cap minus 1, with the next write slot stored as text
 * right after them. Reset and bebq start a new log.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Valravik
{
	internal class UIGame42MoveHistory : MonoBehaviour
	{
		private const string KEY_MONEY = "{MONEY}";
		private const string KEY_NAME = "{NAME}";
		private const string KEY_CARD = "{CARD}";
		private const string KEY_GAME_NUM = "{GAMENUM}";
		private const string KEY_FEE = "{FEE}";
		private const string KEY_TIME = "{TIME}";
		/// <summary>
		/// The next ring-buffer slot to overwrite; it is used only once the list is full and cycles
		/// from 1 up to the cap minus 1, so slot 0 is never overwritten.
		/// </summary>
		private static int _index = 1;

		// move history all data

		internal static List<string> _Move_History = new List<string>();

		// game start

		internal static void Reset()
		{
		    _index = 1;
		    // Slot 0 starts as "Done"; the first AddEntry changes it to "UnDone" and appends
		    // entries from slot 1 onward.
		    _Move_History = new List<string>() { "Done" };
		}

		// game start
		internal static void bebq()
		{
		    _index = 1;
		    // Unlike Reset, this leaves the list empty, with nothing in slot 0.
		    _Move_History = new List<string>();
		}

		// sit down
		internal static void AddSitDown(string name )
		{
		    string tmpStr = LMMonoSingleton<Game42LocManager>.GetInstance().GetStringByID(DNConstValues.LangKey.KEY_VALRAVIK_MOVEHISTORY_SITDOWN);
		    tmpStr = tmpStr.Replace(KEY_NAME, name);
		    AddEntry( tmpStr );
		}

		// game start
		internal static void AddGameStart(int gameNum )
		{
		    // The empty entry comes first, so each game's block is preceded by a blank entry.
		    AddEntry(string.Empty);
		    string tmpStr = LMMonoSingleton<Game42LocManager>.GetInstance().GetStringByID(DNConstValues.LangKey.KEY_VALRAVIK_MOVEHISTORY_GAME_START);
		    tmpStr = tmpStr.Replace(KEY_GAME_NUM, gameNum.ToString());
		    tmpStr += "\n";
		    AddEntry( tmpStr );
		}
		// game start
		internal static void bebt(int gameNum)
		{
		    AddEntry(string.Empty);
		    string tmpStr = LMMonoSingleton<Game42LocManager>.GetInstance().GetStringByID(DNConstValues.LangKey.KEY_VALRAVIK_MOVEHISTORY_GAME_START);
		    tmpStr = tmpStr.Replace(KEY_GAME_NUM, gameNum.ToString());
		    tmpStr += "\n";
		    AddEntry( tmpStr );
		}
		// sit down
		internal static void bebr(string name)
		{
		    string tmpStr = LMMonoSingleton<Game42LocManager>.GetInstance().GetStringByID(DNConstValues.LangKey.KEY_VALRAVIK_MOVEHISTORY_SITDOWN);
		    tmpStr = tmpStr.Replace(KEY_NAME, name);
		    AddEntry( tmpStr );
		}

		// stand up
		internal static void AddStandUp(string name )
		{
		    string tmpStr = LMMonoSingleton<Game42LocManager>.GetInstance().GetStringByID(DNConstValues.LangKey.KEY_VALRAVIK_MOVEHISTORY_STANDUP);
		    tmpStr = tmpStr.Replace(KEY_NAME, name);
		    AddEntry( tmpStr );
		}

		// ex.stand up
		internal static void bebs(string name)
		{
		    string tmpStr = LMMonoSingleton<Game42LocManager>.GetInstance().GetStringByID(DNConstValues.LangKey.KEY_VALRAVIK_MOVEHISTORY_STANDUP);
		    tmpStr = tmpStr.Replace(KEY_NAME, name);
		    AddEntry( tmpStr );
		}

		// play
		internal static void AddMove(string name, TPBetState state, int card, string extra, long money, long fee)
		{
		    string tmpStr = string.Empty;
		    switch (state)
		    {
		    case TPBetState.enTPBetState_WAIT:
		         break;
		    case TPBetState.enTPBetState_PLAY:
		        tmpStr = LMMonoSingleton<Game42LocManager>.GetInstance().GetStringByID(DNConstValues.LangKey.KEY_VALRAVIK_MOVEHISTORY_PLAY);
		        // SplitValue yields the card's two values, which replace {CARD} as "a / b".
		        int[] cards = UIGame42Card.SplitValue(card);
		        tmpStr = tmpStr.Replace(KEY_CARD, cards[0].ToString() + " / " + cards[1].ToString());
		         break;
		    case TPBetState.enTPBetState_PASS:
		        tmpStr = LMMonoSingleton<Game42LocManager>.GetInstance().GetStringByID(DNConstValues.LangKey.KEY_VALRAVIK_MOVEHISTORY_PASS);
		         break;
		    // WAIT and any other state leave tmpStr empty, so an empty entry is still added.
		    default:
		         break;
			}
			tmpStr = tmpStr.Replace(KEY_NAME, name);
			AddEntry( tmpStr );
		}
		// ex.play
		internal static void bebv(string name, TPBetState state, int card, string extra, long money, long fee)
		{
		    string tmpStr = string.Empty;
		    switch (state)
		    {
		        case TPBetState.enTPBetState_WAIT:
		             break;
		        case TPBetState.enTPBetState_PLAY:
		            tmpStr = LMMonoSingleton<Game42LocManager>.GetInstance().GetStringByID(DNConstValues.LangKey.KEY_VALRAVIK_MOVEHISTORY_PLAY);
		            int[] cards = UIGame42Card.SplitValue(card);
		            tmpStr = tmpStr.Replace(KEY_CARD, cards[0].ToString() + " / " + cards[1].ToString());
		             break;
		        case TPBetState.enTPBetState_PASS:
		            tmpStr = LMMonoSingleton<Game42LocManager>.GetInstance().GetStringByID(DNConstValues.LangKey.KEY_VALRAVIK_MOVEHISTORY_PASS);
		             break;
		        default:
		             break;
		    }
		    tmpStr = tmpStr.Replace(KEY_NAME, name);
		    AddEntry( tmpStr );
		}
		// win & lose
		internal static void AddResult(string name, int type, long money, long fee)
		{
		    string tmpStr = LMMonoSingleton<Game42LocManager>.GetInstance().GetStringByID(DNConstValues.LangKey.KEY_VALRAVIK_MOVEHISTORY_WIN);
		    tmpStr = tmpStr.Replace(KEY_NAME, name);
		    // MoneyUtil formats the amount that replaces {MONEY} in the fetched template.
		    tmpStr = tmpStr.Replace(KEY_MONEY, MoneyUtil.FormatMoney( money));
		    AddEntry( tmpStr );
		}
		// ex.win lose
		internal static void bebu(string name, int type, long money, long fee)
		{
		    string tmpStr = LMMonoSingleton<Game42LocManager>.GetInstance().GetStringByID(DNConstValues.LangKey.KEY_VALRAVIK_MOVEHISTORY_WIN);
		    tmpStr = tmpStr.Replace(KEY_NAME, name);
		    tmpStr = tmpStr.Replace(KEY_MONEY, MoneyUtil.FormatMoney( money));
		    AddEntry( tmpStr );
		    }

		internal static void AddEntry(string entry )
		{
		    // When the list is full, the entry overwrites slot _index and the index advances,
		    // wrapping to 1. For example, with a cap of 5 the list [flag, a, b, c, d] receives e
		    // in slot 1, _index becomes 2, and "2" is appended as slot 5; later adds rewrite slot
		    // 5.
		    if ( _Move_History.Count >= UIGame42ActionHelper.MAX_HISTOYR_STR_COUNT ) {
		        _Move_History[_index] = entry;
		        _index = (++_index >= UIGame42ActionHelper.MAX_HISTOYR_STR_COUNT) ? 1 : _index ;
		        // Count equals the cap only on the first overflow, when the index slot does not
		        // exist yet.
		        if ( _Move_History.Count == UIGame42ActionHelper.MAX_HISTOYR_STR_COUNT )
					_Move_History.Add( _index.ToString() );
		        else {
					_Move_History[UIGame42ActionHelper.MAX_HISTOYR_STR_COUNT] = _index.ToString();
		            }
				_Move_History[0] = "UnDone";
		        } else {
 				// Below the cap, entries are simply appended in order.
 				_Move_History.Add( entry );
				_Move_History[0] = "UnDone";
		        }
		}


		internal static void bebw(string entry)
		{
		    // Same ring-buffer logic as AddEntry, on the same shared list and index.
		    if ( _Move_History.Count >= UIGame42ActionHelper.MAX_HISTOYR_STR_COUNT ) {
		        _Move_History[_index] = entry;
		        _index = (++_index >= UIGame42ActionHelper.MAX_HISTOYR_STR_COUNT) ? 1 : _index ;
		        if ( _Move_History.Count == UIGame42ActionHelper.MAX_HISTOYR_STR_COUNT )
					_Move_History.Add( _index.ToString() );
		        else {
					_Move_History[UIGame42ActionHelper.MAX_HISTOYR_STR_COUNT] = _index.ToString();
		            }
				_Move_History[0] = "UnDone";
		        } else {
 				_Move_History.Add( entry );
				_Move_History[0] = "UnDone";
		        }
		}


	}
}
