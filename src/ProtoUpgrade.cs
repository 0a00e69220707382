/*
 * Holds upgrade stat blocks for one base object id. SetUpdateUpgradeStat reads that object's
 * m_iUpgrade from the singleton and empties both blocks only when it is positive.
 */
using UnityEngine;
using System;
using SimpleJson;

[Serializable]
public class ProtoUpgrade {

    public int iVnum;

    // 인첸 가능 수치표
    public int[] maxStampSlot = new int[7] { 0, 4, 6, 8, 10, 14, 18 };

    // 강화 수치
    public ProtoAbility upgradeStatus = new ProtoAbility();

    // 강화 수치로 올리는 부속 수치
    public ProtoAbility AddUpgradeStaus = new ProtoAbility();


    public ProtoUpgrade(int Vnum) {
        if (EpicTales.s_Instance == null)
            return;
        iVnum = Vnum;
    }

    public void SetUpdateUpgradeStat() {
        int iAddPercent = 0;

        iAddPercent = EpicTales.s_Instance.baseObjDic[iVnum].m_iUpgrade;
        // An upgrade level of 0 or below returns before the clears, so earlier values remain.
        if (iAddPercent <= 0) return;

        upgradeStatus.Clear();
        AddUpgradeStaus.Clear();

    }

}
