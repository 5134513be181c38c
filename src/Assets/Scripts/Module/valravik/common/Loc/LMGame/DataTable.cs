using System;

namespace LMGame
{
    /// <summary>
    /// 数据表: Resources/Data 下的 json 文件 {"items":[...]}, 每行一项
    /// </summary>
    [Serializable]
    public class DataTable<TItem>
    {
        public TItem[] items;
    }
}
