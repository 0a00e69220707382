/*
 * Drives the 3D character lineup behind the main menu: it spawns a copy of each nonzero
 * main-character vnum, places it from per-slot tables, and reacts to taps with a victory
 * animation. On each frame it toggles the menu lights by whether a menu or popup is open. When the
 * menu scrolls, a caller must clear bAllMoveOK and then call CharMoveUpdate every frame;
 * characters run toward their left or right slots until all arrive and the flag is set again.
 * MoveCam slides the character camera by a scroll ratio scaled by revisionNum, which Start
 * computes before CreateChar runs.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class MainMenuCharManager : MonoBehaviour
{
	public Camera mainMenuCharCamera;
	public static MainMenuCharManager sInstance;

	public List<CharObj> mainMenuCharList = new List<CharObj>();
	/// <summary>
	/// Per-slot base positions: y and z are used as they stand, x is read from the move tables and
	/// rewritten once a move finishes.
	/// </summary>
	public Vector3[] charPosList;
	public Vector3[] charLeftRotList;
	public Vector3[] charRightRotList;

	/// <summary>
	/// leftCharPosIndex[i] picks the entry of charMoveLeftPosXList for character i, and
	/// rightcharPosIndex[i] does the same in charMoveRightPosXList; each needs at least as many
	/// entries as there are characters.
	/// </summary>
	public int[] leftCharPosIndex; 
	public int[] rightcharPosIndex;

	/// <summary>
	/// Filled in Start from the x values of charPosList, while the right-side list comes from the
	/// inspector.
	/// </summary>
	List<float> charMoveLeftPosXList = new List<float>();
	public List<float> charMoveRightPosXList = new List<float>();
	List<bool> bCharRotList = new List<bool>();

	int currentIdx = -1;

	public float camMoveDist = 500f;
	public float charMoveSpeed = 150;
	[HideInInspector]
	public bool bAllMoveOK = true;
	public float charRotSpeed = 25f;
	/// <summary>
	/// Overwritten in Start, so an inspector value is never used.
	/// </summary>
	public float revisionNum;
	
	public GameObject mainLight;
	public GameObject charLight;

	/// <summary>
	/// Extra object spawned for vnum 207 and parented to that character; null when no such
	/// character exists.
	/// </summary>
	CharObj emilyObj;

	void Awake()
	{
		sInstance = this;
	}

	// Use this for initialization
	void Start ()
	{
        // For example, a targetMaxPosX of -1366 gives 1366 / 1366 + 0.07 = 1.07.
        revisionNum = Mathf.Abs(MainMenuScrollManager.sInstance.targetMaxPosX) / 1366f + 0.07f;
        DBG.Log(revisionNum);

		// The left x list must be filled before CreateChar, which reads it when
		// mainMenuScrollIndex is 0.
		for(int i = 0; i < charPosList.Length; i++)
		{
			charMoveLeftPosXList.Add(charPosList[i].x);
			bCharRotList.Add(false);
		}


		CreateChar();
	}

	void Update()
	{

		// A press is handled before the light switch, so the light state from the previous frame
		// is still in place during ShootRay.
		if(Input.GetMouseButtonDown(0))
		{
			ShootRay();
		}

		// The character light replaces the main light and the main effect is hidden while any menu
		// or popup covers the scene.
		if (UIManager.s_Instance != null && UIManager.s_Instance.GetIsShowMenuORPopup())
		{
			mainLight.SetActive(false);
			charLight.SetActive(true);
			MainMenuScrollManager.sInstance.mainEffect.SetActive(false);
		}
		else
		{
			mainLight.SetActive(true);
			charLight.SetActive(false);
			MainMenuScrollManager.sInstance.mainEffect.SetActive(true);
		}
	}

	public void stopVictorySound()
	{
		for(int i=0;i<mainMenuCharList.Count;i++)
		{
			if(mainMenuCharList[i] == null) continue;

			if(mainMenuCharList[i].m_SoundPlayer != null)
				mainMenuCharList[i].m_SoundPlayer.Sound_Victory_Stop();
			
			// Only a victory animation is cut back to the stand pose; any other animation keeps
			// playing.
			if(mainMenuCharList[i].anim.currentAnimation == EnumNames.GetName(AnimState.victory))
				mainMenuCharList[i].anim.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);

			mainMenuCharList[i].OffTrailController();
		}
	}

	public void CreateChar()
	{
		// Old clones are destroyed first, so repeated calls rebuild the lineup instead of stacking
		// new copies on top.
		ClearCharList();
		int[] mainCharVnum = Array.FindAll(EpicTales.s_Instance.m_mainCharVnum, v => v != 0);
		
		for(int i = 0; i < mainCharVnum.Length; i++)
		{
			DBG.Log("Main Char VNum = "+mainCharVnum[i]);
		}
		
		for(int i = 0; i < mainCharVnum.Length; i++)
		{
			if(mainCharVnum[i] == 0) continue;
			
			// The prototype is found through vnum, then baseObjDic, then the hero ID, and a copy
			// of it is instantiated.
			CharObj charObj = EpicTales.s_Instance.m_protoDataMgr.GetCharObj(EpicTales.s_Instance.baseObjDic[mainCharVnum[i]].heroElement.heroID);
			GameObject copyCharObj = Instantiate(charObj.gameObject,Vector3.zero,Quaternion.identity) as GameObject;
			
			mainMenuCharList.Add(copyCharObj.gameObject.GetComponent<CharObj>());
			// Index i matches the new entry because each pass appends exactly one character.
			mainMenuCharList[i].transform.SetParent(gameObject.transform);
			
			// Scroll index 0 uses the left layout and 1 uses the right one; any other value skips
			// positioning and rotation.
			switch(EpicTales.s_Instance.mainMenuScrollIndex)
			{
			case 0:
				// For example, with leftCharPosIndex[0] = 2, character 0 takes x from
				// charMoveLeftPosXList[2], which holds charPosList[2].x as it was in Start, and
				// takes y and z from slot 0.
				mainMenuCharList[i].transform.localPosition = new Vector3(charMoveLeftPosXList[leftCharPosIndex[i]],charPosList[i].y,charPosList[i].z);
				mainMenuCharList[i].transform.rotation = Quaternion.Euler(charLeftRotList[i]);
				break;
			case 1:
				mainMenuCharList[i].transform.localPosition = new Vector3(charMoveRightPosXList[rightcharPosIndex[i]],charPosList[i].y,charPosList[i].z);
				mainMenuCharList[i].transform.rotation = Quaternion.Euler(charRightRotList[i]);
				break;
			}
			
			mainMenuCharList[i].transform.localScale = new Vector3(45f,45f,45f);

			// ShootRay can only hit characters through this collider; its height and center are in
			// local units, so the scale of 45 enlarges it.
			CapsuleCollider col = mainMenuCharList[i].gameObject.AddComponent<CapsuleCollider>();
			col.height = 1.5f;
			col.center = new Vector3(0,1,0);
			
			string n = charObj.gameObject.name;
			
			// aniPath, when set, replaces the prefab name both in the resource folder path and as
			// the clip prefix.
			if(!string.IsNullOrEmpty(charObj.aniPath))
			{
				n = charObj.aniPath;
			}
			
			if(charObj.baseObj.IsCharType() == eCharType.Monster)
			{
				// The loaded clip names are stored on the prototype, not on the spawned copy.
				charObj.animNameList = mainMenuCharList[i].anim.AddClipsFromResources("Characters/monster/"+n,n);
			}
			else
			{
				charObj.animNameList = mainMenuCharList[i].anim.AddClipsFromResources("Characters/Player/"+n,n);
			}
			
			mainMenuCharList[i].anim.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);

			if(mainCharVnum[i] == 207)
			{
				CharObj emilyObjOri = EpicTales.s_Instance.m_protoDataMgr.GetCharObj("WorldObj/Player/1207_Emily");
				GameObject copyEmilyObj = Instantiate(emilyObjOri.gameObject,Vector3.zero,Quaternion.identity) as GameObject;
				emilyObj = copyEmilyObj.GetComponent<CharObj>();
				emilyObj.anim = copyEmilyObj.GetComponent<RuntimeAnimAdder>();

				// Parenting makes the extra object follow the character's movement, scale and
				// active state, so its local offset and scale of 1 are measured in the character's
				// scaled space.
				emilyObj.transform.SetParent(mainMenuCharList[i].transform);
				emilyObj.transform.localPosition = new Vector3(0.4f,0.1f,-0.45f);
				switch(EpicTales.s_Instance.mainMenuScrollIndex)
				{
				case 0:
					emilyObj.transform.rotation = Quaternion.Euler(charLeftRotList[i]);
					break;
				case 1:
					emilyObj.transform.rotation = Quaternion.Euler(charRightRotList[i]);
					break;
				}
			
				emilyObj.transform.localScale = new Vector3(1f,1f,1f);

				emilyObj.anim.AddClipsFromResources("Characters/Player/"+emilyObjOri.gameObject.name,emilyObjOri.gameObject.name);
				emilyObj.shadowTransHide();

				emilyObj.anim.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);
			}
		}
	}

	public void ShowCharList(bool bShow)
	{
		for(int i = 0; i < mainMenuCharList.Count; i++)
		{
			if(mainMenuCharList[i] != null)
			{
				mainMenuCharList[i].gameObject.SetActive(bShow);
				if(bShow)
				{
					mainMenuCharList[i].anim.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);

					// The extra object is a child, so activation already follows the parent and
					// only its animation needs restarting here.
					if(mainMenuCharList[i].m_iVnum == 207)
					{
						emilyObj.anim.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);
					}
				}
			}
		}
	}

	void ClearCharList()
	{
		if(emilyObj != null)
		{
			// The reference is cleared so later null checks on emilyObj see that it is gone.
			DestroyImmediate(emilyObj.gameObject);
			emilyObj = null;
		}

		if(mainMenuCharList.Count == 0)
			return;
		
		for(int i = 0; i < mainMenuCharList.Count; i++)
		{
			// DestroyImmediate removes the objects at once, so CreateChar can spawn replacements
			// in the same call.
			DestroyImmediate(mainMenuCharList[i].gameObject);	
		}
		
		mainMenuCharList.Clear();
	}

	void ShootRay()
	{
		// Taps are ignored while a menu, popup, chat window, tutorial or banner is showing.
		if(UIManager.s_Instance.GetIsShowMenuORPopup())
			return;
		
		if(EpicTales.s_Instance.onShowChatwindow)
			return;
		
		if(EpicTales.s_Instance.isTutorial)
			return;
		
		if(EpicTales.s_Instance.isBannerOpen)
			return;
		
		Ray ray = mainMenuCharCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		// Any collider within 1000 units along the ray counts as a hit, not only the characters.
		if(Physics.Raycast(ray, out hit, 1000f))
		{
			Debug.DrawLine(mainMenuCharCamera.transform.position,hit.point,Color.red,10f);
			
			for(int i = 0; i < mainMenuCharList.Count; i++)
			{
				// Characters are matched by object name, so if two share a name, the first one in
				// the list wins.
				if(mainMenuCharList[i].gameObject.name == hit.transform.gameObject.name)
				{
					if(mainMenuCharList[i].anim.currentAnimation != EnumNames.GetName(AnimState.victory)
					   && mainMenuCharList[i].anim.currentAnimation != EnumNames.GetName(AnimState.run))
					{
						// A tap does not restart a victory that is already playing, and it does
						// not interrupt a run.
						StartCoroutine(StartVictoryAnim(i));

						if(mainMenuCharList[i].m_iVnum == 207)
						{
							StartCoroutine(StartEmilyVictoryAnim());
						}
					}
					// The method stops after the first character whose name matched, whether or
					// not an animation started.
					return;
				}
			}
		}
	}
	
	
	IEnumerator StartVictoryAnim(int idx)
	{
		if(mainMenuCharList[idx] == null) yield break;

		// The length returned by Play serves as the timeout for returning to the stand pose.
		float animMaxTime = mainMenuCharList[idx].anim.Play(EnumNames.GetName(AnimState.victory),0.05f,true);
		float currentTime = 0f;
		
		if(mainMenuCharList[idx].m_SoundPlayer != null)
			mainMenuCharList[idx].m_SoundPlayer.Sound_Victory(true);
		
		while(true)
		{
			// The coroutine quits without resetting if something else changed the animation, for
			// example CharMoveUpdate switching to run or stopVictorySound.
			if(mainMenuCharList[idx] == null || mainMenuCharList[idx].anim.currentAnimation != EnumNames.GetName(AnimState.victory)) yield break;
			
			if(currentTime >= animMaxTime)
			{
				break;
			}
			else
			{
				// Time adds up frame by frame; a 1.5 s clip at 60 fps ends after about 90 frames.
				currentTime += Time.deltaTime;
			}
			yield return null;
		}

		if(mainMenuCharList[idx] != null)
		{
			mainMenuCharList[idx].anim.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);
		}
	}

	IEnumerator StartEmilyVictoryAnim()
	{
		// Same flow as StartVictoryAnim, applied to the extra object.
		if(emilyObj == null) yield break;
		
		float animMaxTime = emilyObj.anim.Play(EnumNames.GetName(AnimState.victory),0.05f,true);
		float currentTime = 0f;
		
		if(emilyObj.m_SoundPlayer != null)
			emilyObj.m_SoundPlayer.Sound_Victory(true);
		
		while(true)
		{
			if(emilyObj == null || emilyObj.anim.currentAnimation != EnumNames.GetName(AnimState.victory)) yield break;
			
			if(currentTime >= animMaxTime)
			{
				break;
			}
			else
			{
				currentTime += Time.deltaTime;
			}
			yield return null;
		}
		
		if(emilyObj != null)
		{
			emilyObj.anim.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);
		}
	}

	public void OffCharTrainEff()
	{
		for(int i = 0; i < mainMenuCharList.Count; i++)
		{
			// Unlike stopVictorySound, this loop does not skip null entries.
			mainMenuCharList[i].OffTrailController();
		}
	}

	public void MoveCam(float ratio)
	{
		// For example, camMoveDist 500 and ratio 0.5 give 2.5, and with revisionNum 1.07 the
		// camera x becomes 2.675.
		float movePosX = (camMoveDist/100) * ratio;
        mainMenuCharCamera.transform.localPosition = new Vector3(movePosX * revisionNum, mainMenuCharCamera.transform.localPosition.y, mainMenuCharCamera.transform.localPosition.z);
	}

	/// <summary>
	/// Moves each character one frame's step toward its slot, so a caller must repeat it every
	/// frame until bAllMoveOK turns true.
	/// </summary>
	public void CharMoveUpdate(int idx)
	{
		if(bAllMoveOK == true)
			return;
		
		currentIdx = idx;
		
		// Main sends characters toward the left slots by lowering x, and Team sends them toward
		// the right slots by raising x.
		if(idx == (int)ScrollIndex.Main)
		{
			int okCnt = 0;
			
			for(int i = 0; i < mainMenuCharList.Count; i++)
			{
				// Arrival is tested with <=, so a step that overshoots is snapped back to the
				// exact slot x.
				if(mainMenuCharList[i].transform.localPosition.x <= charMoveLeftPosXList[leftCharPosIndex[i]])
				{
					mainMenuCharList[i].transform.localPosition = new Vector3(charMoveLeftPosXList[leftCharPosIndex[i]],
					                                                       mainMenuCharList[i].transform.localPosition.y,
					                                                       mainMenuCharList[i].transform.localPosition.z);			
					
					mainMenuCharList[i].transform.rotation = Quaternion.Euler(charLeftRotList[i]);
					
					// The stand pose and normal speed are applied only once, at the frame of
					// arrival.
					if(mainMenuCharList[i].anim.currentAnimation != EnumNames.GetName(AnimState.stand_pose))
					{
						mainMenuCharList[i].anim.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);
						mainMenuCharList[i].anim.AnimationSpeed(1f);

						if(mainMenuCharList[i].m_iVnum == 207)
						{
							emilyObj.anim.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);
							emilyObj.anim.AnimationSpeed(1f);
						}
					}

					okCnt++;
				}
				else
				{
					// Starting a run happens once: it stops any victory sound and doubles the
					// animation speed.
					if(mainMenuCharList[i].anim.currentAnimation != EnumNames.GetName(AnimState.run))
					{
						mainMenuCharList[i].anim.Play(EnumNames.GetName(AnimState.run), 0.05f, true);						
						if (mainMenuCharList[i].m_SoundPlayer != null)
							mainMenuCharList[i].m_SoundPlayer.Sound_Victory_Stop();

						mainMenuCharList[i].anim.AnimationSpeed(2f);

						if(mainMenuCharList[i].m_iVnum == 207)
						{
							emilyObj.anim.Play(EnumNames.GetName(AnimState.run), 0.05f, true);

							if(emilyObj.m_SoundPlayer != null)
								emilyObj.m_SoundPlayer.Sound_Victory_Stop();
							emilyObj.anim.AnimationSpeed(2f);
						}
					}
					
					// While running left, each character faces y = 270.
					mainMenuCharList[i].transform.rotation = Quaternion.Euler(0f,270f,0f);


					// For example, at charMoveSpeed 150 and a deltaTime of 0.02, a character moves
					// 3 units per frame.
					mainMenuCharList[i].transform.localPosition = new Vector3(mainMenuCharList[i].transform.localPosition.x + charMoveSpeed * Time.deltaTime * -1,
					                                                       mainMenuCharList[i].transform.localPosition.y,
					                                                       mainMenuCharList[i].transform.localPosition.z);
				}
			}
			
			// Slot x values are written back only when every character has arrived, which also
			// ends further calls early.
			if(okCnt == mainMenuCharList.Count)
			{
				bAllMoveOK = true;
				
				for(int i = 0; i < charPosList.Length; i++)
				{
					charPosList[i].x = charMoveLeftPosXList[leftCharPosIndex[i]];
				}
			}
		}
		else if(idx == (int)ScrollIndex.Team)
		{
			int okCnt = 0;
			
			for(int i = 0; i < mainMenuCharList.Count; i++)
			{
				// Mirror of the left case: arrival is tested with >= against the right table.
				if(mainMenuCharList[i].transform.localPosition.x >= charMoveRightPosXList[rightcharPosIndex[i]])
				{
					mainMenuCharList[i].transform.localPosition = new Vector3(charMoveRightPosXList[rightcharPosIndex[i]],
					                                                       mainMenuCharList[i].transform.localPosition.y,
					                                                       mainMenuCharList[i].transform.localPosition.z);			

					mainMenuCharList[i].transform.rotation = Quaternion.Euler(charRightRotList[i]);
					
					if(mainMenuCharList[i].anim.currentAnimation != EnumNames.GetName(AnimState.stand_pose))
					{
						mainMenuCharList[i].anim.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);
						mainMenuCharList[i].anim.AnimationSpeed(1f);

						if(mainMenuCharList[i].m_iVnum == 207)
						{
							emilyObj.anim.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);
							emilyObj.anim.AnimationSpeed(1f);
						}
					}

					okCnt++;

				}
				else
				{
					if(mainMenuCharList[i].anim.currentAnimation != EnumNames.GetName(AnimState.run))
					{
						mainMenuCharList[i].anim.Play(EnumNames.GetName(AnimState.run), 0.05f, true);

						if (mainMenuCharList[i].m_SoundPlayer != null)
							mainMenuCharList[i].m_SoundPlayer.Sound_Victory_Stop();
						mainMenuCharList[i].anim.AnimationSpeed(2f);

						if(mainMenuCharList[i].m_iVnum == 207)
						{
							emilyObj.anim.Play(EnumNames.GetName(AnimState.run), 0.05f, true);

							if(emilyObj.m_SoundPlayer != null)
								emilyObj.m_SoundPlayer.Sound_Victory_Stop();
							
							emilyObj.anim.AnimationSpeed(2f);
						}
					}
					
					// While running right, each character faces y = 90.
					mainMenuCharList[i].transform.rotation = Quaternion.Euler(0f,90f,0f);
					
					mainMenuCharList[i].transform.localPosition = new Vector3(mainMenuCharList[i].transform.localPosition.x + charMoveSpeed * Time.deltaTime,
					                                                       mainMenuCharList[i].transform.localPosition.y,
					                                                       mainMenuCharList[i].transform.localPosition.z);
				}
			}
			
			if(okCnt == mainMenuCharList.Count)
			{
				bAllMoveOK = true;
				
				for(int i = 0; i < charPosList.Length; i++)
				{
					charPosList[i].x = charMoveRightPosXList[rightcharPosIndex[i]];
				}
			}
		}
	}

	/// <summary>
	/// Turns a character toward its left-layout rotation, snapping once the y angle is within 1
	/// degree.
	/// </summary>
	IEnumerator StartCharLeftRot(int idx)
	{
		float errorAngle = 1f;
		
		while(true)
		{
			// Each frame closes a fraction deltaTime × charRotSpeed of the remaining gap, for
			// example 0.02 × 25 = 0.5, or half the gap.
			mainMenuCharList[idx].transform.rotation = Quaternion.Lerp(mainMenuCharList[idx].transform.rotation,Quaternion.Euler(charLeftRotList[idx]),Time.deltaTime * charRotSpeed);
			
			float diffAngle = Mathf.Abs(mainMenuCharList[idx].transform.rotation.eulerAngles.y - charLeftRotList[idx].y);
			
			if(diffAngle <= errorAngle)
			{
				mainMenuCharList[idx].transform.rotation = Quaternion.Euler(charLeftRotList[idx]);
				break;
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Mirror of StartCharLeftRot that uses the right-layout rotations.
	/// </summary>
	IEnumerator StartCharRightRot(int idx)
	{
		float errorAngle = 1f;

		while(true)
		{
			mainMenuCharList[idx].transform.rotation = Quaternion.Lerp(mainMenuCharList[idx].transform.rotation,Quaternion.Euler(charRightRotList[idx]),Time.deltaTime * charRotSpeed);
			
			float diffAngle = Mathf.Abs(mainMenuCharList[idx].transform.rotation.eulerAngles.y - charRightRotList[idx].y);
			
			if(diffAngle <= errorAngle)
			{
				mainMenuCharList[idx].transform.rotation = Quaternion.Euler(charRightRotList[idx]);
				break;
			}
			yield return null;
		}
	}
}
