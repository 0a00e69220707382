/*
 * Each time the object is enabled, refreshes its cells from the main character vnums held by
 * EpicTales: a zero vnum empties the matching cell, any other vnum fills it with sprites taken
 * from that character's data.
 */
using UnityEngine;
using UnityEngine.UI;


public class MainCharCellManager : MonoBehaviour
{
	public MainCharCell[] charCells;

	void OnEnable()
	{
		SetMainCharCell();
	}

	void SetMainCharCell()
	{
		int[] mainCharVnum = EpicTales.s_Instance.m_mainCharVnum;

		// Cells are indexed by position in the vnum array, so charCells needs at least as many
		// entries as m_mainCharVnum.
		for ( int i = 0; i < mainCharVnum.Length; i++ )
		{
			if( mainCharVnum[ i ] == 0 )
			{
				charCells[ i ].EmptySlot();
			}
			else
			{
				charCells[ i ].OpenSlot();
				var charIcon = EpicTales.s_Instance.getHeroIcon( EpicTales.s_Instance.baseObjDic[ mainCharVnum[ i ] ].heroElement.heroIcon );
				charCells[ i ].charIcon.sprite = charIcon;
				var battleType = EpicTales.s_Instance.getHeroClassIcon( EpicTales.s_Instance.baseObjDic[ mainCharVnum[ i ] ].m_eHeroClass );
				charCells[ i ].battleType.sprite = battleType;
				var frame = EpicTales.s_Instance.getHeroUpgradeFrameBG( EpicTales.s_Instance.baseObjDic[ mainCharVnum[ i ] ].m_iUpgrade );
				charCells[ i ].frame.sprite = frame;
			}
		}
	}
}
