/*
 * Draws one soul-stone slot of a hero's solidarity panel and routes clicks on it. Setting fills
 * the slot from a stone. For an empty slot, it turns on the alert mark when the inventory holds a
 * stone for this slot, or when a stage that yields one is not cleared. CheckInvenHaveThisSlot runs
 * inside Setting and caches whether the inventory has such a stone. Click reads that cache, so
 * Setting must run before Click reflects the current inventory.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HeroPlaceSolidaritySlotBtn : MonoBehaviour
{
	/// <summary>
	/// Compared against each stone's SoulStoneSlot and used as the key into
	/// soulStoneGetStageElementDic; Click passes it minus one to SelectSlotKind.
	/// </summary>
	public int						mi_SlotIndex;

	public HeroPlaceSolidarity		m_HeroPlaceSolidarity;

	public Image					mi_Icon;
	public Image					mi_Frame;
	public Image					mi_Quality;
	public Text						mt_Reinforce;
	public Image					mi_SlotAmuletIcon;

	public GameObject				mg_NoneAddIcon;
	public GameObject				mg_Alram;

	SoulStoneElement				m_SoulStoneElement;
	[HideInInspector]
	public ProtoSoulStone			m_ProtoSoulStone;

	bool							mb_HaveInvenSlot = false;


	public void Setting(ProtoSoulStone pss)
	{
		m_ProtoSoulStone = pss;
		CheckInvenHaveThisSlot();

		// The alert starts hidden, and only the empty-slot branch can turn it on.
		mg_Alram.SetActive(false);

		if (m_ProtoSoulStone == null)
		{
			mg_NoneAddIcon.SetActive(true);
			mi_Icon.gameObject.SetActive(false);

			List<ProtoSoulStone> _ProtoSoulStonList = new List<ProtoSoulStone>(EpicTales.s_Instance.soulStoneInven.Values);
			bool _bHaveAlram = false;
			for(int i = 0; i < _ProtoSoulStonList.Count; ++i)
			{
				// This is the same scan as CheckInvenHaveThisSlot: any inventory stone whose slot
				// matches turns the alert on and skips the stage check.
				if(_ProtoSoulStonList[i].soulStoneElement.SoulStoneSlot == mi_SlotIndex)
				{
					_bHaveAlram = true;
					break;
				}
			}

			if(_bHaveAlram)
			{
				mg_Alram.SetActive(true);
			}
			else
			{
				// With no matching stone, the alert depends on whether each stage listed for this
				// slot is cleared; the lookup throws if the slot index has no entry.
				SoulStoneGetStageElement _SSGSEle = EpicTales.s_Instance.m_protoDataMgr.soulStoneGetStageElementDic[mi_SlotIndex];
				for(int i = 0; i < _SSGSEle.ItemGetInfo.Count; ++i)
				{
					string _CheckString = string.Empty;
					// The first four characters of TargetStage form the adventure key, e.g.
					// 12345678 gives 1234; a TargetStage shorter than four characters throws here.
					for(int j = 0; j < 4; ++j)
					{
						_CheckString += _SSGSEle.ItemGetInfo[i].TargetStage.ToString()[j];
					}

					int _AdventureVnum = int.Parse(_CheckString);
					AdventureElement _AdventureEle = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[_AdventureVnum];
					StageElement _StageEle = _AdventureEle.GetStageElement(_SSGSEle.ItemGetInfo[i].TargetStage);
					// The first uncleared stage turns the alert on and ends the loop; every other
					// pass leaves it off, so it stays off when all stages are cleared or the list
					// is empty.
					if (EpicTales.s_Instance.GetAdventureClear(_AdventureVnum, _StageEle.StageNum) == eAdventureClear.None)
					{
						mg_Alram.SetActive(true);
						break;
					}

					mg_Alram.SetActive(false);
				}
			}
		}
		else
		{
			mg_NoneAddIcon.SetActive(false);
			mi_Icon.gameObject.SetActive(true);
			
			m_SoulStoneElement = EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic[m_ProtoSoulStone.vnum];
			
			mi_SlotAmuletIcon.sprite = EpicTales.s_Instance.getAmuletIcon(mi_SlotIndex);
			mi_Icon.sprite = EpicTales.s_Instance.getSoulStoneIcon(m_SoulStoneElement.SoulStoneIcon);
			mi_Frame.sprite = EpicTales.s_Instance.getSoulStoneFrame(m_ProtoSoulStone.grade);
			mi_Quality.sprite = EpicTales.s_Instance.getMonsterGradeIcon(m_ProtoSoulStone.soulStoneElement.Quality);
			
			mt_Reinforce.gameObject.SetActive(false);
			
			// The reinforcement count shows only when positive; zero keeps the text hidden.
			if(m_ProtoSoulStone.totalReinforce > 0)
			{
				mt_Reinforce.gameObject.SetActive(true);
				mt_Reinforce.text = m_ProtoSoulStone.totalReinforce.ToString();
			}
		}
	}

	void CheckInvenHaveThisSlot()
	{
		List<ProtoSoulStone> _ProtoSoulStonList = new List<ProtoSoulStone>(EpicTales.s_Instance.soulStoneInven.Values);			
		for(int i = 0; i < _ProtoSoulStonList.Count; ++i)
		{			
			if(_ProtoSoulStonList[i].soulStoneElement.SoulStoneSlot == mi_SlotIndex)
			{
				mb_HaveInvenSlot = true;
				return;
			}
		}

		mb_HaveInvenSlot = false;
	}

	public void Click()
	{
		// For an empty slot with a matching stone in the inventory, this opens the left menu and
		// the soul-stone list and selects kind mi_SlotIndex - 1, e.g. slot 3 selects kind 2; with
		// none, it opens CharacterGetStagePopup set up for this slot.
		if(m_ProtoSoulStone == null)
		{
			if(mb_HaveInvenSlot)
			{
				m_HeroPlaceSolidarity.ClickLeftMenuOpen(true);
				m_HeroPlaceSolidarity.ClickSoulStoneSlot(true);
				m_HeroPlaceSolidarity.SelectSlotKind(mi_SlotIndex - 1);
			}
			else
			{
				//슬롯이 비어있을시,
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.CharacterGetStagePopup, false);
				UIManager.s_Instance.m_CharacterGetStagePopup.SettingPopup(mi_SlotIndex);
			}
		}
		else
		{
			//장착하는 팝업.
			UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().m_SelectEquipSoulStone = m_ProtoSoulStone;
			// The stone is stored on the hero menu's solidarity panel before the equip popup is
			// shown.
			m_HeroPlaceSolidarity.ShowSoulStonePopup(SoulStonePopup_E.EquipSoulStonePopup);
		}
	}
}
