/// <summary>
/// Row data for one inventory stack in the reinforce list.
/// </summary>
public class LegendEquipReinforceCellInfo
{
    public int mi_Index;
    public bool mb_Select;
    public ProtoItem m_ProtoItem;
}
