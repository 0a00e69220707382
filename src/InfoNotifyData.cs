/*
 * Caches per-hero notification flags and related alert state, and answers the UI's "is there
 * something to do" questions from them. setNotify builds a ProtoHeroNotify for every hero, or for
 * one hero, found in EpicTales.s_Instance.baseObjDic. It then recomputes the material compose
 * counts and the buy-item flag and asks GoodsCanvas to refresh its hero and inventory checks. The
 * party methods walk EpicTales.s_Instance.partyDic, then slots 0 to 2 of each party and their
 * HeroId lists, treating vnum 0 as an empty seat, and read the cached flags, so setNotify must
 * already have covered every hero they look up. The isGet methods use item recipes, stage data and
 * inventory to decide whether a missing material can still be obtained.
 */
using UnityEngine;
using System.Collections.Generic;
using Lidgren.Network;

public class InfoNotifyData
{
    //각 영웅들의 등급업, 장비강화,스킬레벨업 등 알림 정보
    private Dictionary<int, ProtoHeroNotify> m_ProtoHeroNotify = new Dictionary<int, ProtoHeroNotify>();
    /// <summary>
    /// Maps the item vnum of each EquipUpgradeMaterial item to how many times its recipe can be
    /// crafted from current inventory; CheckMaterialComposeNotify rebuilds it and
    /// getMakeMaterialCount reads it.
    /// </summary>
    private Dictionary<int, int> m_MaterialComposeDic = new Dictionary<int, int>();
    /// <summary>
    /// True when the inventory holds at least one BuyItem-type item; only CheckBuyItem updates it.
    /// </summary>
    private bool mb_HaveBuyItem;
    /// <summary>
    /// Set only from outside through setSoulStoneNotify; nothing in this class derives it.
    /// </summary>
    private bool mb_GetSoulStone = false;
    public InfoNotifyData()
    {

    }
	
    void Start()
    {

    }

