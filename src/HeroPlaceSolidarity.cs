/*
 * Drives a hero's soul stone screen. It shows the stones in the hero's slots, the set bonuses
 * earned from matching affiliations, and an inventory list filtered either by affiliation (set) or
 * by slot. SettingSubMenu is the central refresh: it reloads the saved set choice, rebuilds the
 * filtered list, updates the count badges, and fills the slots and bonus lines from
 * EpicTales.s_Instance.equipedSoulStone. Equip, unequip and sell each go through a button handler
 * that checks the connection and a busy flag. That handler then starts a named coroutine, which
 * calls the game server, updates the shared local state and calls SettingSubMenu again.
 * mb_IsSlotTab and mb_LeftOpen record the active tab and whether the side panel is open, and the
 * tab handlers keep sprites and panels in step with them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroPlaceSolidarity : MonoBehaviour {
	#region 변수
	[HideInInspector]
	public BaseObj m_BaseObj;
	public GameObject mg_Left;
	public GameObject mg_LeftAttributeTab;
	public GameObject mg_LeftSlotTab;
	public GameObject mg_AttributeTab;
	public GameObject mg_SlotTab;
	public GameObject mg_SlideSoulStoneKindBtns;
	public Transform mt_SlideBtnArrow;
	public GameObject mg_NoneLight;
	public GameObject mg_Light;
	public Image mi_HeroIcon;
	public Text mt_HaveCount;
	public HeroPlaceSolidaritySlotBtn[] m_Slot;
	public ReuseableScroller m_ReuseableScroller;
	public Text mt_SelectSetAbility;
	public Text mt_SelectSetMsg;
	public Image[] mi_LeftSlotTabBtn;
	public Image[] mi_SlotTabBtn;
	public Sprite[] msp_SlotTabBtn;
	public GameObject[] mg_Popups;
	public GameObject[] mg_SelectBtn;
	public Image[] mi_SetBtns;
	public Text[] mt_SetInCount;
	public GameObject[] mg_SelectSlotBtn;
	public Image[] mi_SlotBtns;
	public Text[] mt_SlotInCount;
	public Text[] mt_SlideSetInCount;
	public Text[] mt_SlideSlotInCount;
	public Text[] mt_SetAbility;
	public Text[] mt_SetText;

	private HeroElement m_HeroElement;

	//option 
	private SoulStoneSet_E m_NowSoulStoneSet;
	/// <summary>
	/// Every key from HitPoint up to the eAbilityType whose int value is 15 is zeroed on each
	/// SettingSubMenu call.
	/// </summary>
	private Dictionary<eAbilityType, float> m_AbilityDic = new Dictionary<eAbilityType, float>();

	//인벤
	[HideInInspector]
	public ProtoSoulStone m_SelectInvenSoulStone;
	[HideInInspector]
	public ProtoSoulStone m_SelectEquipSoulStone;
	/// <summary>
	/// Busy flags: each is set before its coroutine starts and cleared at the coroutine's end on
	/// every outcome, so repeated taps during a request are ignored.
	/// </summary>
	private bool mb_EquipSoulStoneClick = false;
	private bool mb_EquipOutSoulSoneClick = false;
	private bool mb_SellSoulSoneClick = false;
	private bool mb_ReinforceSoulStoneClick = false;
	private bool mb_SendSoulStoneSell = false;
	/// <summary>
	/// Holds the key to sell because coroutines started by name, as coSoulStoneSell is, cannot take
	/// arguments.
	/// </summary>
	private long ml_SellSoulStoneKey;
	/// <summary>
	/// Holds the same list object as EpicTales.s_Instance.mlst_SoulStoneInven (assigning a List
	/// copies only the reference). It is null until CreateSoulStone or CreateSoulStoneSlot has run,
	/// and the count methods need it.
	/// </summary>
	private List<ProtoSoulStone> mlst_SoulStone;
	private bool mb_LeftOpen;
	/// <summary>
	/// False means the attribute (set) tab is active, true means the slot tab is active.
	/// </summary>
	private bool mb_IsSlotTab;
	/// <summary>
	/// Zero-based slot filter; the data's SoulStoneSlot values are this plus one.
	/// </summary>
	private int mi_SelectSlotIndex;
	#endregion

	/// <summary>
	/// Closes every soul stone popup so none is still open when the panel is shown again.
	/// </summary>
	void OnDisable()
	{
		for(int i=0; i<mg_Popups.Length; i++)
		{
			mg_Popups[i].SetActive(false);
		}
	}
	
	public void Resetting()
	{
		if(m_BaseObj != null)
		{
			SettingSubMenu(m_BaseObj);
		}
	}

	/// <summary>
	/// Order matters: CheckBtn uses the set just loaded from PlayerPrefs, and the list rebuild must
	/// come before CheckSetCount or CheckSlotCount, which count mlst_SoulStone.
	/// </summary>
	public void SettingSubMenu(BaseObj bo, bool LeftOpen = false)
	{			
		m_NowSoulStoneSet = (SoulStoneSet_E)PlayerPrefsMgr.LoadValueInt("SoulStoneSet", 0);
		CheckBtn();

		m_BaseObj = bo;		
		mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(m_BaseObj.heroElement.heroIcon);
		m_HeroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_BaseObj.m_iVnum];

		// count stays 0 when the equipped map is empty or has no entry for this hero. In either
		// case all slots are cleared and the method returns before the bonus and slot fill.
		int count = 0;
		if(EpicTales.s_Instance.equipedSoulStone.Count > 0) {
			if(EpicTales.s_Instance.equipedSoulStone.ContainsKey((short)m_BaseObj.m_iVnum)) {
				count = EpicTales.s_Instance.equipedSoulStone[(short)m_BaseObj.m_iVnum].Count;
			} else {
				for (int i = 0; i < m_Slot.Length; i++) {
					m_Slot[i].Setting(null);
				}
			}
		}

		// The active tab's button gets msp_SlotTabBtn[1] and the other gets [0], in both the left
		// panel and the main tab row.
		if(mb_IsSlotTab == false) {
			mi_LeftSlotTabBtn[0].sprite = msp_SlotTabBtn[1];
			mi_LeftSlotTabBtn[1].sprite = msp_SlotTabBtn[0];
			mi_SlotTabBtn[0].sprite = msp_SlotTabBtn[1];
			mi_SlotTabBtn[1].sprite = msp_SlotTabBtn[0];

			//속성 리스트
			CreateSoulStone();
			CheckSetCount();
		}
		else {
			mi_LeftSlotTabBtn[0].sprite = msp_SlotTabBtn[0];
			mi_LeftSlotTabBtn[1].sprite = msp_SlotTabBtn[1];
			mi_SlotTabBtn[0].sprite = msp_SlotTabBtn[0];
			mi_SlotTabBtn[1].sprite = msp_SlotTabBtn[1];

			//슬롯 리스트
			CreateSoulStoneSlot();
			CheckSlotCount();
		}
			

		for (eAbilityType type = eAbilityType.HitPoint; (int)type <= 15; type++)
		{
			if (!m_AbilityDic.ContainsKey(type))
			{
				m_AbilityDic.Add(type, 0);
			}
			else
			{
				m_AbilityDic[type] = 0;
			}
		}

		// All bonus lines are hidden and the light is reset here; SetAbilitySetting re-enables
		// only the lines it fills.
		for(int i=0; i<mt_SetAbility.Length; i++) {
			mt_SetAbility[i].transform.parent.gameObject.SetActive(false);
			mt_SetText[i].transform.parent.gameObject.SetActive(false);
		}

		mg_Light.SetActive(false);
		mg_NoneLight.SetActive(true);		
		if (count <= 0)
		{
			for(int i=0; i<m_Slot.Length; i++) {
				m_Slot[i].Setting(null);
			}
			return;
		}

		SetAbilitySetting();

		// Slot array index i maps to equipped-map key i+1, so slot keys are 1-based.
		for (int i = 0; i < m_Slot.Length; i++)
		{
			if(EpicTales.s_Instance.equipedSoulStone[(short)m_BaseObj.m_iVnum].ContainsKey(i+1)) {
				ProtoSoulStone pss = EpicTales.s_Instance.equipedSoulStone[(short)m_BaseObj.m_iVnum][i+1];				
				m_Slot[i].Setting(pss);
			} else {
				m_Slot[i].Setting(null);
			}
		}
	}

	/// <summary>
	/// The tab shown follows mb_IsSlotTab whatever value is passed in. Each call flips mb_LeftOpen,
	/// so callers that want to force opening set it to false first.
	/// </summary>
	public void ClickLeftMenuOpen(bool isSlot)
	{
		mb_LeftOpen = !mb_LeftOpen;
		isSlot = mb_IsSlotTab;

		if (mb_LeftOpen)
		{
			// Opening rotates the arrow 180 degrees and swaps the slide buttons for the left
			// panel. It then rebuilds the list for the current slot or, in set mode, resets to set
			// 0.
			mt_SlideBtnArrow.localEulerAngles = new Vector3(0, 0, 180);
			mg_SlideSoulStoneKindBtns.SetActive(false);
			mg_Left.SetActive(true);
			if(isSlot == true) {
				mi_LeftSlotTabBtn[0].sprite = msp_SlotTabBtn[0];
				mi_LeftSlotTabBtn[1].sprite = msp_SlotTabBtn[1];
				mi_SlotTabBtn[0].sprite = msp_SlotTabBtn[0];
				mi_SlotTabBtn[1].sprite = msp_SlotTabBtn[1];
				mg_LeftAttributeTab.SetActive(false);
				mg_LeftSlotTab.SetActive(true);
				SelectSlotKind(mi_SelectSlotIndex);
			} else {
				mi_LeftSlotTabBtn[0].sprite = msp_SlotTabBtn[1];
				mi_LeftSlotTabBtn[1].sprite = msp_SlotTabBtn[0];
				mi_SlotTabBtn[0].sprite = msp_SlotTabBtn[1];
				mi_SlotTabBtn[1].sprite = msp_SlotTabBtn[0];
				mg_LeftAttributeTab.SetActive(true);
				mg_LeftSlotTab.SetActive(false);
				ClickSetBtn(0);
			}
		}
		else
		{
			// Closing mirrors the tab choice onto the main tab row, restores the arrow and slide
			// buttons, and hides every popup.
			if(isSlot == true) {
				mi_LeftSlotTabBtn[0].sprite = msp_SlotTabBtn[0];
				mi_LeftSlotTabBtn[1].sprite = msp_SlotTabBtn[1];
				mi_SlotTabBtn[0].sprite = msp_SlotTabBtn[0];
				mi_SlotTabBtn[1].sprite = msp_SlotTabBtn[1];
				mg_AttributeTab.SetActive(false);
				mg_SlotTab.SetActive(true);
			} else {
				mi_LeftSlotTabBtn[0].sprite = msp_SlotTabBtn[1];
				mi_LeftSlotTabBtn[1].sprite = msp_SlotTabBtn[0];
				mi_SlotTabBtn[0].sprite = msp_SlotTabBtn[1];
				mi_SlotTabBtn[1].sprite = msp_SlotTabBtn[0];
				mg_AttributeTab.SetActive(true);
				mg_SlotTab.SetActive(false);
			}
			
			mt_SlideBtnArrow.localEulerAngles = new Vector3(0, 0, 0);
			mg_SlideSoulStoneKindBtns.SetActive(true);
			mg_Left.SetActive(false);
			for(int i=0; i<mg_Popups.Length; i++) {
				mg_Popups[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Counts each affiliation over the equipped slots, then writes one bonus line per affiliation
	/// with at least one full pair. Lines fill mt_SetAbility and mt_SetText from index 0 in order,
	/// so those arrays need as many entries as affiliations that can qualify.
	/// </summary>
	private void SetAbilitySetting()
	{
		int[] DemonNum = new int[9]; //WOrldCount만큼
		for (int i = 0; i < m_Slot.Length; i++) {
			if(EpicTales.s_Instance.equipedSoulStone[(short)m_BaseObj.m_iVnum].ContainsKey(i+1))
			{
				ProtoSoulStone pss = EpicTales.s_Instance.equipedSoulStone[(short)m_BaseObj.m_iVnum][i+1];
				// Affiliation values are 1-based with 0 meaning none, so 0 becomes -1 and is
				// skipped; values above 9 would overflow DemonNum.
				int aff1 = pss.soulStoneElement.Affiliation1 - 1;
				int aff2 = pss.soulStoneElement.Affiliation2 - 1;
				if (aff1 >= 0) DemonNum[aff1]++;
				if (aff2 >= 0) DemonNum[aff2]++;
			}
		}

		int index = 0;
		for (int i = 0; i < DemonNum.Length; i++)
		{
			if(0 >= DemonNum[i])
				continue;

			// Only whole pairs count. 1 stone gives no line, 2 or 3 give count 1, and 4 gives
			// count 2, so with an AffiliationValue of 5, four stones show 10.
			if (DemonNum[i] % 2 == 0 || DemonNum[i] > 2)
			{
				int count = DemonNum[i] / 2;
				int demonAbilityValue = EpicTales.s_Instance.m_protoDataMgr.soulStoneAffiliationElementDic[i + 1].AffiliationValue;
				string abilityName = EpicTales.s_Instance.getAbility(EpicTales.s_Instance.m_protoDataMgr.soulStoneAffiliationElementDic[i + 1].AffiliationType);

				mt_SetAbility[index].transform.parent.gameObject.SetActive(true);
				// AffiliationValueType 1 picks format 83; any other value picks format 82.
				if(EpicTales.s_Instance.m_protoDataMgr.soulStoneAffiliationElementDic[i + 1].AffiliationValueType == 1)
				{
					//퍼센트
					mt_SetAbility[index].text = string.Format(Translation.GetStr(83), EpicTales.s_Instance.getAffiliation(i + 1), abilityName, demonAbilityValue * count);
				}
				else
				{
					mt_SetAbility[index].text = string.Format(Translation.GetStr(82), EpicTales.s_Instance.getAffiliation(i + 1), abilityName, demonAbilityValue * count);
				}

				mt_SetText[index].transform.parent.gameObject.SetActive(true);
				mt_SetText[index].text = EpicTales.s_Instance.getAffiliation(i + 1);
				index++;

				// The light turns on once any bonus line is shown; ending tutorial STBF2 depends
				// on that state.
				mg_Light.SetActive(true);
				mg_NoneLight.SetActive(false);
			}
		}

		if(mg_Light.activeSelf == true && EpicTales.IsTutorial(Tutorial_E.STBF2)) {
			EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(Tutorial_E.STBF2));
		}
	}

	#region Btn
	/// <summary>
	/// Counts affiliations across the whole sorted inventory, not just the filtered list. A badge
	/// is shown only for affiliations that have a stone, though every label gets its number, zeros
	/// included.
	/// </summary>
	void CheckSetCount()
	{
		for(int i=0; i<mt_SetInCount.Length; i++) {
			mt_SetInCount[i].transform.parent.gameObject.SetActive(false);
			mt_SlideSetInCount[i].transform.parent.gameObject.SetActive(false);
		}

		int[] DemonNum = new int[9]; //WOrldCount만큼
		for (int i = 0; i < mlst_SoulStone.Count; i++) {
			int aff1 = mlst_SoulStone[i].soulStoneElement.Affiliation1 - 1;
			int aff2 = mlst_SoulStone[i].soulStoneElement.Affiliation2 - 1;
			if (aff1 >= 0) {
				mt_SetInCount[aff1].transform.parent.gameObject.SetActive(true);
				mt_SlideSetInCount[aff1].transform.parent.gameObject.SetActive(true);
				DemonNum[aff1]++;
			}
			if (aff2 >= 0) {
				mt_SetInCount[aff2].transform.parent.gameObject.SetActive(true);
				mt_SlideSetInCount[aff2].transform.parent.gameObject.SetActive(true);
				DemonNum[aff2]++;
			}
		}

		for(int i = 0; i < mt_SetInCount.Length; i++) {
			mt_SetInCount[i].text = DemonNum[i].ToString();
			mt_SlideSetInCount[i].text = DemonNum[i].ToString();
		}
	}

	/// <summary>
	/// Same as CheckSetCount but keyed by SoulStoneSlot 1 to 4; a slot of 0 is skipped.
	/// </summary>
	void CheckSlotCount()
	{
		for(int i = 0; i < mt_SlotInCount.Length; i++) {
			mt_SlotInCount[i].transform.parent.gameObject.SetActive(false);
			mt_SlideSlotInCount[i].transform.parent.gameObject.SetActive(false);
		}

		int[] SlotNum = new int[4];
		for (int i = 0; i < mlst_SoulStone.Count; i++) {
			int slot = mlst_SoulStone[i].soulStoneElement.SoulStoneSlot - 1;
			if(slot >= 0) {
				mt_SlotInCount[slot].transform.parent.gameObject.SetActive(true);
				mt_SlideSlotInCount[slot].transform.parent.gameObject.SetActive(true);
				SlotNum[slot]++;
			}
		}

		for(int i = 0; i < mt_SlotInCount.Length; i++) {
			mt_SlotInCount[i].text = SlotNum[i].ToString();
			mt_SlideSlotInCount[i].text = SlotNum[i].ToString();
		}
	}

	/// <summary>
	/// Shows the selection marker only on the button whose index equals m_NowSoulStoneSet.
	/// </summary>
	void CheckBtn()
	{
		for(int i=0; i<mi_SetBtns.Length; i++) {
			if(i == (int)m_NowSoulStoneSet) {
				mg_SelectBtn[i].SetActive(true);
			} else {
				mg_SelectBtn[i].SetActive(false);
			}
		}
	}
	#endregion
	
	#region 인벤 카테고리
	/// <summary>
	/// Re-sorts the shared inventory by quality and adds a scroller cell for each stone where
	/// either affiliation equals the selected set plus one. The enum is 0-based and the data is
	/// 1-based.
	/// </summary>
	private void CreateSoulStone()
	{		
		m_ReuseableScroller.Clear();
		EpicTales.s_Instance.setQualitySortSoulStoneInvenList();
		mlst_SoulStone = EpicTales.s_Instance.mlst_SoulStoneInven;

		for (int i = 0; i < mlst_SoulStone.Count; i++) {
			if (mlst_SoulStone[i].soulStoneElement.Affiliation1 == (int)m_NowSoulStoneSet + 1 || mlst_SoulStone[i].soulStoneElement.Affiliation2 == (int)m_NowSoulStoneSet + 1) {
				SoulStoneCellInfo cellInfo = new SoulStoneCellInfo();
				// mi_Index is the stone's position in the full sorted list, not its position in
				// the scroller.
				cellInfo.mi_Index = i;
				cellInfo.m_ProtoSoulStone = mlst_SoulStone[i];
				m_ReuseableScroller.Add(cellInfo);
			}
		}

		// The count shown is the whole inventory size, regardless of the filter.
		mt_HaveCount.text = string.Format(Translation.GetStr(86), EpicTales.s_Instance.soulStoneInven.Count, Const.c_iMaxSoulStoneInven);
		mt_SelectSetMsg.gameObject.SetActive(true);
		mt_SelectSetAbility.gameObject.SetActive(true);
		mt_SelectSetMsg.text = string.Format(Translation.GetStr(81), EpicTales.s_Instance.getAffiliation((int)m_NowSoulStoneSet + 1));

		// The selected set's bonus text uses format 84 when AffiliationValueType is 1 and 85
		// otherwise, with the single-pair value.
		int AbilityValue = EpicTales.s_Instance.m_protoDataMgr.soulStoneAffiliationElementDic[(int)m_NowSoulStoneSet + 1].AffiliationValue;
		string AbilityName = EpicTales.s_Instance.getAbility(EpicTales.s_Instance.m_protoDataMgr.soulStoneAffiliationElementDic[(int)m_NowSoulStoneSet + 1].AffiliationType);

		mt_SelectSetAbility.gameObject.SetActive(true);
		if(EpicTales.s_Instance.m_protoDataMgr.soulStoneAffiliationElementDic[(int)m_NowSoulStoneSet + 1].AffiliationValueType == 1)
		{
			mt_SelectSetAbility.text = string.Format(Translation.GetStr(84), AbilityName, AbilityValue);
		}
		else
		{
			mt_SelectSetAbility.text = string.Format(Translation.GetStr(85), AbilityName, AbilityValue);
		}
		CheckSetCount();
	}
	
	/// <summary>
	/// Selects the first set whose count label object is active; if none is active it does nothing.
	/// </summary>
	public void CheckHaveSoulStoneBtnFocus()
	{
		for(int i=0; i<mt_SetInCount.Length; i++)
		{
			if(mt_SetInCount[i].gameObject.activeSelf)
			{
				ClickSetBtn(i);
				return;
			}
		}
	}

	/// <summary>
	/// If the left panel is closed, it opens through ClickLeftMenuOpen, which in set mode calls
	/// ClickSetBtn(0) with the panel now active. For example, ClickSetBtn(3) first builds set 0 and
	/// then rebuilds for set 3.
	/// </summary>
	public void ClickSetBtn(int index)
	{
		if(mg_Left.activeSelf == false) {
			mb_LeftOpen = false;
			ClickLeftMenuOpen(false);
		}

		m_NowSoulStoneSet = (SoulStoneSet_E)index;
		// Saved under "SoulStoneSet" so the next SettingSubMenu restores this choice.
		PlayerPrefsMgr.SaveValue("SoulStoneSet", (int)m_NowSoulStoneSet);
		CheckBtn();
		CreateSoulStone();
	}
	#endregion

	public void ShowSoulStonePopup(SoulStonePopup_E kind)
	{
		// Popups are indexed by the enum's int value, so mg_Popups must follow the
		// SoulStonePopup_E order.
		mg_Popups[(int)kind].SetActive(true);
	}

	public void HideSoulStonePopup(SoulStonePopup_E kind)
	{
		mg_Popups[(int)kind].SetActive(false);
	}

	#region 장착,해제,판매,강화
	/// <summary>
	/// Runs its guards in order: connection, then selection, then the busy flag. Only when all pass
	/// is the flag set and the request started.
	/// </summary>
	public void EquipSoulStone()
	{
		if(NetworkMgr.IsConnected() == false)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
			return;
		}

		if (m_SelectInvenSoulStone == null)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(206));
			return;
		}

		if (mb_EquipSoulStoneClick)
			return;

		mb_EquipSoulStoneClick = true;
		StartCoroutine("coSoulStoneEquip");
	}

	IEnumerator coSoulStoneEquip()
	{
		var response = NetworkMgr.GameServer.SendOPREncrypted<bool>("SendEquipSoulStone", m_BaseObj.m_iVnum, m_SelectInvenSoulStone.slotKey);
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			// On success the local equipped map records the stone's key under its own
			// SoulStoneSlot, so a stone already in that slot is replaced locally.
			EpicTales.s_Instance.SetEquipedSoulStone((short)m_BaseObj.m_iVnum, m_SelectInvenSoulStone.soulStoneElement.SoulStoneSlot, m_SelectInvenSoulStone.slotKey);

			for(int i=0; i<mg_Popups.Length; i++)
			{
				mg_Popups[i].SetActive(false);
			}

			if(UIManager.s_Instance.m_SoulStoneChangePopup != null) {
				UIManager.s_Instance.HidePopup(POPUPNAME_E.SoulStoneChangePopup);
			}

			m_BaseObj.SetUpdateCharStat();
			// Both selections are cleared before the rebuild so no stale stone stays selected.
			m_SelectEquipSoulStone = null;
			m_SelectInvenSoulStone = null;
			SettingSubMenu(m_BaseObj);

			if(EpicTales.IsTutorial(Tutorial_E.STBF1)) {
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(Tutorial_E.STBF1));
			}
		}
		else if (response.ReturnCode == 44 /* STONE_IS_BEING_USED */)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(207));
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}

		mb_EquipSoulStoneClick = false;
	}

	public void ClickSoulStoneEquipOut()
	{
		if(NetworkMgr.IsConnected() == false)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
			return;
		}

		// The removal cost comes from the table for the stone's quality, indexed by its grade. The
		// gold check here is local, and the server can still refuse with code 8, handled in
		// coSoulStoneEquipOut.
		int nGold = EpicTales.s_Instance.m_protoDataMgr.soulStoneClearGoldElementDic[m_SelectEquipSoulStone.soulStoneElement.Quality].GoldList[m_SelectEquipSoulStone.grade];
		if (nGold > EpicTales.s_Instance.m_iGold)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, BeforeMode: false);
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
			return;
		}

		if (mb_EquipOutSoulSoneClick)
			return;

		mb_EquipOutSoulSoneClick = true;
		StartCoroutine("coSoulStoneEquipOut");
	}

	IEnumerator coSoulStoneEquipOut()
	{
		var response = NetworkMgr.GameServer.SendOPREncrypted<int>("SendEquipOutSoulStone", m_BaseObj.m_iVnum, m_SelectEquipSoulStone.soulStoneElement.SoulStoneSlot);
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			// The server returns the gold total after the charge, which replaces the local value.
			EpicTales.s_Instance.m_iGold = response.Result;
			// Writes 0 in place of a stone key for that slot before stats are recalculated and the
			// screen rebuilt.
			EpicTales.s_Instance.SetEquipedSoulStone((short)m_BaseObj.m_iVnum, m_SelectEquipSoulStone.soulStoneElement.SoulStoneSlot, 0);
			m_BaseObj.SetUpdateCharStat();
			for(int i=0; i<mg_Popups.Length; i++)
			{
				mg_Popups[i].SetActive(false);
			}			
			m_SelectEquipSoulStone = null;
			m_SelectInvenSoulStone = null;
			SettingSubMenu(m_BaseObj);
		}
		else if (response.ReturnCode == 44 /* STONE_IS_BEING_USED */)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(207));
		}
		else if (response.ReturnCode == 8 /* GOLD_IS_NOT_ENOUGH */)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, BeforeMode: false);
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}

		mb_EquipOutSoulSoneClick = false;
	}

	#region 판매
	public void ClickSell(ProtoSoulStone pss)
	{
		if(NetworkMgr.IsConnected() == false)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
			return;
		}

		// The busy flag is set only when the player confirms, so cancelling leaves selling
		// available.
		if (mb_SendSoulStoneSell) return;

		UIManager.s_Instance.ShowPopup(POPUPNAME_E.ChoosePopup);
		UIManager.s_Instance.m_ChoosePopup.SettingPopup(true, Translation.GetStr(504), "<color=#FFCC00>" + Translation.GetStr(501) + "</color>", Translation.GetStr(176), (bool bOk) =>
		{
			if (bOk)
			{
				mb_SendSoulStoneSell = true;
				ml_SellSoulStoneKey = pss.slotKey;
				StartCoroutine("coSoulStoneSell");			
				UIManager.s_Instance.m_ChoosePopup.HidePopup();
			}
		});
	}

	IEnumerator coSoulStoneSell()
	{
		// The request takes a list of keys, built here with the single key from ClickSell.
		List<long> SoulStoneKey = new List<long>();
		SoulStoneKey.Add(ml_SellSoulStoneKey);
		var response = NetworkMgr.GameServer.SendOPREncrypted<int>("SendSoulStoneSell", SoulStoneKey);
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(208));
			mg_Popups[0].SetActive(false);
			// The result is the new gold total. Each sold key is then removed from soulStoneInven,
			// and SettingSubMenu re-sorts the inventory list.
			EpicTales.s_Instance.m_iGold = response.Result;

			for(int i=0; i<SoulStoneKey.Count; i++)
			{
				if(EpicTales.s_Instance.soulStoneInven.ContainsKey(SoulStoneKey[i]))
				{					
					EpicTales.s_Instance.soulStoneInven.Remove(SoulStoneKey[i]);
				}				
			}
			SettingSubMenu(m_BaseObj);
		}
		else if (response.ReturnCode == 32 /* SS_NOT_EXIST */)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(209));
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
		mb_SendSoulStoneSell = false;
	}

	public void ClickShowSellPopup()
	{
		UIManager.s_Instance.ShowPopup(POPUPNAME_E.SoulStoneSellPopup);
		UIManager.s_Instance.m_SoulStoneSellPopup.SettingPopup();
	}
	#endregion
	#endregion

	#region 속성, 슬롯 탭 버튼
	/// <summary>
	/// Does nothing if the attribute tab is already active. The left variant resets the filter to
	/// set 0 through ClickSetBtn; the right variant only recounts the last built list.
	/// </summary>
	public void ClickSoulStoneAttribute(bool isLeft) {

		if(mb_IsSlotTab == false)
			return;

		mb_IsSlotTab = false;

		if(isLeft == true) {
			mi_LeftSlotTabBtn[0].sprite = msp_SlotTabBtn[1];
			mi_LeftSlotTabBtn[1].sprite = msp_SlotTabBtn[0];
			mg_LeftAttributeTab.SetActive(true);
			mg_LeftSlotTab.SetActive(false);
			ClickSetBtn(0);
		} else {
			mi_SlotTabBtn[0].sprite = msp_SlotTabBtn[1];
			mi_SlotTabBtn[1].sprite = msp_SlotTabBtn[0];
			mi_SelectSlotIndex = 0;
			mg_AttributeTab.SetActive(true);
			mg_SlotTab.SetActive(false);
			CheckSetCount();
		}
	}

	/// <summary>
	/// Mirror of ClickSoulStoneAttribute for the slot tab. The left variant rebuilds the list for
	/// slot 0 through SelectSlotKind.
	/// </summary>
	public void ClickSoulStoneSlot(bool isLeft) {

		if(mb_IsSlotTab == true)
			return;

		mb_IsSlotTab = true;
		
		if(isLeft == true) {
			mi_LeftSlotTabBtn[0].sprite = msp_SlotTabBtn[0];
			mi_LeftSlotTabBtn[1].sprite = msp_SlotTabBtn[1];
			mg_LeftAttributeTab.SetActive(false);
			mg_LeftSlotTab.SetActive(true);
			SelectSlotKind(0);

		} else {
			mi_SlotTabBtn[0].sprite = msp_SlotTabBtn[0];
			mi_SlotTabBtn[1].sprite = msp_SlotTabBtn[1];
			mi_SelectSlotIndex = 0;
			mg_AttributeTab.SetActive(false);
			mg_SlotTab.SetActive(true);
			CheckSlotCount();
		}
	}

	#endregion

	#region 슬롯선택

	/// <summary>
	/// If the panel is closed, ClickLeftMenuOpen(true) opens it and calls back into this method
	/// with the panel active, so the list is built once inside that call and again below.
	/// </summary>
	public void SelectSlotKind(int SlotNum) {
		mi_SelectSlotIndex = SlotNum;
		if(mg_Left.activeSelf == false) {
			mi_LeftSlotTabBtn[0].sprite = msp_SlotTabBtn[0];
			mi_LeftSlotTabBtn[1].sprite = msp_SlotTabBtn[1];
			mb_LeftOpen = false;
			ClickLeftMenuOpen(true);
		}
		for(int i = 0; i < mg_SelectSlotBtn.Length; i++) {

			if(i == mi_SelectSlotIndex) {
				mg_SelectSlotBtn[i].SetActive(true);

			} else {
				mg_SelectSlotBtn[i].SetActive(false);

			}
		}

		CreateSoulStoneSlot();
		CheckSlotCount();
	}

	private void CreateSoulStoneSlot()
	{
		m_ReuseableScroller.Clear();
		EpicTales.s_Instance.setQualitySortSoulStoneInvenList();
		mlst_SoulStone = EpicTales.s_Instance.mlst_SoulStoneInven;

		for(int i=0; i<mlst_SoulStone.Count; i++) {
			// Keeps stones whose data slot equals the selected index plus one; index 0 matches
			// SoulStoneSlot 1.
			if(mlst_SoulStone[i].soulStoneElement.SoulStoneSlot == mi_SelectSlotIndex + 1) {
				SoulStoneCellInfo cellInfo = new SoulStoneCellInfo();
				cellInfo.mi_Index = i;
				cellInfo.m_ProtoSoulStone = mlst_SoulStone[i];
				m_ReuseableScroller.Add(cellInfo);
			}
		}

		mt_HaveCount.text = string.Format(Translation.GetStr(86), EpicTales.s_Instance.soulStoneInven.Count, Const.c_iMaxSoulStoneInven);
		// The set message and set ability lines apply only to the attribute filter, so they are
		// hidden here.
		mt_SelectSetMsg.gameObject.SetActive(false);
		mt_SelectSetAbility.gameObject.SetActive(false);
	}

	#endregion	
}
