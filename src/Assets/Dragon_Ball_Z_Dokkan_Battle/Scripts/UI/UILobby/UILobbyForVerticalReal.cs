/// <summary>
/// 竖屏大厅
/// </summary>
public class UILobbyForVerticalReal : UILobby
{
    /// <summary>
    /// Hides UILobby.Instance: returns that instance cast to this type, or null if it is another
    /// lobby.
    /// </summary>
    public static new UILobbyForVerticalReal Instance
    {
        get { return UILobby.Instance as UILobbyForVerticalReal; }
    }
}
