/// <summary>
/// 公共音效路径
/// </summary>
public static class SoundDefine
{
    public const string LobbyMusic = "Sound/lobby_bgm";
    public const string CloseClick = "Sound/close_click";
}
