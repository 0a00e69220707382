/*
 * An upgrade result popup plays a UI sound and fills the before and after HeroStateInfo panels
 * from the same BaseObj. It lights the ribbon effect for the new upgrade level. Below level 6 it
 * shows the skill tied to that level. It ends tutorial 12 if it is running.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroUpgradePopup : UIPopup
{
	public HeroStateInfo m_BeforeInfo;
	public HeroStateInfo m_NextInfo;

	public GameObject[] mg_RibonEff;

	public GameObject mg_AddSkill;
	public Image mi_SkillIcon;
	public Image mi_SkillFrame;
	public Text mt_SkillName;

	private BaseObj m_BaseObj;
	
	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.HeroUpgradePopup);
	}

	public void SettingPopup(BaseObj bo)
	{
		EpicTales.s_Instance.m_audioBoxMgr.PlayUISound(4, -1, false);

		this.m_BaseObj = bo;

		this.m_BeforeInfo.SettingUpgradeInfo(true, this.m_BaseObj);
		this.m_NextInfo.SettingUpgradeInfo(false, this.m_BaseObj);

		for (int i = 0; i < this.mg_RibonEff.Length; i++)
		{
			// Effect i belongs to upgrade level i+1, e.g. m_iUpgrade 3 lights only mg_RibonEff[2].
			if (i + 1 == this.m_BaseObj.m_iUpgrade)
			{
				this.mg_RibonEff[i].SetActive(true);
			}
			else
			{
				this.mg_RibonEff[i].SetActive(false);
			}
		}


		if (this.m_BaseObj.m_iUpgrade >= 6)
		{
			this.mg_AddSkill.SetActive(false);
		}
		else
		{
			// Upgrade level n shows skillSlot[n-1] with frame grade n, e.g. level 2 uses slot 1
			// and frame 2. m_iUpgrade must be at least 1 here.
			int num = this.m_BaseObj.m_iUpgrade - 1;

			this.mg_AddSkill.SetActive(true);
			this.mi_SkillIcon.sprite = EpicTales.s_Instance.getSkillIcon(m_BaseObj.skillSlot[num].m_skillIcon);
			this.mt_SkillName.text = Translation.GetStr(m_BaseObj.skillSlot[num].m_iSkillNameID);
			this.mi_SkillFrame.sprite = EpicTales.s_Instance.getSkillGradeFrameBG(num+1);
		}

		// If tutorial 12 is active, its end routine runs on the EpicTales instance rather than on
		// this popup.
		if (EpicTales.IsTutorial(12))
		{
			EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
		}
	}
}
