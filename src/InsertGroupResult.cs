/// <summary>
/// 绑卡, 存款, 取款的结果 (事件 21 的数据): 每次只有收到的那一项不为空
/// </summary>
public class InsertGroupResult
{
    public ClientProto.SC_CMD_INSERT_BANK insertBank;
    public ClientProto.SC_CMD_DOING_DEPOSIT doingDeposit;
    public ClientProto.SC_CMD_DOING_WITHDRAW doingWithdraw;
}
