/*
 * Plain data record with public fields and no behaviour; other code fills and reads it.
 */
using UnityEngine;
using UnityEngine.UI;
public class MakeItemCellInfo 
{
	public int mi_Index ;
	public int mi_Level ;
	public ProductionSpellElement m_ProductionSpellElement ;
	public float mf_Alpha ; 
	public int mi_MakeVnum ;
	public bool mb_EventTrigger ;

	public int mi_ItemSelectIndex ;
}
