/*
 * Wraps one Texas hold'em game message. Parse creates a message holding the subcommand and
 * deserializes the JSON private data with JsonUtility into the single field that matches it; every
 * other payload field stays null. An unlisted subcommand gives null instead of a message, so
 * readers check for null and then read the field that subcmd selects.
 */
using UnityEngine;
using TexaspokerProto;

/// <summary>
/// 德州的一条游戏消息: 子命令和按子命令解析出的消息体 (全局事件 9 发给德州房间)
/// </summary>
public class Game4Message
{
    /// <summary>
    /// These numbers have to match the server's subcommands; ones not listed, such as 6, 8 to 11 or
    /// 13, make Parse return null.
    /// </summary>
    public const int SUBS_SEND_HAND_CARD = 1;
    public const int SUBS_SEND_PUBLIC_CARDS = 2;
    public const int SUBS_SEND_BET = 3;
    public const int SUBS_NOTICE_BET = 4;
    public const int SUBS_COMP_CARDS_RES = 5;
    public const int SUBS_GAME_START = 7;
    public const int SUBS_UPDATE_POTLIST = 12;
    public const int SUBS_STAND_UP = 14;

    /// <summary>
    /// Tells the reader which single payload field below was filled.
    /// </summary>
    public int subcmd;
    public SC_SUBS_SEND_HAND_CARD sendHandCard;
    public SC_SUBS_SEND_PUBLIC_CARDS publicCards;
    public SC_SUBS_SEND_BET sendBet;
    public SC_SUBS_NOTICE_BET noticeBet;
    public SC_SUBS_COMP_CARDS_RES compCardsRes;
    public SC_SUBS_GAME_START gameStart;
    public SC_SUBS_UPDATE_POTLIST potList;
    public SC_SUBS_STAND_UP standUp;

    /// <summary>
    /// WsNetMgr 的游戏消息解析 (游戏号 "4")
    /// </summary>
    public static object Parse(int subcmd, string privatedata)
    {
        Game4Message msg = new Game4Message();
        msg.subcmd = subcmd;
        switch (subcmd)
        {
            case SUBS_SEND_HAND_CARD:
                msg.sendHandCard = JsonUtility.FromJson<SC_SUBS_SEND_HAND_CARD>(privatedata);
                break;
            case SUBS_SEND_PUBLIC_CARDS:
                msg.publicCards = JsonUtility.FromJson<SC_SUBS_SEND_PUBLIC_CARDS>(privatedata);
                break;
            case SUBS_SEND_BET:
                msg.sendBet = JsonUtility.FromJson<SC_SUBS_SEND_BET>(privatedata);
                break;
            case SUBS_NOTICE_BET:
                msg.noticeBet = JsonUtility.FromJson<SC_SUBS_NOTICE_BET>(privatedata);
                break;
            case SUBS_COMP_CARDS_RES:
                msg.compCardsRes = JsonUtility.FromJson<SC_SUBS_COMP_CARDS_RES>(privatedata);
                break;
            case SUBS_GAME_START:
                msg.gameStart = JsonUtility.FromJson<SC_SUBS_GAME_START>(privatedata);
                break;
            case SUBS_UPDATE_POTLIST:
                msg.potList = JsonUtility.FromJson<SC_SUBS_UPDATE_POTLIST>(privatedata);
                break;
            case SUBS_STAND_UP:
                msg.standUp = JsonUtility.FromJson<SC_SUBS_STAND_UP>(privatedata);
                break;
            // No message object is built for an unknown subcommand.
            default:
                return null;
        }
        return msg;
    }
}
