/*
 * Reward announcement popup. SettingPopup plays a UI sound, picks a title for each item kind,
 * shows the item through ItemKindSetting, and adds an "x{Count}" label only when more than one was
 * received. Its backdrop follows the popup's enabled state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemGetPopup : MonoBehaviour 
{
	public GameObject mg_Back ;
	public Text mt_Title ;
	public ItemKindSetting m_ItemKindSetting ;
	public Text mt_ItemCount ;

	private HeroElement m_HeroElement ;

	void OnEnable()
	{
		if(mg_Back != null)
		{
			mg_Back.SetActive(true) ;
		}
	}
	void OnDisable()
	{
		if(mg_Back != null)
		{
			mg_Back.SetActive(false) ;
		}
	}

	public void SettingPopup(eItemKind Kind, int Vnum=0, int Count=1)
	{
		EpicTales.s_Instance.m_audioBoxMgr.PlayUISound(11) ;
		// The count label starts hidden so a previous reward's count does not linger.
		mt_ItemCount.gameObject.SetActive(false) ;
		switch(Kind)
		{
			case eItemKind.Gem:
			{
				mt_Title.text = Translation.GetStr(120) ;
				// The item widget always gets a quantity of 1; larger amounts appear only in the
				// separate label, and heroes never show one.
				m_ItemKindSetting.SetItem(Vnum, 1) ;
				if(Count > 1)
				{
					mt_ItemCount.gameObject.SetActive(true) ;
					mt_ItemCount.text = string.Format("x{0}", Count) ;
				}	
				break ;
			}
			case eItemKind.Item:
			{
				mt_Title.text = Translation.GetStr(80) ;
				m_ItemKindSetting.SetItem(Vnum, 1) ;
				if(Count > 1)
				{
					mt_ItemCount.gameObject.SetActive(true) ;
					mt_ItemCount.text = string.Format("x{0}", Count) ;
				}	
				break ;
			}
			case eItemKind.Hero:
			{
				mt_Title.text = Translation.GetStr(78) ;
				m_ItemKindSetting.SetItem(Vnum, 1) ;
				break ;
			}
			case eItemKind.Avatar:
			{
				mt_Title.text = Translation.GetStr(78) ;
				m_ItemKindSetting.SetItem(Vnum, 1) ;
				if(Count > 1)
				{
					mt_ItemCount.gameObject.SetActive(true) ;
					mt_ItemCount.text = string.Format("x{0}", Count) ;
				}	
				break ;
			}
			case eItemKind.SoulStone:
			{
				mt_Title.text = Translation.GetStr(79) ;
				m_ItemKindSetting.SetItem(Vnum, 1) ;
				// For soul stones Count is not a quantity; getSoulStoneFrame uses it to choose the
				// frame sprite.
				m_ItemKindSetting.mi_SoulStoneFrame.sprite = EpicTales.s_Instance.getSoulStoneFrame(Count) ;
				break ;
			}
		}
	}

	public void ClickHide()
	{
		this.gameObject.SetActive(false);
	}	
	
}
