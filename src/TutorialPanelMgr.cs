using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Plays one dialogue of the dialogue table over the screen. The letterbox bars slide in
/// (SetCinemaInFinish), each line's box unfolds (SetDescFinish) and waits for a click, folds
/// (SetDescFinish again) and the next line follows; after the last line the bars slide out
/// (SetCinemaOutFinish), dialogueEnd is set and the panel hides itself. Callers wait on either.
/// </summary>
public class TutorialPanelMgr : MonoBehaviour
{
	public CinemaAnimation cinemaBg1;
	public CinemaAnimation cinemaBg2;
	public ScaleAnimation descObj;
	public Text mt_Name;
	public Text mt_Desc;

	[HideInInspector] public bool dialogueEnd = true;

	List<DialogueData> mlst_Dialogue;
	int mi_Index;
	bool mb_DescOpen = false;
	bool mb_Click = false;

	public void SetDialogueData(int dialogueIdx, bool bBattle = false)
	{
		mlst_Dialogue = EpicTales.s_Instance.m_protoDialogueMgr.dialogueElementDic[dialogueIdx].dialogueDataList;
		mi_Index = 0;
		mb_DescOpen = false;
		mb_Click = false;
		dialogueEnd = false;

		descObj.gameObject.SetActive(false);
		gameObject.SetActive(true);

		// Re-enabling the bars starts their slide in again.
		cinemaBg1.gameObject.SetActive(false);
		cinemaBg2.gameObject.SetActive(false);
		cinemaBg1.gameObject.SetActive(true);
		cinemaBg2.gameObject.SetActive(true);
	}

	public void SetCinemaInFinish()
	{
		ShowLine();
	}

	public void SetCinemaOutFinish()
	{
		dialogueEnd = true;
		gameObject.SetActive(false);
	}

	public void SetDescFinish()
	{
		mb_DescOpen = !mb_DescOpen;
		if (mb_DescOpen)
		{
			mb_Click = true;
			return;
		}

		mi_Index++;
		if (mi_Index < mlst_Dialogue.Count)
		{
			ShowLine();
		}
		else
		{
			cinemaBg1.SetDisable();
			cinemaBg2.SetDisable();
		}
	}

	/// <summary>
	/// Characters and NPCs this panel does not place report their slide-out here; the dialogue goes
	/// on by clicks alone.
	/// </summary>
	public void SetCharFinish(int heroID)
	{
	}

	public void SetNpcFinish(string npcName)
	{
	}

	public void Click()
	{
		if (!mb_Click)
			return;

		mb_Click = false;
		descObj.SetDialogueData();
	}

	void ShowLine()
	{
		DialogueData data = mlst_Dialogue[mi_Index];
		switch (data.dialogueType)
		{
		case eDialogueType.eChar:
			mt_Name.text = Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[data.heroID].heroNameID);
			break;
		case eDialogueType.eLordLine:
			mt_Name.text = EpicTales.s_Instance.m_playerName;
			break;
		default:
			mt_Name.text = string.Empty;
			break;
		}
		mt_Desc.text = Translation.GetStr(data.dialogueDescID);

		descObj.gameObject.SetActive(true);
	}
}
