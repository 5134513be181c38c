/*
 * A serializable data holder with one integer field, odds, and no behaviour.
 */
using System;

namespace SuperDragonProto
{
    [Serializable]
    public class GameOddsUnit
    {
        public int odds;
    }
}
