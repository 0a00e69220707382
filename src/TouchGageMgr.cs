/// <summary>
/// Runs the tap minigame of a final skill as a countdown. InitTouchGage picks a gage layout and
/// timings from a type index, freezes character animations, blanks the main camera and activates
/// the object. Update then counts fActTime down from deSpawnTime, slows time and opens the layout
/// at 1, starts its gages one by one, restores normal speed at 0.8, and at zero resumes the
/// characters and battle speed and hides itself. Taps arrive through OnClick, and each success
/// calls back into SkillWeaken, which counts down charObj.iAbyssTouchGage.
/// </summary>
public class TouchGageMgr : UnityEngine.MonoBehaviour
{
	public static TouchGageMgr s_Instance = null;

	private void Awake()
	{
		// DestroyImmediate on the older component runs its OnDestroy at once, clearing s_Instance
		// before this instance takes over.
		if (s_Instance)
			DestroyImmediate(s_Instance);

		s_Instance = this;
	}

	private void OnDestroy()
	{
		s_Instance = null;
	}

	private void Start()
	{
		gameObject.SetActive(false);
	}

	private void Update()
	{
		fActTime -= UnityEngine.Time.deltaTime;

		if (fActTime <= 0f)
		{
			// Countdown finished: resets the final skill time, restores battle speed and calls
			// FinalAnimation with 1, undoing the 0-valued calls made in InitTouchGage.
			BattleMgr.s_Instance.m_iFinalSkillTime = 0f;
			BattleMgr.s_Instance.beforeSpeedBattle();
			for (int i = 0; i < BattleMgr.s_Instance.arrPlayerList.Count; ++i)
			{
				if (BattleMgr.s_Instance.arrPlayerList[i] == null)
				{
					continue;
				}
				BattleMgr.s_Instance.arrPlayerList[i].FinalAnimation(1f, false, false, false);
			}
			for (int i = 0; i < BattleMgr.s_Instance.arrMonsterList.Count; ++i)
			{
				if (BattleMgr.s_Instance.arrMonsterList[i] == null)
				{
					continue;
				}
				BattleMgr.s_Instance.arrMonsterList[i].FinalAnimation(1f, false, false, false);
			}

			// Mask 1 renders only layer 0 again after InitTouchGage set the mask to 0.
			UnityEngine.Camera.main.cullingMask = 1;
			gameObject.SetActive(false);
		}
		else if (fActTime <= 0.8f)
		{
			UnityEngine.Time.timeScale = 1f;
		}
		else if (fActTime <= 1f)
		{
			if (bGageOpen == false)
			{
				// Time.deltaTime is scaled, so the 0.2 scaled seconds from 1 down to 0.8 last
				// fTimeScale real seconds. Example, type 0: fTimeScale 2.2, timeScale about 0.091,
				// window 2.2 real seconds.
				UnityEngine.Time.timeScale = 0.2f / fTimeScale;
				fActTime = 1f;
				bGageOpen = true;


				for (int i = 0; i < tempGageList.Count; ++i)
				{
					tempGageList[i].InitGage();
				}

				skillGageList[iGageCnt].bg.SetActive(true);
				return;
			}
			// Resets fActTime to 1 once more on the first frame after opening, dropping that
			// frame's decrement.
			if (bActStart == false)
			{
				bActStart = true;
				fActTime = 1f;
			}
			if (tempGageList.Count > iShowIdx)
			{
				// fShowTime counts real seconds: the first gage starts 0.5 s after opening, and
				// after gage k starts the next waits fRndShowTimeList[k], or entry 0 when the list
				// has one value. Gages not started before fActTime reaches 0.8 never play.
				fShowTime -= UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale;
				if (fShowTime <= 0f)
				{
					if (fRndShowTimeList.Count > 1 && fRndShowTimeList.Count > iShowIdx)
					{
						fShowTime = fRndShowTimeList[iShowIdx];
					}
					else
					{
						fShowTime = fRndShowTimeList[0];
					}
					// InitTouchGage always adds exactly one play time, so every gage shrinks over
					// fPlayGageTimeList[0].
					if (fPlayGageTimeList.Count > 1)
					{
						tempGageList[iShowIdx].PlayGage(fPlayGageTimeList[iShowIdx]);
					}
					else
					{
						tempGageList[iShowIdx].PlayGage(fPlayGageTimeList[0]);
					}
					iShowIdx += 1;
				}
			}
		}
	}

