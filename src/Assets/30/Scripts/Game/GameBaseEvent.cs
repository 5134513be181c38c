/*
 * Turns a game sub-command and its JSON payload into one event object. Parse stores the
 * sub-command in eventId and fills only the field that matches it, leaving the other message
 * fields null. Callers read eventId to know which field holds data. Sub-commands 8 and 16 carry
 * the same SC_SUBS_GM_MESSAGE type but land in different fields.
 */
using UnityEngine;

/// <summary>
/// 30游戏的消息体 (全局事件 9): eventId 为子命令, 取该子命令的数据
/// </summary>
public class GameBaseEvent
{
    public int eventId;
    public JokerPokerProto.SC_SUBS_GAME_START msgServerCardInfo;
    public JokerPokerProto.SC_SUBS_HOLD_CARD msgServerCardInfoEx;
    public JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START solidInfo;
    public JokerPokerProto.SC_SUBS_GAMBLE_SELECT gambleSelect;
    public JokerPokerProto.SC_SUBS_GM_MESSAGE testCardEvent;
    public JokerPokerProto.SC_SUBS_GM_MESSAGE gmMessageEvent;
    public JokerPokerProto.SC_SUBS_REFRESH_BALANCE refreshCoinInfo;
    public JokerPokerProto.SC_SUBS_UPDATE_JOKERPOT addJokerPotEvent;

    /// <summary>
    /// WsNetMgr.RegisterGameMessageParser 的解析: 子命令 + privatedata -> 消息体
    /// </summary>
    public static object Parse(int subcmd, string privatedata)
    {
        GameBaseEvent e = new GameBaseEvent();
        e.eventId = subcmd;
        // A null or empty payload becomes "{}", so JsonUtility still returns an object with
        // default field values.
        string json = string.IsNullOrEmpty(privatedata) ? "{}" : privatedata;
        // A sub-command not listed here leaves every message field null, but the event still
        // carries eventId.
        switch (subcmd)
        {
            case 1:
                e.msgServerCardInfo = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAME_START>(json);
                break;
            case 2:
                e.msgServerCardInfoEx = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_HOLD_CARD>(json);
                break;
            case 8:
                e.testCardEvent = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GM_MESSAGE>(json);
                break;
            case 12:
                e.solidInfo = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START>(json);
                break;
            case 13:
                e.gambleSelect = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAMBLE_SELECT>(json);
                break;
            case 16:
                e.gmMessageEvent = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GM_MESSAGE>(json);
                break;
            case 18:
                e.refreshCoinInfo = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_REFRESH_BALANCE>(json);
                break;
            case 19:
                e.addJokerPotEvent = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_UPDATE_JOKERPOT>(json);
                break;
        }
        return e;
    }
}
