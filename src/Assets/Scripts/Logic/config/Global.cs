/// <summary>
/// 启动配置
/// </summary>
public static class Global
{
    /// <summary>是否从 webserver 取服务器地址</summary>
    public static bool ApiRespond = false;

    public static string webServerApi = string.Empty;

    /// <summary>Resources 下的本地 ip 配置</summary>
    public static string DefaultIPPortJsonFilePath = "Config/IPConfig";
}
