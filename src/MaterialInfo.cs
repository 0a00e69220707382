/*
 * Shows one material item and how to get it. Setting fills the name, owned count, description and
 * compose cost, then shows one panel: a scrolling list of stages that drop the item, the grid of
 * up to three ingredients it is composed from, or a no-source panel. ClickMaterial drills into one
 * ingredient, records that step in the shared save-menu path and re-runs Setting on the
 * ingredient. ClickCompose checks ingredients, gold and connection; coComposeItem then asks the
 * server, plays coStartEff, and updates inventory, gold and notifications locally. mb_ComPose
 * blocks overlapping requests, and mi_ParentNeedCount and mi_NeedCount carry quantities from a
 * drill-down into the next Setting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

using SimpleJSON;
using Locus.NetMessage;

public class MaterialInfo : MonoBehaviour {
    public MENUNAME_E m_RootMenu;
	public InventoryMaterialItem	m_InventoryMaterialItem;
    public GameObject mg_StageList;
    public GameObject mg_MaterialList;
    public Text mt_MaterialName;
    public Text mt_MaterialMsg;
    public HeroEquipMenuMaterialList m_HeroEquipMenuMaterialList;
    public GameObject mg_NoStage;
    public ReuseableScroller m_ReuseableScroller;
    public GameObject[] mg_MtNotifyIcon;
    public GameObject[] mg_MtGetNorifyIcon;
    public GameObject[] mg_Materials;
    public Image[] mi_MaterialIcon;
    public UIImageFont[] mt_MaterialText;
    public UIImageFont[] mt_MaterialNeedText;
    public Image[] mi_MaterialFrame;
    public Image[] mi_MaterialSelectBG;
    public Sprite[] msp_MaterialSelect;
    public Text mt_ComposeGold;
    public Transform[] mg_EffPositions;
    public RectPositionAnim[] mi_Eff;

    public MaterialAffterImage m_MaterialAffterImage;

    public GameObject mg_AutoComposeComplete;
    public GameObject mg_AutoComposeGold;

    /// <summary>
    /// When set, MaterialsSetting scales each ingredient counter by mi_ParentNeedCount, and
    /// coComposeItem skips its completion notice.
    /// </summary>
    [HideInInspector]
    public bool mb_AutoCompose = false;

    private ItemElement m_ItemElement;
    private int mi_NowViewCount = 0;

    /// <summary>
    /// True from ClickCompose until coComposeItem ends. While it is set, ClickCompose returns at
    /// once.
    /// </summary>
    [HideInInspector]
    public bool mb_ComPose = false;
    /// <summary>
    /// MaterialsSetting resets this to true and clears it for any shown ingredient that is short.
    /// ClickCompose refuses with a notice while it is false. It is only refreshed when Setting
    /// takes the ingredient branch.
    /// </summary>
    private bool mb_CanCompose = false;
    /// <summary>
    /// Per-slot counters for three slots. coStartEff shows mi_MtUICount minus mi_MtUINeedCount
    /// after each ingredient flies off. Setting zeroes them and MaterialsSetting fills them.
    /// </summary>
    private int[] mi_MtUICount = new int[3];
    private int[] mi_MtUINeedCount = new int[3];
    /// <summary>
    /// Number of ingredient slots with a nonzero material, counted by MaterialsSetting. coStartEff
    /// shifts the effects 80 units for each missing slot to center them.
    /// </summary>
    private int mi_ViewMtCount = 0;
    /// <summary>
    /// How many of the current item the parent recipe still needs. It is set by ClickMaterial or by
    /// a Setting argument other than -1, and multiplies ingredient counts in auto compose.
    /// </summary>
    private int mi_ParentNeedCount = 0;
    /// <summary>
    /// Recipe quantity of the ingredient last chosen in ClickMaterial. CreateStageCell turns it
    /// into the remaining need shown on each stage cell.
    /// </summary>
    private int mi_NeedCount = 0;

    void OnEnable()
    {
        // Redraws the last item on re-enable so counts match any inventory change made while
        // hidden. It does nothing before the first Setting.
        RefreshInfo();
    }

    void OnDisable()
    {
        if (mg_AutoComposeComplete != null)
        {
            mg_AutoComposeComplete.SetActive(false);
        }
    }

    public void RefreshInfo()
    {
        if (m_ItemElement!= null)
        {
            Setting(m_ItemElement);
        }
    }

    public void Setting( ItemElement ie , int ParentNeedCount = -1 )
    {

        // -1 keeps the previous parent count, so calls from RefreshInfo, ClickMaterial and
        // coComposeItem preserve it.
        if (ParentNeedCount != -1)
        {
            mi_ParentNeedCount = ParentNeedCount;
        }

        if (mg_AutoComposeGold != null)
        {
            mg_AutoComposeGold.SetActive(false);
        }
        
        m_ItemElement = ie;
        if (mg_AutoComposeComplete != null)
        {
            mg_AutoComposeComplete.SetActive(false);
        }
		// The compose cost is looked up by the item's grade.
		mt_ComposeGold.text = EpicTales.s_Instance.m_protoDataMgr.itemComposeGold[m_ItemElement.ItemGrade].ToString ("n0");
		if (mt_MaterialName != null) {
			if(EpicTales.s_Instance.itemInven.ContainsKey(m_ItemElement.ItemId)==true) {
				mt_MaterialName.text = string.Format ("{0} x{1}",Translation.GetStr(m_ItemElement.ItemNameID),EpicTales.s_Instance.itemInven[m_ItemElement.ItemId].Count); 
			}
			else {
				mt_MaterialName.text = string.Format ("{0} <color=red>x0</color>",Translation.GetStr(m_ItemElement.ItemNameID));
			}
		}
		if (mt_MaterialMsg != null)
			mt_MaterialMsg.text = Translation.GetStr (m_ItemElement.ItemDescID);
		// An item that is not owned gets a fresh ProtoItem, so the slot can still render it.
		if (m_InventoryMaterialItem != null) {
			if (EpicTales.s_Instance.itemInven.ContainsKey(m_ItemElement.ItemId) == true) {
				m_InventoryMaterialItem.InfoSetting (EpicTales.s_Instance.itemInven[m_ItemElement.ItemId]);
			} else {
				ProtoItem pi = new ProtoItem (m_ItemElement.ItemId);
				m_InventoryMaterialItem.InfoSetting (pi);
			}
		}
		// All three panels are hidden first. At most one branch below turns its panel back on;
		// none does if every get entry has stage 0 and every make entry has material 0.
		mg_StageList.SetActive (false);
		mg_MaterialList.SetActive (false);
		mg_NoStage.SetActive (false);
		// 1: 없음  materialGets  materialMakes
		if (m_ItemElement.itemGetInfoList.Count <= 0 && m_ItemElement.itemMakeInfoList.Count <= 0) {
            m_ReuseableScroller.Clear();

			m_HeroEquipMenuMaterialList.gameObject.SetActive (true);
			StageSetting ();
            m_ReuseableScroller.gameObject.SetActive (false );
			mg_NoStage.SetActive (true);
			return;
		} else {
			m_HeroEquipMenuMaterialList.gameObject.SetActive (true);
		}

		// Any entry with a nonzero TargetStage wins over the ingredient grid.
		for (int i = 0; i < m_ItemElement.itemGetInfoList.Count; i++) {
			if (m_ItemElement.itemGetInfoList [i].TargetStage != 0) {
                m_ReuseableScroller.gameObject.SetActive(true);
				StageSetting ();
				return;
			}
		}
		// Counters are zeroed for slots up to the first nonzero material. The count arrays hold
		// three entries, so the make list must not be longer.
		for (int i = 0; i < m_ItemElement.itemMakeInfoList.Count; i++) {
			mi_MtUICount[i] = 0;
			mi_MtUINeedCount[i] = 0;
			if (m_ItemElement.itemMakeInfoList [i].materialID != 0) {
				MaterialsSetting ();
				return;
			} 
		}
	}

	////////
	//스테이지 세팅
	void StageSetting() {
		mg_StageList.SetActive (true);
		CreateStageCell ();
	}

	private void CreateStageCell() {
		// Stores the item id in the shared save-menu info each time stage cells are built.
		EpicTales.s_Instance.m_SaveMenuInfo.mi_LastMaterialItemVnum = m_ItemElement.ItemId;

		int OwnCount = 0;
		if (EpicTales.s_Instance.itemInven.ContainsKey (m_ItemElement.ItemId) == true) {
			OwnCount = EpicTales.s_Instance.itemInven[m_ItemElement.ItemId].Count;
		} 
		int nAddedIndex = 0;
		for (int i = 0; i < m_ItemElement.itemGetInfoList.Count; i++) {
			if (m_ItemElement.itemGetInfoList [i].TargetStage == 0) {
				continue;
			}
			MaterialGetStageCellInfo msci = new MaterialGetStageCellInfo();
			msci.mi_Index = nAddedIndex;
			msci.m_ItemGetInfo = m_ItemElement.itemGetInfoList [i];
            msci.RootMenu = m_RootMenu;
            // The remaining need never goes negative. Need 5 with 2 owned gives 3; with 7 owned it
            // gives 0.
            msci.mi_NeedMaterialCount = mi_NeedCount - OwnCount <= 0 ? 0 : mi_NeedCount - OwnCount;
       
            // Existing scroller cells are reused in place by index. New cells are appended only
            // past the current count.
            if (m_ReuseableScroller.Count > nAddedIndex)
			{
				MaterialGetStageCellInfo cell = (MaterialGetStageCellInfo)m_ReuseableScroller[nAddedIndex];
				cell.mi_Index = nAddedIndex;
				cell.m_ItemGetInfo = m_ItemElement.itemGetInfoList [i];
				cell.RootMenu = m_RootMenu;
                cell.mi_NeedMaterialCount = mi_NeedCount - OwnCount <= 0 ? 0 : mi_NeedCount - OwnCount;
            }
            else
			{
				m_ReuseableScroller.Add (msci);
			}
            nAddedIndex++;
        }
        // Leftover cells are removed from the end backward. For example, 5 cells and 2 stages
        // removes indexes 4, 3 and 2.
        int remainedIndex = m_ReuseableScroller.Count - nAddedIndex;

        if (remainedIndex > 0)
		{
			//remove after remainEndIndex
			for (int i = m_ReuseableScroller.Count - 1; i > nAddedIndex - 1; --i)
			{
                m_ReuseableScroller.RemoveAt(i);
			}
		}



        // Redraws after the edits and scrolls back to the first cell when there is one.
        m_ReuseableScroller.RefreshAll();
        if (m_ReuseableScroller.Count > 0)
        {
            m_ReuseableScroller.FocusIndex(0);
        }
    }
	////////
	//혼합재료 세팅
	void MaterialsSetting() {
		// Every slot is hidden and its exclamation cleared before filling, so slots with material
		// 0 stay hidden. mg_MtNotifyIcon is indexed alongside mg_Materials.
		mg_MaterialList.SetActive (true);

		for (int i = 0; i < mg_Materials.Length; i++) {
			mg_MtNotifyIcon [i].SetActive (false);
			mg_Materials [i].SetActive (false);
		}
		// Composing starts allowed. Any ingredient owned below its quantity clears it.
		mb_CanCompose = true;
		mi_ViewMtCount = 0;
		for (int i = 0; i < m_ItemElement.itemMakeInfoList.Count; i++) {
			int iMtId = m_ItemElement.itemMakeInfoList [i].materialID;
			if (iMtId == 0) {
				mg_Materials [i].SetActive (false);
				continue;
			}
			mi_ViewMtCount++;
			mg_Materials [i].SetActive (true);
			ItemElement element = EpicTales.s_Instance.m_protoDataMgr.itemElementDic [iMtId];
			mi_MaterialIcon [i].sprite = EpicTales.s_Instance.getItemIcon(element.ItemIcon);
			int OwnCount = 0;
			if (EpicTales.s_Instance.itemInven.ContainsKey (element.ItemId) == true) {
				OwnCount = EpicTales.s_Instance.itemInven [element.ItemId].Count;
			}
			mg_MtGetNorifyIcon[i].SetActive(EpicTales.s_Instance.m_InfoNotifyData.isGetStageMaterial (element.ItemId , m_ItemElement.itemMakeInfoList [i].quantity));

			// Copies the slot icon into the effect so coStartEff flies the right picture. This is
			// skipped when no effects are assigned.
			if (mi_Eff.Length > 0) {
				mi_Eff [i].gameObject.SetActive (false);
				mi_Eff [i].GetComponent<Image> ().sprite = mi_MaterialIcon [i].sprite;
			}

			mi_MaterialFrame[i].sprite = EpicTales.s_Instance.getItemFrame(element.ItemGrade);
			int NeedCount = m_ItemElement.itemMakeInfoList [i].quantity;
			if (EpicTales.s_Instance.itemInven.ContainsKey (iMtId) == true) {
				// When the material is owned but short, the exclamation shows if owned plus
				// getMakeMaterialCount reaches the quantity. Own 2, can make 3, need 4 shows it;
				// own 2, can make 1 hides it.
				if (NeedCount > EpicTales.s_Instance.itemInven [iMtId].Count) {
					//재료가 부족함
					if (EpicTales.s_Instance.itemInven[iMtId].Count + EpicTales.s_Instance.m_InfoNotifyData.getMakeMaterialCount (iMtId) >= NeedCount) {
						if (EpicTales.s_Instance.itemInven[iMtId].Count >= NeedCount) {
							//조각 재료가 충분한 상태 // 느낌표 안뜸
                            mg_MtNotifyIcon[i].SetActive(false);

                        } else {
							//조각 재료로 부족하게 만들 수 있는 상태 // 느낌표 뜸
                            mg_MtNotifyIcon[i].SetActive(true);
                        }
					}
					else {
						//조각 재료가 부족하여 만들 수 없는 상태 // 느낌표 안뜸
                        mg_MtNotifyIcon[i].SetActive(false);
                    }
                    mb_CanCompose = false;
				}
                // In auto compose the counter starts at no less than quantity times parent need.
                // Quantity 3 and parent need 2 give a need of 6; with 4 owned the counter is 6,
                // with 10 owned it is 10.
                if (mb_AutoCompose == true)
                {
                    //이 경우에는 소모할 재료를 벌써 가지고 있을 경우에도 카운트를 세야함.
                    //착용 중이기 때문에 MD로 가지고 있는 조각이 소모되었기 때문임.
                    if (EpicTales.s_Instance.itemInven[iMtId].Count < (NeedCount * mi_ParentNeedCount))
                    {
                        mi_MtUICount[i] = NeedCount * mi_ParentNeedCount;
                    }
                    else
                    {
                        mi_MtUICount[i] = EpicTales.s_Instance.itemInven[iMtId].Count;
                    }
                    mi_MtUINeedCount[i] = NeedCount * mi_ParentNeedCount;
                }
                else
                {
                    mi_MtUICount[i] = EpicTales.s_Instance.itemInven[iMtId].Count;
                    mi_MtUINeedCount[i] = NeedCount;
                }
				// The text shows the real owned count even in auto compose. Only the counters feed
				// the animation.
				mt_MaterialText [i].SetText (EpicTales.s_Instance.itemInven [iMtId].Count.ToString ());
				mt_MaterialNeedText [i].SetText (NeedCount.ToString ());
				// Sprite 0 marks a short slot and sprite 1 a satisfied one.
				if (EpicTales.s_Instance.itemInven [iMtId].Count < NeedCount) {
					mi_MaterialSelectBG [i].sprite = msp_MaterialSelect [0];
				} else {
					mi_MaterialSelectBG [i].sprite = msp_MaterialSelect [1];
				}
			} else {
				//재료가 부족함
				if (EpicTales.s_Instance.m_InfoNotifyData.getMakeMaterialCount (iMtId) >= NeedCount) {
					//조각 재료로 부족하게 만들 수 있는 상태 // 느낌표 뜸
                    mg_MtNotifyIcon[i].SetActive(true);
                } else {
					//조각 재료가 부족하여 만들 수 없는 상태 // 느낌표 안뜸
                    mg_MtNotifyIcon[i].SetActive(false);
                }
                // Auto compose shows quantity times parent need as both count and need, so the
                // animation later shows 0.
                if(mb_AutoCompose == true)
                {
                    mi_MtUICount[i] = NeedCount * mi_ParentNeedCount;
                    mi_MtUINeedCount[i] = NeedCount * mi_ParentNeedCount;
                    mt_MaterialText[i].SetText(mi_MtUICount[i].ToString());
                }
                else
                {
                    mt_MaterialText[i].SetText("0");
                    mi_MtUICount[i] = 0;
                    mi_MtUINeedCount[i] = NeedCount;
                }
                mt_MaterialNeedText[i].SetText(NeedCount.ToString());
				mi_MaterialSelectBG [i].sprite = msp_MaterialSelect [0];
				mb_CanCompose = false;
			}
		}
	}

	////////
	//조각재료 클릭
    public void ClickMaterial(int SelectMaterialNum )
    {
        //DetailSelectMenu에서 3칸을 계속 닫고 열면 배열이 지저분하게 되어 문제가 된다.
        //(0번 아이템 알이 차지된 이후에 1번 아이템들 트레이는? 이런 걸 열게 하는 등의 문제로)
        if (EpicTales.s_Instance.m_SaveMenuInfo.mb_setSaveData == false)
        {
			// Only while mb_setSaveData is false is the shared list trimmed to the depth of the
			// current selection and the chosen slot stored there. This keeps the list a path of
			// slot numbers.
			int iCountNum = m_HeroEquipMenuMaterialList.mi_SelectMaterialIndex;
			// HeroEquipMenu uses a depth of mi_SelectMaterialIndex minus 2; other menus use minus
			// 1. Elsewhere, index 3 with list [a,b,c,d] and slot 1 gives [a,b,1]. At the first
			// depth the list is cleared and the slot becomes its only entry.
			if (m_RootMenu == MENUNAME_E.HeroEquipMenu) {
				if (iCountNum - 2 == 0) {
					//1: TabMaterialInfo,  2: HeroEquipMenuMaterialSlot [0]				//아이템 선택만 있었던 경우
					EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex.Clear ();	//조각트레이 열린 적 없는 경우
				} else {
					if (EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex.Count > iCountNum - 1) {
						for (int i = EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex.Count; i > iCountNum - 1; --i) {
							EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex.RemoveAt (i - 1);
						}
					}
				}
				if(EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex.Count < iCountNum - 1) {
					EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex.Add (SelectMaterialNum);
				} else {
					EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex[iCountNum-2] = SelectMaterialNum;
				}
			} else {
				if (iCountNum - 1 == 0) {
					//1: TabMaterialInfo,  2: HeroEquipMenuMaterialSlot [0]				//아이템 선택만 있었던 경우
					EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex.Clear ();	//조각트레이 열린 적 없는 경우
				} else {
					if (EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex.Count > iCountNum) {
						for (int i = EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex.Count; i > iCountNum; --i) {
							EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex.RemoveAt (i - 1);
						}
					}
				}
				if(EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex.Count < iCountNum) {
					EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex.Add (SelectMaterialNum);
				} else {
					EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex[iCountNum-1] = SelectMaterialNum;
				}
			}
        }
        // A slot number past the make list ends the call after the path is recorded, and the
        // display stays as it was.
        if ( m_ItemElement.itemMakeInfoList.Count <= SelectMaterialNum ) { return; }
        // mi_ParentNeedCount ends as quantity minus owned when the material is short, else the
        // full quantity. Quantity 5 with 2 owned gives 3; with 8 owned it gives 5. mi_NeedCount is
        // always the full quantity.
        mi_ParentNeedCount = m_ItemElement.itemMakeInfoList[SelectMaterialNum].quantity;
        int ItemVnum = m_ItemElement.itemMakeInfoList [SelectMaterialNum].materialID;
        mi_NeedCount = m_ItemElement.itemMakeInfoList[SelectMaterialNum].quantity;
        if (!EpicTales.s_Instance.itemInven.ContainsKey(ItemVnum))
        {
            mi_ParentNeedCount = m_ItemElement.itemMakeInfoList[SelectMaterialNum].quantity;
        }
        else
        {
            if (m_ItemElement.itemMakeInfoList[SelectMaterialNum].quantity > EpicTales.s_Instance.itemInven[ItemVnum].Count)
            {
                mi_ParentNeedCount = m_ItemElement.itemMakeInfoList[SelectMaterialNum].quantity - EpicTales.s_Instance.itemInven[ItemVnum].Count;
            }
            else
            {
                mi_ParentNeedCount = m_ItemElement.itemMakeInfoList[SelectMaterialNum].quantity;
            }
        }
        
        // Setting then switches this panel to the ingredient and replaces m_ItemElement. Its
        // default -1 argument keeps the quantities set above.
        mg_Materials [SelectMaterialNum].SetActive (true);
		ItemElement element = EpicTales.s_Instance.m_protoDataMgr.itemElementDic [ItemVnum];
		Setting (element);
        m_HeroEquipMenuMaterialList.Setting(element);
    }
    public void StartEff(int target )
    {
        // Starts the flying effect on its own, with no compose request.
        StartCoroutine(coStartEff(target));
    }
    IEnumerator coStartEff( int Target )
    {
        // Each shown ingredient takes delayTime in total: half before its count and sound update,
        // half before the afterimages hide.
        float delayTime = 0.2f;
        for (int i = 0; i < mi_Eff.Length; i++)
        {
            mi_Eff[i].gameObject.SetActive(false);
            // Starting x is -160 plus 174 per slot in the inventory, or 160 per slot elsewhere.
            // Slot 2 starts at 188 in the inventory and at 160 elsewhere.
            if (m_RootMenu == MENUNAME_E.InventoryMenu)
            {
                mi_Eff[i].mv3_FixInitPosition = new Vector3(-160 + 174 * i, 0, 0);
            }
            else
            {
                mi_Eff[i].mv3_FixInitPosition = new Vector3(-160 + 160 * i, 0, 0);
            }
        }
        for (int i = 0; i < m_ItemElement.itemMakeInfoList.Count; i++)
        {
            if (m_ItemElement.itemMakeInfoList[i].materialID == 0)
            {
                continue;
            }
            // Recenters when fewer slots show: each effect shifts 80 units with 2 visible, or 160
            // with 1.
            mi_Eff[i].mv3_FixInitPosition += new Vector3(80 * (3 - mi_ViewMtCount), 0, 0);
            mi_Eff[i].transform.localPosition = mi_Eff[i].mv3_FixInitPosition;
            mi_Eff[i].gameObject.SetActive(true);
            mi_Eff[i].mf_AniTime = 0.15f;
            mi_Eff[i].mv3_FromPosition = mi_Eff[i].mv3_FixInitPosition;
            // A target past the end of mg_EffPositions falls back to its last entry.
            if (mg_EffPositions.Length <= Target)
            {
                mi_Eff[i].mv3_ToPosition = mg_EffPositions[mg_EffPositions.Length - 1].localPosition;
            }
            else
            {
                mi_Eff[i].mv3_ToPosition = mg_EffPositions[Target].localPosition;
            }
            mi_Eff[i].Play();

            m_MaterialAffterImage.ShowAfterImage(mi_Eff[i].transform, m_ItemElement.itemMakeInfoList[i].materialID, delayTime);

            yield return new WaitForSeconds(delayTime * 0.5f);
            ItemElement Me = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[m_ItemElement.itemMakeInfoList[i].materialID];          
            // The slot text becomes the counter difference from MaterialsSetting, for example 6
            // minus 6 gives 0.
            mt_MaterialText[i].SetText((mi_MtUICount[i]- mi_MtUINeedCount[i]).ToString());

            EpicTales.s_Instance.m_audioBoxMgr.PlayUISound(UISoundPath_E.Ajs_Combine, -1, false);
            yield return new WaitForSeconds(delayTime * 0.5f);

            m_MaterialAffterImage.AllHide();

            // The inventory passes Target and other menus pass Target plus 1. Called from
            // coComposeItem, both get mi_SelectMaterialIndex minus 1.
            if (m_RootMenu == MENUNAME_E.InventoryMenu)
            {
                UIManager.s_Instance.getEquipComposeEff().ShowInvenSlotEff(Target, i);
            }
            else
            {
                UIManager.s_Instance.getEquipComposeEff().ShowEquipSlotEff(Target + 1, i);
            }

        }
        // At the end every effect is hidden, including any the loop skipped.
        for (int i = 0; i < mi_Eff.Length; i++)
        {
            mi_Eff[i].gameObject.SetActive(false);
        }
    }
    ////////
    //조각상 클릭
    public void ClickCompose()
    {
        // Checks run in order: compose in flight, ingredient shortage, gold, then connection. The
        // first one that fails shows its popup and returns.
        if (mb_ComPose == true) { return; }

        //갯수 부족 //  착용중인 재료 보유, MD로 이미 가지고 있는 상황
        if (mb_CanCompose == false)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(21));
            return;
        }
        //골드 부족
        if (EpicTales.s_Instance.m_protoDataMgr.itemComposeGold[m_ItemElement.ItemGrade] > EpicTales.s_Instance.m_iGold) {
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
			return;
		}

		if(NetworkMgr.IsConnected()==false) {
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
			return;
		}
		// The guard and bNotClickEscape stay set until coComposeItem ends, whatever the server
		// replies.
		mb_ComPose = true;
		if(GoodsCanvas.s_Instance!=null)
			GoodsCanvas.s_Instance.bNotClickEscape = true;
		StartCoroutine ("coComposeItem");
		return;
	}
	IEnumerator coComposeItem()
    {
        // Sends the item id encrypted to the game server and waits behind a loading bar. The
        // second result becomes the new gold total.
        Response<int, int> response = NetConnectionExtension.SendOPREncrypted<int, int>(
            NetworkMgr.GameServer, "SendMaterialCompose", m_ItemElement.ItemId);
        yield return response.WaitUntilDoneWithLoadingBar();
        if (response.IsSucceeded)
        {
            //조각 사용한것 처리
            UIManager.s_Instance.ShowComposeAndEquipReinforceEff();
            if (m_RootMenu == MENUNAME_E.InventoryMenu)
            {
                // The effect runs alongside this coroutine. The wait of 0.4 seconds per make entry
                // is longer than the effect's 0.2 seconds per shown ingredient.
                StartCoroutine(coStartEff(m_HeroEquipMenuMaterialList.mi_SelectMaterialIndex - 1));
            }
            else
            {
                StartCoroutine(coStartEff(m_HeroEquipMenuMaterialList.mi_SelectMaterialIndex - 2));
            }
            yield return new WaitForSeconds(0.4f * m_ItemElement.itemMakeInfoList.Count);
            // Local inventory drops by each recipe quantity. A slot reads 0 once its material is
            // gone from the inventory.
            for (int i = 0; i < m_ItemElement.itemMakeInfoList.Count; i++)
            {
                int NeedCount = m_ItemElement.itemMakeInfoList[i].quantity;
                int MtId = m_ItemElement.itemMakeInfoList[i].materialID;
                EpicTales.s_Instance.DelInvenItem(MtId, NeedCount);
                if (!EpicTales.s_Instance.itemInven.ContainsKey(MtId))
                {
                    mt_MaterialText[i].SetText("0");
                    mt_MaterialNeedText[i].SetText(NeedCount.ToString());
                }
                else
                {
                    int ItemCount = EpicTales.s_Instance.itemInven[MtId].Count;
                    mt_MaterialText[i].SetText(ItemCount.ToString());
                    mt_MaterialNeedText[i].SetText(NeedCount.ToString());
                }
            }
            //조각 만든 것 처리
            EpicTales.s_Instance.SetInvenItem(m_ItemElement.ItemId, -1);
            //골드처리
            EpicTales.s_Instance.m_iGold = response.Result2;

            // Notifications are recomputed before Setting redraws, so the exclamation icons use
            // the new counts.
            EpicTales.s_Instance.m_InfoNotifyData.setNotify();

            if (UIManager.s_Instance.m_InventoryMenu != null && UIManager.s_Instance.m_InventoryMenu.gameObject.activeSelf)
            {
                UIManager.s_Instance.m_InventoryMenu.ComposeRefreshInven();
            }
            Setting(m_ItemElement);
            if (!mb_AutoCompose)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(123));
            }
        }
        else
        {
            // The listed return codes each show their own popup. Any other code goes to the shared
            // error handler and is logged.
            if (response.ReturnCode == 44)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(34));
            }
            else if (response.ReturnCode == 28)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(21));
            }
            else if (response.ReturnCode == 8)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
                UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
            }
            else
            {
                NetworkMgr.Instance.ProcessError(response);
                DBG.Log(response.ReturnCode);
            }
        }
        // Runs on both success and failure, releasing the compose guard and the escape block.
        UIManager.s_Instance.HideComposeAndEquipReinforceEff();
        mb_ComPose = false;
        if (GoodsCanvas.s_Instance != null)
            GoodsCanvas.s_Instance.bNotClickEscape = false;
    }

	public void ClickAdd10Test() {
		StartCoroutine ("coAdd10Item");
	}
	IEnumerator coAdd10Item()
    {
		// Requests the item via sendAddMtTest and stores the returned number as the absolute owned
		// count, creating the entry if missing. It then refreshes notifications and redraws the
		// panel.
		int Vnum = m_ItemElement.ItemId;
        Response<int> response = NetConnectionExtension.SendOPREncrypted<int>(
            NetworkMgr.GameServer, "sendAddMtTest", Vnum);
        yield return response.WaitUntilDoneWithLoadingBar();
        if (response.IsSucceeded)
        {
            //아이템을 가지게 됨
            if (EpicTales.s_Instance.itemInven.ContainsKey(Vnum) == true)
            {
                EpicTales.s_Instance.itemInven[Vnum].Count = response.Result;
            }
            else
            {
                ProtoItem pi = new ProtoItem(Vnum);
                pi.Count = response.Result;
                EpicTales.s_Instance.itemInven.Add(Vnum, pi);
            }
            EpicTales.s_Instance.m_InfoNotifyData.setNotify();
            RefreshInfo();
            // 느낌표 갱신
        }
        else
        {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
        }
    }
}