    /// <summary>
    /// Rebuilds the flags for every hero in baseObjDic, then refreshes the dependent alert state.
    /// Entries already cached for vnums that are no longer in baseObjDic are kept.
    /// </summary>
    public void setNotify()
    {
        List<int> keyList = new List<int>(EpicTales.s_Instance.baseObjDic.Keys);

        for (int j=0; j<keyList.Count; j++)
        {
            BaseObj tempObj = EpicTales.s_Instance.baseObjDic[keyList[j]];
            if (tempObj.m_iVnum >= 2000)//movingLikeModel,MovingCardH etc..
                continue;
            int vnum = tempObj.m_iVnum;
            ProtoHeroNotify proto = new ProtoHeroNotify(vnum);
            // Add or replace, so each call discards the previous ProtoHeroNotify for that vnum.
            if (!m_ProtoHeroNotify.ContainsKey(vnum))
            {
                m_ProtoHeroNotify.Add(vnum, proto);
            }
            else
            {
                m_ProtoHeroNotify[vnum] = proto;
            }
        }
        // These three calls run after the hero flags are stored, so the GoodsCanvas refresh comes
        // last in every setNotify call.
        CheckMaterialComposeNotify();
        CheckBuyItem();
        RefreshGoodsMenuNotify();
    }
    /// <summary>
    /// Refreshes a single hero and ignores vnums missing from baseObjDic; unlike the full pass, it
    /// applies no 2000 cutoff. Material, buy-item and GoodsCanvas state are still recomputed in
    /// full.
    /// </summary>
    public void setNotify( int HeroVnum )
    {
        if (!EpicTales.s_Instance.baseObjDic.ContainsKey(HeroVnum))
            return;
        int vnum = HeroVnum;
        ProtoHeroNotify proto = new ProtoHeroNotify(vnum);

        if (!m_ProtoHeroNotify.ContainsKey(vnum))
        {
            m_ProtoHeroNotify.Add(vnum, proto);
        }
        else
        {
            m_ProtoHeroNotify[vnum] = proto;
        }
        CheckMaterialComposeNotify();
        CheckBuyItem();
        RefreshGoodsMenuNotify();
    }
    /// <summary>
    /// Each GoodsCanvas call is skipped while no canvas instance exists, so before the canvas is
    /// created this does nothing.
    /// </summary>
    public void RefreshGoodsMenuNotify()
    {

        if( GoodsCanvas.s_Instance != null )
            GoodsCanvas.s_Instance.CheckHeroNotify();
        if( GoodsCanvas.s_Instance != null )
            GoodsCanvas.s_Instance.CheckInvenNotify();
    }
    public void setAchievementNotify()
    {
        if(GoodsCanvas.s_Instance != null )
            GoodsCanvas.s_Instance.CheckAchievementNotify();
    }
    /// <summary>
    /// Throws KeyNotFoundException if no setNotify call has stored flags for Vnum.
    /// </summary>
    public ProtoHeroNotify getProtoHeroNotify(int Vnum)
    {
        return m_ProtoHeroNotify[Vnum];

    }
    /// <summary>
    /// True when any flag of any notify type is set for the hero, except AutoLevelUp and
    /// AwakenCount, which this check leaves out. Example: a hero whose only set flag is AwakenCount
    /// yields false. An uncached vnum throws.
    /// </summary>
    public bool getHeroAllNotify(int Vnum)
    {


        for (int i = 0; i < (int)NotifyType_e.NOTIFY_MAX_COUNT; i++)
        {
            for (int j = 0; j < m_ProtoHeroNotify[Vnum].getState((NotifyType_e)i).Count; j++)
            {
                if (i == (int)NotifyType_e.AutoLevelUp)//중첩시켜서 할일 표시를 둠
                    continue;
                if (i == (int)NotifyType_e.AwakenCount)
                    continue;

                if (m_ProtoHeroNotify[Vnum].getState((NotifyType_e)i)[j])
                    return true;
            }
        }
        return false;
    }
    public bool getHeroPartyEquipNotify(eStageType StageType)//본성-던전,어드벤처
    {
        // The stage type cast to byte is the party key, and a missing party throws. Only the equip
        // grade-up and upgrade flags of seated heroes count.
        DicParty DicParty = EpicTales.s_Instance.partyDic[(byte)StageType];
        for (byte i = 0; i < 3; i++)
        {
            if (!DicParty.partyInfo.ContainsKey(i))
                continue;

            for (int j = 0; j < DicParty.partyInfo[i].HeroId.Count; j++)
            {
                int vnum = DicParty.partyInfo[i].HeroId[j];
                if (vnum == 0)
                    continue;
                ProtoHeroNotify proto = m_ProtoHeroNotify[vnum];
                for (int k = 0; k < proto.getState(NotifyType_e.EquipGradeUp).Count; k++)
                {
                    if (proto.getState(NotifyType_e.EquipGradeUp)[k])
                        return true;
                }

                for (int l = 0; l < proto.getState(NotifyType_e.EquipUpgrade).Count; l++)
                {
                    if (proto.getState(NotifyType_e.EquipUpgrade)[l])
                        return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// True when any seated hero in the stage's party has a SkillLevelUp flag set. With zero or
    /// negative skill points it returns false at the first seated hero, before reading any flag; a
    /// party with no seated hero also yields false.
    /// </summary>
    public bool getHeroPartySkillNotify(eStageType StageType)
    {
        DicParty DicParty = EpicTales.s_Instance.partyDic[(byte)StageType];
        for (byte i = 0; i < 3; i++)
        {
            if (!DicParty.partyInfo.ContainsKey(i))
                continue;

            for (int j = 0; j < DicParty.partyInfo[i].HeroId.Count; j++)
            {
                int vnum = DicParty.partyInfo[i].HeroId[j];
                if (vnum == 0)
                    continue;

                if (EpicTales.s_Instance.m_iSkillPoint <= 0)//auto스킬-할일표시않됨
                    return false;

                ProtoHeroNotify proto = m_ProtoHeroNotify[vnum];
                for (int k = 0; k < proto.getState(NotifyType_e.SkillLevelUp).Count; k++)
                {
                    if (proto.getState(NotifyType_e.SkillLevelUp)[k])
                        return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Reads only the given hero's HeroGradeUp flags; party membership is not consulted.
    /// </summary>
    public bool getHeroAllPartyHeroGradeUpNotify(int HeroVnum )
    {

        ProtoHeroNotify proto = m_ProtoHeroNotify[HeroVnum];
        for (int k = 0; k < proto.getState(NotifyType_e.HeroGradeUp).Count; k++)
        {
            if (proto.getState(NotifyType_e.HeroGradeUp)[k])
                return true;
        }
        return false;
    }
    /// <summary>
    /// True when the hero sits in any party other than key 0 and some index k has EquipGradeUp or
    /// EquipUpgrade set.
    /// </summary>
    public bool getHeroAllPartyEquipNotify(int HeroVnum)
    {
        List<byte> keyList = new List<byte>(EpicTales.s_Instance.partyDic.Keys);
        for (int n = 0; n < keyList.Count; n++)
        { 
            if (keyList[n] == 0)
				continue;

            DicParty DicParty = EpicTales.s_Instance.partyDic[keyList[n]];
            for (byte i = 0; i < 3; i++)
            {
                if (!DicParty.partyInfo.ContainsKey(i))
                    continue;

                for (int j = 0; j < DicParty.partyInfo[i].HeroId.Count; j++)
                {
                    if (HeroVnum != DicParty.partyInfo[i].HeroId[j])
                        continue;

                    // Because this test follows the equality test, a HeroVnum of 0 never matches
                    // an empty seat.
                    if (HeroVnum == 0)
                        continue;

                    ProtoHeroNotify proto = m_ProtoHeroNotify[HeroVnum];
                    for (int k = 0; k < proto.getState(NotifyType_e.EquipGradeUp).Count; k++)
                    {
						// The EquipUpgrade list is read with the same k, so it must have at least
						// as many entries as EquipGradeUp.
						if (proto.getState(NotifyType_e.EquipGradeUp)[k] || proto.getState(NotifyType_e.EquipUpgrade)[k])
						{
							return true;
						}
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first seated hero in the stage's party with a pending equip flag (grade-up or
    /// upgrade) or skill flag, depending on Kind. In the Skill branch, zero or negative skill
    /// points make the first seated hero the result. If no hero matches, the result is the last
    /// vnum read from the HeroId lists, which can be 0 or a hero with no flag set. It is 0 when
    /// Kind is neither Equip nor Skill or the party has no slots.
    /// </summary>
    public int getHeroPartyEquipAndSkillVnum(eStageType StageType, HeroDataViewSubMenu_E Kind)
    {
        DicParty DicParty = EpicTales.s_Instance.partyDic[(byte)StageType];
        int vnum = 0;
        if (Kind == HeroDataViewSubMenu_E.Equip)
        {
            for (byte i = 0; i < 3; i++)
            {
                if (!DicParty.partyInfo.ContainsKey(i))
                    continue;

                for (int j = 0; j < DicParty.partyInfo[i].HeroId.Count; j++)
                    {
                    vnum = DicParty.partyInfo[i].HeroId[j];
                    if (vnum == 0)
                        continue;

                    ProtoHeroNotify proto = m_ProtoHeroNotify[vnum];
                    for (int k = 0; k < proto.getState(NotifyType_e.EquipGradeUp).Count; k++)
                    {
                        if (proto.getState(NotifyType_e.EquipGradeUp)[k])
                            return vnum;
                    }

                    for (int l = 0; l < proto.getState(NotifyType_e.EquipUpgrade).Count; l++)
                    {
                        if (proto.getState(NotifyType_e.EquipUpgrade)[l])
                            return vnum;
                    }
                }
            }
        }
        else if (Kind == HeroDataViewSubMenu_E.Skill)
        {
            for (byte i = 0; i < 3; i++)
            {
                if (!DicParty.partyInfo.ContainsKey(i))
                    continue;

                for (int j = 0; j < DicParty.partyInfo[i].HeroId.Count; j++)
                {
                    vnum = DicParty.partyInfo[i].HeroId[j];
                    if (vnum == 0)
                        continue;

                    if (EpicTales.s_Instance.m_iSkillPoint <= 0)
                        return vnum;
                    ProtoHeroNotify proto = m_ProtoHeroNotify[vnum];
                    for (int k = 0; k < proto.getState(NotifyType_e.SkillLevelUp).Count; k++)
                    {
                        if (proto.getState(NotifyType_e.SkillLevelUp)[k])
                            return vnum;
                    }
                }
            }
        }
        return vnum;
    }
    /// <summary>
    /// True when the hero sits in any party other than key 0 and its hero level is below the lord
    /// level, for example level 28 with lord level 30. The hero is looked up in baseObjDic, which
    /// throws if it is absent.
    /// </summary>
    public bool getHeroAllPartyLevelUpNotify(int HeroVnum)
    {
        List<byte> keyList = new List<byte>(EpicTales.s_Instance.partyDic.Keys);
        for (int n = 0; n < keyList.Count; n++)
        {
            if (keyList[n] == 0)
                continue;

            DicParty DicParty = EpicTales.s_Instance.partyDic[keyList[n]];
            for (byte i = 0; i < 3; i++)
            {
                if (!DicParty.partyInfo.ContainsKey(i))
                    continue;

                for (int j = 0; j < DicParty.partyInfo[i].HeroId.Count; j++)
                {
                    if (HeroVnum != DicParty.partyInfo[i].HeroId[j])
                        continue;

                    if (HeroVnum == 0)
                        continue;
                    BaseObj heroObj = EpicTales.s_Instance.baseObjDic[HeroVnum];
                    if (heroObj.m_iHeroLevel < EpicTales.s_Instance.m_iLordLevel)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the same party scan as the methods above, testing the seated hero's SkillLevelUp flags.
    /// </summary>
    public bool getHeroAllPartySkillNotify(int HeroVnum)
    {
        List<byte> keyList = new List<byte>(EpicTales.s_Instance.partyDic.Keys);
        for (int n = 0; n < keyList.Count; n++)
        {
            if (keyList[n] == 0)
                continue;

            DicParty DicParty = EpicTales.s_Instance.partyDic[keyList[n]];
            for (byte i = 0; i < 3; i++)
            {
                if (!DicParty.partyInfo.ContainsKey(i))
                    continue;

                for (int j = 0; j < DicParty.partyInfo[i].HeroId.Count; j++)
                {
                    if (HeroVnum != DicParty.partyInfo[i].HeroId[j])
                        continue;

                    if (HeroVnum == 0)
                        continue;
                    BaseObj heroObj = EpicTales.s_Instance.baseObjDic[HeroVnum];
                    // Reads through EpicTales.s_Instance.m_InfoNotifyData rather than this
                    // object's own dictionary, so it sees this instance's flags only when that
                    // field refers to this object.
                    List<bool> SkillNotifys = EpicTales.s_Instance.m_InfoNotifyData.getProtoHeroNotify(heroObj.m_iVnum).getState(NotifyType_e.SkillLevelUp);
                    for (int k = 0; k < SkillNotifys.Count; k++)
                    {
                        if (SkillNotifys[k])
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True when the seated hero's m_iTraining is below its hero level, for example training 10 at
    /// level 12.
    /// </summary>
    public bool getHeroAllPartyTrainingNotify(int HeroVnum)
    {
        List<byte> keyList = new List<byte>(EpicTales.s_Instance.partyDic.Keys);
        for (int n = 0; n < keyList.Count; n++)
        {
            if (keyList[n] == 0)
                continue;

            DicParty DicParty = EpicTales.s_Instance.partyDic[keyList[n]];
            for (byte i = 0; i < 3; i++)
            {
                if (!DicParty.partyInfo.ContainsKey(i))
                    continue;

                for (int j = 0; j < DicParty.partyInfo[i].HeroId.Count; j++)
                {
                    if (HeroVnum != DicParty.partyInfo[i].HeroId[j])
                        continue;

                    if (HeroVnum == 0)
                        continue;
                    BaseObj heroObj = EpicTales.s_Instance.baseObjDic[HeroVnum];
                    if (heroObj.m_iTraining < heroObj.m_iHeroLevel)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True when the seated hero has no soul-stone entry at all, or when any of slots 1 to 4 is
    /// empty. equipedSoulStone is keyed by the vnum cast to short.
    /// </summary>
    public bool getHeroAllPartySoulStoneSlotNotify(int HeroVnum)
    {
        List<byte> keyList = new List<byte>(EpicTales.s_Instance.partyDic.Keys);
        for (int n = 0; n < keyList.Count; n++)
        {
            if (keyList[n] == 0)
                continue;

            DicParty DicParty = EpicTales.s_Instance.partyDic[keyList[n]];
            for (byte i = 0; i < 3; i++)
            {
                if (!DicParty.partyInfo.ContainsKey(i))
                    continue;

                for (int j = 0; j < DicParty.partyInfo[i].HeroId.Count; j++)
                {
                    if (HeroVnum != DicParty.partyInfo[i].HeroId[j])
                        continue;

                    if (HeroVnum == 0)
                        continue;
                    BaseObj heroObj = EpicTales.s_Instance.baseObjDic[HeroVnum];
                    if (!EpicTales.s_Instance.equipedSoulStone.ContainsKey((short)heroObj.m_iVnum))
                    {
                        return true;
                    }
                    // Slot keys are 1-based, hence k + 1.
                    for (int k = 0; k < 4; k++)
                    {
                        if (!EpicTales.s_Instance.equipedSoulStone[(short)heroObj.m_iVnum].ContainsKey(k + 1))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }


    /// <summary>
    /// True when any seated hero in any party except key 0 passes getHeroAllNotify; the first hit
    /// ends the scan.
    /// </summary>
    public bool getHeroPartyNotify()
    {
        List<byte> keyList = new List<byte>(EpicTales.s_Instance.partyDic.Keys);

        for (int i = 0; i < keyList.Count; i++)
        {
            if (keyList[i] == 0)
                continue;

            DicParty DicParty = EpicTales.s_Instance.partyDic[keyList[i]];
            for (byte j = 0; j < 3; j++)
            {
                if (!DicParty.partyInfo.ContainsKey(j))
                    continue;

                for (int k = 0; k < DicParty.partyInfo[j].HeroId.Count; k++)
                {
                    int heroVnum = DicParty.partyInfo[j].HeroId[k];
                    if (heroVnum == 0)
                        continue;

                    if (getHeroAllNotify(heroVnum))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public bool getAllHeroNotifyCheck()//true면 new 표시
    {
        // Scans every cached hero, not only party members, and skips only AutoLevelUp, so an
        // AwakenCount flag counts here although getHeroAllNotify ignores it.
        List<int> keyList = new List<int>(m_ProtoHeroNotify.Keys);
        for (int j = 0; j < keyList.Count; j++)
        {
            ProtoHeroNotify proto = m_ProtoHeroNotify[keyList[j]];
            for (int i = 0; i < (int)NotifyType_e.NOTIFY_MAX_COUNT; i++)
            {
                for (int k = 0; k < proto.getState((NotifyType_e)i).Count; k++)
                {
                    if (i == (int)NotifyType_e.AutoLevelUp)//중첩시켜서 할일 표시를 둠
                        continue;

                    if (proto.getState((NotifyType_e)i)[k])
                        return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// True when any achievement has reached more reward steps than have been claimed. Integer
    /// division counts completed steps: iValue 25 with GiveValue 10 gives 2, which exceeds an
    /// iRewardStep of 1. A GiveValue of 0 throws DivideByZeroException.
    /// </summary>
    public bool getAchievementNotifyCheck()
    {
        List<int> keyList = new List<int>(EpicTales.s_Instance.m_protoDataMgr.achievementElementDic.Keys);
        for (int i = 0; i < keyList.Count; i++)
        {
            int vnum = EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[keyList[i]].Vnum;
            // The element is fetched again by its Vnum, so every element's Vnum must also be a key
            // in achievementElementDic.
            AchievementElement element = EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[vnum];
            if (element.iValue / element.GiveValue > element.iRewardStep)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Without proto data the method returns before clearing, so the previous counts stay in place.
    /// </summary>
    public void CheckMaterialComposeNotify()
    {
        if (EpicTales.s_Instance.m_protoDataMgr == null)
            return;

        // Cleared first so that items no longer qualifying drop out.
        m_MaterialComposeDic.Clear();

        List<int> keyList = new List<int>(EpicTales.s_Instance.m_protoDataMgr.itemElementDic.Keys);
        for (int i = 0; i < keyList.Count; i++)
        {
            ItemElement element = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[keyList[i]];
            if (element.ItemType == eItemType.EquipUpgradeMaterial)
            {
                // The craftable count is the minimum over the recipe of owned divided by required,
                // using integer division. Example: needing 2 of A with 7 owned and 3 of B with 5
                // owned gives 3 and 1, so 1 is stored. A missing material forces the result to 0,
                // and an empty recipe also stores 0. A quantity of 0 would throw on the division.
                int[] arrMatCount = new int[element.itemMakeInfoList.Count];
                int MinPossMakeCount = 0;
                for (int j = 0; j < element.itemMakeInfoList.Count; j++)
                {
                    int materialID = element.itemMakeInfoList[j].materialID;
                    int reqMatCount = element.itemMakeInfoList[j].quantity;

                    if (!EpicTales.s_Instance.itemInven.ContainsKey(materialID))
                    {
                        arrMatCount[j] = 0;
                    }
                    else
                    {
                        arrMatCount[j] = EpicTales.s_Instance.itemInven[materialID].Count / reqMatCount;

                        // The first recipe entry seeds the minimum; if that material is missing,
                        // the seed stays 0.
                        if (j == 0)
                            MinPossMakeCount = arrMatCount[j];
                    }

                    if (MinPossMakeCount >= arrMatCount[j])
                        MinPossMakeCount = arrMatCount[j];
                }

                // The keys come from a dictionary and the map was just cleared, so this check
                // always passes.
                if (!m_MaterialComposeDic.ContainsKey(keyList[i]))
                {
                    m_MaterialComposeDic.Add(keyList[i], MinPossMakeCount);
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 for any item without a stored count, including every vnum looked up before the
    /// first CheckMaterialComposeNotify.
    /// </summary>
    public int getMakeMaterialCount(int vnum)
    {
        if (m_MaterialComposeDic.ContainsKey(vnum))
            return m_MaterialComposeDic[vnum];
        return 0;
    }

    /// <summary>
    /// Resets the flag, then sets it and stops at the first inventory item of type BuyItem.
    /// </summary>
    public void CheckBuyItem()
    {
        mb_HaveBuyItem = false;
        List<int> itemKeyList = new List<int>(EpicTales.s_Instance.itemInven.Keys);
        for (int i = 0; i < itemKeyList.Count; i++)
        {
            ProtoItem tempItem = EpicTales.s_Instance.itemInven[itemKeyList[i]];

            if (tempItem.itemElement.ItemType == eItemType.BuyItem)
            {
                mb_HaveBuyItem = true;
                return;
            }
        }
    }

    public bool getHaveBuyItem()
    {
        return mb_HaveBuyItem;
    }

    public bool getNewSoulStone()
    {
        return mb_GetSoulStone;
    }

    public void setSoulStoneNotify(bool st)
    {
        mb_GetSoulStone = st;
    }

    /// <summary>
    /// Only items without a recipe can return true. Each acquisition entry is checked in turn, and
    /// the first reachable source wins.
    /// </summary>
    public bool isGetMaterial(int ItemVnum)
    {
        ItemElement element = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[ItemVnum];
        if (element.itemMakeInfoList.Count <= 0)
        {
            for (int i = 0; i < element.itemGetInfoList.Count; i++)
            {
                string strStage = string.Empty;
                // The first four decimal digits of TargetStage form the dungeon or adventure id;
                // for example, TargetStage 10230 gives 1023. A TargetStage with fewer than four
                // digits throws.
                for (int j = 0; j < 4; j++)
                {
                    strStage = strStage + element.itemGetInfoList[i].TargetStage.ToString()[j];
                }
                int targetStage = int.Parse(strStage);
                switch (element.itemGetInfoList[i].StageType)
                {
                    case eStageType.Dungeon:
                        DungeonElement dungeonElement = EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[targetStage];
                        StageElement stageElement = dungeonElement.GetStageElement(element.itemGetInfoList[i].TargetStage);
                        // A dungeon source counts when the lord level meets the stage's
                        // requirement, entries remain, and the dungeon is open on the weekday
                        // index m_IntervalWeek.
                        if (stageElement.RequireLv <= EpicTales.s_Instance.m_iLordLevel &&
                                dungeonElement.maxCount - dungeonElement.enterCount > 0 &&
                                dungeonElement.OpenDay[(int)EpicTales.s_Instance.m_IntervalWeek])
                        {
                            return true;
                        }
                        break;
                    case eStageType.Adventure:
                        StageElement advStageElement = (EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[targetStage]).GetStageElement(element.itemGetInfoList[i].TargetStage);
                        // An adventure source counts only while that stage is still NotClear.
                        if (EpicTales.s_Instance.GetAdventureClear(targetStage, advStageElement.StageNum) == eAdventureClear.NotClear)
                        {
                            return true;
                        }
                        break;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Decides whether a shortfall of NeedCount for the item can be made up from stages, following
    /// the recipe tree down to three levels below the item. At each level, a material short of its
    /// recipe quantity is checked with isGetMaterial when it has no recipe, or is expanded further
    /// when it has one. Third-level materials that have their own recipes are not followed.
    /// Quantities are compared per single craft, not scaled by NeedCount.
    /// </summary>
    public bool isGetStageMaterial(int ItemVnum,int NeedCount)
    {
        ItemElement element = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[ItemVnum];
        int iMyItemCount = 0;
        if (EpicTales.s_Instance.itemInven.ContainsKey(ItemVnum))
        {
            iMyItemCount = EpicTales.s_Instance.itemInven[ItemVnum].Count;
        }
        if (NeedCount <= iMyItemCount)//보유out//popup쪽에서 이미 확인함
        {
            return false;
        }

        if (element.itemMakeInfoList.Count <= 0)//조합가능여부:재료가 없을때//0에 count없으므로//재료와 재료의 재료0에 쓰임
        {
            int itemVnum = element.ItemId;
            int ReqItemCount = NeedCount;
            int iItemCount = 0;
            if (EpicTales.s_Instance.itemInven.ContainsKey(itemVnum))
            {
                iItemCount = EpicTales.s_Instance.itemInven[itemVnum].Count;
            }
            if (ReqItemCount > iItemCount && isGetMaterial(element.ItemId))
            {
                return true;
            }
        }
        else//조합가능여부:재료가 있을때
        {
            for (int i = 0; i < element.itemMakeInfoList.Count; i++)
            {
                int materialID = element.itemMakeInfoList[i].materialID;
                int reqMatCount = element.itemMakeInfoList[i].quantity;
                int iMyMatCount = 0;
                if (EpicTales.s_Instance.itemInven.ContainsKey(materialID))
                {
                    iMyMatCount = EpicTales.s_Instance.itemInven[materialID].Count;
                }
                // A material already owned in its recipe quantity is skipped without descending
                // into it.
                if (reqMatCount > iMyMatCount)
                {
                    ItemElement element2 = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[materialID];
                    if (element2.itemMakeInfoList.Count <= 0)
                    {
                        if (isGetMaterial(element2.ItemId))//재료의 재료가 있는지
                        {
                            return true;
                        }
                    }
                    else
                    {
                        for (int j = 0; j < element2.itemMakeInfoList.Count; j++)
                        {
                            int materialID2 = element2.itemMakeInfoList[j].materialID;
                            int reqMatCount2 = element2.itemMakeInfoList[j].quantity;
                            int iMyMatCount2 = 0;
                            if (EpicTales.s_Instance.itemInven.ContainsKey(materialID2))
                            {
                                iMyMatCount2 = EpicTales.s_Instance.itemInven[materialID2].Count;
                            }
                            if (reqMatCount2 > iMyMatCount2)
                            {
                                ItemElement element3 = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[materialID2];
                                if (element3.itemMakeInfoList.Count <= 0)//comparePrePreMat
                                {
                                    if (isGetMaterial(element3.ItemId))
                                    {
                                        return true;
                                    }
                                }
                                else
                                {
                                    for (int k = 0; k < element3.itemMakeInfoList.Count; k++)
                                    {
                                        int materialID3 = element3.itemMakeInfoList[k].materialID;
                                        int reqMatCount3 = element3.itemMakeInfoList[k].quantity;
                                        int iMyMatCount3 = 0;
                                        if (EpicTales.s_Instance.itemInven.ContainsKey(materialID3))
                                        {
                                            iMyMatCount3 = EpicTales.s_Instance.itemInven[materialID3].Count;
                                        }
                                        if (reqMatCount3 > iMyMatCount3)
                                        {
                                            ItemElement element4 = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[materialID3];
                                            if (element4.itemMakeInfoList.Count <= 0)
                                            {
                                                if (isGetMaterial(element4.ItemId))
                                                {
                                                    return true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return false;
    }
}
//모든 영웅의 알림정보 Noti
