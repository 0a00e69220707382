/// <summary>
/// Localization Preference.
/// </summary>
public enum eLocalizationType
{
    /// <summary>
    /// NONE is -1, so the languages index from 0 and eMAX (5) equals their count.
    /// </summary>
    NONE = -1,
    KOREAN_0,      // [Korean]
    ENGLISH_1,     // [English]
    JAPANESE_JP_2,    // [JP]
    CHINESE_GAN_3,    // [简]
    CHINESE_BUN_4,    // [繁]
    eMAX,
}
