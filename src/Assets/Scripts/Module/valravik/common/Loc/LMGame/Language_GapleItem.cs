/*
 * One language-table row: an mID plus one text field per language.
 */
using System;

namespace LMGame
{
    [Serializable]
    public class Language_GapleItem
    {
        public int mID;
        public string enValue;
        public string thValue;
        public string inValue;
    }
}
