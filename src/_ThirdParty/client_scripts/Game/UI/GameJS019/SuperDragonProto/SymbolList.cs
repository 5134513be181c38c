/*
 * A serializable holder of one integer array, Symbol, which stays null until assigned.
 */
using System;

namespace SuperDragonProto
{
    [Serializable]
    public class SymbolList
    {
        public int[] Symbol;
    }
}
