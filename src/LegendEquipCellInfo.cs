/// <summary>
/// Row data for one craftable equipment cell: its position, equipment entry and selection.
/// </summary>
public class LegendEquipCellInfo
{
    public int mi_Index;
    public EquipElement m_EquipElement;
    public bool mb_Select;
}
