/*
 * Shows one experience food item and turns presses on it into food given to the popup's selected
 * hero. PressEat starts a hold. Update then counts the item down one unit per tick, faster the
 * longer it runs, and passes each remaining count to the popup for a preview. ClickEat ends the
 * hold, either from the button or from Update when the count runs out or the preview reaches
 * MaxLevel, and sends the used amount through the popup. ClickGuideEat gives one unit at once
 * without a hold, and locked cells showing the add marker open the food shop instead.
 */
using UnityEngine;
using UnityEngine.UI;
using Locus.NetMessage;

public class HeroPlaceFoodItemCell : MonoBehaviour
{
	public Image mi_FoodIcon;			//아이템이미지
	public Image mi_ItemFrame;			//아이템프레임
	public Text mt_Count;				//아이템개수
	public GameObject mg_Add;			//퀘스트로만 얻을 수 있을때
	public GameObject mg_Select;		//선택이미지


	private int mi_Index = 0;
	private ProtoItem m_ProtoItem;
	private ItemElement m_ItemElement;

	private bool mb_isSelect = false;

	private HeroPlaceFoodPopup m_HeroPlaceFoodPopup;

	private ButtonSound m_ButtonSound;
	
	/// <summary>
	/// True while a hold is counting down. PressEat sets it; ClickEat, ClickGuideEat or a Full stop
	/// in Update clear it.
	/// </summary>
	private bool mb_IsEat = false;
	private float mf_Frame = 0;
	/// <summary>
	/// Seconds between ticks. It starts at mf_EatDelay and shortens as mi_UseCount grows.
	/// </summary>
	private float mf_EatFrame = 0;
	private float mf_EatDelay = 0.25f;
	
	/// <summary>
	/// Owned units not yet counted out in the current feeding. The popup treats owned count minus
	/// this as the amount used.
	/// </summary>
	private int mi_EatCount = 0;
	/// <summary>
	/// Ticks taken in the current hold. ClickEat on a locked cell opens the shop only while this is
	/// zero.
	/// </summary>
	private int mi_UseCount = 0;
	
	
	
