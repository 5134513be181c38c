/// <summary>
/// 银行规则的结果 (事件 28 的数据)
/// </summary>
public class BankRuleResult
{
    public ClientProto.SC_CMD_BANK_RULE bankRule;
}
