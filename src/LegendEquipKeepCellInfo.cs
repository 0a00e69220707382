/// <summary>
/// Row data for one hero in the keep menu.
/// </summary>
public class LegendEquipKeepCellInfo
{
    public int mi_Index;
    public bool mb_Select;
    public BaseObj m_BaseObj;
}
