/*
 * Click handler that closes a summon result effect. It updates global flags on the game singleton,
 * requests a tutorial dialogue when the tutorial is at one of three new-summon steps, then
 * destroys the assigned object.
 */
using UnityEngine;

public class UIEffBgBtn : MonoBehaviour 
{
	public GameObject destroyObj;

	public void Click()
	{
		DBG.Log("UIEffBgBtn");

		// The achievement notice and escape-key unblocking are both skipped while the steel island
		// summon flag is set.
		if (!EpicTales.s_Instance.bSteelIslandSummon)
		{
			EpicTales.s_Instance.bAchievementNotice = true;
		}

		EpicTales.s_Instance.bShopSummon = false;

		if (GoodsCanvas.s_Instance != null && 
			!EpicTales.s_Instance.bSteelIslandSummon)
		{
			GoodsCanvas.s_Instance.bNotClickEscape = false;
		}

		if(EpicTales.IsTutorial((int)TutorialMode_E.nextButton))
		{			
            if (EpicTales.m_tutoStep == (long)eTutorialStep.TUTOSTEP_NEW_SUMMON_1)
            {
                EpicTales.s_Instance.TutoDialogue(13);
            }
            else if (EpicTales.m_tutoStep == (long)eTutorialStep.TUTOSTEP_NEW_SUMMON_2)
            {
                EpicTales.s_Instance.TutoDialogue(14);
            }
            else if (EpicTales.m_tutoStep == (long)eTutorialStep.TUTOSTEP_NEW_SUMMON_3)
            {
                EpicTales.s_Instance.TutoDialogue(15);
            }
		}

		DestroyObject(destroyObj.gameObject);
	}
}
