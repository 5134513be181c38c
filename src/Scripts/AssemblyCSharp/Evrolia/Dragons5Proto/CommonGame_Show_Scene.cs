/*
 * Serializable scene payload whose only field is remaindAutoTimes, the remaining auto count.
 */
using System;

namespace Dragons5Proto
{
    [Serializable]
    public class CommonGame_Show_Scene
    {
        public int remaindAutoTimes;
    }
}
