/*
 * Fills the hero info panel for one hero. It hides the soul-stone add button, looks up the hero's
 * element by m_iVnum for the background sprite, and writes the translated name and story. The
 * equip-button highlight is cleared unless the equip menu is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroPlaceHeroInfo : MonoBehaviour {
	public GameObject mg_SoulStoneAddBtn;
	public GameObject mg_HeroStory;
	public Text mt_HeroStoryName;
	public Text mt_HeroStory;
	public HeroPlaceEquipBtn[] m_HeroPlaceEquipBtns;
	public Image mi_HeroBg;

	private BaseObj m_BaseObj;
	private HeroElement m_HeroElement;

	public void SettingHeroInfo(BaseObj bo){
		mg_SoulStoneAddBtn.SetActive(false);
		m_BaseObj = bo;
		m_HeroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_BaseObj.m_iVnum];
		mi_HeroBg.sprite = EpicTales.s_Instance.getHeroBG(m_HeroElement.heroIcon);
		mt_HeroStoryName.text = Translation.GetStr(m_BaseObj.heroElement.heroNameID);
		// The leading newline starts the story one line below the top of its text.
		mt_HeroStory.text = string.Format("\n{0}",Translation.GetStr (m_BaseObj.heroElement.heroMainDescID));

		
		// The equip-button highlight is cleared when the equip menu is missing or inactive, and
		// kept while it is open.
		if(UIManager.s_Instance.m_HeroEquipMenu == null){
			selectEquipBtn(-1);
		}else if(UIManager.s_Instance.m_HeroEquipMenu.gameObject.activeSelf == false){
			selectEquipBtn(-1);
		}
		
	}

	/// <summary>
	/// Selects only the button at index and deselects the rest, so -1 or any out-of-range index
	/// deselects all.
	/// </summary>
	public void selectEquipBtn(int index){
		for(int i = 0; i < m_HeroPlaceEquipBtns.Length; i++){
			if(i == index){
				m_HeroPlaceEquipBtns[i].setSelect(true);		
			}else{
				m_HeroPlaceEquipBtns[i].setSelect(false);	
			}
		}
	}

}
