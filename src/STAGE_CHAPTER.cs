/// <summary>
/// The adventure stage whose first clear opens each production building. Each pair is a map key
/// (1000 + act) and a stage key (map * 100 + stage), the act and stage numbers that the lock
/// notices in ProductionMenuManager and ProductionSubMenu show.
/// </summary>
public enum STAGE_CHAPTER
{
    OPEN_STAGE_TRAINING_CHAPTER = 1001,
    OPEN_STAGE_TRAINING_LIMIT_CHAPTER = 100103,
    OPEN_STAGE_TOWN_CHAPTER = 1002,
    OPEN_STAGE_TOWN_LIMIT_CHAPTER = 100210,
    OPEN_STAGE_PORT_CHAPTER = 1002,
    OPEN_STAGE_PORT_LIMIT_CHAPTER = 100212,
    OPEN_STAGE_MAGICSOCIETY_CHAPTER = 1003,
    OPEN_STAGE_MAGICSOCIETY_LIMIT_CHAPTER = 100310,
    OPEN_STAGE_MINE_CHAPTER = 1004,
    OPEN_STAGE_MINE_LIMIT_CHAPTER = 100412,
    OPEN_HERO_FUSION_MINE_CHAPTER = 1004,
    OPEN_HERO_FUSION_MINE_LIMIT_CHAPTER = 100403,
}