	/// <summary>
	/// Type index 0 to 8 sets the layout (iGageCnt), the gap list, the shrink time and fTimeScale;
	/// any other index adds no gaps, and the fRndShowTimeList[0] read in Update then throws.
	/// </summary>
	public void InitTouchGage(CharObj obj, int idx)
	{
		charObj = obj;
		typeIdx = idx;
		gageDescObj.SetActive(true);
		gagePerObj.SetActive(false);
		UnityEngine.Time.timeScale = 1f;
		fActTime = deSpawnTime;
		fShowTime = 0.5f;
		iShowIdx = 0;
		bGageOpen = false;
		bActStart = false;
		fRndShowTimeList.Clear();
		fPlayGageTimeList.Clear();

		iGageCnt = 0;
		if (idx == 0)
		{
			iGageCnt = 0;
			float a = 0.5f;
			fRndShowTimeList.Add(a);
			// Slowed window length: 1.2 + 0.5 * 2 = 2.2 real seconds.
			fTimeScale = 1.2f + (fRndShowTimeList[0]) * 2f;
			fPlayGageTimeList.Add(0.5f);
		}
		else if (idx == 1)
		{
			iGageCnt = 1;
			float a = 0.5f;
			fRndShowTimeList.Add(a);
			fTimeScale = 1.2f + (fRndShowTimeList[0]) * 3f;
			fPlayGageTimeList.Add(0.5f);
		}
		else if (idx == 2)
		{
			iGageCnt = 2;
			float a = 0.5f;
			fRndShowTimeList.Add(a);
			fTimeScale = 1.2f + (fRndShowTimeList[0]) * 4f;
			fPlayGageTimeList.Add(0.5f);
		}
		else if (idx == 3)
		{
			iGageCnt = 0;
			float a = 0.4f;
			fRndShowTimeList.Add(a);
			fTimeScale = 1.2f + (fRndShowTimeList[0]) * 3f;
			fPlayGageTimeList.Add(0.4f);
		}
		else if (idx == 4)
		{
			iGageCnt = 2;
			float a = 0.4f;
			fRndShowTimeList.Add(a);
			fTimeScale = 1.2f + (fRndShowTimeList[0]) * 4f;
			fPlayGageTimeList.Add(0.4f);
		}
		else if (idx == 5)
		{
			iGageCnt = 2;
			float maxTime = 0f;
			// Types 5 to 8 draw four random gaps and add their sum to 1.2; Random.Range with int
			// bounds excludes the maximum, so here each gap is 0.4 or 0.5 with equal odds and
			// fTimeScale lies between 2.8 and 3.2.
			for (int i = 0; i < 4; ++i)
			{
				float a = 0.5f;
				int num = UnityEngine.Random.Range(0, 2);
				if (num == 0)
				{
					a = 0.4f;
				}
				fRndShowTimeList.Add(a);
				maxTime += a;
			}
			fTimeScale = 1.2f + maxTime;
			fPlayGageTimeList.Add(0.4f);
		}
		else if (idx == 6)
		{
			iGageCnt = 2;
			float maxTime = 0f;
			for (int i = 0; i < 4; ++i)
			{
				float a = 0.5f;
				int num = UnityEngine.Random.Range(0, 3);
				if (num == 0)
				{
					a = 0.3f;
				}
				else if (num == 1)
				{
					a = 0.4f;
				}
				fRndShowTimeList.Add(a);
				maxTime += a;
			}
			fTimeScale = 1.2f + maxTime;
			fPlayGageTimeList.Add(0.3f);
		}
		else if (idx == 7)
		{
			iGageCnt = 2;
			float maxTime = 0f;
			for (int i = 0; i < 4; ++i)
			{
				float a = 0.5f;
				int num = UnityEngine.Random.Range(0, 4);
				if (num == 0)
				{
					a = 0.2f;
				}
				else if (num == 1)
				{
					a = 0.3f;
				}
				else if (num == 2)
				{
					a = 0.4f;
				}
				fRndShowTimeList.Add(a);
				maxTime += a;
			}
			fTimeScale = 1.2f + maxTime;
			fPlayGageTimeList.Add(0.3f);
		}
		else if (idx == 8)
		{
			iGageCnt = 2;
			float maxTime = 0f;
			for (int i = 0; i < 4; ++i)
			{
				float a = 0.5f;
				int num = UnityEngine.Random.Range(0, 5);
				if (num == 0)
				{
					a = 0.1f;
				}
				else if (num == 1)
				{
					a = 0.2f;
				}
				else if (num == 2)
				{
					a = 0.3f;
				}
				else if (num == 3)
				{
					a = 0.4f;
				}
				fRndShowTimeList.Add(a);
				maxTime += a;
			}
			fTimeScale = 1.2f + maxTime;
			fPlayGageTimeList.Add(0.3f);
		}

		tempGageList.Clear();
		// Works on a copy of the chosen layout's gage list; iAbyssTouchGage starts at the gage
		// count and each success lowers it by one.
		tempGageList = new System.Collections.Generic.List<TouchGage>(skillGageList[iGageCnt].touchGageList);
		charObj.iAbyssTouchGage = tempGageList.Count;
		charObj.iAbyssInitTouchGage = skillGageList[iGageCnt].touchGageList.Count;

		for (int i = 0; i < BattleMgr.s_Instance.arrPlayerList.Count; ++i)
		{
			if (BattleMgr.s_Instance.arrPlayerList[i] == null)
			{
				continue;
			}
			BattleMgr.s_Instance.arrPlayerList[i].FinalAnimation(0f, true, false, false);
		}
		for (int i = 0; i < BattleMgr.s_Instance.arrMonsterList.Count; ++i)
		{
			if (BattleMgr.s_Instance.arrMonsterList[i] == null)
			{
				continue;
			}
			BattleMgr.s_Instance.arrMonsterList[i].FinalAnimation(0f, true, false, false);
		}

		// Only the chosen layout stays active, with its gages hidden and every background off
		// until the opening step in Update shows them.
		for (int i = 0; i < skillGageList.Count; ++i)
		{
			if (i == iGageCnt)
			{
				skillGageList[i].gameObject.SetActive(true);
				for (int j = 0; j < skillGageList[i].touchGageList.Count; ++j)
				{
					skillGageList[i].touchGageList[j].gameObject.SetActive(false);
				}
			}
			else
			{
				skillGageList[i].gameObject.SetActive(false);
			}
			skillGageList[i].bg.SetActive(false);
		}

		// Mask 0 stops the main camera rendering any layer during the minigame.
		UnityEngine.Camera.main.cullingMask = 0;
		gameObject.SetActive(true);
	}

