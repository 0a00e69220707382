using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 영웅/몬스터 한명의 데이터. Built from the hero table row of its vnum: race, class, range, the
/// skill slots and the equipment slots. SetUpdateCharStat and SetUpdateMonsterStat work out its
/// stats from grade, level, training, equipment and soul stones.
/// </summary>
[System.Serializable]
public class BaseObj
{
	public int m_iVnum;
	public string m_sHeroName = "None";
	public HeroElement heroElement = new HeroElement();

	/// <summary>
	/// 0: 플레이어, 1: 몬스터.
	/// </summary>
	public int m_iObjType;

	public int m_iGrade;
	public int m_iUpgrade;
	public int m_iHeroLevel = 1;
	public int m_iHeroExp;
	public int m_iSoulStone;
	public int m_iTranscendence;
	public int m_iAbsorption;
	public int m_iTranscendenceStone;
	public int m_iTraining;
	public int m_iTrainingPt;
	public int m_iCurrentDoneTraininCount;
	public int m_iMaxTrainingCount;
	public int m_iSoldierUILevel = 1;

	/// <summary>
	/// Level and experience shown while food is being picked, before it is used.
	/// </summary>
	public int mi_UIHeroLevel = 1;
	public int mi_UIHeroExp;

	/// <summary>
	/// 영웅 이야기: Hp and Mp carried between its stages, in percent.
	/// </summary>
	public short m_HeroStoryHp = 100;
	public short m_HeroStoryMp;
	public float m_fHpRatio = 1f;
	public bool mb_useGoldenIsland;

	public eHeroRace m_eHeroRace = eHeroRace.Human;
	public eHeroClass m_eHeroClass = eHeroClass.Fight;
	public eBattleType m_eBattleType = eBattleType.Short;
	public eBattlePosition m_eBattlePosition = eBattlePosition.Front;
	public bool m_bFlight;
	public bool m_bBoss;
	public int m_iTargetType;
	public float m_fSplashRange;
	public float m_fAttackRange = 2f;
	public float m_fAttackSpeed = 3f;
	public float m_fBigger = 1f;

	public int m_iTranscendenceValue
	{
		get { return m_iTranscendence; }
		set { m_iTranscendence = value; }
	}

	public int m_iHeroLevelValue
	{
		get { return m_iHeroLevel; }
		set { m_iHeroLevel = value; }
	}

	public StatData heroStatus = new StatData();
	public StatData heroOriginStatus = new StatData();
	public StatData heroAddStatus = new StatData();

	public ProtoSkill attackSlot;
	public ProtoSkill[] skillSlot = new ProtoSkill[5];
	public ProtoEquip[] equipSlot = new ProtoEquip[5];

	/// <summary>
	/// The blank one that a character prefab holds until the battle gives the character its own.
	/// </summary>
	public BaseObj()
	{
	}

	public BaseObj(int vnum)
	{
		m_iVnum = vnum;

		for (int i = 0; i < equipSlot.Length; i++)
			equipSlot[i] = new ProtoEquip();

		if (EpicTales.s_Instance == null)
			return;

		ProtoDataMgr protoDataMgr = EpicTales.s_Instance.m_protoDataMgr;
		if (protoDataMgr.heroElementDic.ContainsKey(vnum))
		{
			heroElement = protoDataMgr.heroElementDic[vnum];
			m_sHeroName = heroElement.heroName;
			m_eHeroRace = heroElement.heroRace;
			m_eHeroClass = heroElement.heroClass;
			m_eBattleType = heroElement.battleType;
			m_eBattlePosition = heroElement.battlePosition;
			m_bFlight = heroElement.flight;
			m_iTargetType = heroElement.targetType;
			m_fSplashRange = heroElement.splashRange;
			m_fAttackRange = heroElement.attackRange;
			m_fAttackSpeed = heroElement.attackSpeed;
		}

		attackSlot = new ProtoSkill(vnum, -1);
		if (protoDataMgr.skillTableElementDic.ContainsKey(vnum))
		{
			List<SkillElement> skillElements = protoDataMgr.skillTableElementDic[vnum].skillElement;
			for (int i = 0; i < skillSlot.Length && i < skillElements.Count; i++)
				skillSlot[i] = new ProtoSkill(vnum, i);
		}
	}

	public eCharType IsCharType()
	{
		if (m_iVnum < 1000)
			return eCharType.Hero;
		if (m_iVnum < 2000)
			return eCharType.Summon;
		if (m_iVnum < 3000)
			return eCharType.Avatar;
		return eCharType.Monster;
	}

	public ProtoSkill GetSkill(eSkillType skillType)
	{
		if (skillType == eSkillType.ATTACK)
			return attackSlot;

		int idx = GetSkillIndex(skillType);
		if (idx < 0)
			return null;
		return skillSlot[idx];
	}

	/// <summary>
	/// The slot holding the first skill of skillType, or -1 when the character has none.
	/// </summary>
	public int GetSkillIndex(eSkillType skillType)
	{
		for (int i = 0; i < skillSlot.Length; i++)
		{
			if (skillSlot[i] != null && skillSlot[i].m_eSkillType == skillType)
				return i;
		}
		return -1;
	}