	public void SettingCell(HeroPlaceFoodItemCellInfo info)
	{
		if(m_ButtonSound == null)
		{
			m_ButtonSound = GetComponent<ButtonSound>();
		}
		
		mi_Index = info.mi_Index;
		m_ProtoItem = info.m_ProtoItem;
		m_ItemElement = info.m_ItemElement;

		mb_isSelect = info.mb_Select;
		m_HeroPlaceFoodPopup = info.m_HeroPlaceFoodPopup;

		mg_Add.SetActive(false);
		
		if(m_ProtoItem != null)
		{
			mi_FoodIcon.sprite = EpicTales.s_Instance.getItemIcon(m_ProtoItem.itemElement.ItemIcon);
			mi_EatCount = m_ProtoItem.Count;
			mt_Count.text = string.Format("x{0}", mi_EatCount);
			
			// Nothing owned: the cell is locked, and the add marker shows only when Affiliation
			// does not exceed the lord level.
			if(m_ProtoItem.Count <= 0)
			{
				m_ButtonSound.interactable = false;
				
				if(m_ItemElement.Affiliation > EpicTales.s_Instance.m_iLordLevel)
				{
					mg_Add.SetActive(false);
				}
				else
				{
					mg_Add.SetActive(true);
				}
			}
			else
			{
				m_ButtonSound.interactable = true;
			}
		}
		else
		{
			// No inventory entry at all is handled like zero owned, with the count shown as x0.
			if(m_ItemElement.Affiliation > EpicTales.s_Instance.m_iLordLevel)
			{
				mg_Add.SetActive(false);
			}
			else
			{
				mg_Add.SetActive(true);
			}
			
			mi_FoodIcon.sprite = EpicTales.s_Instance.getItemIcon(m_ItemElement.ItemIcon);
			mi_EatCount = 0;
			mt_Count.text = string.Format("x{0}", mi_EatCount);
			
			m_ButtonSound.interactable = false;
		}
		
		
	}
	
	
	public void PressEat()
	{
		if(!m_ButtonSound.interactable)
		{
			return;
		}
		
		if(mb_IsEat)
		{
			return;
		}
		
		if(!m_HeroPlaceFoodPopup.FoodEatState())
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(250));
			return;
		}
		
		// The first tick waits the full 0.25 seconds.
		mf_EatFrame = mf_EatDelay;
		
		mb_IsEat = true;
		
		mi_EatCount = m_ProtoItem.Count;
		mi_UseCount = 0;
		
		// With the full count passed, nothing is used yet, so the popup returns without changing
		// the preview.
		m_HeroPlaceFoodPopup.setHeroEatFood(m_ProtoItem, mi_EatCount);
		
		mf_Frame = 0;
	}
	
	public void ClickEat()
	{
		if(!m_ButtonSound.interactable)
		{
			if(mg_Add.activeSelf)
			{
				if(mi_UseCount <= 0)
				{
					UIManager.s_Instance.m_HeroPlaceFoodPopup.ClickFoodShop();
				}
				
				mi_UseCount = 0;
			}
			
			return;
		}
		
		
		if(!mb_IsEat)
		{
			return;
		}
		// 여기는 자동으로 헤제될때 들어옴
		
		// 먹이 줄수 있는 상태인지 체크
		if(!m_HeroPlaceFoodPopup.FoodEatState())
		{
			return;
		}
		
		// A tap that ended before the first tick still gives one unit unless the hero is flagged
		// at max: owned 5 becomes 4, and SendExpUp sends 1.
		if(mi_EatCount == m_ProtoItem.Count)
		{
			if(!m_HeroPlaceFoodPopup.mb_SelectHeroMaxLevel)
			{
				mi_EatCount --;
			}
		}
		
		mb_IsEat = false;
		
		m_HeroPlaceFoodPopup.setHeroEatFood(m_ProtoItem, mi_EatCount);
		
		if(!m_HeroPlaceFoodPopup.mb_SelectHeroMaxLevel)
		{
			// Passes the remaining count; the popup converts it to the used amount.
			m_HeroPlaceFoodPopup.SendExpUp(mi_EatCount);
		}
		else
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(250));
		}
		
		mt_Count.text = string.Format("x{0}", mi_EatCount);
	}


	/// <summary>
	/// Always counts out exactly one unit from the owned total, with no hold, then sends it the
	/// same way ClickEat does.
	/// </summary>
	public void ClickGuideEat()
	{
		if(!m_ButtonSound.interactable)
		{
			if(mg_Add.activeSelf)
			{
				if(mi_UseCount <= 0)
				{
					UIManager.s_Instance.m_HeroPlaceFoodPopup.ClickFoodShop();
				}
				
				mi_UseCount = 0;
			}
			
			return;
		}

		// 먹이 줄수 있는 상태인지 체크
		if(!m_HeroPlaceFoodPopup.FoodEatState())
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(250));
			return;
		}
		
		mi_EatCount = m_ProtoItem.Count;
		mi_UseCount = 0;
		
		if(mi_EatCount == m_ProtoItem.Count)
		{
			if(!m_HeroPlaceFoodPopup.mb_SelectHeroMaxLevel)
			{
				mi_EatCount --;
			}
		}
		
		mb_IsEat = false;
		
		m_HeroPlaceFoodPopup.setHeroEatFood(m_ProtoItem, mi_EatCount);
		
		if(!m_HeroPlaceFoodPopup.mb_SelectHeroMaxLevel)
		{
			m_HeroPlaceFoodPopup.SendExpUp(mi_EatCount);
		}
		else
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(250));
		}

		mt_Count.text = string.Format("x{0}", mi_EatCount);
	}
	
	void Update()
	{
		if(!mb_IsEat)
		{
			return;
		}
		
		mf_Frame += Time.deltaTime;
		
		if(mf_Frame >= mf_EatFrame)
		{
			// Count reached zero: end the hold and send what was counted.
			if(mi_EatCount - 1 < 0)
			{
				ClickEat();
				return;
			}
			
			else
			{
				if(!m_HeroPlaceFoodPopup.mb_SelectHeroMaxLevel)
				{
					// The preview reported MaxLevel on the last tick, so the hold ends and sends.
					if(m_HeroPlaceFoodPopup.m_NowExpType == eExpType.MaxLevel)
					{
						ClickEat();
						mf_Frame = 0;
						return;
					}
				}
				
				// Reset rather than reduced, so time past the interval is dropped.
				mf_Frame = 0;
				
				if(!m_HeroPlaceFoodPopup.mb_SelectHeroMaxLevel)
				{
					// A Full preview stops the hold here, sends directly and sets the popup's max
					// flag itself.
					if(m_HeroPlaceFoodPopup.m_NowExpType == eExpType.Full)
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
						UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(250));
						
						m_HeroPlaceFoodPopup.SendExpUp(mi_EatCount);
						
						m_HeroPlaceFoodPopup.mb_SelectHeroMaxLevel = true;
						mb_IsEat = false;
						return;
					}
				}
				
				mi_UseCount ++;
				
				// Ticks 1 to 3 wait 0.25 s, ticks 4 to 10 wait 0.1 s, and later ticks wait 0.01 s,
				// though at most one tick runs per frame.
				if(mi_UseCount >= 3 && mi_UseCount < 10)
				{
					mf_EatFrame = 0.1f;
				}
				else if(mi_UseCount >= 10)
				{
					mf_EatFrame = 0.01f;
				}
				
				mi_EatCount --;
				
				mt_Count.text = string.Format("x{0}", mi_EatCount);
				// Each tick previews the total used so far on the hero cell.
				m_HeroPlaceFoodPopup.setHeroEatFood(m_ProtoItem, mi_EatCount);
			}
		}
	}
}
