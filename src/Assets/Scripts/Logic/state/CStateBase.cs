/// <summary>
/// 状态基类
/// </summary>
public abstract class CStateBase
{
    public string GetName()
    {
        // The runtime class name, for example "CStateLogin", is the key MainRoot registers and
        // ChangeCtrl looks up.
        return GetType().Name;
    }

    public virtual void Enter()
    {
    }

    public virtual void Exit()
    {
    }

    public virtual void Update()
    {
    }
}
