/// <summary>
/// 语言
/// </summary>
public enum LocaleType
{
    KEY_EN,
    KEY_TH,
    KEY_IN,
}