	/// <summary>
	/// 영웅 능력치 계산: the table's start stats, the growth of the current grade for every level
	/// past 1 and the training bonus make the origin; equipment and the equipped soul stones make
	/// the addition.
	/// </summary>
	public void SetUpdateCharStat()
	{
		// 환생할 4등급 영웅은 vnum + 2000 의 행 (AskWakeUpReincarnationPopup 은 그 heroID - 2000 으로 환생 후의 행을 읽는다)
		if (m_iGrade == 4 && IsCharType() == eCharType.Hero)
			heroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_iVnum + 2000];
		heroOriginStatus = heroElement.heroInitData + GetGrowData() * (m_iHeroLevel - 1);

		if (m_iTraining > 0 && EpicTales.s_Instance.m_protoDataMgr.trainingDataList.Count > 0)
		{
			int trainingIdx = Mathf.Min((m_iTraining - 1) / 5, EpicTales.s_Instance.m_protoDataMgr.trainingDataList.Count - 1);
			heroOriginStatus = heroOriginStatus + EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_iVnum].heroTrainingData * EpicTales.s_Instance.m_protoDataMgr.trainingDataList[trainingIdx].Level;
		}

		ProtoAbility equipStatus = new ProtoAbility();
		for (int i = 0; i < equipSlot.Length; i++)
		{
			if (equipSlot[i] == null || equipSlot[i].Vnum == 0)
				continue;

			equipSlot[i].SetUpdateEquipStat();
			equipStatus = equipStatus + equipSlot[i].equipMainStatus;
			equipStatus = equipStatus + equipSlot[i].equipSubStatus;
			equipStatus = equipStatus + equipSlot[i].equipOptionStatus;
		}

		// 장착한 영혼석: 고정 수치와 기본 능력치의 퍼센트
		SoulStoneElementDic soulStones;
		if (EpicTales.s_Instance.equipedSoulStone.TryGetValue((short)m_iVnum, out soulStones))
		{
			foreach (ProtoSoulStone soulStone in soulStones.Values)
			{
				ProtoOptionAbility main = soulStone.mainStatus;
				equipStatus = equipStatus + soulStone.subStatus;
				equipStatus.HitPoint += main.HitPoint + heroOriginStatus.HitPoint * main.HitPointPer / 100f;
				equipStatus.AttackDamage += main.AttackDamage + heroOriginStatus.AttackDamage * main.AttackDamagePer / 100f;
				equipStatus.AbilityPower += main.AbilityPower + heroOriginStatus.AbilityPower * main.AbilityPowerPer / 100f;
				equipStatus.Armor += main.Armor + heroOriginStatus.Armor * main.ArmorPer / 100f;
				equipStatus.Resistance += main.Resistance + heroOriginStatus.Resistance * main.ResistancePer / 100f;
			}
		}
		heroAddStatus = ToStatData(equipStatus);

		heroStatus = heroOriginStatus + heroAddStatus;
	}

	/// <summary>
	/// 몬스터 능력치 계산: the monster table row of its level, for its battle position.
	/// </summary>
	public void SetUpdateMonsterStat()
	{
		heroAddStatus = new StatData();
		MonsterElement monsterElement;
		if (!EpicTales.s_Instance.m_protoDataMgr.monsterElementDic.TryGetValue(m_iHeroLevel, out monsterElement))
		{
			heroOriginStatus = heroElement.heroInitData + GetGrowData() * (m_iHeroLevel - 1);
			heroStatus = heroOriginStatus + heroAddStatus;
			return;
		}

		if (IsCharType() == eCharType.Hero || IsCharType() == eCharType.Avatar)
			heroOriginStatus = monsterElement.heroData + new StatData();
		else if (m_eBattlePosition == eBattlePosition.Center)
			heroOriginStatus = monsterElement.monsterCenterData + new StatData();
		else if (m_eBattlePosition == eBattlePosition.Rear)
			heroOriginStatus = monsterElement.monsterRearData + new StatData();
		else
			heroOriginStatus = monsterElement.monsterFrontFreeData + new StatData();

		heroStatus = heroOriginStatus + heroAddStatus;
	}

	/// <summary>
	/// Stats sent by the server replace the computed ones.
	/// </summary>
	public void SetServerUpdateCharStat(ProtoAbility ability)
	{
		heroStatus = ToStatData(ability);
		heroAddStatus = heroStatus - heroOriginStatus;
	}

	public void SetServerUpdateMonsterStat(ProtoAbility ability)
	{
		SetServerUpdateCharStat(ability);
	}

	StatData GetGrowData()
	{
		List<StatData> growData = heroElement.heroGrowData;
		if (growData == null || growData.Count == 0)
			return new StatData();
		return growData[Mathf.Clamp(m_iGrade, 0, growData.Count - 1)];
	}

	static StatData ToStatData(ProtoAbility ability)
	{
		StatData stat = new StatData();
		stat.HitPoint = ability.HitPoint;
		stat.AttackDamage = ability.AttackDamage;
		stat.AbilityPower = ability.AbilityPower;
		stat.Armor = ability.Armor;
		stat.Resistance = ability.Resistance;
		stat.CriticalChance = ability.CriticalChance;
		stat.CriticalDamage = ability.CriticalDamage;
		stat.ArmorPenetration = ability.ArmorPenetration;
		stat.ResistReduction = ability.ResistReduction;
		stat.HPRecovery = ability.HPRecovery;
		stat.MPRecovery = ability.MPRecovery;
		stat.HPSteal = ability.HPSteal;
		stat.HPGrow = ability.HPGrow;
		stat.Dodge = ability.Dodge;
		stat.Hit = ability.Hit;
		return stat;
	}

	/// <summary>
	/// 전투력: the stats weighted as the hero story estimate weighs them.
	/// </summary>
	public int GetBattlePower()
	{
		float battlePower = 0f;
		battlePower += heroStatus.HitPoint * 0.08f;
		battlePower += heroStatus.AttackDamage * 0.9f;
		battlePower += heroStatus.AbilityPower * 0.7f;
		battlePower += heroStatus.Armor * 0.8f;
		battlePower += heroStatus.Resistance * 0.6f;
		battlePower += heroStatus.CriticalChance * 0.4f;
		battlePower += heroStatus.CriticalDamage * 0.2f;
		battlePower += heroStatus.ArmorPenetration * 0.4f;
		battlePower += heroStatus.ResistReduction * 0.35f;
		battlePower += heroStatus.Dodge * 0.3f;
		battlePower += heroStatus.Hit * 0.3f;
		return Mathf.RoundToInt(battlePower);
	}

	/// <summary>
	/// The level the hero may reach now: its transcendence cap, or 15 until the hero and the lord
	/// are past 15, then the lord level.
	/// </summary>
	public int GetRealMaxLevel()
	{
		int lordLevel = EpicTales.s_Instance.m_iLordLevel;
		if (m_iTranscendence > 0)
			return Mathf.Min(lordLevel, Const.c_iMaxHeroLevel + (m_iTranscendence * 4));

		if (m_iHeroLevel >= 15 && lordLevel > 15)
			return lordLevel;

		return 15;
	}

	public int GetTranscendencMaxLevel()
	{
		return Const.c_iMaxHeroLevel + (m_iTranscendence * 4);
	}

	/// <summary>
	/// A summon grows up to the lord level, and no further than its level table goes.
	/// </summary>
	public int GetSummonRealMaxLevel()
	{
		List<int> levelTable = EpicTales.s_Instance.m_protoDataMgr.levelElementDic[(int)eTbl.SUMMONLEVEL].level;
		return Mathf.Min(EpicTales.s_Instance.m_iLordLevel, levelTable.Count - 2);
	}

	/// <summary>
	/// 영웅 경험치 증가. Levels the hero up while it has the experience for it, up to its real max
	/// level, where the experience stays at one level's worth. Returns true when it levelled.
	/// </summary>
	public bool AddHeroExp(int addExp)
	{
		if (addExp <= 0)
			return false;

		List<int> levelTable = EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1].level;
		int maxLevel = Mathf.Min(GetRealMaxLevel(), GetTranscendencMaxLevel());
		bool bLevelUp = false;

		m_iHeroExp += addExp;
		while (m_iHeroLevel + 1 < levelTable.Count && m_iHeroExp >= levelTable[m_iHeroLevel + 1])
		{
			if (m_iHeroLevel >= maxLevel)
			{
				m_iHeroExp = levelTable[m_iHeroLevel + 1];
				break;
			}

			m_iHeroExp -= levelTable[m_iHeroLevel + 1];
			m_iHeroLevel++;
			bLevelUp = true;
		}
		return bLevelUp;
	}

	/// <summary>
	/// Previews addExp on the UI level and experience, which start from the hero's own; the hero
	/// itself is left as it is. Returns what the preview reaches.
	/// </summary>
	public eExpType UIAddHeroExp(int addExp)
	{
		List<int> levelTable = EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1].level;
		int maxLevel = GetRealMaxLevel();

		mi_UIHeroLevel = m_iHeroLevel;
		mi_UIHeroExp = m_iHeroExp + addExp;

		if (mi_UIHeroLevel >= maxLevel && mi_UIHeroExp >= levelTable[mi_UIHeroLevel + 1])
		{
			mi_UIHeroExp = levelTable[mi_UIHeroLevel + 1];
			return eExpType.MaxLevel;
		}

		eExpType expType = eExpType.None;
		while (mi_UIHeroLevel + 1 < levelTable.Count && mi_UIHeroExp >= levelTable[mi_UIHeroLevel + 1])
		{
			if (mi_UIHeroLevel >= maxLevel)
			{
				mi_UIHeroExp = levelTable[mi_UIHeroLevel + 1];
				return eExpType.Full;
			}

			mi_UIHeroExp -= levelTable[mi_UIHeroLevel + 1];
			mi_UIHeroLevel++;
			expType = eExpType.LevelUp;
		}
		return expType;
	}
}
