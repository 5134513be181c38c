/// <summary>
/// 公共音效路径
/// </summary>
public static class SoundDefine
{
    /// <summary>
    /// Paths are Resources.Load paths without extension, loaded by SoundManager.PlayMusic or
    /// PlaySound; CloseClick is what profile pages play on close.
    /// </summary>
    public const string LobbyMusic = "Sound/lobby_bgm";
    public const string CloseClick = "Sound/close_click";
    public const string NormalClick = "Sound/normal_click";
    public const string UIOpen = "Sound/ui_open";
    public const string MoveMenu = "Sound/move_menu";
    // Big Two (game 14)
    public const string BigTwo_Group = "Sound/Game14/group";
    public const string BigTwo_UnGroup = "Sound/Game14/ungroup";
    public const string BigTwo_PlayCard = "Sound/Game14/play_card";
    // domino
    public const string DominoClick = "Sound/domino_click";
    public const string DominoPeepCard = "Sound/domino_peep_card";
    public const string DominoTimeOut = "Sound/domino_time_out";
}
