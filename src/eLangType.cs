/// <summary>
/// Language of a name checked by NameChecker.HasSpecialChar. Callers pass
/// (int)Translation.s_Instance.m_LocalizationType, so NONE, KOREAN and ENGLISH carry the
/// eLocalizationType numbers; the other Western languages follow after eLocalizationType.eMAX.
/// </summary>
public enum eLangType
{
    NONE = (int)eLocalizationType.NONE,
    KOREAN = (int)eLocalizationType.KOREAN_0,
    ENGLISH = (int)eLocalizationType.ENGLISH_1,
    FRENCH = (int)eLocalizationType.eMAX + 1,
    GERMEN,
    SPAIN,
}
