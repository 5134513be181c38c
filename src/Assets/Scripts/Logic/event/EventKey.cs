/// <summary>
/// 全局事件号
/// </summary>
public static class EventKey
{
    /// <summary>帐号信息 (名字, 头像, 金币) 变化</summary>
    public const int USERINFO_CHANGE = 3;

    /// <summary>切换语言</summary>
    public const int LANGUAGE_CHANGE = 5;

    // bank
    /// <summary>银行查询结果 (QueryGroupResult)</summary>
    public const int BANK_QUERY = 20;

    /// <summary>绑卡, 存款, 取款结果 (InsertGroupResult)</summary>
    public const int BANK_INSERT = 21;

    /// <summary>银行规则 (BankRuleResult)</summary>
    public const int BANK_RULE = 28;

    /// <summary>存取记录明细 (SC_CMD_QUERY_BANK_RECORD_DETAIL)</summary>
    public const int BANK_RECORD_DETAIL = 29;
}
