/*
 * Login reply: a command number plus a body with result and errmsg, update and download URLs, the
 * AccountBaseInfo record, display flags, game id lists and a logo URL.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_LOGIN
    {
        public int cmd;
        public SC_CMD_LOGIN_body body;
    }

    [Serializable]
    public class SC_CMD_LOGIN_body
    {
        public bool result;
        public string errmsg;
        public string updateUrl;
        public string gameDownloadUrlBase;
        public AccountBaseInfo data;
        public bool isShowCashier;
        public bool isShowChat;
        public bool isShowChat_game5;
        /// <summary>
        /// Game ids arrive as ints here, although most messages carry gameid as a string.
        /// </summary>
        public int[] gameId;
        public bool isChips;
        public int[] newIconGameId;
        public int centerGameId;
        public string logoUrl;
    }
}
