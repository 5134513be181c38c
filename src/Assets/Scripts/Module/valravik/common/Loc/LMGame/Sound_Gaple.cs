using System;

namespace LMGame
{
    /// <summary>
    /// 加扎普的音效表 (GapleSound), 按 SoundIndex 的顺序
    /// </summary>
    [Serializable]
    public class Sound_Gaple : DataTable<Sound_GapleItem>
    {
    }
}
