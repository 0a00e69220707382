/*
 * Keeps a horizontal row of material slots where slot 0 is the root equip or item and each later
 * slot holds an ingredient of the slot before it, stored in m_ItemElement. mi_SelectMaterialIndex
 * is the cursor: setup and Setting write at it, and after each setup, Setting or click it is left
 * one past the slot just filled or chosen. SelectCheck shows the slots up to the cursor,
 * highlights the cursor slot and turns on horizontal scrolling only when more than four are shown.
 * ClickMaterial goes back to a slot and multiplies recipe quantities along the chain to give
 * MaterialInfo a required count.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroEquipMenuMaterialList : MonoBehaviour {

    public ScrollRect m_ScrollRect;

    public MaterialInfo m_MaterialInfo;

    public GameObject[] mg_MaterialObj;

    public Image[] mi_MaterialIcon;
    public GameObject[] mg_MaterialSelect;

    BaseObj m_BaseObj;
    HeroElement m_HeroElement;
    
    [HideInInspector]
    public int mi_SelectMaterialIndex;

    ProtoEquip m_ProtoEquip;
    EquipElement m_EquipElement;

    ProtoItem m_ProtoItem;
    ItemElement m_NowItemElement;
    
    /// <summary>
    /// The selected chain, one element per slot, so its fixed length of five limits how deep the
    /// chain can go.
    /// </summary>
    ItemElement[] m_ItemElement = new ItemElement[5];

	/// <summary>
	/// Resets the row to a single root slot showing the equip icon and moves the cursor to 1, so
	/// the next Setting fills slot 1. Unlike ItemSetting it stores nothing in m_ItemElement[0].
	/// </summary>
	public void EquipSetting(ProtoEquip pe)
    {
        mi_SelectMaterialIndex = 0;        
        m_ProtoEquip = pe;
        m_EquipElement = EpicTales.s_Instance.m_protoDataMgr.equipElementDic[m_ProtoEquip.Vnum];        

        for (int i = 0; i < mg_MaterialObj.Length; i++)
        {
            mg_MaterialObj[i].SetActive(false);
        }

        // Only slot 0 is shown and highlighted here; the other slots stay hidden until SelectCheck
        // runs.
        mg_MaterialObj[mi_SelectMaterialIndex].SetActive(true);
        mg_MaterialSelect[mi_SelectMaterialIndex].SetActive(true);
        mi_MaterialIcon[mi_SelectMaterialIndex].sprite = EpicTales.s_Instance.getEquipIcon(m_EquipElement.EquipIcon);
        mi_SelectMaterialIndex = 1;

        if (m_ScrollRect != null)
        {
            m_ScrollRect.horizontal = false;
        }

        // Puts the content back at its fixed resting offset, undoing any scroll.
        transform.localPosition = new Vector3(79.3f, 0, 0);
    }

    /// <summary>
    /// Does the same reset as EquipSetting for an item root, and also stores the root in
    /// m_ItemElement[0] so that clicks on slot 0 and the quantity product can read it.
    /// </summary>
    public void ItemSetting(ProtoItem pe)
    {
        mi_SelectMaterialIndex = 0;        
        m_ProtoItem = pe;
        m_NowItemElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[m_ProtoItem.Vnum];
        m_ItemElement[mi_SelectMaterialIndex] = m_NowItemElement;
        for (int i = 0; i < mg_MaterialObj.Length; i++)
        {
            mg_MaterialObj[i].SetActive(false);            
        }

        mg_MaterialObj[mi_SelectMaterialIndex].SetActive(true);
        mg_MaterialSelect[mi_SelectMaterialIndex].SetActive(true);
        mi_MaterialIcon[mi_SelectMaterialIndex].sprite = EpicTales.s_Instance.getItemIcon(m_NowItemElement.ItemIcon);
        mi_SelectMaterialIndex = 1;
    }

    public void Setting(ItemElement ie)
    {        
        // Writes the new element at the cursor, which replaces whatever was there; ListSetting
        // then sets its icon and moves the cursor on.
        m_ItemElement[mi_SelectMaterialIndex] = ie;
        SelectCheck();
        ListSetting();
    }

    void ListSetting()
    {
      
        mi_MaterialIcon[mi_SelectMaterialIndex].sprite = EpicTales.s_Instance.getItemIcon(m_ItemElement[mi_SelectMaterialIndex].ItemIcon);

        SelectCheck();
        // Clamps the cursor to the last slot, so once the row is full, further Setting calls
        // overwrite that slot. With five slots, cursor 4 becomes 5 and is clamped back to 4.
        mi_SelectMaterialIndex++;
        if (mi_SelectMaterialIndex >= mg_MaterialSelect.Length)
        { //최대값 입니다.
            mi_SelectMaterialIndex = mg_MaterialSelect.Length - 1;
        }
    }

    /// <summary>
    /// The loop length comes from mg_MaterialSelect but it also indexes mg_MaterialObj, so both
    /// arrays must be at least that long. count ends as cursor + 1 whenever the cursor is below the
    /// slot count.
    /// </summary>
    void SelectCheck() 
    {
        int count = 0;
        for (int i = 0; i < mg_MaterialSelect.Length; i++)
        {
            if (i <= mi_SelectMaterialIndex)
            {
                mg_MaterialObj[i].SetActive(true);
                count++;
              
                if (i == mi_SelectMaterialIndex)
                {
                    mg_MaterialSelect[i].SetActive(true);
                }
                else
                {
                    mg_MaterialSelect[i].SetActive(false);
                }
            }
            else
            {
                mg_MaterialObj[i].SetActive(false);
            }

            
        }

        // Five or more visible slots (cursor 4 or higher) turn scrolling on. Otherwise scrolling
        // is turned off and the content is reset, but only when a ScrollRect is assigned.
        if (count > 4)
        {
            if (m_ScrollRect != null)
            {
                m_ScrollRect.horizontal = true;
            }
        }
        else
        {
            if (m_ScrollRect != null)
            {
                m_ScrollRect.horizontal = false;
                transform.localPosition = new Vector3(79.3f, 0, 0);
            }
        }
    }

    /// <summary>
    /// Moves the cursor to Index, updates visibility and shows the clicked element with a quantity.
    /// In most branches the cursor ends one past the clicked slot, so the next Setting replaces the
    /// slot after it.
    /// </summary>
    public void ClickMaterial(int Index)
    {
        mi_SelectMaterialIndex = Index;
        int count = 0;
        SelectCheck();

        // For the root slot: if the equip menu is active it redraws its equip info and the cursor
        // stays at 0. If the menu exists but is inactive, MaterialInfo gets the root with -1. If
        // there is no menu, MaterialInfo gets the root with 1.
        if (mi_SelectMaterialIndex == 0)
        {
            if (UIManager.s_Instance.m_HeroEquipMenu != null)            
            {                
                if (UIManager.s_Instance.m_HeroEquipMenu.gameObject.activeSelf)
                {
                    UIManager.s_Instance.m_HeroEquipMenu.EquipInfoSetting();
                }
                else
                {
                    m_MaterialInfo.Setting(m_ItemElement[mi_SelectMaterialIndex], -1);
                    mi_SelectMaterialIndex++;
                }
            }
            else
            {
                count = 1;
                EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex.Clear();
                m_MaterialInfo.Setting(m_ItemElement[mi_SelectMaterialIndex], count);
                mi_SelectMaterialIndex++;
            }
        }        
        else
        {
            if (UIManager.s_Instance.m_HeroEquipMenu != null)
            {            
                // With the equip menu, the base count for slot 1 comes from the menu, and each
                // deeper link multiplies by the quantity the parent's recipe needs of it. For
                // example, a base of 3 and slot 1 needing 2 of slot 2 gives 3 × 2 = 6 for slot 2.
                // A link with no matching recipe entry leaves the count unchanged.
                count = UIManager.s_Instance.m_HeroEquipMenu.GetMaterialNumIdx(m_ItemElement[1].ItemId);


                if (mi_SelectMaterialIndex > 1)
                {
                    for (int i = 2; i <= mi_SelectMaterialIndex; i++)
                    {
                        for (int j = 0; j < m_ItemElement[i - 1].itemMakeInfoList.Count; j++)
                        {
                            if (m_ItemElement[i - 1].itemMakeInfoList[j].materialID == m_ItemElement[i].ItemId)
                            {
                                count *= m_ItemElement[i - 1].itemMakeInfoList[j].quantity;
                            }
                        }
                    }
                }
            }
            else
            {
                // Without the equip menu the product starts at 1 from the root. If the root needs
                // 4 of slot 1 and slot 1 needs 2 of slot 2, clicking slot 2 gives 1 × 4 × 2 = 8.
                count = 1;
                if (mi_SelectMaterialIndex > 0)
                {
                    for (int i = 1; i <= mi_SelectMaterialIndex; i++)
                    {
                        for (int j = 0; j < m_ItemElement[i - 1].itemMakeInfoList.Count; j++)
                        {
                            if (m_ItemElement[i - 1].itemMakeInfoList[j].materialID == m_ItemElement[i].ItemId)
                            {
                                count *= m_ItemElement[i - 1].itemMakeInfoList[j].quantity;
                            }
                        }
                    }
                }
            }
            m_MaterialInfo.Setting(m_ItemElement[mi_SelectMaterialIndex], count);            
            mi_SelectMaterialIndex++;
        }
    }

    /// <summary>
    /// Calls ClickMaterial on slot cursor - 1 and returns true. When that index would be 0 or
    /// lower, it clicks the root instead and returns false.
    /// </summary>
    public bool MoveUpList()
    {
        if(mi_SelectMaterialIndex - 1 <= 0)
        {
            ClickMaterial(0);
        }
        else
        {
            ClickMaterial(mi_SelectMaterialIndex - 1);
            return true;
        }
        return false;
    }
}
