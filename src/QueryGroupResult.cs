/// <summary>
/// 银行查询的结果 (事件 20 的数据): 每次只有收到的那一项不为空
/// </summary>
public class QueryGroupResult
{
    /// <summary>
    /// The six fields hold different bank query responses; test each one for null to find which
    /// arrived in this event.
    /// </summary>
    public ClientProto.SC_CMD_QUERY_BANK queryBank;
    public ClientProto.SC_CMD_QUERY_BANK_DEPOSIT queryBankDeposit;
    public ClientProto.SC_CMD_QUERY_BANK_WITHDRAW queryBankWithdraw;
    public ClientProto.SC_CMD_QUERY_BANK_STATUS queryBankStatus;
    public ClientProto.SC_CMD_QUERY_BANK_BONUS queryBankBonus;
    public ClientProto.SC_CMD_QUERY_BANK_NAME_LENGTH queryBankNameLength;
}
