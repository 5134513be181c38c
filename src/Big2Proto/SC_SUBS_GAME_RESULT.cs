/*
 * Settlement payload types: SC_SUBS_GAME_RESULT carries an array of Big2Result records, each keyed
 * by its own chair field.
 */
using System;

namespace Big2Proto
{
    /// <summary>
    /// 结算: 每个座位的输赢和结算后的筹码
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAME_RESULT
    {
        public Big2Result[] results;
    }

    [Serializable]
    public class Big2Result
    {
        public int chair;
        public int offset;
        public int sum;
    }
}
