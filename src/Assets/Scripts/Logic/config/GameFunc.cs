/// <summary>
/// 当前所在功能
/// </summary>
public enum GameFunc
{
    enFunc_Default,
    enFunc_Gaple,
}
