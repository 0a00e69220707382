/// <summary>
/// Index into AudioBoxMgr.m_PathBgmClip; the title theme is the first entry, played from LogoScene
/// with PlayBgm(0).
/// </summary>
public enum eBGMList
{
    BGM_TITLE = 0,
}
