/*
 * Shows a turnable 3D model of the selected hero in the hero menu and plays its idle, skill and
 * victory animations. Setting records the selected vnum and starts the CreateCharacter coroutine.
 * That coroutine builds the model from its prefab or reuses one cached in m_HeroObjectDic,
 * attaches the hero's BaseObj and loads its clips. RandomAni and VictroyAni start timed clips, and
 * Update returns them to stand_pose when their time runs out. Heroes 207 and 2207 get a second
 * model under key 1207 that follows the same steps, and OnDisable destroys every cached model and
 * resets the selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroPlaceSubMenuInfo : MonoBehaviour 
{
	HeroElement							m_HeroElement;

	CharObj								m_CharObj;
	RuntimeAnimAdder 					m_runAnimObj;
	GameObject							mg_HeroObj;

	CharObj								m_EmilyCharObj;
	RuntimeAnimAdder 					m_runAnimEmilyObj;
	GameObject							mg_EmilyObj;

	/// <summary>
	/// Built models keyed by vnum, at most 20 before eviction; m_HeroObjVnumList keeps hero vnums
	/// in insertion order so CreateCharacter evicts the oldest first.
	/// </summary>
	Dictionary<int, GameObject>			m_HeroObjectDic = new Dictionary<int, GameObject>();
	List<int>							m_HeroObjVnumList = new List<int>();
	
	/// <summary>
	/// Set to -1 by OnDisable; mi_NowShowHero is the vnum last shown, used by OffHeroObject and for
	/// the victory line.
	/// </summary>
	public int							mi_SelectHero;
	int									mi_NowShowHero;
	
	/// <summary>
	/// mf_AniTime holds the clip duration returned by Play, and mf_AniFrame is the time Update has
	/// counted. While mb_AniState is true, RandomAni and VictroyAni are blocked. The Emily fields
	/// do the same for the 1207 model.
	/// </summary>
	float								mf_AniTime;
	float								mf_AniFrame;
	bool								mb_AniState = false;
	float								mf_EmilyAniTime;
	float								mf_EmilyAniFrame;
	bool								mb_EmilyAniState = false;
	bool								mb_NoVictoryAni = false;		//상세보기시는 승리 동작 취하면 안되므로.
	/// <summary>
	/// When true, VictroyAni goes straight to victory instead of first moving to stand_pose.
	/// </summary>
	bool								mb_VictoryState = false;
	bool								mb_EmilyVictoryState = false;
	
	List<AnimState>						mlst_HeroUseSkillAni = new List<AnimState>();
	BaseObj								m_CreatureBaseObj;

	/// <summary>
	/// True while CreateCharacter runs, so Setting stops it before starting it again.
	/// </summary>
	bool								mb_CreateCharacter = false;

	public void Setting(int heroVnum)
	{
		// For the same hero again, the model is rebuilt without victory, unless a build is already
		// running; that build is restarted with the flag unchanged.
		if (mi_SelectHero == heroVnum)
		{
			if((UIManager.s_Instance.m_HeroPlaceMenu != null) && UIManager.s_Instance.m_HeroPlaceMenu.gameObject.activeSelf)
			{
				if(mb_CreateCharacter)
				{
					StopCoroutine("CreateCharacter");
					StartCoroutine("CreateCharacter");
				}
				else
				{
					mb_NoVictoryAni = true;	
					StartCoroutine("CreateCharacter");
				}
			}
			
			return;
		}
		
		mb_NoVictoryAni = false;
		// Victory is also suppressed when the new vnum is 2000 below the current one, e.g. going
		// from 2207 to 207.
		if(mi_SelectHero - 2000 == heroVnum)
		{
			mb_NoVictoryAni = true;	
		}


		if (heroVnum > 0)
		{
			mlst_HeroUseSkillAni.Clear();

			if (mi_SelectHero == heroVnum)
			{
				mb_VictoryState = false;
			}
			else
			{
				// Switching heroes hides the previous model and lets the next build play victory
				// without first moving to stand_pose.
				OffHeroObject();
				mb_VictoryState = true;
			}

			if(heroVnum == 207 || heroVnum == 2207)
			{
				mb_EmilyVictoryState = mb_VictoryState;
			}
			
			// The selection is stored before the data check, so an unknown vnum is still recorded
			// but only logged, and no model is built.
			mi_SelectHero = heroVnum;
			
			if(!EpicTales.s_Instance.m_protoDataMgr.heroElementDic.ContainsKey(heroVnum))
			{
				DBG.Log(heroVnum);
				return;
			}
			
			m_HeroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[heroVnum];
			// Builds only while the hero place menu is active; the string form of StopCoroutine
			// stops only coroutines started by name, as these are.
			if((UIManager.s_Instance.m_HeroPlaceMenu != null) && UIManager.s_Instance.m_HeroPlaceMenu.gameObject.activeSelf)
			{
				if(mb_CreateCharacter)
				{
					StopCoroutine("CreateCharacter");
					StartCoroutine("CreateCharacter");
				}
				else
				{					
					StartCoroutine("CreateCharacter");
				}
			}
		}
	}

	void OffHeroObject()
	{
		// Hides the last shown model, plus the 1207 model for 207 or 2207; the objects stay
		// cached.
		if (mi_NowShowHero > 0)
		{
			if (m_HeroObjectDic.ContainsKey(mi_NowShowHero))
			{
				m_HeroObjectDic[mi_NowShowHero].SetActive(false);
				if(mi_NowShowHero == 207 || mi_NowShowHero == 2207)
				{
					m_HeroObjectDic[1207].SetActive(false);
				}
			}
		}
	}

	void OnDisable()
	{
		// Every cached model is destroyed and the selection is reset to -1, so the next Setting
		// for any vnum takes the switch path and builds again.
		List<int> _Vnums = new List<int>(m_HeroObjectDic.Keys);
		for (int i = 0; i < _Vnums.Count; ++i)
		{
			GameObject _tmp = m_HeroObjectDic[_Vnums[i]];
			Destroy(_tmp);
		}

		mi_SelectHero = -1;
		m_HeroObjectDic.Clear();
		m_HeroObjVnumList.Clear();
		
		m_runAnimObj = null;	m_CharObj = null;	mg_HeroObj = null;
		m_runAnimEmilyObj = null; m_EmilyCharObj = null; mg_EmilyObj = null;
		
		if (EpicTales.s_Instance != null)
			EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CleanUp());
	}
	
	void OnEnable()
	{
		if((UIManager.s_Instance.m_HeroPlaceMenu != null) && UIManager.s_Instance.m_HeroPlaceMenu.gameObject.activeSelf)
		{
		}
	}

	public CharObj getNowHeroObj()
	{
		return m_CharObj;
	}

	IEnumerator CreateCharacter()
	{
		mb_CreateCharacter = true;

		// Waits two frames and drops the build if Setting chose another hero meanwhile, so rapid
		// changes build only the last choice.
		int iSelectHero = mi_SelectHero;

		yield return null;

		yield return null;

		if(iSelectHero != mi_SelectHero)
		{
			mb_CreateCharacter = false;
			yield break;
		}
		
		if (!m_HeroObjectDic.ContainsKey(mi_SelectHero))
		{
			// At 20 entries, the oldest listed hero is destroyed and removed. The 1207 entry
			// counts toward the limit but is not in the list, so it is never the one evicted here.
			if (m_HeroObjectDic.Count >= 20)
			{
				Destroy(m_HeroObjectDic[(m_HeroObjVnumList[0])].gameObject);
				m_HeroObjectDic.Remove(m_HeroObjVnumList[0]);
				m_HeroObjVnumList.RemoveAt(0);
				if (EpicTales.s_Instance != null)
					EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CleanUp());
			}

			yield return null;

			CharObj prefab = EpicTales.s_Instance.m_protoDataMgr.GetCharObj(mi_SelectHero);

			yield return null;
	
			// The copy is placed at the origin, scaled by fViewScale and raised to fViewYPoint;
			// 207 and 2207 sit at x 0.25 while the 1207 model goes to -0.25.
			mg_HeroObj = (GameObject)Instantiate(prefab.gameObject, prefab.transform.position, Quaternion.identity);
			mg_HeroObj.gameObject.transform.localPosition = Vector3.zero;

			m_CharObj = mg_HeroObj.GetComponent<CharObj>();

			mg_HeroObj.gameObject.transform.localScale *= m_CharObj.fViewScale;

			if(mi_SelectHero == 207 || mi_SelectHero == 2207)
			{
				mg_HeroObj.transform.localPosition = new Vector3(0.25f, m_CharObj.fViewYPoint, 0);
			}
			else
			{
				mg_HeroObj.transform.localPosition = new Vector3(0, m_CharObj.fViewYPoint, 0);
			}

			
			// Vnums above 3000 take m_CreatureBaseObj. Others take the baseObjDic entry for their
			// vnum, falling back to the vnum 2000 lower, e.g. 2207 uses 207; that lookup throws if
			// it is missing too.
			if(mi_SelectHero > 3000)
			{
				m_CharObj.baseObj = m_CreatureBaseObj;
			}
			else
			{
				if (EpicTales.s_Instance.baseObjDic.ContainsKey(mi_SelectHero))
				{
					m_CharObj.baseObj = EpicTales.s_Instance.baseObjDic[mi_SelectHero];
				}
				else
				{
					m_CharObj.baseObj = EpicTales.s_Instance.baseObjDic[mi_SelectHero - 2000];
				}
			}

			// A null entry found under the exact vnum also falls back to the vnum 2000 lower.
			if(m_CharObj.baseObj == null)
			{
				m_CharObj.baseObj = EpicTales.s_Instance.baseObjDic[mi_SelectHero - 2000];
			}
							
			m_runAnimObj = mg_HeroObj.GetComponent<RuntimeAnimAdder>();

			// Clips load from a folder named after the prefab unless aniPath is set; monsters read
			// under Characters/monster/, every other type under Characters/Player/.
			string sAniPath = prefab.gameObject.name;
			if(!string.IsNullOrEmpty(m_CharObj.aniPath))
			{
				sAniPath = m_CharObj.aniPath;
			}
			if(m_CharObj.baseObj.IsCharType() == eCharType.Monster)
			{
				m_CharObj.animNameList = m_runAnimObj.AddClipsFromResources("Characters/monster/" + sAniPath, sAniPath);
			}
			else if(m_CharObj.baseObj.IsCharType() == eCharType.NPC)
			{
				m_CharObj.animNameList = m_runAnimObj.AddClipsFromResources("Characters/Player/" + sAniPath, sAniPath);			
			}
			else
			{			
				m_CharObj.animNameList = m_runAnimObj.AddClipsFromResources("Characters/Player/" + sAniPath, sAniPath);
			}

			m_CharObj.InitSkillEffectPlayer();

			m_HeroObjectDic.Add(mi_SelectHero, mg_HeroObj);
			m_HeroObjVnumList.Add(mi_SelectHero);
			
			m_CharObj.shadowTransHide();

			//신앙에밀리 생성
			if(mi_SelectHero == 207 || mi_SelectHero == 2207)
			{
				// An existing 1207 model is destroyed and uncached before a new one is built, so
				// only one is kept.
				if (m_EmilyCharObj != null)
				{
					if(m_HeroObjectDic.ContainsKey(m_EmilyCharObj.m_iVnum))
					{
						DestroyObject(m_HeroObjectDic[m_EmilyCharObj.m_iVnum]);
						m_HeroObjectDic.Remove(m_EmilyCharObj.m_iVnum);
					}
					
				}
				CharObj _Emilyprefab = EpicTales.s_Instance.m_protoDataMgr.GetCharObj("WorldObj/Player/1207_Emily");

				mg_EmilyObj = (GameObject)Instantiate(_Emilyprefab.gameObject, _Emilyprefab.transform.position, Quaternion.identity);
				mg_EmilyObj.gameObject.transform.localPosition = Vector3.zero;
				
				m_EmilyCharObj = mg_EmilyObj.GetComponent<CharObj>();
				mg_EmilyObj.transform.localPosition = new Vector3(-0.25f, m_EmilyCharObj.fViewYPoint, 1);
				// The second model gets a new BaseObj made from its own vnum rather than a
				// baseObjDic entry.
				m_EmilyCharObj.baseObj = new BaseObj(m_EmilyCharObj.m_iVnum);
				
				m_runAnimEmilyObj = mg_EmilyObj.GetComponent<RuntimeAnimAdder>();
				m_EmilyCharObj.animNameList = m_runAnimEmilyObj.AddClipsFromResources("Characters/Player/" + _Emilyprefab.gameObject.name, _Emilyprefab.gameObject.name);

				m_EmilyCharObj.InitSkillEffectPlayer();

				if (!m_HeroObjectDic.ContainsKey(m_EmilyCharObj.m_iVnum))
				{
					m_HeroObjectDic.Add(m_EmilyCharObj.m_iVnum, mg_EmilyObj);
				}
				
				m_EmilyCharObj.shadowTransHide();
			}
		}
		else
		{
			// A cached model is reactivated; when switching heroes it jumps to stand_pose with no
			// blend.
			m_HeroObjectDic[mi_SelectHero].SetActive(true);
			m_CharObj = m_HeroObjectDic[mi_SelectHero].GetComponent<CharObj>();
			
			m_runAnimObj = m_HeroObjectDic[mi_SelectHero].GetComponent<RuntimeAnimAdder>();
			if (mb_VictoryState)
			{
				m_runAnimObj.PlayNow(EnumNames.GetName(AnimState.stand_pose), 0f);
			}
			
			// Above 3000, victory starts here at once unless suppressed.
			if(mi_SelectHero > 3000)
			{
				m_CharObj.baseObj = m_CreatureBaseObj;
				mb_VictoryState = true;
				mb_AniState = false;
				mi_NowShowHero = mi_SelectHero;
				if (!mb_NoVictoryAni)
				{
					VictroyAni();
				}
			}
			else
			{
				if (EpicTales.s_Instance.baseObjDic.ContainsKey(mi_SelectHero))
				{
					m_CharObj.baseObj = EpicTales.s_Instance.baseObjDic[mi_SelectHero];
				}
				else
				{
					m_CharObj.baseObj = EpicTales.s_Instance.baseObjDic[mi_SelectHero - 2000];
				}
			}
			
			// 신앙에밀리 온
			if(mi_SelectHero == 207 || mi_SelectHero == 2207)
			{
				// Reads the second model under key 1207, which throws if it is not cached.
				m_HeroObjectDic[1207].SetActive(true);
				m_EmilyCharObj = m_HeroObjectDic[1207].GetComponent<CharObj>();
				m_runAnimEmilyObj = m_HeroObjectDic[1207].GetComponent<RuntimeAnimAdder>();
				if (mb_VictoryState)
				{
					m_runAnimEmilyObj.PlayNow(EnumNames.GetName(AnimState.stand_pose), 0f);
				}
			}
			
		}
		
		// Resets the yaw to 180, dropping any turn made by HeroMoving.
		m_HeroObjectDic[mi_SelectHero].transform.localEulerAngles = new Vector3(0, 180, 0);

		// Appends to mlst_HeroUseSkillAni; Setting empties it only when the hero changes.
		HeroRandomSkillSetting();
		
		mi_NowShowHero = mi_SelectHero;

		// Victory checks run one frame after the model is shown, and a model already playing
		// victory is left alone.
		yield return null;

		//신앙에밀리
		if(mi_SelectHero == 207 || mi_SelectHero == 2207)
		{
			m_HeroObjectDic[1207].transform.localEulerAngles = new Vector3(0, 180, 0);
			if (m_runAnimEmilyObj.currentAnimation != EnumNames.GetName(AnimState.victory))
			{
				mb_EmilyAniState = false;
				if (!mb_NoVictoryAni)
				{
					VictroyEmilyAni();
				}
			}

		}
		
		if (!mb_NoVictoryAni)
		{
			if (m_runAnimObj.currentAnimation != EnumNames.GetName(AnimState.victory))
			{
				mb_AniState = false;
				if (!mb_NoVictoryAni)
				{
					VictroyAni();
				}
			}
		}
		else
		{
			// When victory is suppressed, the flag is cleared so RandomAni can start a clip at
			// once.
			mb_AniState = false;
		}

		mb_CreateCharacter = false;
	}
	
	void HeroRandomSkillSetting()
	{
		// Builds the pick list as attack, then each skill the BaseObj has for heroes and avatars
		// above grade 0, then victory. For example, a grade-1 hero with AUTO1 and FINAL gives
		// attack, skill_auto1, skill_final, victory. A null BaseObj adds nothing.
		BaseObj _Base = m_CharObj.baseObj;
		if (_Base == null)
		{
			return;
		}

		mlst_HeroUseSkillAni.Add(AnimState.attack);
		
		if(_Base.IsCharType() == eCharType.Hero || _Base.IsCharType() == eCharType.Avatar)
		{
			if (_Base.m_iGrade > 0)
			{
				if (_Base.GetSkill(eSkillType.AUTO1) != null)
					mlst_HeroUseSkillAni.Add(AnimState.skill_auto1);

				if (_Base.GetSkill(eSkillType.AUTO2) != null)
					mlst_HeroUseSkillAni.Add(AnimState.skill_auto2);

				if (_Base.GetSkill(eSkillType.AUTO3) != null)
					mlst_HeroUseSkillAni.Add(AnimState.skill_auto3);

				if (_Base.GetSkill(eSkillType.FINAL) != null)
					mlst_HeroUseSkillAni.Add(AnimState.skill_final);

				if (_Base.GetSkill(eSkillType.ACTIVE) != null)
					mlst_HeroUseSkillAni.Add(AnimState.skill_active);
			}
		}
		
		mlst_HeroUseSkillAni.Add(AnimState.victory);
	}
	
	public void HeroMoving(float value)
	{
		if (!m_HeroObjectDic.ContainsKey(mi_SelectHero))
		{
			return;
		}
		
		if(!m_HeroObjectDic[mi_SelectHero].activeSelf)
		{
			return;
		}

		// Subtracts value from the yaw, e.g. 10 turns 180 to 170; nothing happens without a
		// cached, active model.
		Vector3 _Now = m_HeroObjectDic[mi_SelectHero].transform.localEulerAngles;
		m_HeroObjectDic[mi_SelectHero].transform.localEulerAngles = new Vector3(_Now.x, _Now.y - value, _Now.z);
	}
	
	public void HeroView(bool st)
	{
		// Throws if no model is cached for the selection; showing it restarts stand_pose.
		m_HeroObjectDic[mi_SelectHero].SetActive(st);
		if(st)
		{
			m_runAnimObj.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);
		}
	}

	public void RandomAni()
	{
		// Ignored while a timed clip runs; an empty list clears the flag again and plays nothing.
		if (mb_AniState)
		{
			return;
		}
		
		mb_AniState = true;
		mf_AniFrame = 0;
		
		if (mlst_HeroUseSkillAni.Count == 0)
		{
			mb_AniState = false;
			return;
		}
		
		// Random.Range with int bounds excludes the upper one, so the index stays within the list;
		// effects start before the clip.
		int rndIndex = Random.Range(0, mlst_HeroUseSkillAni.Count);
		
		AniEffect(rndIndex);

		// When the clip is missing, mf_AniTime keeps its previous value, and Update still ends the
		// state after that time.
		if (m_runAnimObj.IsAnimClip(EnumNames.GetName(mlst_HeroUseSkillAni[rndIndex])))
		{			
			mf_AniTime = m_runAnimObj.Play(EnumNames.GetName(mlst_HeroUseSkillAni[rndIndex]), 0.05f, true);
		}

		//신앙에밀리
		if(mi_SelectHero == 207 || mi_SelectHero == 2207)
		{
			// When victory is rolled for 207 or 2207, the 1207 model also plays victory on its own
			// timer.
			if(EnumNames.GetName(mlst_HeroUseSkillAni[rndIndex]) == EnumNames.GetName(AnimState.victory))
			{
				if(m_runAnimEmilyObj.IsAnimClip(EnumNames.GetName(AnimState.victory)))
				{
					mb_EmilyAniState = true;
					mf_EmilyAniFrame = 0;
					mf_EmilyAniTime = m_runAnimEmilyObj.Play(EnumNames.GetName(AnimState.victory), 0.05f, true);
				}
			}
		}
	}

	public void VictroyAni()
	{
		if (mb_AniState)
		{
			return;
		}

		// Outside victory state, the first call only moves to stand_pose and returns. A later call
		// made while already in stand_pose with no counted time goes on to victory.
		if (!mb_VictoryState)
		{
			if (mf_AniFrame > 0)
			{
				return;
			}
			
			if (m_runAnimObj.currentAnimation == string.Empty || m_runAnimObj.currentAnimation != EnumNames.GetName(AnimState.stand_pose))
			{
				m_runAnimObj.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);
				return;
			}
		}

		mb_AniState = true;
		mf_AniFrame = 0;
		
		if (m_runAnimObj.IsAnimClip(EnumNames.GetName(AnimState.victory)))
		{
			// Victory plays the sound and shows the victory line from heroElementDic for
			// mi_NowShowHero.
			mf_AniTime = m_runAnimObj.Play(EnumNames.GetName(AnimState.victory), 0.05f, true);

			if (m_CharObj.m_SoundPlayer != null)
				m_CharObj.m_SoundPlayer.Sound_Victory(true);
			
			if(UIManager.s_Instance.m_HeroPlaceMenu)
			{
				UIManager.s_Instance.m_HeroPlaceMenu.m_HeroPlaceBaseInfo.mt_VictoryText.text = 
					Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[mi_NowShowHero].victoryDialogueID);
				UIManager.s_Instance.m_HeroPlaceMenu.m_HeroPlaceBaseInfo.mg_VictoryObj.ShowHelpInfo(2);
			}
		}
		else
		{
			// Without a victory clip, stand_pose plays and no timer starts.
			mb_AniState = false;
			mf_AniTime = m_runAnimObj.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);
		}
	}
	
	
	/// <summary>
	/// Same steps for the 1207 model, without a clip check or victory line.
	/// </summary>
	public void VictroyEmilyAni()
	{
		if (mb_EmilyAniState)
		{
			return;
		}
		
		if (!mb_EmilyVictoryState)
		{
			if (mf_EmilyAniFrame > 0)
			{
				return;
			}
			
			if (m_runAnimEmilyObj.currentAnimation == string.Empty || m_runAnimEmilyObj.currentAnimation != EnumNames.GetName(AnimState.stand_pose))
			{
				m_runAnimEmilyObj.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);
				return;
			}
		}

		mb_EmilyAniState = true;
		mf_EmilyAniFrame = 0;
		mf_EmilyAniTime = m_runAnimEmilyObj.Play(EnumNames.GetName(AnimState.victory), 0.05f, true);
		
		if (m_EmilyCharObj.m_SoundPlayer != null)
			m_EmilyCharObj.m_SoundPlayer.Sound_Victory(true);
	}

	void AniEffect(int rndIndex)
	{
		// Attack uses attackSlot, and each auto or final skill uses the first skillSlot with that
		// animation. skill_active starts no effect, and victory plays the sound and sets the
		// victory line.
		switch(mlst_HeroUseSkillAni[rndIndex])
		{
		case AnimState.attack:
			m_CharObj.EffectStartProcess(m_CharObj.baseObj.attackSlot);
			break;
		case AnimState.skill_active:
			break;
		case AnimState.skill_auto1:
			for(int i=0; i<m_CharObj.baseObj.skillSlot.Length; ++i)
				{
					if(m_CharObj.baseObj.skillSlot[i].aniState == AnimState.skill_auto1)
					{
					m_CharObj.EffectStartProcess(m_CharObj.baseObj.skillSlot[i]);
					break;
				}
			}
			break;
		case AnimState.skill_auto2:
			for(int i=0; i<m_CharObj.baseObj.skillSlot.Length; ++i)
			{
				if(m_CharObj.baseObj.skillSlot[i].aniState == AnimState.skill_auto2)
				{
					m_CharObj.EffectStartProcess(m_CharObj.baseObj.skillSlot[i]);
					break;
				}
			}
			break;
		case AnimState.skill_auto3:
			for(int i=0; i<m_CharObj.baseObj.skillSlot.Length; ++i)
			{
				if(m_CharObj.baseObj.skillSlot[i].aniState == AnimState.skill_auto3)
				{
					m_CharObj.EffectStartProcess(m_CharObj.baseObj.skillSlot[i]);
					break;
				}
			}
			break;
		case AnimState.skill_final:
			for(int i=0; i<m_CharObj.baseObj.skillSlot.Length; ++i)
			{
				if(m_CharObj.baseObj.skillSlot[i].aniState == AnimState.skill_final)
				{
					m_CharObj.EffectStartProcess(m_CharObj.baseObj.skillSlot[i]);
					break;
				}
			}
			break;
		case AnimState.victory:
			if (m_CharObj.m_SoundPlayer != null)
				m_CharObj.m_SoundPlayer.Sound_Victory(true);

			if(UIManager.s_Instance.m_HeroPlaceMenu)
			{
				UIManager.s_Instance.m_HeroPlaceMenu.m_HeroPlaceBaseInfo.mt_VictoryText.text = 
					Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[mi_NowShowHero].victoryDialogueID);
				UIManager.s_Instance.m_HeroPlaceMenu.m_HeroPlaceBaseInfo.mg_VictoryObj.ShowHelpInfo(2);
			}
			
			break;
		}
	}
	
	void Update()
	{
		if (mb_AniState)
		{
			// Time counts 1.05 times faster than real time, so a 2.1-second clip returns to
			// stand_pose after 2 seconds.
			mf_AniFrame += (Time.deltaTime * 1.05f);
			if (mf_AniFrame >= mf_AniTime)
			{
				if (m_runAnimObj != null)
				{
					m_runAnimObj.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);
				}
				
				mb_AniState = false;
				mf_AniFrame = 0;
			}
		}

		//신앙에밀리
		if (mb_EmilyAniState)
		{
			mf_EmilyAniFrame += (Time.deltaTime * 1.05f);
			if (mf_EmilyAniFrame >= mf_EmilyAniTime)
			{
				if (m_runAnimEmilyObj != null)
				{
					m_runAnimEmilyObj.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);
				}				
				mb_EmilyAniState = false;
				mf_EmilyAniFrame = 0;
			}
		}
	}
}
