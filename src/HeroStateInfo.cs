/*
 * Fills one side of a before/after hero comparison panel from a BaseObj, using one of three entry
 * points: upgrade level, hero grade or soldier grade. Each entry point uses isBefore to shift the
 * level by one, so two instances given the same BaseObj show the previous and the current level
 * side by side. The upgrade view scales the hero's maximum reinforcement stats by a per-level
 * ratio. The two grade views show the per-grade growth bonuses and their total. HeroUpgradePopup
 * drives a pair of these through SettingUpgradeInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroStateInfo : MonoBehaviour
{
	/// <summary>
	/// Set on the instance. When true, SettingUpgradeInfo also swaps the grade ribbons and the
	/// frame to match the upgrade level.
	/// </summary>
	public bool mb_IsUpgrade;
	
	public Image mi_HeroIcon;
	public Image mi_HeroFrame;
	public Image mi_HeroClass;
	
	public Text mt_Grade;
	public UIImageFont m_HeroLevel;

	public Text mt_SoulStoneLevel;
	public Image mi_SoulStoneGrade;

	public GameObject mg_HeroGrade;
	public GameObject mg_HeroSeed;

	public Text mt_Transcendence;
	public Text mt_HeroGrade;
	
	public Text mt_Hp;
	public Text mt_HpValue;
	
	public Text mt_At;
	public Text mt_AtValue;
	
	public Text mt_Ma;
	public Text mt_MaValue;
	
	public Text mt_Df;
	public Text mt_DfValue;
	
	public Text mt_Re;
	public Text mt_ReValue;

	public Text mt_SoldierGrade;
	public Image[] mi_GradeRibbon;

	private BaseObj m_BaseObj;
	private HeroElement m_HeroElement;

	public void SettingUpgradeInfo(bool isBefore, BaseObj bo)
	{
		this.m_BaseObj = bo;

		// mt_Transcendence is optional; it is left empty unless m_iTranscendence is above zero.
		if (this.mt_Transcendence != null)
		{
			this.mt_Transcendence.text = string.Empty;
			
			if (this.m_BaseObj.m_iTranscendence > 0)
			{
				this.mt_Transcendence.text = this.m_BaseObj.m_iTranscendence.ToString();
			}
		}
		// The before side shows one level lower, e.g. m_iUpgrade 3 gives gradeNum 2 when isBefore
		// is true and 3 otherwise.
		int gradeNum = this.m_BaseObj.m_iUpgrade;

		if (isBefore == true)
		{
			gradeNum -= 1;
		}
		
		this.mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(this.m_BaseObj.heroElement.heroIcon);
		
		this.mt_HeroGrade.text = string.Format(Translation.GetStr(253), EpicTales.s_Instance.getGradeText(gradeNum));
		this.mt_HeroGrade.color = EpicTales.s_Instance.getGradeColor(gradeNum);
		
		if (this.mt_Grade != null)
		{
			this.mt_Grade.text = this.m_BaseObj.m_iGrade.ToString();
		}
		
		if (this.mi_HeroClass != null)
		{
			this.mi_HeroClass.sprite = EpicTales.s_Instance.getHeroClassIcon(this.m_BaseObj.m_eHeroClass);
		}

		StatData data = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_BaseObj.m_iVnum].reinforcementMaxData;
		// The table holds percentages, e.g. an entry of 80 with a maximum HitPoint of 1000 shows
		// 800. gradeNum must be a valid key or index into heroUpgradeRatio.
		float ratio = EpicTales.s_Instance.m_protoDataMgr.heroUpgradeRatio[gradeNum] / 100f;

		this.mt_Hp.text = EpicTales.s_Instance.getAbility(eAbilityType.HitPoint);
		// Mathf.RoundToInt rounds to the nearest integer, sending exact halves to the even
		// neighbour.
		this.mt_HpValue.text = string.Format("{0}", Mathf.RoundToInt(data.HitPoint * ratio));

		this.mt_At.text = EpicTales.s_Instance.getAbility(eAbilityType.AttackDamage);
		this.mt_AtValue.text = string.Format("{0}", Mathf.RoundToInt(data.AttackDamage * ratio));

		this.mt_Ma.text = EpicTales.s_Instance.getAbility(eAbilityType.AbilityPower);
		this.mt_MaValue.text = string.Format("{0}", Mathf.RoundToInt(data.AbilityPower * ratio));

		this.mt_Df.text = EpicTales.s_Instance.getAbility(eAbilityType.Armor);
		this.mt_DfValue.text = string.Format("{0}", Mathf.RoundToInt(data.Armor * ratio));
		
		this.mt_Re.text = EpicTales.s_Instance.getAbility(eAbilityType.Resistance);
		this.mt_ReValue.text = string.Format("{0}", Mathf.RoundToInt(data.Resistance * ratio));

		if (this.mb_IsUpgrade == true)
		{
			// Every ribbon image gets the same sprite for gradeNum.
			for (int i = 0; i < this.mi_GradeRibbon.Length; i++)
			{
				this.mi_GradeRibbon[i].sprite = EpicTales.s_Instance.getGradeRibbon(gradeNum);
			}
			
			this.mi_HeroFrame.sprite = EpicTales.s_Instance.getUpGradeNonFrame(gradeNum);
		}
	}
	
	public void SettingGradeUpInfo(bool isBefore, BaseObj bo)
	{
		this.m_BaseObj = bo;

		if (this.mt_Transcendence != null)
		{
			this.mt_Transcendence.text = string.Empty;
			
			if (this.m_BaseObj.m_iTranscendence > 0)
			{
				this.mt_Transcendence.text = this.m_BaseObj.m_iTranscendence.ToString();
			}
		}
		
		// The after side shows the next grade, e.g. m_iGrade 2 gives 2 before and 3 after.
		int gradeNum = this.m_BaseObj.m_iGrade;

		if (isBefore == false)
		{
			gradeNum += 1;
		}
		
		// Both of the first two branches read the entry at vnum plus 2000 whenever gradeNum is
		// below 5, e.g. vnum 15 reads 2015. From grade 5 up, the hero's own entry is used.
		if (isBefore == true && gradeNum < 5)
		{
			this.m_HeroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_BaseObj.m_iVnum + 2000];
		}
		else if (gradeNum < 5)
		{
			this.m_HeroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_BaseObj.m_iVnum + 2000];
		}
		else
		{
			this.m_HeroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_BaseObj.m_iVnum];
		}
		
		this.mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(this.m_HeroElement.heroIcon);
		this.mi_HeroFrame.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG(m_BaseObj.m_iUpgrade);

		this.m_HeroLevel.SetText(this.m_BaseObj.m_iHeroLevel.ToString());

		if (isBefore == false)
		{
			// gradeNum is 1 here only when m_iGrade was 0. It is replaced by the base entry's
			// startGrade, which also becomes the key for heroGrowData below.
			if (gradeNum == 1)
			{
				gradeNum = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_BaseObj.m_iVnum].startGrade;
			}
			this.mt_Grade.text = gradeNum.ToString();
		}
		else
		{
			// A before grade of 0 hides the grade display and shows mg_HeroSeed instead.
			if (gradeNum == 0)
			{
				this.mg_HeroGrade.SetActive(false);
				this.mg_HeroSeed.SetActive(true);
			}
			else
			{
				this.mg_HeroSeed.SetActive(false);
				this.mg_HeroGrade.SetActive(true);
				this.mt_Grade.text = gradeNum.ToString();
			}
		}
		
		this.mi_HeroClass.sprite = EpicTales.s_Instance.getHeroClassIcon(this.m_BaseObj.m_eHeroClass);
		
		// heroGrowData must contain gradeNum. The values shown are that grade's bonuses, hence the
		// "+" prefix.
		StatData data = this.m_HeroElement.heroGrowData[gradeNum];
		
		this.mt_Hp.text = EpicTales.s_Instance.getAbility(eAbilityType.HitPoint);
		this.mt_HpValue.text = string.Format("+{0}", Mathf.RoundToInt(data.HitPoint));
		
		this.mt_At.text = EpicTales.s_Instance.getAbility(eAbilityType.AttackDamage);
		this.mt_AtValue.text = string.Format("+{0}", Mathf.RoundToInt(data.AttackDamage));
		
		this.mt_Ma.text = EpicTales.s_Instance.getAbility(eAbilityType.AbilityPower);
		this.mt_MaValue.text = string.Format("+{0}", Mathf.RoundToInt(data.AbilityPower));
		
		this.mt_Df.text = EpicTales.s_Instance.getAbility(eAbilityType.Armor);
		this.mt_DfValue.text = string.Format("+{0}", Mathf.RoundToInt(data.Armor));
		
		this.mt_Re.text = EpicTales.s_Instance.getAbility(eAbilityType.Resistance);
		this.mt_ReValue.text = string.Format("+{0}", Mathf.RoundToInt(data.Resistance));
		
		// The summary formats text 43 with the rounded sum of the five bonuses, e.g. 10+5+0+3+2
		// gives 20.
		this.mt_HeroGrade.text = string.Format(Translation.GetStr(43), 
		                                       Mathf.RoundToInt(data.HitPoint + data.AttackDamage + data.AbilityPower + data.Armor + data.Resistance));
	}

	/// <summary>
	/// Works like SettingGradeUpInfo but always uses the hero's own entry, soul stone icon and
	/// frame getters, and the soldier UI level. Here the before side is m_iGrade minus 1 and the
	/// after side is m_iGrade.
	/// </summary>
	public void SettingSoldierGradeUpInfo(bool isBefore, BaseObj bo)
	{
		this.m_BaseObj = bo;
		
		int gradeNum = this.m_BaseObj.m_iGrade;

		if (isBefore == true)
		{
			gradeNum -= 1;
		}
		
		this.m_HeroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_BaseObj.m_iVnum];
		
		this.mi_HeroIcon.sprite = EpicTales.s_Instance.getSoulStoneIcon(this.m_HeroElement.heroIcon);
		this.mi_HeroFrame.sprite = EpicTales.s_Instance.getSoulStoneFrame(gradeNum);
		this.mi_SoulStoneGrade.sprite = EpicTales.s_Instance.getMonsterGradeIcon(gradeNum);
		
		this.m_HeroLevel.SetText(this.m_BaseObj.m_iSoldierUILevel.ToString());
		
		StatData data = this.m_HeroElement.heroGrowData[gradeNum];
		
		this.mt_Hp.text = EpicTales.s_Instance.getAbility(eAbilityType.HitPoint);
		this.mt_HpValue.text = string.Format("+{0}", Mathf.RoundToInt(data.HitPoint));
		
		this.mt_At.text = EpicTales.s_Instance.getAbility(eAbilityType.AttackDamage);
		this.mt_AtValue.text = string.Format("+{0}", Mathf.RoundToInt(data.AttackDamage));
		
		this.mt_Ma.text = EpicTales.s_Instance.getAbility(eAbilityType.AbilityPower);
		this.mt_MaValue.text = string.Format("+{0}", Mathf.RoundToInt(data.AbilityPower));
		
		this.mt_Df.text = EpicTales.s_Instance.getAbility(eAbilityType.Armor);
		this.mt_DfValue.text = string.Format("+{0}", Mathf.RoundToInt(data.Armor));
		
		this.mt_Re.text = EpicTales.s_Instance.getAbility(eAbilityType.Resistance);
		this.mt_ReValue.text = string.Format("+{0}", Mathf.RoundToInt(data.Resistance));
		
		this.mt_HeroGrade.text = string.Format(Translation.GetStr(43), 
		                                       Mathf.RoundToInt(data.HitPoint + data.AttackDamage + data.AbilityPower + data.Armor + data.Resistance));
	}
}
