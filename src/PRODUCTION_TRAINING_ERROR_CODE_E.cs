/// <summary>
/// 훈련소(생산) 결과 코드, read by EpicTales.ProductionTrainingErrorCheck from an sbyte. OK is 0;
/// the shared server codes keep the numbers that ErrorCode uses.
/// </summary>
public enum PRODUCTION_TRAINING_ERROR_CODE_E
{
    OK = 0,
    OVER_SLOT_NUM = 1,
    CLOSE_LVL_HOUSE_FARM = 2,
    ALREADY_POINT_HOUSE_FARM = 3,
    NO_GOLD_COND = 4,
    NO_GEM_COND = 5,
    NO_HERO_INFO_HOUSE_FARM = 6,
    MORE_POINT_HOUSE_LEVEL = 7,
    MORE_POINT_MAX_POINT = 8,
    NO_GET_POINT_HOUSE_FARM = 9,
    MORE_POINT_HERO_LEVEL = 10,
    CANT_GET_POINT_HOUSE_FARM = 11,
    ALREADY_MAX_GRADE = 12,

    RESTART = (int)ErrorCode.NeedRestart,
    DAILY_INIT = (int)ErrorCode.InitRestart,
    ALL_KICK = (int)ErrorCode.KickedAll,
}
