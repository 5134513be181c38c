/// <summary>
/// PlayerPrefs 键
/// </summary>
public static class PrefsKeys
{
    public const string MusicMuted = "MusicMuted";
    public const string SoundMuted = "SoundMuted";
}
