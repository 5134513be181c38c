using System;

namespace LMGame
{
    /// <summary>
    /// 加扎普的文本表 (Language_gaple), 按 DNConstValues.LangKey 的编号
    /// </summary>
    [Serializable]
    public class Language_Gaple : DataTable<Language_GapleItem>
    {
    }
}
