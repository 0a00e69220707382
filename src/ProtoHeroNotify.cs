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
}
