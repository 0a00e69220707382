/// <summary>
/// One row of the soul tower hero list; SoulTowerHeroCell draws it by m_CellStyle.
/// </summary>
public class SoulTowerCellInfo : ReuseableCellInfo
{
	public int mi_Index;
	public BaseObj m_BaseObj;
	public HeroPlaceHeroSelectCell_E m_CellStyle;
	public bool mb_FirstSelect;
	public bool mb_isSelect;
}
