/*
 * Fills two soul stone detail views from a ProtoSoulStone and its soulStoneElement record.
 * SoulStoneInfo is filled by an explicit SettingInfo call. SoulStoneInvenPopup fills itself in
 * OnEnable from the stone selected in the hero place solidarity view, so that selection must be
 * set before the popup is activated. The inventory popup also locks its reinforce and equip
 * buttons behind two adventure stage clears. It hands the reinforce, equip, change and sell
 * actions on to other popups or to the solidarity view.
 */
using UnityEngine;
using UnityEngine.UI;

//소울스톤 상세정보 팝업
public class SoulStoneInfo : MonoBehaviour
{
	public Image 		mi_SoulStoneIcon;	//소울스톤 아이콘
	public Image 		mi_SoulStoneFrame;	//소울스톤 프레임
	public Image mi_AmuletIcon;		//부착부위 아이콘
	public Text 		mt_Reinforce;		//강화정보
	public Text			mt_SoulStoneName;	//소울스톤 이름
	public Text 		mt_GradeText;		//소울스톤 등급
	public Image		mi_Quality;			//소울스톤 희귀도
	public Text[]		mt_SetName;			//세트이름
	public Text			mt_MainOption;		//메인옵션
	public GameObject[] mt_SubOptionObj;	//서브옵션1	
	public Text[]		mt_SubOption;		//서브옵션2
	
	private ProtoSoulStone			m_ProtoSoulStone;		//소울스톤 정보

	private SoulStoneElement		m_SoulStoneElement;



	//소울스톤 정보세팅
	//ProtoSoulStone info - 세팅정보
	public void SettingInfo(ProtoSoulStone info)
	{	
		m_ProtoSoulStone = info;
		//소울스톤 이름
		mt_SoulStoneName.text = m_ProtoSoulStone.soulStoneElement.SoulStoneName;

		//소울스톤 아이콘
		mi_SoulStoneIcon.sprite = EpicTales.s_Instance.getSoulStoneIcon (m_ProtoSoulStone.soulStoneElement.SoulStoneIcon);
		
		//소울스톤 프레임
		mi_SoulStoneFrame.sprite = EpicTales.s_Instance.getSoulStoneFrame (m_ProtoSoulStone.grade);

		//소울스톤 희귀도
		mi_Quality.sprite = EpicTales.s_Instance.getMonsterGradeIcon (m_ProtoSoulStone.soulStoneElement.Quality);

		//부착부위 아이콘
		mi_AmuletIcon.sprite = EpicTales.s_Instance.getAmuletIcon (m_ProtoSoulStone.soulStoneElement.SoulStoneSlot);

		//강화정보
		mt_Reinforce.gameObject.SetActive (false);

		// The reinforce label is hidden first and shown only when the total is above zero, so a
		// view reused for an unreinforced stone does not keep an old number.
		if(m_ProtoSoulStone.totalReinforce > 0)
		{
			mt_Reinforce.gameObject.SetActive(true);
			mt_Reinforce.text = m_ProtoSoulStone.totalReinforce.ToString();
		}
		
		//소울스톤 등급
		mt_GradeText.text = EpicTales.s_Instance.getGradeText (m_ProtoSoulStone.grade);

		//세팅전 포인트 오브젝트 off
		mt_SetName[0].transform.parent.gameObject.SetActive(false);
		// Both set name rows are hidden before the checks, so each row shows only when its
		// affiliation value is above zero. mt_SetName needs at least two entries.
		mt_SetName[1].transform.parent.gameObject.SetActive(false);
		
		if(m_ProtoSoulStone.soulStoneElement.Affiliation1 > 0)
		{
			mt_SetName[0].transform.parent.gameObject.SetActive(true);
			mt_SetName[0].text = EpicTales.s_Instance.getAffiliation (m_ProtoSoulStone.soulStoneElement.Affiliation1);
		}
		
		if(m_ProtoSoulStone.soulStoneElement.Affiliation2 > 0)
		{
			mt_SetName[1].transform.parent.gameObject.SetActive(true);
			mt_SetName[1].text = EpicTales.s_Instance.getAffiliation (m_ProtoSoulStone.soulStoneElement.Affiliation2);
		}
		//메인옵션		
		mt_MainOption.text = m_ProtoSoulStone.GetMainOptionText();

		
		//서브옵션
		for(int i=0; i<m_ProtoSoulStone.subOption.Length; i++)
		{
			// Sub option rows are matched to options by index, so mt_SubOptionObj and mt_SubOption
			// need at least as many entries as subOption. A zero value hides its row.
			if(m_ProtoSoulStone.subOption[i].Value == 0)
			{			
				mt_SubOptionObj[i].SetActive (false);
			}
			else
			{
				mt_SubOptionObj[i].SetActive (true);
				// Each row that shows reads as the ability name followed by the value; a value of
				// 12 gives the name followed by +12.
				mt_SubOption[i].text = string.Format("{0} +{1}", EpicTales.s_Instance.getAbility(m_ProtoSoulStone.subOption[i].abilityType), m_ProtoSoulStone.subOption[i].Value);
			}
		}

		// The element is looked up in the data manager by the stone's vnum rather than taken from
		// the stone itself.
		m_SoulStoneElement = EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic [m_ProtoSoulStone.vnum];
	}
}



