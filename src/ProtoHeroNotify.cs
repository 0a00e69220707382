using System.Collections.Generic;

/// <summary>
/// 영웅 알림 정보. Built fresh for one hero each time InfoNotifyData refreshes it; getState gives,
/// for each NotifyType_e, one flag per slot of that kind: one per equipment slot for the equipment
/// kinds, one per skill slot for SkillLevelUp, and a single flag for the others.
/// </summary>
public class ProtoHeroNotify
{
    private List<bool>[] mlst_State = new List<bool>[(int)NotifyType_e.NOTIFY_MAX_COUNT];

    public ProtoHeroNotify(int vnum)
    {
        BaseObj baseObj = EpicTales.s_Instance.baseObjDic[vnum];

        for (int i = 0; i < mlst_State.Length; i++)
        {
            int count = 1;
            if (i == (int)NotifyType_e.EquipUpgrade || i == (int)NotifyType_e.EquipGradeUp || i == (int)NotifyType_e.GetMaterialUpgrade)
                count = baseObj.equipSlot.Length;
            else if (i == (int)NotifyType_e.SkillLevelUp)
                count = baseObj.skillSlot.Length;

            mlst_State[i] = new List<bool>();
            for (int j = 0; j < count; j++)
                mlst_State[i].Add(false);
        }

        mlst_State[(int)NotifyType_e.HeroUpgrade][0] = IsHeroUpgrade(baseObj);
        mlst_State[(int)NotifyType_e.HeroGradeUp][0] = IsHeroGradeUp(baseObj);

        for (int i = 0; i < baseObj.equipSlot.Length; i++)
        {
            mlst_State[(int)NotifyType_e.EquipUpgrade][i] = IsEquipUpgrade(baseObj, baseObj.equipSlot[i]);
            mlst_State[(int)NotifyType_e.EquipGradeUp][i] = IsEquipGradeUp(baseObj, baseObj.equipSlot[i]);
            mlst_State[(int)NotifyType_e.GetMaterialUpgrade][i] = IsGetMaterialUpgrade(baseObj, baseObj.equipSlot[i]);
        }
        for (int i = 0; i < baseObj.skillSlot.Length; i++)
            mlst_State[(int)NotifyType_e.SkillLevelUp][i] = IsSkillLevelUp(baseObj, i);

        // AutoLevelUp and AwakenCount stay false: nothing in the code tells what they stand for.
    }

    public List<bool> getState(NotifyType_e type)
    {
        return mlst_State[(int)type];
    }

    // 승급: every regular equipment item's grade must be above the hero's upgrade level, the rule
    // of HeroPlaceMenuManager's upgrade button.
    private bool IsHeroUpgrade(BaseObj baseObj)
    {
        for (int i = 0; i < (int)eInvenSlot.EquipMAX; i++)
        {
            if (baseObj.equipSlot[i] == null || baseObj.equipSlot[i].equipElement == null)
                return false;
            if (baseObj.m_iUpgrade >= baseObj.equipSlot[i].equipElement.EquipGrade)
                return false;
        }
        return true;
    }

    // 각성: below grade 6, with the soul stones and gold that HeroPlaceMenuManager.ClickHeroGradeUp
    // asks for.
    private bool IsHeroGradeUp(BaseObj baseObj)
    {
        if (baseObj.m_iGrade >= 6)
            return false;

        ProtoDataMgr protoDataMgr = EpicTales.s_Instance.m_protoDataMgr;
        HeroElement element = protoDataMgr.heroElementDic[baseObj.m_iVnum];

        int stoneNeed = 0;
        int goldNeed = 0;
        if (baseObj.m_iGrade <= 0)
        {
            for (int i = 0; i <= element.startGrade; i++)
                stoneNeed += protoDataMgr.heroGradeMaterial[i];
            goldNeed = protoDataMgr.heroGradeGold[element.startGrade];
        }
        else
        {
            stoneNeed = protoDataMgr.heroGradeMaterial[baseObj.m_iGrade + 1];
            goldNeed = protoDataMgr.heroGradeGold[baseObj.m_iGrade + 1];
        }

        return baseObj.m_iSoulStone >= stoneNeed && EpicTales.s_Instance.m_iGold >= goldNeed;
    }

