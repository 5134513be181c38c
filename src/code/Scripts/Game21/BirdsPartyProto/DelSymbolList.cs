/*
 * Serializable group of symbol positions paired with one win score.
 */
using System;

namespace BirdsPartyProto
{
    [Serializable]
    public class DelSymbolList
    {
        public SymbolInfo[] allPoint;
        public long winScore;
    }
}
