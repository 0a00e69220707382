using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Plays one dialogue of the dialogue table over the screen. The letterbox bars slide in
/// (SetCinemaInFinish), each line's box unfolds (SetDescFinish) and waits for a click, folds
/// (SetDescFinish again) and the next line follows; after the last line the bars slide out
/// (SetCinemaOutFinish), dialogueEnd is set and the panel hides itself. Callers wait on either.
/// A speaker (a hero, or an NPC where the id names no hero) slides in from its side to its place
/// with its line and, on a line that takes it out, slides out (SetCharFinish / SetNpcFinish)
/// before the next line. A dialogue in a running battle (bBattle) holds the battle until it ends.
/// </summary>
public class TutorialPanelMgr : MonoBehaviour
{
	public CinemaAnimation cinemaBg1;
	public CinemaAnimation cinemaBg2;
	public ScaleAnimation descObj;
	public Text mt_Name;
	public Text mt_Desc;
	// 화자가 서는 자리 (DialogueData.dialogueTo)
	public Transform[] charTrans;

	[HideInInspector] public bool dialogueEnd = true;

	List<DialogueData> mlst_Dialogue;
	int mi_Index;
	bool mb_DescOpen = false;
	bool mb_Click = false;
	bool mb_Battle = false;
	bool mb_ShowDesc = false;

	// 나와 있는 화자 (heroID)
	Dictionary<int, GameObject> mdic_Speaker = new Dictionary<int, GameObject>();

	public void SetDialogueData(int dialogueIdx, bool bBattle = false)
	{
		mlst_Dialogue = EpicTales.s_Instance.m_protoDialogueMgr.dialogueElementDic[dialogueIdx].dialogueDataList;
		mi_Index = 0;
		mb_DescOpen = false;
		mb_Click = false;
		mb_ShowDesc = false;
		dialogueEnd = false;

		mb_Battle = bBattle;
		if (mb_Battle)
			Time.timeScale = 0.0f;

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
		foreach (GameObject speaker in mdic_Speaker.Values)
			Destroy(speaker);
		mdic_Speaker.Clear();

		if (mb_Battle && BattleMgr.s_Instance != null)
			BattleMgr.s_Instance.beforeSpeedBattle();
		mb_Battle = false;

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

		// 퇴장하는 화자는 다 나간 뒤에 다음 대사로 (SetCharFinish / SetNpcFinish)
		DialogueData data = mlst_Dialogue[mi_Index];
		if (data.dialogueInOut == eInOutType.eOut && mdic_Speaker.ContainsKey(data.heroID))
		{
			mdic_Speaker[data.heroID].GetComponent<MoveAnimation>().SetDialogueData(data.dialogueFrom, false);
			return;
		}

		NextLine();
	}

	public void SetCharFinish(int heroID)
	{
		RemoveSpeaker(heroID);
	}

	public void SetNpcFinish(string npcName)
	{
		foreach (KeyValuePair<int, GameObject> speaker in mdic_Speaker)
		{
			if (speaker.Value.name == npcName)
			{
				RemoveSpeaker(speaker.Key);
				return;
			}
		}
	}

	public void Click()
	{
		if (!mb_Click)
			return;

		mb_Click = false;
		descObj.SetDialogueData();
	}

	void RemoveSpeaker(int heroID)
	{
		if (!mdic_Speaker.ContainsKey(heroID))
			return;

		Destroy(mdic_Speaker[heroID]);
		mdic_Speaker.Remove(heroID);
		NextLine();
	}

	void NextLine()
	{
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

	void ShowLine()
	{
		DialogueData data = mlst_Dialogue[mi_Index];
		switch (data.dialogueType)
		{
		case eDialogueType.eChar:
			mt_Name.text = EpicTales.s_Instance.m_protoDataMgr.heroElementDic.ContainsKey(data.heroID) ? Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[data.heroID].heroNameID) : string.Empty;
			ShowSpeaker(data);
			break;
		case eDialogueType.eLordLine:
			mt_Name.text = EpicTales.s_Instance.m_playerName;
			break;
		default:
			mt_Name.text = string.Empty;
			break;
		}
		mt_Desc.text = Translation.GetStr(data.dialogueDescID);

		// The box unfolds again when it is enabled again, in Update: the fold that ends a line
		// stops the box's own update after it has reported here.
		descObj.gameObject.SetActive(false);
		mb_ShowDesc = true;
	}

	void Update()
	{
		if (mb_ShowDesc)
		{
			mb_ShowDesc = false;
			descObj.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// A speaker not yet out comes in from dialogueFrom to the place dialogueTo, turned by fAngle
	/// (and half a turn more when bFlip); each of its lines plays the habit motion of its emotion.
	/// </summary>
	void ShowSpeaker(DialogueData data)
	{
		GameObject speaker;
		if (!mdic_Speaker.TryGetValue(data.heroID, out speaker))
		{
			if (EpicTales.s_Instance.m_protoDataMgr.heroElementDic.ContainsKey(data.heroID))
			{
				CharObj charObj = EpicTales.s_Instance.m_protoDataMgr.GetCharObj(data.heroID);
				speaker = (GameObject)Instantiate(charObj.gameObject, new Vector3(0, 10000, 0), Quaternion.identity);
				speaker.name = charObj.gameObject.name;

				CharObj copyCharObj = speaker.GetComponent<CharObj>();
				copyCharObj.baseObj = new BaseObj(data.heroID);
				string n = string.IsNullOrEmpty(charObj.aniPath) ? charObj.gameObject.name : charObj.aniPath;
				if (copyCharObj.baseObj.IsCharType() == eCharType.Monster)
					copyCharObj.animNameList = copyCharObj.anim.AddClipsFromResources("Characters/monster/" + n, n);
				else
					copyCharObj.animNameList = copyCharObj.anim.AddClipsFromResources("Characters/Player/" + n, n);
			}
			else
			{
				GameObject npcPrefab = BundleResources.Load("Prefabs/NPC/" + string.Format("NPC{0:00}", data.heroID)) as GameObject;
				speaker = (GameObject)Instantiate(npcPrefab, new Vector3(0, 10000, 0), Quaternion.identity);
				speaker.name = npcPrefab.name;
			}

			speaker.transform.SetParent(charTrans[data.dialogueTo]);
			speaker.transform.localPosition = Vector3.zero;
			speaker.transform.localRotation = Quaternion.Euler(0f, data.fAngle + (data.bFlip ? 180f : 0f), 0f);

			// UI 카메라에 보이도록
			int UI_LAYER = LayerMask.NameToLayer("UI");
			foreach (Renderer r in speaker.GetComponentsInChildren<Renderer>())
				r.gameObject.layer = UI_LAYER;

			speaker.AddComponent<MoveAnimation>().SetDialogueData(data.dialogueFrom, true);
			mdic_Speaker.Add(data.heroID, speaker);
		}

		CharObj speakerObj = speaker.GetComponent<CharObj>();
		if (speakerObj != null)
			speakerObj.anim.Play("habit" + data.emotion, 0.05f, true);
	}
}
