public enum eMaximizationType
{
    /// <summary>
    /// NONE is 0 and means not set; DAMAGE to MANACONTROL take 1 to 8.
    /// </summary>
    NONE,               //미설정
    DAMAGE,             //데미지
    STAT,               //스탯
    SHIELD,             //실드
    HEAL,               //힐
    HPSTEAL,            //생명력 도용
    EFFTIME,            //지속시간
    SUMMON,             //소환
    MANACONTROL         //마나제어
}
