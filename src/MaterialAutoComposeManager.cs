/*
 * Works out whether an equipment's next upgrade step can be reached by composing its missing
 * materials, and what that would cost. CheckAutoCompose reads the upgrade recipe for the
 * equipment's current step and walks each material's make-recipe up to three levels down. While
 * walking, it queues every item that would have to be built in mlst_ComposeMaterial and sets a
 * flag per slot in m_CanReinforce. It then replays those builds against a copy of the
 * upgrade-material inventory, sums the gold, and shows or hides the auto-compose button and gold
 * label. GetComposeMaterialList, getAutoComposeDataDic and GetNeedGold return state from the last
 * CheckAutoCompose call, so they only mean something after it has run.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// Checks one equipment at a time; each call to CheckAutoCompose overwrites the list, dictionary,
/// flags and gold kept here.
/// </summary>
public class MaterialAutoComposeManager : MonoBehaviour {
    public GameObject mg_AutoComposeBtn;
    public GameObject mg_AutoComposeGold;
    public Text mt_AutoComposeGold;
    public MaterialInfo m_MaterialInfo;

    private ItemElement m_ItemElement;
    private ProtoEquip m_ProtoEquip;
    private int mi_Gold;

    /// <summary>
    /// Items to build, each with an item number and a build count, in the order the walk found
    /// them; within a slot, its own material is queued before any ingredient below it.
    /// </summary>
    List<ComposeMaterials> mlst_ComposeMaterial = new List<ComposeMaterials>();
    /// <summary>
    /// Keyed by upgrade-material slot index; each value holds the sub-item codes the walk recorded
    /// for that slot.
    /// </summary>
    Dictionary<int, AutoComposeData> m_AutoComposeDataDic = new Dictionary<int, AutoComposeData>();
    Dictionary<int, AutoComposeData2> m_AutoComposeDataDic2 = new Dictionary<int, AutoComposeData2>();

    /// <summary>
    /// Per-slot result of the walk, indexed by the material's position in the upgrade material
    /// list; it starts false and is set true or false as each material and ingredient is checked.
    /// Three slots are provided.
    /// </summary>
    bool[] m_CanReinforce = new bool[3];

    /// <summary>
    /// pe becomes the equipment that every later lookup reads through m_ProtoEquip, so this must
    /// run before the getters.
    /// </summary>
    public void CheckAutoCompose(ProtoEquip pe) {
        m_ProtoEquip = pe;

        // The gold table for the grade has one entry per upgrade step. When totalUpgrade has
        // reached its length (Count 5 and totalUpgrade 5) there is no next step, so both UI
        // objects are hidden and the index on the next line is never read.
        if (EpicTales.s_Instance.m_protoDataMgr.equipReinforcementGoldElementDic[m_ProtoEquip.equipElement.EquipGrade].reinforcementGold.Count <= m_ProtoEquip.totalUpgrade) {
            mg_AutoComposeBtn.SetActive(false);
            mg_AutoComposeGold.SetActive(false);
            return;
        }
        // The base cost is the reinforcement gold for this step; compose gold is added to it after
        // the walk.
        mi_Gold = EpicTales.s_Instance.m_protoDataMgr.equipReinforcementGoldElementDic[m_ProtoEquip.equipElement.EquipGrade].reinforcementGold[m_ProtoEquip.totalUpgrade];
        // Reset so nothing from the previous equipment carries into this check.
        m_AutoComposeDataDic.Clear();
        for (int i = 0; i < m_CanReinforce.Length; i++) {
            m_CanReinforce[i] = false;
        }
        ComposeMaterials cmInfo = new ComposeMaterials();
        mlst_ComposeMaterial.Clear();
        // ll_MaterialCount counts slots whose material is a known item; it bounds the flag scan
        // after the walk.
        int ll_MaterialCount = 0;
        int compose = 0;
        // Returning here leaves the button and gold label as the previous call set them, with the
        // compose list empty.
        if (m_ProtoEquip.equipElement.EquipUpgradeInfoList.Count <= m_ProtoEquip.totalUpgrade) {
            return;
        }
        // The upgrade recipe for the next step is the entry at totalUpgrade, the same index used
        // for the gold table.
        EquipUpgradeMaterial reinforceInfo = m_ProtoEquip.equipElement.EquipUpgradeInfoList[m_ProtoEquip.totalUpgrade];
        // Each slot gets a fresh AutoComposeData that collects the codes of sub-items the walk
        // could not cover.
        for (int i = 0; i < reinforceInfo.EquipUpgradeMaterialList.Count; i++) {
            AutoComposeData m_AutoComposeData = new AutoComposeData();
            if (EpicTales.s_Instance.m_protoDataMgr.itemElementDic.ContainsKey(reinforceInfo.EquipUpgradeMaterialList[i].materialID)) {
                ll_MaterialCount++;
                int Vnum = reinforceInfo.EquipUpgradeMaterialList[i].materialID;
                // Four cases follow for each slot: enough is owned; not enough even with what can
                // be made; short, but coverable by making; or none is owned.
                if (EpicTales.s_Instance.itemInven.ContainsKey(Vnum)) {
                    // With enough in stock the slot passes, and continue skips the dictionary add
                    // at the end, so covered slots get no AutoComposeData entry.
                    if (EpicTales.s_Instance.itemInven[Vnum].Count >= reinforceInfo.EquipUpgradeMaterialList[i].quantity) {
                        m_CanReinforce[i] = true;
                        continue;
                    } else if (EpicTales.s_Instance.itemInven[Vnum].Count + EpicTales.s_Instance.m_InfoNotifyData.getMakeMaterialCount(Vnum) < reinforceInfo.EquipUpgradeMaterialList[i].quantity) {
                        compose = (reinforceInfo.EquipUpgradeMaterialList[i].quantity - EpicTales.s_Instance.itemInven[Vnum].Count);
                        ItemElement entire_itemElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[Vnum];
                        // A material with no make-recipe cannot be composed, so the slot fails and
                        // is left out of the dictionary.
                        if (entire_itemElement.itemMakeInfoList.Count <= 0) {
                            m_CanReinforce[i] = false;
                            continue;
                        }
                        cmInfo = new ComposeMaterials();
                        cmInfo.mi_Vnum = Vnum;
                        cmInfo.mi_ComposeCount = compose;
                        mlst_ComposeMaterial.Add(cmInfo);
                        // Each recipe line of the slot's material is checked in turn; a break ends
                        // this slot's walk.
                        for (int child = 0; child < entire_itemElement.itemMakeInfoList.Count; child++) {
                            //재료설정
                            if (ChildMaterialSetting(entire_itemElement.itemMakeInfoList[child].materialID, entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity - EpicTales.s_Instance.itemInven[Vnum].Count))) {
                                // Reading itemInven here needs no key check, because
                                // ChildMaterialSetting returns true only for items in the
                                // inventory. Owning fewer than the need means the rest must come
                                // from making.
                                if (EpicTales.s_Instance.itemInven[entire_itemElement.itemMakeInfoList[child].materialID].Count < entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity - EpicTales.s_Instance.itemInven[Vnum].Count)) {//결정체 갯수 비교
                                    if (EpicTales.s_Instance.itemInven[entire_itemElement.itemMakeInfoList[child].materialID].Count + EpicTales.s_Instance.m_InfoNotifyData.getMakeMaterialCount(entire_itemElement.itemMakeInfoList[child].materialID) >= entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity - EpicTales.s_Instance.itemInven[Vnum].Count)) {
                                        // Only ingredients that have their own recipe are queued,
                                        // and only for the part not owned.
                                        if (EpicTales.s_Instance.m_protoDataMgr.itemElementDic[entire_itemElement.itemMakeInfoList[child].materialID].itemMakeInfoList.Count > 0) {
                                            compose = (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity - EpicTales.s_Instance.itemInven[Vnum].Count));
                                            cmInfo = new ComposeMaterials();
                                            cmInfo.mi_Vnum = entire_itemElement.itemMakeInfoList[child].materialID;
                                            // The build count is the need less what is owned.
                                            // Example: compose 12, own 5 gives 12 - 5 = 7.
                                            cmInfo.mi_ComposeCount = compose - EpicTales.s_Instance.itemInven[entire_itemElement.itemMakeInfoList[child].materialID].Count;
                                            mlst_ComposeMaterial.Add(cmInfo);
                                        }
                                        // Stock plus making covers this ingredient, so the slot is
                                        // marked coverable; a later ingredient can still set it
                                        // false.
                                        m_CanReinforce[i] = true;
                                    } else {
                                        m_CanReinforce[i] = false;
                                        break;
                                    }
                                } else {
                                    // The ingredient is fully owned, so nothing is queued for it.
                                    m_CanReinforce[i] = true;
                                }
                            } else {
                                // Not covered: the ingredient itself has to be built in full, so
                                // its own ingredients are checked next with the need multiplied
                                // again.
                                compose = (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity - EpicTales.s_Instance.itemInven[Vnum].Count));
                                // First-level code is child + 10 * (child + 1), so child 0 gives
                                // 10 and child 1 gives 21.
                                m_AutoComposeData.mlst_SubItemIndex.Add(child + 10 * (child + 1));
                                ItemElement child_itemElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[entire_itemElement.itemMakeInfoList[child].materialID];
                                // An ingredient that is short and has no recipe fails the slot and
                                // ends this slot's walk.
                                if (child_itemElement.itemMakeInfoList.Count <= 0) {
                                    m_CanReinforce[i] = false;
                                    break;
                                }
                                // Queued with the full need, not the need less what is owned,
                                // because this branch means stock and making together do not cover
                                // it.
                                cmInfo = new ComposeMaterials();
                                cmInfo.mi_Vnum = entire_itemElement.itemMakeInfoList[child].materialID;
                                cmInfo.mi_ComposeCount = compose;
                                mlst_ComposeMaterial.Add(cmInfo);
                                // Descends one level: each of this child's recipe lines needs its
                                // quantity times the child's need.
                                for (int child2 = 0; child2 < child_itemElement.itemMakeInfoList.Count; child2++) {
                                    //재료설정
                                    if (ChildMaterialSetting(child_itemElement.itemMakeInfoList[child2].materialID, child_itemElement.itemMakeInfoList[child2].quantity * (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity - EpicTales.s_Instance.itemInven[Vnum].Count)))) {
                                        if (EpicTales.s_Instance.itemInven[child_itemElement.itemMakeInfoList[child2].materialID].Count < child_itemElement.itemMakeInfoList[child2].quantity * (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity - EpicTales.s_Instance.itemInven[Vnum].Count))) {//결정체 갯수 비교
                                            if (EpicTales.s_Instance.itemInven[child_itemElement.itemMakeInfoList[child2].materialID].Count + EpicTales.s_Instance.m_InfoNotifyData.getMakeMaterialCount(child_itemElement.itemMakeInfoList[child2].materialID) >= child_itemElement.itemMakeInfoList[child2].quantity * (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity - EpicTales.s_Instance.itemInven[Vnum].Count))) {
                                                if (EpicTales.s_Instance.m_protoDataMgr.itemElementDic[child_itemElement.itemMakeInfoList[child2].materialID].itemMakeInfoList.Count > 0) {
                                                    compose = (child_itemElement.itemMakeInfoList[child2].quantity * (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity - EpicTales.s_Instance.itemInven[Vnum].Count)));
                                                    cmInfo = new ComposeMaterials();
                                                    cmInfo.mi_Vnum = child_itemElement.itemMakeInfoList[child2].materialID;
                                                    cmInfo.mi_ComposeCount = compose - EpicTales.s_Instance.itemInven[child_itemElement.itemMakeInfoList[child2].materialID].Count;
                                                    mlst_ComposeMaterial.Add(cmInfo);
                                                }
                                                m_CanReinforce[i] = true;
                                            } else {
                                                m_CanReinforce[i] = false;
                                                // Setting child to its list size makes the outer
                                                // loop end right after this break, so the slot's
                                                // remaining ingredients are skipped.
                                                child = entire_itemElement.itemMakeInfoList.Count;
                                                break;
                                            }
                                        } else {
                                            m_CanReinforce[i] = true;
                                        }
                                    } else {
                                        compose = (child_itemElement.itemMakeInfoList[child2].quantity * (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity - EpicTales.s_Instance.itemInven[Vnum].Count)));
                                        // Second-level code is child2 + 100 * (child2 + 1), so
                                        // child2 0 gives 100 and child2 1 gives 201.
                                        m_AutoComposeData.mlst_SubItemIndex.Add(child2 + 100 * (child2 + 1));
                                        ItemElement child2_itemElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[child_itemElement.itemMakeInfoList[child2].materialID];
                                        if (child2_itemElement.itemMakeInfoList.Count <= 0) {
                                            // Ends the outer loop as well, since the slot cannot
                                            // be covered.
                                            child = entire_itemElement.itemMakeInfoList.Count;
                                            m_CanReinforce[i] = false;
                                            break;
                                        }
                                        cmInfo = new ComposeMaterials();
                                        cmInfo.mi_Vnum = child_itemElement.itemMakeInfoList[child2].materialID;
                                        cmInfo.mi_ComposeCount = compose;
                                        mlst_ComposeMaterial.Add(cmInfo);
                                        // Third and last level. Nothing below it is walked, so a
                                        // third-level ingredient that is not covered fails the
                                        // slot.
                                        for (int child3 = 0; child3 < child2_itemElement.itemMakeInfoList.Count; child3++) {
                                            //재료설정
                                            if (ChildMaterialSetting(child2_itemElement.itemMakeInfoList[child3].materialID, child2_itemElement.itemMakeInfoList[child3].quantity * (child_itemElement.itemMakeInfoList[child2].quantity * (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity - EpicTales.s_Instance.itemInven[Vnum].Count))))) {
                                                if (EpicTales.s_Instance.itemInven[child2_itemElement.itemMakeInfoList[child3].materialID].Count < child2_itemElement.itemMakeInfoList[child3].quantity * (child_itemElement.itemMakeInfoList[child2].quantity * (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity - EpicTales.s_Instance.itemInven[Vnum].Count)))) {//결정체 갯수 비교
                                                    if (EpicTales.s_Instance.itemInven[child2_itemElement.itemMakeInfoList[child3].materialID].Count + EpicTales.s_Instance.m_InfoNotifyData.getMakeMaterialCount(child2_itemElement.itemMakeInfoList[child3].materialID) >= child2_itemElement.itemMakeInfoList[child3].quantity * (child_itemElement.itemMakeInfoList[child2].quantity * (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity - EpicTales.s_Instance.itemInven[Vnum].Count)))) {
                                                        if (EpicTales.s_Instance.m_protoDataMgr.itemElementDic[child2_itemElement.itemMakeInfoList[child3].materialID].itemMakeInfoList.Count > 0) {
                                                            compose = (child2_itemElement.itemMakeInfoList[child3].quantity * (child_itemElement.itemMakeInfoList[child2].quantity * (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity - EpicTales.s_Instance.itemInven[Vnum].Count))));
                                                            cmInfo = new ComposeMaterials();
                                                            cmInfo.mi_Vnum = child2_itemElement.itemMakeInfoList[child3].materialID;
                                                            cmInfo.mi_ComposeCount = compose - EpicTales.s_Instance.itemInven[child2_itemElement.itemMakeInfoList[child3].materialID].Count;
                                                            mlst_ComposeMaterial.Add(cmInfo);
                                                        }
                                                        m_CanReinforce[i] = true;
                                                    } else {
                                                        m_CanReinforce[i] = false;
                                                        // Pushing all three counters to their list sizes
                                                        // ends every enclosing loop after the break.
                                                        child3 = child2_itemElement.itemMakeInfoList.Count;
                                                        child2 = child_itemElement.itemMakeInfoList.Count;
                                                        child = entire_itemElement.itemMakeInfoList.Count;
                                                        break;
                                                    }
                                                } else {
                                                    m_CanReinforce[i] = true;
                                                }
                                            } else {
                                                // Third-level code is child3 + 1000 * (child3 + 1),
                                                // so child3 0 gives 1000; the slot then fails and
                                                // all loops end.
                                                m_AutoComposeData.mlst_SubItemIndex.Add(child3 + 1000 * (child3 + 1));
                                                m_CanReinforce[i] = false;
                                                child3 = child2_itemElement.itemMakeInfoList.Count;
                                                child2 = child_itemElement.itemMakeInfoList.Count;
                                                child = entire_itemElement.itemMakeInfoList.Count;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    } else {
                        // Here owned plus makeable covers the need but owned alone does not.
                        // compose is the shortfall (need 10, own 7 gives 3), and only this item is
                        // queued; its ingredients are not walked.
                        if (reinforceInfo.EquipUpgradeMaterialList[i].quantity < EpicTales.s_Instance.itemInven[Vnum].Count) {
                            compose = EpicTales.s_Instance.itemInven[Vnum].Count - reinforceInfo.EquipUpgradeMaterialList[i].quantity;
                        } else {
                            compose = (reinforceInfo.EquipUpgradeMaterialList[i].quantity - EpicTales.s_Instance.itemInven[Vnum].Count);
                        }
                        ItemElement entire_itemElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[Vnum];
                        if (entire_itemElement.itemMakeInfoList.Count <= 0) {
                            m_CanReinforce[i] = false;
                            continue;
                        }
                        cmInfo = new ComposeMaterials();
                        cmInfo.mi_Vnum = Vnum;
                        cmInfo.mi_ComposeCount = compose;
                        mlst_ComposeMaterial.Add(cmInfo);
                        // The slot counts as coverable, and flow falls through to the dictionary
                        // add below.
                        m_CanReinforce[i] = true;
                    }
                } else {
                    // Nothing is owned, so the whole quantity must be built. The ingredient needs
                    // below use quantity as the multiplier instead of the shortfall: quantity 5 at
                    // 4 per item gives 20.
                    compose = (reinforceInfo.EquipUpgradeMaterialList[i].quantity);
                    ItemElement entire_itemElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[Vnum];
                    if (entire_itemElement.itemMakeInfoList.Count <= 0) {
                        m_CanReinforce[i] = false;
                        continue;
                    }
                    cmInfo = new ComposeMaterials();
                    cmInfo.mi_Vnum = Vnum;
                    cmInfo.mi_ComposeCount = compose;
                    mlst_ComposeMaterial.Add(cmInfo);
                    // Same three-level walk as the shortage branch above, with the full quantity
                    // as the base.
                    for (int child = 0; child < entire_itemElement.itemMakeInfoList.Count; child++) {
                        //재료설정
                        if (ChildMaterialSetting(entire_itemElement.itemMakeInfoList[child].materialID, entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity))) {
                            if (EpicTales.s_Instance.itemInven[entire_itemElement.itemMakeInfoList[child].materialID].Count < entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity)) {//결정체 갯수 비교
                                if (EpicTales.s_Instance.itemInven[entire_itemElement.itemMakeInfoList[child].materialID].Count + EpicTales.s_Instance.m_InfoNotifyData.getMakeMaterialCount(entire_itemElement.itemMakeInfoList[child].materialID) >= entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity)) {
                                    if (EpicTales.s_Instance.m_protoDataMgr.itemElementDic[entire_itemElement.itemMakeInfoList[child].materialID].itemMakeInfoList.Count > 0) {
                                        compose = (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity));
                                        cmInfo = new ComposeMaterials();
                                        cmInfo.mi_Vnum = entire_itemElement.itemMakeInfoList[child].materialID;
                                        // The build count is the need less what is owned here too.
                                        // Example: compose 8, own 3 gives 8 - 3 = 5.
                                        cmInfo.mi_ComposeCount = compose - EpicTales.s_Instance.itemInven[entire_itemElement.itemMakeInfoList[child].materialID].Count;
                                        mlst_ComposeMaterial.Add(cmInfo);
                                    }
                                    m_CanReinforce[i] = true;
                                } else {
                                    m_CanReinforce[i] = false;
                                    break;
                                }
                            } else {
                                m_CanReinforce[i] = true;
                            }
                        } else {
                            compose = (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity));
                            // Same first-level code as above, child + 10 * (child + 1).
                            m_AutoComposeData.mlst_SubItemIndex.Add(child + 10 * (child + 1));
                            ItemElement child_itemElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[entire_itemElement.itemMakeInfoList[child].materialID];
                            if (child_itemElement.itemMakeInfoList.Count <= 0) {
                                m_CanReinforce[i] = false;
                                break;
                            }
                            cmInfo = new ComposeMaterials();
                            cmInfo.mi_Vnum = entire_itemElement.itemMakeInfoList[child].materialID;
                            cmInfo.mi_ComposeCount = compose;
                            mlst_ComposeMaterial.Add(cmInfo);
                            for (int child2 = 0; child2 < child_itemElement.itemMakeInfoList.Count; child2++) {
                                //재료설정
                                if (ChildMaterialSetting(child_itemElement.itemMakeInfoList[child2].materialID, child_itemElement.itemMakeInfoList[child2].quantity * (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity)))) {
                                    if (EpicTales.s_Instance.itemInven[child_itemElement.itemMakeInfoList[child2].materialID].Count < child_itemElement.itemMakeInfoList[child2].quantity * (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity))) {//결정체 갯수 비교
                                        if (EpicTales.s_Instance.itemInven[child_itemElement.itemMakeInfoList[child2].materialID].Count + EpicTales.s_Instance.m_InfoNotifyData.getMakeMaterialCount(child_itemElement.itemMakeInfoList[child2].materialID) >= child_itemElement.itemMakeInfoList[child2].quantity * (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity))) {
                                            if (EpicTales.s_Instance.m_protoDataMgr.itemElementDic[child_itemElement.itemMakeInfoList[child2].materialID].itemMakeInfoList.Count > 0) {
                                                compose = (child_itemElement.itemMakeInfoList[child2].quantity * (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity)));
                                                cmInfo = new ComposeMaterials();
                                                cmInfo.mi_Vnum = child_itemElement.itemMakeInfoList[child2].materialID;
                                                cmInfo.mi_ComposeCount = compose - EpicTales.s_Instance.itemInven[child_itemElement.itemMakeInfoList[child2].materialID].Count;
                                                mlst_ComposeMaterial.Add(cmInfo);
                                            }
                                            m_CanReinforce[i] = true;
                                        } else {
                                            m_CanReinforce[i] = false;
                                            // Ends the outer loop too, so the slot's walk stops at
                                            // this failure.
                                            child = entire_itemElement.itemMakeInfoList.Count;
                                            break;
                                        }
                                    } else {
                                        m_CanReinforce[i] = true;
                                    }
                                } else {
                                    compose = (child_itemElement.itemMakeInfoList[child2].quantity * (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity)));
                                    // Same second-level code as above, child2 + 100 * (child2 +
                                    // 1).
                                    m_AutoComposeData.mlst_SubItemIndex.Add(child2 + 100 * (child2 + 1));
                                    ItemElement child2_itemElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[child_itemElement.itemMakeInfoList[child2].materialID];
                                    if (child2_itemElement.itemMakeInfoList.Count <= 0) {
                                        child = entire_itemElement.itemMakeInfoList.Count;
                                        m_CanReinforce[i] = false;
                                        break;
                                    }
                                    cmInfo = new ComposeMaterials();
                                    cmInfo.mi_Vnum = child_itemElement.itemMakeInfoList[child2].materialID;
                                    cmInfo.mi_ComposeCount = compose;
                                    mlst_ComposeMaterial.Add(cmInfo);
                                    for (int child3 = 0; child3 < child2_itemElement.itemMakeInfoList.Count; child3++) {
                                        //재료설정
                                        if (ChildMaterialSetting(child2_itemElement.itemMakeInfoList[child3].materialID, child2_itemElement.itemMakeInfoList[child3].quantity * (child_itemElement.itemMakeInfoList[child2].quantity * (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity))))) {
                                            if (EpicTales.s_Instance.itemInven[child2_itemElement.itemMakeInfoList[child3].materialID].Count < child2_itemElement.itemMakeInfoList[child3].quantity * (child_itemElement.itemMakeInfoList[child2].quantity * (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity)))) {//결정체 갯수 비교
                                                if (EpicTales.s_Instance.itemInven[child2_itemElement.itemMakeInfoList[child3].materialID].Count + EpicTales.s_Instance.m_InfoNotifyData.getMakeMaterialCount(child2_itemElement.itemMakeInfoList[child3].materialID) >= child2_itemElement.itemMakeInfoList[child3].quantity * (child_itemElement.itemMakeInfoList[child2].quantity * (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity)))) {
                                                    if (EpicTales.s_Instance.m_protoDataMgr.itemElementDic[child2_itemElement.itemMakeInfoList[child3].materialID].itemMakeInfoList.Count > 0) {
                                                        compose = (child2_itemElement.itemMakeInfoList[child3].quantity * (child_itemElement.itemMakeInfoList[child2].quantity * (entire_itemElement.itemMakeInfoList[child].quantity * (reinforceInfo.EquipUpgradeMaterialList[i].quantity))));
                                                        cmInfo = new ComposeMaterials();
                                                        cmInfo.mi_Vnum = child2_itemElement.itemMakeInfoList[child3].materialID;
                                                        cmInfo.mi_ComposeCount = compose - EpicTales.s_Instance.itemInven[child2_itemElement.itemMakeInfoList[child3].materialID].Count;
                                                        mlst_ComposeMaterial.Add(cmInfo);
                                                    }
                                                    m_CanReinforce[i] = true;
                                                } else {
                                                    m_CanReinforce[i] = false;
                                                    // All three counters are pushed past their ends, so
                                                    // every loop exits after the break.
                                                    child = entire_itemElement.itemMakeInfoList.Count;
                                                    child2 = child_itemElement.itemMakeInfoList.Count;
                                                    child3 = child2_itemElement.itemMakeInfoList.Count;
                                                    break;
                                                }
                                            } else {
                                                m_CanReinforce[i] = true;
                                            }
                                        } else {
                                            // This code is child3 + 1000 * (child2 + 1): child3 1
                                            // under child2 0 gives 1001.
                                            m_AutoComposeData.mlst_SubItemIndex.Add(child3 + 1000 * (child2 + 1));
                                            m_CanReinforce[i] = false;
                                            child = entire_itemElement.itemMakeInfoList.Count;
                                            child2 = child_itemElement.itemMakeInfoList.Count;
                                            child3 = child2_itemElement.itemMakeInfoList.Count;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached by slots that were walked or queued, including failed ones. Covered
                // slots, slots whose item is unknown and slots whose material has no recipe never
                // get here.
                m_AutoComposeDataDic.Add(i, m_AutoComposeData);
            }
        }
        // Hidden first; the last loop is the only place that can show them again.
        mg_AutoComposeBtn.SetActive(false);
        mg_AutoComposeGold.SetActive(false);
        // check starts true only when each of the first ll_MaterialCount flags is true; the replay
        // below sets it again for each ingredient it examines.
        bool check = true;
        for (int i = 0; i < ll_MaterialCount; i++) {
            if (m_CanReinforce[i] == false) {
                check = false;
                break;
            }
        }
        int reinforceCount = 0;
        // Adds one compose charge per queued entry, chosen by the entry item's grade, whatever its
        // build count: a base of 1000 plus entries costing 200 and 300 gives 1500.
        for (int mat = 0; mat < mlst_ComposeMaterial.Count; mat++) {
            ItemElement itemElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[mlst_ComposeMaterial[mat].mi_Vnum];
            reinforceCount += mlst_ComposeMaterial[mat].mi_ComposeCount;
            mi_Gold += EpicTales.s_Instance.m_protoDataMgr.itemComposeGold[itemElement.ItemGrade];
        }
        // "n0" prints a whole number with group separators for the current culture; 12345 prints
        // as 12,345.
        mt_AutoComposeGold.text = mi_Gold.ToString("n0");
        List<ProtoItem> items = new List<ProtoItem>(EpicTales.s_Instance.itemInven.Values);

        // The replay inventory holds a count per item number for upgrade-material items only, so
        // ingredients of other types are absent from it.
        Dictionary<int, int> inventory = new Dictionary<int, int>();
        for (int j = 0; j < items.Count; j++) {
            if (items[j].itemElement.ItemType != eItemType.EquipUpgradeMaterial) {
                continue;
            }
            int Vnum = items[j].Vnum;
            int Count = items[j].Count;
            inventory.Add(Vnum, Count);
        }
        List<int> reinforceVnumList = new List<int>();
        List<int> reinforceCountList = new List<int>();
        // Reversing the list puts entries queued later, which within a slot are the deeper
        // ingredients, ahead of the items that use them. Built ingredients are therefore in the
        // replay inventory before their parents consume them.
        for (int i = mlst_ComposeMaterial.Count - 1; i >= 0; i--) {
            ComposeMaterials val = mlst_ComposeMaterial[i];
            reinforceVnumList.Add(val.mi_Vnum);
            reinforceCountList.Add(val.mi_ComposeCount);
        }
        // Each entry's recipe is applied as if the build happened, using the replay inventory
        // instead of the real one.
        for (int count = 0; count < reinforceCountList.Count; count++) {
            ItemElement itemElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[reinforceVnumList[count]];

            for (int makeNum = 0; makeNum < itemElement.itemMakeInfoList.Count; makeNum++) {
                int materialID = itemElement.itemMakeInfoList[makeNum].materialID;
                // The ingredient need is the recipe quantity times the entry's build count: 3 per
                // item for 7 builds needs 21.
                int quantity = itemElement.itemMakeInfoList[makeNum].quantity * reinforceCountList[count];
                // Recipe lines whose material is 0 are passed over.
                if (itemElement.itemMakeInfoList[makeNum].materialID == 0) {
                    continue;
                }
                check = true;
                // A missing or too small stock stops the replay with check false; otherwise the
                // ingredient is taken out.
                if (inventory.ContainsKey(materialID)) {
                    if (inventory[materialID] < quantity) {
                        check = false;
                        break;
                    } else {
                        inventory[materialID] -= quantity;
                    }
                } else {
                    check = false;
                    break;
                }
            }
            // One failed ingredient stops the whole replay, and this entry's built items are not
            // added.
            if (check == false) {
                break;
            }
            // Built items join the replay inventory so later entries and the final check can use
            // them. For example, using 18 of a stock of 20 leaves 2, and the built item goes from
            // 0 to 6.
            if (!inventory.ContainsKey(reinforceVnumList[count])) {
                inventory.Add(reinforceVnumList[count], reinforceCountList[count]);
            } else {
                inventory[reinforceVnumList[count]] += reinforceCountList[count];
            }
        }
        // After a full replay, every upgrade material must be in the replay inventory with at
        // least its required quantity.
        if (check) {
            for (int j = 0; j < reinforceInfo.EquipUpgradeMaterialList.Count; j++) {
                if (inventory.ContainsKey(reinforceInfo.EquipUpgradeMaterialList[j].materialID)) {
                    if (reinforceInfo.EquipUpgradeMaterialList[j].quantity > inventory[reinforceInfo.EquipUpgradeMaterialList[j].materialID]) {
                        check = false;
                        break;
                    }
                } else {
                    check = false;
                    break;
                }
            }
        }

        // The button and gold label take check's value only when some upgrade material is missing
        // from, or short in, the real inventory; when all are held, they stay hidden from above.
        for (int i = 0; i < reinforceInfo.EquipUpgradeMaterialList.Count; i++) {
            if (EpicTales.s_Instance.itemInven.ContainsKey(reinforceInfo.EquipUpgradeMaterialList[i].materialID)) {
                if (reinforceInfo.EquipUpgradeMaterialList[i].quantity > EpicTales.s_Instance.itemInven[reinforceInfo.EquipUpgradeMaterialList[i].materialID].Count) {
                    mg_AutoComposeBtn.SetActive(check);
                    mg_AutoComposeGold.SetActive(check);
                    break;
                }
            } else {
                mg_AutoComposeBtn.SetActive(check);
                mg_AutoComposeGold.SetActive(check);
                break;
            }
        }
    }

    /// <summary>
    /// Returns the manager's own list, which the next CheckAutoCompose clears and refills.
    /// </summary>
    public List<ComposeMaterials> GetComposeMaterialList() {
        return mlst_ComposeMaterial;
    }

    /// <summary>
    /// True only when the item is known, is in the inventory, and the owned count, or owned plus
    /// the count m_InfoNotifyData reports as makeable, reaches Quantity. An item not in the
    /// inventory gives false even if it could be made.
    /// </summary>
    bool ChildMaterialSetting(int Vnum, int Quantity) {
        int keyIndex = Vnum;
        int quantity = Quantity;
        if (EpicTales.s_Instance.m_protoDataMgr.itemElementDic.ContainsKey(keyIndex) && EpicTales.s_Instance.itemInven.ContainsKey(keyIndex)) {//가지고 있는 아이템은 true
            if (EpicTales.s_Instance.itemInven[keyIndex].Count >= quantity) {
                return true;
            } else {
                if (EpicTales.s_Instance.itemInven[keyIndex].Count + EpicTales.s_Instance.m_InfoNotifyData.getMakeMaterialCount(keyIndex) >= quantity) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the live dictionary filled by the last check.
    /// </summary>
    public Dictionary<int, AutoComposeData> getAutoComposeDataDic() {
        return m_AutoComposeDataDic;
    }

    /// <summary>
    /// Base reinforcement gold plus compose gold from the last CheckAutoCompose.
    /// </summary>
    public int GetNeedGold() {
        return mi_Gold;
    }
}
