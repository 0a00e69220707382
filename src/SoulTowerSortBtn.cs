/*
 * Holds the hero class that one filter button stands for. It shows whether that filter is active
 * by tinting its background green when selected and white otherwise, a state that
 * SoulTowerMenu.CheckSortBtn sets.
 */
using UnityEngine;
using UnityEngine.UI;
using Locus.NetMessage;

public class SoulTowerSortBtn : MonoBehaviour
{
	public eHeroClass m_HeroSort;
	public Image mi_BG;

	private bool mb_IsSelect;

	public void Click()
	{
		if(UIManager.s_Instance.m_SoulTowerMenu != null && UIManager.s_Instance.m_HeroSelectCanvas != null && UIManager.s_Instance.m_HeroSelectCanvas.gameObject.activeSelf == true)
		{
		}
	}

	public void setSelect(bool isSelect)
	{
		this.mb_IsSelect = isSelect;

		if(this.mb_IsSelect)
		{
			this.mi_BG.color = Color.green;
		}
		else
		{
			this.mi_BG.color = Color.white;
		}
	}
}
