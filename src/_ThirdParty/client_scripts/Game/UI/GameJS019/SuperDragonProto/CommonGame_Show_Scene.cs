/*
 * Serializable scene body holding only the remaining auto-spin count.
 */
using System;

namespace SuperDragonProto
{
    [Serializable]
    public class CommonGame_Show_Scene
    {
        public int remaindAutoTimes;
    }
}
