/*
 * Fills a character-acquired popup when its GameObject is enabled. It copies the object,
 * acquisition kind and number from the linked Animation_Play_Effect. It then looks up the hero
 * element to show the name, shows one grade icon chosen by character type, and sets the title from
 * the acquisition kind. Disabling it plays a UI sound if the game singleton still exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroGetEff : MonoBehaviour
{
    public Animation_Play_Effect m_Animation_Play_Effect;

	public Text mt_Title;
	public Text mt_HeroName;
	public Image mi_HeroGrade;
    public Image mi_MonsterGrade;

    private BaseObj m_BaseObj;
    private CharacterGetType_E m_GetType;
    private int mi_Vnum;

	private void OnEnable()
	{
        m_BaseObj = m_Animation_Play_Effect.m_BaseObj;
        m_GetType = m_Animation_Play_Effect.m_GetType;
        mi_Vnum   = m_Animation_Play_Effect.mi_Vnum;

		// Both grade icons are hidden first so only the one matching the character type appears; a
		// type that is not hero, avatar or monster shows neither.
		mi_HeroGrade.gameObject.SetActive(false);
		mi_MonsterGrade.gameObject.SetActive(false);

		HeroElement heroElement;
		if (m_BaseObj.m_iGrade < 5)
		{
			// For grades below 5, IDs of 2000 or more are shifted down by 2000 before the lookup,
			// e.g. 2015 looks up 15; grade 5 and up always use the ID as is.
			if (m_BaseObj.heroElement.heroID - 2000 < 0)
			{
				heroElement 
					= EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_BaseObj.heroElement.heroID];
			}
			else
			{
				heroElement 
					= EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_BaseObj.heroElement.heroID-2000];
			}
		}
		else
		{
			heroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_BaseObj.heroElement.heroID];
		}
		mt_HeroName.text = Translation.GetStr(heroElement.heroNameID);

	    if(m_BaseObj.IsCharType() == eCharType.Hero || m_BaseObj.IsCharType() == eCharType.Avatar)
	    {
			mi_HeroGrade.gameObject.SetActive(true);
		    mi_HeroGrade.sprite = EpicTales.s_Instance.getHeroGradeIcon(m_BaseObj.m_iGrade);
	    }
		else if(m_BaseObj.IsCharType() == eCharType.Monster)
		{
            mi_MonsterGrade.gameObject.SetActive(true);
            mi_MonsterGrade.sprite = EpicTales.s_Instance.getMonsterGradeIcon(m_BaseObj.m_iGrade);
		}

		switch (m_GetType)
		{
			case CharacterGetType_E.Reincarnation :
				mt_Title.text = Translation.GetStr(122);
				break;
			case CharacterGetType_E.MonsterCompos :
				mt_Title.text = Translation.GetStr(123);
				break;
			case CharacterGetType_E.SummonGet :
				mt_Title.text = Translation.GetStr(124);
				break;
			case CharacterGetType_E.Evolution :
				mt_Title.text = Translation.GetStr(125);
				break;
			case CharacterGetType_E.WakeUp :
				mt_Title.text = Translation.GetStr(126);
				break;
			case CharacterGetType_E.FirstSummon :
			// Both summon kinds share one title and replace the hero grade sprite with the
			// element's start grade, overriding the sprite set above.
			case CharacterGetType_E.ShopSummon :
				mt_Title.text = Translation.GetStr(127);
				mi_HeroGrade.sprite = EpicTales.s_Instance.getHeroGradeIcon(heroElement.startGrade);
				break;
		}
	}

	private void OnDisable()
	{
		// The sound is requested only when the singleton instance exists.
		if (EpicTales.s_Instance != null)
			EpicTales.s_Instance.m_audioBoxMgr.PlayUISound(10);
	}
}
