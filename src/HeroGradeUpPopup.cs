/*
 * One object serves two views. ShopSummonHero shows a summon result, and SettingPopup shows the
 * before and after state of a grade-up. Each view turns mg_SummonPopup and mg_Main on or off in
 * opposite ways and sets mb_HideHero. Update hides the hero model once the canvas group is fully
 * visible, which only happens in the grade-up view.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroGradeUpPopup : UIPopup 
{	
	public GameObject mg_HeroPosObj;
	public GameObject mg_Main;
	public GameObject mg_SummonPopup;
	public GameObject mg_SummonPopupInfo;

	public Text mt_BaseUITitle;
	public Text mt_BaseUIHeroName;
	public Image mi_BaseUIHeroGrade;
	public Text mt_SummonMsg;

	public UIProgressBar m_SoulStoneBar;
	public Text mt_SoulStoneCount;
	public Text mt_Title;

	public HeroStateInfo m_BeforeInfo;
	public HeroStateInfo m_NextInfo;

	BaseObj m_BaseObj;
	
	/// <summary>
	/// True in the grade-up view, so Update hides the hero model after the fade-in; false in the
	/// summon view keeps the model shown.
	/// </summary>
	bool mb_HideHero;
	
	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.HeroGradeUpPopup);
	}
	
	public void ShopSummonHero (BaseObj bo, int Point, int TotalPoint, CharacterGetType_E type)
	{
		m_BaseObj = bo;
		if(mg_SummonPopup != null) mg_SummonPopup.SetActive(true);
		if(mg_Main != null) mg_Main.SetActive(false);
		
		mt_BaseUITitle.text = Translation.GetStr(127);
		
		HeroElement he;
		
		// Heroes with a start grade below 5 and an id of 2000 or more use id − 2000, so 2015
		// becomes 15; all other heroes use their own id.
		if(m_BaseObj.heroElement.startGrade < 5)
		{
			if(m_BaseObj.heroElement.heroID - 2000 < 0 ) he = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_BaseObj.heroElement.heroID];
			else he = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_BaseObj.heroElement.heroID - 2000];
		}
		else he = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_BaseObj.heroElement.heroID];

		mt_BaseUIHeroName.text = Translation.GetStr(he.heroNameID);
		mi_BaseUIHeroGrade.sprite = EpicTales.s_Instance.getHeroGradeIcon(he.startGrade);

		if(type == CharacterGetType_E.ShopSummon)
		{
			mg_SummonPopupInfo.SetActive(true);
			mt_SummonMsg.text = string.Format(Translation.GetStr(121), Point);
			
			int heroMaterial = 0;
			
			// Soul stone goal. At grade 0 or less, the entries from 0 up to the start grade are
			// added, so a start grade of 3 adds entries 0 to 3. Grade 6 or more counts as max with
			// a goal of 1. Any other grade uses the entry for the next grade.
			if(m_BaseObj.m_iGrade <= 0)
			{
				for(int i = 0; i <= he.startGrade; i++)
				{
					heroMaterial += EpicTales.s_Instance.m_protoDataMgr.heroGradeMaterial[i];
				}
			}
			else if(m_BaseObj.m_iGrade >= 6)
			{
				heroMaterial = 1; // 분모가 0이되면 안되니까
			}
			else heroMaterial = EpicTales.s_Instance.m_protoDataMgr.heroGradeMaterial[m_BaseObj.m_iGrade+1];
			
			if(heroMaterial == 1) mt_SoulStoneCount.text = string.Format("{0}/{1}", TotalPoint, "MAX");
			else mt_SoulStoneCount.text = string.Format("{0}/{1}", TotalPoint, heroMaterial);
			
			// Example: 30 points toward a goal of 60 fill the bar to 0.5.
			m_SoulStoneBar.Value = (float)TotalPoint/(float)heroMaterial;
		}
		else
		{
			mg_SummonPopupInfo.SetActive(false);
		}

		mg_HeroPosObj.SetActive(true);
		mb_HideHero = false;
	}
	
	public void SettingPopup(BaseObj bo)
	{
		mg_HeroPosObj.SetActive(true);
		
		if(mg_SummonPopup != null) mg_SummonPopup.SetActive(false);

		if(mg_Main != null) mg_Main.SetActive(true);
		
		m_BaseObj = bo;
		m_BeforeInfo.SettingGradeUpInfo(true, m_BaseObj);
		m_NextInfo.SettingGradeUpInfo(false, m_BaseObj);
		
		mb_HideHero = true;

		SetTitle();	
	}

	void Update () 
	{
		// Needs a CanvasGroup on the same object.
		if(GetComponent<CanvasGroup>().alpha >= 1f && mb_HideHero)
		{
			mg_HeroPosObj.SetActive(false);
		}
	}

	void SetTitle()
	{
		// Hero grade 4 and avatar grade 4 use text 241, avatar grade 0 uses 243, and everything
		// else uses 242. Character types that are not listed leave the title unchanged.
		switch(m_BaseObj.IsCharType())
		{
		case eCharType.Hero:
			if(m_BaseObj.m_iGrade == 4)
				mt_Title.text = Translation.GetStr(241);
			else
				mt_Title.text = Translation.GetStr(242);
			break;
			
		case eCharType.Avatar:
			if(m_BaseObj.m_iGrade == 0)
				mt_Title.text = Translation.GetStr(243);
			else if(m_BaseObj.m_iGrade == 4)
				mt_Title.text = Translation.GetStr(241);
			else
				mt_Title.text = Translation.GetStr(242);
			break;
			
		case eCharType.Monster:
			mt_Title.text = Translation.GetStr(242);
			break;
		}
	}
}
