/// <summary>
/// Dragon sounds, played by DeSpawnTimer from the scene table (sound type 1,
/// eSOUNDTYPE.eSOUNDTYPE_SCENE); each value is an index into m_PathUISceneSoundClip.
/// </summary>
public enum UI_SOUND_LIST
{
    START_SKILL_BTY,
    START_SKILL_COSMOS,
    START_SKILL_PLANT,
    START_SKILL_RESORCE,
    START_SKILL_ANIMAL,
    BREATH_WIN_BTY,
    BREATH_WIN_COSMOS,
    BREATH_WIN_PLANT,
    BREATH_WIN_RESORCE,
    BREATH_WIN_ANIMAL,
    DIE_WIN_BTY,
    DIE_WIN_COSMOS,
    DIE_WIN_PLANT,
    DIE_WIN_RESORCE,
    DIE_WIN_ANIMAL,
    TUTORIAL_PROLOGUE,
}
