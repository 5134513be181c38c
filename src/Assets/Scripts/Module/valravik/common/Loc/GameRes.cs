/*
 * Loads JSON data tables from Resources/Data into lists keyed by row type and returns them by that
 * type. LoadObjectData must run before GetDataArray for a type; otherwise, and after a failed
 * load, callers get an empty list. Loading again replaces the list. Two tables with the same row
 * type would share one slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 数据表: 从 Resources/Data/{name} 读入, 按行的类型取出
/// </summary>
public class GameRes : LMMonoSingleton<GameRes>
{
    private const string DataPath = "Data/";

    private Dictionary<Type, object> mDatas = new Dictionary<Type, object>();

    public void LoadObjectData<T, TItem>(string name) where T : LMGame.DataTable<TItem>
    {
        List<TItem> items = new List<TItem>();
        TextAsset text = Resources.Load<TextAsset>(DataPath + name);
        if (text == null)
        {
            Debug.LogError("GameRes: no data " + name);
        }
        else
        {
            T table = JsonUtility.FromJson<T>(text.text);
            if (table != null && table.items != null)
            {
                items.AddRange(table.items);
            }
        }
        mDatas[typeof(TItem)] = items;
    }

    public List<TItem> GetDataArray<TItem>()
    {
        object items;
        if (mDatas.TryGetValue(typeof(TItem), out items))
        {
            return (List<TItem>)items;
        }
        return new List<TItem>();
    }
}