	public void SkillWeaken()
	{
		// Example: four gages and one success leave 3, passing (4 - 3) * 10 = 10 to text 6070;
		// when all have succeeded, text 6071 is shown instead.
		charObj.iAbyssTouchGage -= 1;
		if (charObj.iAbyssTouchGage == 0)
		{
			gagePerText.text = Translation.GetStr(6071);
		}
		else
		{
			gagePerText.text = string.Format(Translation.GetStr(6070), (tempGageList.Count - charObj.iAbyssTouchGage) * 10);
		}

		gageDescObj.SetActive(false);
		gagePerObj.SetActive(true);
	}

	public void OnClick()
	{
		// Forwards the tap to the first gage whose ring is still showing; gages not yet started or
		// already finished have scale 0 and are skipped.
		for (int i = 0; i < tempGageList.Count; ++i)
		{
			if (tempGageList[i].magicCircle.transform.localScale.x > 0f)
			{
				tempGageList[i].OnClick();
				break;
			}
		}
	}

	public UnityEngine.UI.Text skillName;
	public UnityEngine.GameObject gageDescObj;
	public UnityEngine.GameObject gagePerObj;
	public UnityEngine.UI.Text gagePerText;
	public System.Collections.Generic.List<TouchGageInfo> skillGageList;
	int iShowIdx = 0;
	float fActTime;
	/// <summary>
	/// Countdown start; values above 1 give a lead-in at normal speed before the layout opens at 1,
	/// so the default 2 gives one second.
	/// </summary>
	public float deSpawnTime = 2.0f;
	bool bGageOpen;
	bool bActStart;
	System.Collections.Generic.List<TouchGage> tempGageList = new System.Collections.Generic.List<TouchGage>();
	float fShowTime = 0.5f;
	System.Collections.Generic.List<float> fPlayGageTimeList = new System.Collections.Generic.List<float>();
	System.Collections.Generic.List<float> fRndShowTimeList = new System.Collections.Generic.List<float>();
	CharObj charObj;
	int typeIdx;
	int iGageCnt;
	float fTimeScale;
}
