/// <summary>
/// 设置项
/// </summary>
public static class Config
{
    public const string PROPERTY_GAME_LANGUAGE = "GameLanguage";
}
