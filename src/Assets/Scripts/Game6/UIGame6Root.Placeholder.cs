/// <summary>
/// 占位: 心跳和广播条读取的成员, 引入该游戏时删除
/// </summary>
public class UIGame6Root : GameRoot<UIGame6Root>
{
    internal void PlayJappySoundByKey(string key)
    {
    }
}
