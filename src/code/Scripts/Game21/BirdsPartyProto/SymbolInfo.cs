/*
 * Serializable board cell: x and y position and its symbol code.
 */
using System;

namespace BirdsPartyProto
{
    [Serializable]
    public class SymbolInfo
    {
        public int posx;
        public int posy;
        public int symbol;
    }
}