//소울스톤 인벤 상세정보 팝업
public class SoulStoneInvenPopup : MonoBehaviour
{

	public Image 		mi_SoulStoneIcon;	//소울스톤 아이콘
	public Image 		mi_SoulStoneFrame;	//소울스톤 프레임
	public Image mi_Amulet;		//부착부위 아이콘
	public Text			mt_SellCount;		//판매가격
	public Text 		mt_Reinforce;		//강화정보
	public Text			mt_SoulStoneName;	//소울스톤 이름
	public Text 		mt_GradeText;		//소울스톤 등급
	public Image		mi_Quality;			//소울스톤 희귀도
	public Image[]		mi_SetIcon;			//세트아이콘
	public Text[]		mt_SetName;			//세트이름
	public Text			mt_MainOption;		//메인옵션
	public GameObject[] mt_SubOptionObj;		//서브옵션1	
	public Text[]		mt_SubOption;		//서브옵션2
	public GameObject	mg_ReinforceBtnLock;
	public GameObject	mg_EquipBtnLock;

	private ProtoSoulStone			m_ProtoSoulStone;		//소울스톤 정보

	private SoulStoneElement		m_SoulStoneElement;



	//시작시 소울스톤 정보세팅
	void OnEnable()
	{
		// Each lock overlay is shown while its stage clear is missing. ClickEquip and
		// ClickReinforce repeat the same two checks, so the overlays and the buttons stay in step.
		mg_EquipBtnLock.SetActive(!EpicTales.s_Instance.GetNormalAdventureClear(1001, 100105));
		mg_ReinforceBtnLock.SetActive(!EpicTales.s_Instance.GetNormalAdventureClear(1001, 100109));

		// The stone to show is read from the solidarity view each time the popup is enabled,
		// because nothing is passed in.
		m_ProtoSoulStone = UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().m_SelectInvenSoulStone;

		//소울스톤 이름
		if(m_ProtoSoulStone.totalReinforce > 0)
		{
			// A reinforced stone's name carries the total in colour: a total of 3 gives the name
			// followed by a coloured +3. At zero, only the name shows.
			mt_SoulStoneName.text = string.Format("{0} <color=#FFC600>+{1}</color>", Translation.GetStr(m_ProtoSoulStone.soulStoneElement.SoulStoneNameID), m_ProtoSoulStone.totalReinforce);
		}
		else
		{
			mt_SoulStoneName.text = Translation.GetStr(m_ProtoSoulStone.soulStoneElement.SoulStoneNameID);
		}

		//소울스톤 아이콘
		mi_SoulStoneIcon.sprite = EpicTales.s_Instance.getSoulStoneIcon (m_ProtoSoulStone.soulStoneElement.SoulStoneIcon);
		
		//소울스톤 프레임
		mi_SoulStoneFrame.sprite = EpicTales.s_Instance.getSoulStoneFrame (m_ProtoSoulStone.grade);

		//소울스톤 희귀도
		mi_Quality.sprite = EpicTales.s_Instance.getMonsterGradeIcon (m_ProtoSoulStone.soulStoneElement.Quality);

		//판매가격
		mt_SellCount.text = m_ProtoSoulStone.soulStoneElement.Sell.ToString ("n0");

		//부착부위 아이콘
		mi_Amulet.sprite = EpicTales.s_Instance.getAmuletIcon (m_ProtoSoulStone.soulStoneElement.SoulStoneSlot);

		//강화정보
		mt_Reinforce.gameObject.SetActive (false);
		
		if(m_ProtoSoulStone.totalReinforce > 0)
		{
			mt_Reinforce.gameObject.SetActive(true);
			mt_Reinforce.text = m_ProtoSoulStone.totalReinforce.ToString();
		}
		
		//소울스톤 등급
		mt_GradeText.text = EpicTales.s_Instance.getGradeText (m_ProtoSoulStone.grade);
		
		//세팅전 포인트 오브젝트 off
		mt_SetName[0].transform.parent.gameObject.SetActive(false);
		mt_SetName[1].transform.parent.gameObject.SetActive(false);
		
		if(m_ProtoSoulStone.soulStoneElement.Affiliation1 > 0)
		{
			mt_SetName[0].transform.parent.gameObject.SetActive(true);
			mt_SetName[0].text = EpicTales.s_Instance.getAffiliation (m_ProtoSoulStone.soulStoneElement.Affiliation1);
		}
		
		if(m_ProtoSoulStone.soulStoneElement.Affiliation2 > 0)
		{
			mt_SetName[1].transform.parent.gameObject.SetActive(true);
			mt_SetName[1].text = EpicTales.s_Instance.getAffiliation (m_ProtoSoulStone.soulStoneElement.Affiliation2);
		}

		
		//메인옵션		
		mt_MainOption.text = m_ProtoSoulStone.GetMainOptionText();
		
		
		//서브옵션
		for(int i=0; i<m_ProtoSoulStone.subOption.Length; i++)
		{
			if(m_ProtoSoulStone.subOption[i].Value == 0)
			{			
				mt_SubOptionObj[i].SetActive (false);
			}
			else
			{
				mt_SubOptionObj[i].SetActive (true);
				// These are the same rows as in SoulStoneInfo, but here the value is coloured and
				// spaced, so a value of 12 shows as "+ 12" after the ability name.
				mt_SubOption[i].text = string.Format("{0} <color=#FFCB00>+ {1}</color>", EpicTales.s_Instance.getAbility(m_ProtoSoulStone.subOption[i].abilityType), m_ProtoSoulStone.subOption[i].Value);
			}
		}

		// The set icons use the element looked up by vnum, while the name rows above use the
		// stone's own soulStoneElement; both use an above-zero test.
		m_SoulStoneElement = EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic [m_ProtoSoulStone.vnum];

		// Each icon is switched on or off explicitly because the popup is reused and OnEnable runs
		// again for every stone.
		if(m_SoulStoneElement.Affiliation1 > 0)
		{
			mi_SetIcon[0].gameObject.SetActive(true);
			mi_SetIcon[0].sprite = EpicTales.s_Instance.getSoulStoneAffiliationIcon(m_SoulStoneElement.Affiliation1);
		}
		else
		{
			mi_SetIcon[0].gameObject.SetActive(false);
		}
		
		if(m_SoulStoneElement.Affiliation2 > 0)
		{
			mi_SetIcon[1].gameObject.SetActive(true);
			mi_SetIcon[1].sprite = EpicTales.s_Instance.getSoulStoneAffiliationIcon(m_SoulStoneElement.Affiliation2);
		}
		else
		{
			mi_SetIcon[1].gameObject.SetActive(false);
		}
	}



