/// <summary>
/// Equipment popup sounds, indexes into AudioBoxMgr.m_PathUISoundClip.
/// </summary>
public enum eUISound
{
    EquipmentInto = 5,
    EquipmentGradeUp = 6,
}
