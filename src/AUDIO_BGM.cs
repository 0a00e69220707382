/// <summary>
/// Battle music, an index into AudioBoxMgr.m_PathBgmClip. 0 is the title theme (eBGMList), 1 the
/// main menu and 7 and 8 the win and lose music, so the battle tracks take 2 to 6.
/// </summary>
public enum AUDIO_BGM
{
    BATTLE_BGM = 2,
    BOSS_BGM,
    DUNGEON_BGM,
    HERO_STORY_BGM,
    ABYSS_BGM,
}