	//취소하기
	public void ClickCancel()
	{
		gameObject.SetActive (false);
	}



	//강화하기
	public void ClickReinforce()
	{
		//강화제한
		if(!EpicTales.s_Instance.GetNormalAdventureClear(1001, 100109))
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting (string.Format(Translation.GetStr(6082), 1, 9));
			return;
		}
		
		// A stone at or above the reinforce cap gets a notice, and the reinforce popup is not
		// opened.
		if(m_ProtoSoulStone.totalReinforce >= Const.c_iMaxSoulStoneReinforce )
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr(212));
			return;
		}
		
		// The stone is passed to the reinforce popup before this popup hides itself.
		UIManager.s_Instance.ShowPopup (POPUPNAME_E.SoulStoneReinforcePopup);		
		UIManager.s_Instance.m_SoulStoneReinforcePopup.SettingPopup (m_ProtoSoulStone);
		
		gameObject.SetActive (false);
	}



	//장착하기
	public void ClickEquip()
	{
		//장착제한
		if(!EpicTales.s_Instance.GetNormalAdventureClear(1001, 100105))
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting (string.Format(Translation.GetStr(6082), 1, 5));
			return;
		}

		// The hero is taken from the solidarity view, the same place OnEnable read the stone from.
		BaseObj baseObj = UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().m_BaseObj;
		// Equipped stones are kept first by hero vnum, cast to short, and then by slot. Both keys
		// must exist for the slot to count as taken.
		if (EpicTales.s_Instance.equipedSoulStone.ContainsKey((short)baseObj.m_iVnum) && EpicTales.s_Instance.equipedSoulStone[(short)baseObj.m_iVnum].ContainsKey (m_ProtoSoulStone.soulStoneElement.SoulStoneSlot)) {
			ProtoSoulStone pss = EpicTales.s_Instance.equipedSoulStone [(short)baseObj.m_iVnum] [m_ProtoSoulStone.soulStoneElement.SoulStoneSlot];

			//내가 클릭하기전에 장착해놓은 슬롯을 숨겨둔다.
			UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().m_SelectEquipSoulStone = pss;
			// When the slot is taken, the stone already in it is stored on the solidarity view for
			// SoulStoneChangePopup, and this popup closes before that one opens. When the slot is
			// free, the solidarity view equips directly and this popup stays open.
			gameObject.SetActive(false);
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.SoulStoneChangePopup);
		} else {
			//장착시킨다
			UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().EquipSoulStone();
		}
	}



	//판매하기
	public void ClickSell()
	{
		// Selling is left to the solidarity view, which receives the stone shown here.
		UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().ClickSell(m_ProtoSoulStone);
	}
}
