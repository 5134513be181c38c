using System;

namespace GAPLEProto
{
    /// <summary>
    /// 取消自己座位的机器人代打
    /// </summary>
    [Serializable]
    public class CS_SUBS_ROBOT_CANCEL
    {
    }
}
