using System.Collections.Generic;
using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// One server endpoint from the config JSON.
/// </summary>
[Serializable]
public class IPData
{


    [SerializeField]
    public string ip;

    [SerializeField]
    public int port;

}

/// <summary>
/// JsonUtility matches these field names to the JSON keys exactly, so renaming a field drops that
/// value. build_mode is parsed as a string, "0" or "1".
/// </summary>
[Serializable]
public class JosnConfigData
{

    /// <summary>
    /// 版本号
    /// </summary>
    [SerializeField]
    public string version;

    /// <summary>
    /// 打包方式
    /// 0: 单机包
    /// 1: 网络模式
    /// </summary>
    [SerializeField]
    public string build_mode;

    /// <summary>
    /// 资源清单信息地址
    /// </summary>
    [SerializeField]
    public string manifest_url;

    /// <summary>
    /// 资源预览包地址
    /// </summary>
    [SerializeField]
    public string asserts_url;

    //assetbundle 资源url
    [SerializeField]
    public string assetbundle_url;


    /// <summary>
    /// IP Port 数据
    /// </summary>
    [SerializeField]
    public List<IPData> ip_data;

    /// <summary>
    /// 老虎机大厅的五龙 / Cash Cove 用新版
    /// </summary>
    [SerializeField]
    public bool five_dragon_new;

    [SerializeField]
    public bool cash_cove_new;

}

/// <summary>
/// JsonUtility cannot parse a top-level array, so the list sits under the GameList key.
/// </summary>
[Serializable]
public class AssetBundleJson
{
    public AssetBundleJsonBody[] GameList;
}

[Serializable]
public class AssetBundleJsonBody
{
    //平台名字
    [SerializeField]
    public string game_id;

    //最新版本
    [SerializeField]
    public string version;

    //是否downloads限速
    [SerializeField]
    public bool dowload_limit;

    //资源清单信息地址
    [SerializeField]
    public string manifest_url;

    //游戏资源预览包地址
    [SerializeField]
    public string asserts_url;

}
