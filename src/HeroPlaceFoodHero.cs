/*
 * Shows the hero being fed in the food popup and previews experience from food not yet sent to the
 * server. The popup fills a HeroPlaceHeroCellInfo and calls SettingCell whenever the hero or the
 * pending food changes. SettingCell first draws the stored level and exp. When the info carries
 * added exp for the popup's selected hero, it asks BaseObj.UIAddHeroExp for a preview and shows
 * that level, bar and level-up effect. It writes mb_SelectHeroMaxLevel and m_NowExpType on the
 * popup, and the food item cells read them to decide whether to keep feeding and whether to send.
 */
using UnityEngine;
using UnityEngine.UI;


public class HeroPlaceFoodHero : MonoBehaviour
{
	public GameObject mg_Fx_LevelUp_01;		//레벨업 이펙트
	public Image mi_HeroIcon;				//영웅이미지
	public Text mt_HeroGrade;				//영웅성급
	public GameObject mg_Seed;				//영웅이 씨앗일때

	public Image mi_Class;					//영웅클래스
	public UIImageFont mt_HeroLevel;		//영웅레벨
	public UIImageFont mt_UseItemCount;		//음식쓴수


	public Image mi_HeroFrame;				//영웅프레임
	public UIProgressBar m_ExpBar;			//경험치
	public Text mt_Exp;

	public GameObject mg_Select;			//선택이미지
	
	private int mi_Index = 0;
	private BaseObj m_BaseObj;
	private bool mb_isSelect = false;

	private HeroPlaceFoodPopup m_HeroPlaceFoodPopup;
	private HeroElement m_HeroElement;
	
	private int mi_Level;
	
	/// <summary>
	/// Seeded by SetLevel with the hero's stored level just before setHero calls SettingCell, then
	/// updated on each previewed level-up, so the level-up effect plays once per newly reached
	/// level.
	/// </summary>
	private int mi_OldLevel = -1;
	private int mi_AddExp = 0;
	private Button m_Button;
	
	private int mi_OldAddExp = 0;
	
	/// <summary>
	/// Loaded on the first SettingCell and kept; CreateLevelUp relies on it already being loaded.
	/// </summary>
	private GameObject mg_LevelUpCellPrefab;
	
	public void SetLevel(int lv)
	{
		mi_OldLevel = lv;
	}

	private eExpType m_ExpType;
	
