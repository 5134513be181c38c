/*
 * A command number plus a body with only the result flag and errmsg, the same body shape that
 * several typed replies repeat.
 */
using System;

namespace ClientProto
{
    /// <summary>
    /// 只带结果的应答
    /// </summary>
    [Serializable]
    public class SC_CMD_RESULT
    {
        public int cmd;
        public SC_CMD_RESULT_body body;
    }

    [Serializable]
    public class SC_CMD_RESULT_body
    {
        public bool result;
        public string errmsg;
    }
}