    // The next reinforcement step of an equipment slot, as EpicTales.CheckItemNeedHero and
    // MaterialAutoComposeManager read it: none for an empty slot (Vnum 0), for a hero not yet
    // awakened (HeroPlaceEquipBtn locks its slots), or once every step is used up.
    private EquipUpgradeMaterial GetNextUpgradeStep(BaseObj baseObj, ProtoEquip pe)
    {
        if (pe.Vnum == 0 || baseObj.m_iGrade <= 0)
            return null;
        if (pe.equipElement.EquipUpgradeInfoList.Count <= pe.totalUpgrade)
            return null;
        return pe.equipElement.EquipUpgradeInfoList[pe.totalUpgrade];
    }

    // 장비 강화: every material of the next step held in the quantity it asks for, and the step's
    // gold, reinforcementGold of the equipment's grade at totalUpgrade, as
    // MaterialAutoComposeManager.CheckAutoCompose counts them.
    private bool IsEquipUpgrade(BaseObj baseObj, ProtoEquip pe)
    {
        EquipUpgradeMaterial step = GetNextUpgradeStep(baseObj, pe);
        if (step == null)
            return false;

        List<int> goldList = EpicTales.s_Instance.m_protoDataMgr.equipReinforcementGoldElementDic[pe.equipElement.EquipGrade].reinforcementGold;
        if (goldList.Count <= pe.totalUpgrade)
            return false;

        for (int i = 0; i < step.EquipUpgradeMaterialList.Count; i++)
        {
            int materialID = step.EquipUpgradeMaterialList[i].materialID;
            if (!EpicTales.s_Instance.itemInven.ContainsKey(materialID))
                return false;
            if (EpicTales.s_Instance.itemInven[materialID].Count < step.EquipUpgradeMaterialList[i].quantity)
                return false;
        }
        return EpicTales.s_Instance.m_iGold >= goldList[pe.totalUpgrade];
    }

    // 장비 등급업: every reinforcement step used up (MaterialInfoMaterialList shows no more) and a
    // next equipment to become, EquipParentID, which EquipUpgradePopup looks up in equipElementDic.
    private bool IsEquipGradeUp(BaseObj baseObj, ProtoEquip pe)
    {
        if (pe.Vnum == 0 || baseObj.m_iGrade <= 0)
            return false;
        if (pe.equipElement.EquipUpgradeInfoList.Count > pe.totalUpgrade)
            return false;
        return EpicTales.s_Instance.m_protoDataMgr.equipElementDic.ContainsKey(pe.equipElement.EquipParentID);
    }

    // 재료 획득: a material of the next step that is short and can be farmed now, the rule
    // MaterialInfo shows for each material with InfoNotifyData.isGetStageMaterial.
    private bool IsGetMaterialUpgrade(BaseObj baseObj, ProtoEquip pe)
    {
        EquipUpgradeMaterial step = GetNextUpgradeStep(baseObj, pe);
        if (step == null)
            return false;

        for (int i = 0; i < step.EquipUpgradeMaterialList.Count; i++)
        {
            if (EpicTales.s_Instance.m_InfoNotifyData.isGetStageMaterial(step.EquipUpgradeMaterialList[i].materialID, step.EquipUpgradeMaterialList[i].quantity))
                return true;
        }
        return false;
    }

    // 스킬 레벨업: the slot open (grade above 0 and upgrade at least slot + 1, as HeroPlaceSkill
    // unlocks its cells), the skill below its last level (HeroPlaceSkillCell.SkillSetting), and
    // the checks of HeroPlaceSkillCell.ClickSkillUp: skill points left, the hero level the next
    // level asks for, its gold.
    private bool IsSkillLevelUp(BaseObj baseObj, int slot)
    {
        ProtoSkill skill = baseObj.skillSlot[slot];
        if (skill == null)
            return false;
        if (baseObj.m_iGrade <= 0 || baseObj.m_iUpgrade < slot + 1)
            return false;
        if (skill.m_iLevel + 1 >= skill.m_arrSkillGold.Count)
            return false;
        if (EpicTales.s_Instance.m_iSkillPoint <= 0)
            return false;
        if (baseObj.m_iHeroLevel < skill.m_arrSkillReqLevel[skill.m_iLevel + 1])
            return false;
        return EpicTales.s_Instance.m_iGold >= skill.m_arrSkillGold[skill.m_iLevel + 1];
    }
}
