/// <summary>
/// 设置项
/// </summary>
public static class Config
{
    public const string PROPERTY_GAME_LANGUAGE = "GameLanguage";

    /// <summary>老虎机大厅的五龙用新版 (1017): IP 配置数据的 five_dragon_new</summary>
    public static bool FiveDragonNew
    {
        get { return GameManager.GetInstance().JosnConfigData != null && GameManager.GetInstance().JosnConfigData.five_dragon_new; }
    }

    /// <summary>老虎机大厅的 Cash Cove 用新版 (1018): IP 配置数据的 cash_cove_new</summary>
    public static bool CashCoveNew
    {
        get { return GameManager.GetInstance().JosnConfigData != null && GameManager.GetInstance().JosnConfigData.cash_cove_new; }
    }
}
