using System;

namespace JokerPokerProto
{
    /// <summary>
    /// 押注开始 (子命令 1), 进入 Gamble (14), 刷新 (18), 查询 jokerpot (19), 继续 (Child_CMD.CMD_Game_SC_GAMBLE_GO_ON)
    /// </summary>
    [Serializable]
    public class CS_SUBS_GAME_START
    {
        public int iBet;
    }
}
