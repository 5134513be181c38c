/*
 * One sound-table row, holding only a sound name.
 */
using System;

namespace LMGame
{
    [Serializable]
    public class Sound_GapleItem
    {
        public string mSoundName;
    }
}