	public void SettingCell(HeroPlaceHeroCellInfo info)
	{
		if(m_Button == null)
		{
			m_Button = GetComponent<Button>();
		}
		
		
		if(mg_LevelUpCellPrefab == null)
		{
			mg_LevelUpCellPrefab = BundleResources.Load("Prefabs/UI/Cell/LevelUpCell") as GameObject;
		}
		
		m_HeroPlaceFoodPopup = info.m_HeroPlaceFoodPopup;
		
		m_BaseObj = info.m_BaseObj;
		mi_Index = info.mi_Index;
		mb_isSelect = info.mb_Select;
		
		m_HeroElement = m_BaseObj.heroElement;

		mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(m_HeroElement.heroIcon);
		mi_Class.sprite = EpicTales.s_Instance.getHeroClassIcon(m_HeroElement.heroClass);
		
		if(m_BaseObj.m_iGrade <= 0)
		{
			mg_Seed.SetActive(true);
			mt_HeroGrade.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			mg_Seed.SetActive(false);
			mt_HeroGrade.transform.parent.gameObject.SetActive(true);
			mt_HeroGrade.text = m_BaseObj.m_iGrade.ToString();
		}
		
		mt_HeroLevel.SetText(m_BaseObj.m_iHeroLevel.ToString());
		mi_HeroFrame.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG(m_BaseObj.m_iUpgrade);
		
		mg_Select.SetActive(mb_isSelect);

		// Asking for zero added exp classifies the hero's current state, which decides below
		// whether the cell stays usable.
		m_ExpType = m_BaseObj.UIAddHeroExp(0);
		
		mt_UseItemCount.gameObject.SetActive(false);
		
		if(info.mi_UseItemCount > 0)
		{
			mt_UseItemCount.gameObject.SetActive(true);
			mt_UseItemCount.SetText(info.mi_UseItemCount.ToString());
		}
		
		mi_Level = m_BaseObj.m_iHeroLevel;
		
		int NeedMaxExp = 0;
		
		// Exp needed for the next level is the table entry at level + 1, clamped to the last
		// entry. With 50 entries, level 10 reads entry 11, while level 48 falls to the else branch
		// and reads entry 49.
		if((m_BaseObj.m_iHeroLevel + 1) < EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1].level.Count - 1)
		{
			NeedMaxExp = EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1].level[(m_BaseObj.m_iHeroLevel + 1)];
		}
		else
		{
			NeedMaxExp = EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1].level[EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1].level.Count - 1];
		}
		
		System.Collections.Generic.List<int> itemKeys = new System.Collections.Generic.List<int>(EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1].level);
		
		// At the real max level with exp already at the next threshold, the button is disabled and
		// the bar is shown full. The label changes only for Full or MaxLevel.
		if(m_BaseObj.m_iHeroLevel == m_BaseObj.GetRealMaxLevel() && m_BaseObj.m_iHeroExp >= itemKeys[(m_BaseObj.m_iHeroLevel + 1)])
		{
			m_HeroPlaceFoodPopup.mb_SelectHeroMaxLevel = true;
			m_Button.interactable = false;
			m_ExpBar.Value = 1;
			
			if(m_ExpType == eExpType.Full)
			{
				mt_Exp.text = string.Format("<color=green>{0}</color>", "FULL");
			}
			else if(m_ExpType == eExpType.MaxLevel)
			{
				mt_Exp.text = string.Format("<color=red>{0}</color>", "MAX");
			}
		}
		else
		{
			// Below that cap, Full and MaxLevel also lock the cell and return before any preview.
			// MaxLevel leaves the bar as it was.
			if(m_ExpType == eExpType.Full)
			{
				m_HeroPlaceFoodPopup.mb_SelectHeroMaxLevel = true;
				m_Button.interactable = false;
				m_ExpBar.Value = 1;
				
				mt_Exp.text = string.Format("<color=green>{0}</color>", "FULL");
				return;
			}
			else if(m_ExpType == eExpType.MaxLevel)
			{
				m_HeroPlaceFoodPopup.mb_SelectHeroMaxLevel = true;
				m_Button.interactable = false;
				
				mt_Exp.text = string.Format("<color=red>{0}</color>", "MAX");
				return;
			}
			else
			{
				m_HeroPlaceFoodPopup.mb_SelectHeroMaxLevel = false;
				m_Button.interactable = true;
			}
			
			// Stored progress toward the next level, e.g. 300 of 1000 exp fills 0.3 of the bar.
			m_ExpBar.Value = (float)m_BaseObj.m_iHeroExp/(float)NeedMaxExp;

			if(m_HeroPlaceFoodPopup.m_SelectHeroBaseObj == null)
			{
				return;
			}

			// The preview applies only to the popup's selected hero and only once food has been
			// counted out. After HidePopup clears the selection, SettingCell returns just above.
			if(m_HeroPlaceFoodPopup.m_SelectHeroBaseObj.m_iVnum == m_BaseObj.m_iVnum)
			{
				if(info.mi_AddExp != 0)
				{
					int hero_nowexp = m_BaseObj.mi_UIHeroExp;
					// From here on, the level and exp shown are the preview values read from
					// mi_UIHeroLevel and mi_UIHeroExp, not the stored ones.
					eExpType ExpType = m_BaseObj.UIAddHeroExp(info.mi_AddExp);
					
					NeedMaxExp = EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1].level[(m_BaseObj.mi_UIHeroLevel + 1)];

					mt_HeroLevel.SetText(m_BaseObj.mi_UIHeroLevel.ToString());
					

					switch(ExpType)
					{
					case eExpType.Full:
						
						m_HeroPlaceFoodPopup.mb_SelectHeroMaxLevel = false;
						m_ExpBar.Value = 1;
                        mt_Exp.text = string.Format("<color=green>{0}</color>", "FULL");
						break;
					case eExpType.LevelUp:
						
						// Plays the effect only when the previewed level differs from the last one
						// seen, so repeated previews at the same level during one feeding do not
						// replay it.
						if(m_BaseObj.mi_UIHeroLevel != mi_OldLevel)
						{
							CreateLevelUp();
						}
						
						mi_OldLevel = m_BaseObj.mi_UIHeroLevel;
						
						m_ExpBar.Value = (float)m_BaseObj.mi_UIHeroExp/(float)NeedMaxExp;
						break;
					case eExpType.MaxLevel:
						
						mt_HeroLevel.SetText(m_BaseObj.mi_UIHeroLevel.ToString());
						m_ExpBar.Value = 0;
						break;
					case eExpType.None:

						m_HeroPlaceFoodPopup.mb_SelectHeroMaxLevel = false;
						m_ExpBar.Value = (float)m_BaseObj.mi_UIHeroExp/(float)NeedMaxExp;
						break;
					}
					
					// The food cell's Update reads this to stop a held feeding at MaxLevel or
					// Full.
					m_HeroPlaceFoodPopup.m_NowExpType = ExpType;
					
				}
			}
						
		}
	}


	/// <summary>
	/// Returns false when the zero-exp classification is Full or MaxLevel and true otherwise; both
	/// branches of the level check give the same answer. It also refreshes m_ExpType.
	/// </summary>
	public bool GetNowHeroEatState()
	{
		m_ExpType = m_BaseObj.UIAddHeroExp(0);

		System.Collections.Generic.List<int> itemKeys = new System.Collections.Generic.List<int>(EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1].level);
		
		if(m_BaseObj.m_iHeroLevel == m_BaseObj.GetRealMaxLevel() && m_BaseObj.m_iHeroExp >= itemKeys[(m_BaseObj.m_iHeroLevel + 1)])
		{
			if(m_ExpType == eExpType.Full)
			{
				return false;
			}
			
			if(m_ExpType == eExpType.MaxLevel)
			{
				return false;
			}
		}
		else
		{
			if(m_ExpType == eExpType.Full)
			{
				return false;
			}
			
			if(m_ExpType == eExpType.MaxLevel)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Spawns the level-up cell under this object. Local position and scale are reset after
	/// parenting so it sits centered at unit size. It then adds the global level-up effect at the
	/// hero icon's world position.
	/// </summary>
	private void CreateLevelUp()
	{
		EpicTales.s_Instance.m_audioBoxMgr.PlayUISound(13);
		
		GameObject _prefab = Instantiate(mg_LevelUpCellPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		
		Transform _transform = _prefab.transform;
		_transform.SetParent(transform);
		_transform.localPosition = Vector3.zero;
		_transform.localScale = Vector3.one;
		
		LevelUpCell cell = _prefab.GetComponent<LevelUpCell>();
		cell.Play();
		
		UIManager.s_Instance.ShowLevelUp01Eff(mi_HeroIcon.transform.position);
	}

	/// <summary>
	/// Compares the level from the last SettingCell with the table's last index: with 50 entries,
	/// level 49 and above count as max. GetRealMaxLevel is not consulted here.
	/// </summary>
	public bool isMaxLevel()
	{
		if(mi_Level >= EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1].level.Count - 1)
		{
			return true;
		}
		
		return false;
	}



	public void Click()
	{
		
	}
}
