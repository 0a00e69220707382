/*
 * Manages one character's buff display: a row of BuffInfo icon slots and a row of floating BuffFx
 * markers over the head bone. Start shows the first buffCnt slots, mapped through a per-side slot
 * order. Each InjectNewBuff overload and ClearAttr loads the common prefab, places it at the head,
 * parents it under the battle's global parent, configures it through a matching BuffFx call,
 * appends it and lays out the row. LateUpdate repeats that layout every frame so markers follow
 * the head, and BuffFx calls Remove when it expires.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffMgr : MonoBehaviour {

	private readonly int[] allyBuffPos = {0, 1, 2, 3, 4, 5, 6};
	/// <summary>
	/// Enemy slots mirror the middle five positions and keep 0 and 6 fixed, so index 1 maps to slot
	/// 5 and index 5 to slot 1.
	/// </summary>
	private readonly int[] enemyBuffPos = {0, 5, 4, 3, 2, 1, 6};
	/// <summary>
	/// Resources path of the prefab that every marker is created from.
	/// </summary>
	private string fxPath = "Prefabs/Effect/Common/Fx_Debuff_Buff";
	
	public int buffCnt = 0;
	
	public CharObj charObj = null;
	
	
	public List<BuffInfo> buffInfoList;
	
	public List<BuffFx> buffFxList;
	/// <summary>
	/// Requires charObj and its headBone to be set before any marker is placed.
	/// </summary>
	private Vector3 headPos 
	{
		get
		{
			return charObj.headBone.position;
		}
	}

	
	void Start () {
		// Slot visibility is decided once here from buffCnt.
		for(int i = 0; i < buffInfoList.Count; ++i)
		{
			if(i < buffCnt)
				buffInfoList[GetBuffPosByChar(i)].isEmpty = false;
			else
				buffInfoList[GetBuffPosByChar(i)].isEmpty = true;
		}
	}


	/// <summary>
	/// Re-applies the row layout after movement each frame, so markers stay centred over the head
	/// while the character moves.
	/// </summary>
	void LateUpdate()
	{
		Vector3 startPos = OffSetPos;

		for(int i = 0; i < buffFxList.Count; ++i)
		{
			buffFxList[i].transform.position = startPos + GetOffSetVector(i);
		}
	}

	/// <summary>
	/// 캐릭터에 따라 버프 아이콘이 출력될 위치를 리턴 함
	/// </summary>
	/// <param name="index">Index.</param>
	int GetBuffPosByChar(int index)
	{
		// An index of 7 or more falls back to slot 0 on either side.
		if(charObj.IsPlayer())
		{
			if(index < allyBuffPos.Length)
				return allyBuffPos[index];
			return allyBuffPos[0];
		}
		else
		{
			if(index < enemyBuffPos.Length)
				return enemyBuffPos[index];
			return enemyBuffPos[0];
		}
	}

	//버프를 추가
	public void InjectNewBuff(iAttackCalculate attackAttr, bool isDebuff)
	{
		//버프 프리팹을 로드
		BuffFx buffFx_Org = Resources.Load<BuffFx>(fxPath);

		// Each buff gets a new instance; markers are not reused here.
		BuffFx buffFx = (BuffFx)GameObject.Instantiate(buffFx_Org);

		//버프 훅 오브젝트 포지션 설정
		buffFx.transform.position = headPos;

		if (BattleMgr.s_Instance != null)
		{
			if (BattleMgr.s_Instance.globalParent != null)
				buffFx.transform.SetParent(BattleMgr.s_Instance.globalParent.transform);
		}
		
		buffFx.Set(attackAttr, isDebuff, this);
		
		// Appending before the layout makes the new marker part of the count used to centre the
		// row.
		buffFxList.Add(buffFx);
		
		//offset 결정
		for (int i = 0; i < buffFxList.Count; ++i)
		{
			buffFxList [i].transform.position = OffSetPos + GetOffSetVector(i);
		}
	}

	/// <summary>
	/// Centres the row: with n markers, the first sits 0.25 × (n − 1) before the head, on the x
	/// axis or, in Abyss stages, on the z axis. Example: n = 3 gives a start of −0.5, and with 0.5
	/// spacing the markers sit at −0.5, 0 and 0.5.
	/// </summary>
	Vector3 OffSetPos
	{
		get
		{
			if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
				return headPos + new Vector3(0f, 0f, -0.25f * (buffFxList.Count - 1));

			return headPos + new Vector3(-0.25f * (buffFxList.Count - 1), 0f, 0f);
		}
	}

	/// <summary>
	/// Step of 0.5 per marker along the same axis that OffSetPos uses.
	/// </summary>
	Vector3 GetOffSetVector(int i)
	{
		if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
			return new Vector3(0f, 0f, 0.5f * i);

		return new Vector3(0.5f * i, 0f, 0f);
	}

	//버프를 추가
	public void InjectNewBuff(iAbilityCalculate abilityAttr, bool isDebuff)
	{
		BuffFx buffFx_Org = Resources.Load<BuffFx>(fxPath);
		
		BuffFx buffFx = (BuffFx)GameObject.Instantiate(buffFx_Org);
		
		buffFx.transform.position = headPos;
		if (BattleMgr.s_Instance != null)
		{
			if (BattleMgr.s_Instance.globalParent != null)
				buffFx.transform.SetParent(BattleMgr.s_Instance.globalParent.transform);
		}

		buffFx.Set(abilityAttr, isDebuff, this);
		
		buffFxList.Add(buffFx);
		
		//offset 결정
		for (int i = 0; i < buffFxList.Count; ++i)
		{
			buffFxList [i].transform.position = OffSetPos + GetOffSetVector(i);
		}
	}

	//버프를 추가
	public void InjectNewBuff(iArmorCalculate armorAttr, bool isDebuff)
	{
		BuffFx buffFx_Org = Resources.Load<BuffFx>(fxPath);
		
		BuffFx buffFx = (BuffFx)GameObject.Instantiate(buffFx_Org);
		
		buffFx.transform.position = headPos;
		if (BattleMgr.s_Instance != null)
		{
			if (BattleMgr.s_Instance.globalParent != null)
				buffFx.transform.SetParent(BattleMgr.s_Instance.globalParent.transform);
		}

		buffFx.Set(armorAttr, isDebuff, this);
		
		buffFxList.Add(buffFx);
		
		//offset 결정
		for (int i = 0; i < buffFxList.Count; ++i)
		{
			buffFxList [i].transform.position = OffSetPos + GetOffSetVector(i);
		}
	}

	
	//버프를 추가
	public void InjectNewBuff(iResistCalculate resistAttr, bool isDebuff)
	{
		BuffFx buffFx_Org = Resources.Load<BuffFx>(fxPath);
		
		BuffFx buffFx = (BuffFx)GameObject.Instantiate(buffFx_Org);
		
		buffFx.transform.position = headPos;
		if (BattleMgr.s_Instance != null)
		{
			if (BattleMgr.s_Instance.globalParent != null)
				buffFx.transform.SetParent(BattleMgr.s_Instance.globalParent.transform);
		}

		buffFx.Set(resistAttr, isDebuff, this);
		
		buffFxList.Add(buffFx);
		
		//offset 결정
		for (int i = 0; i < buffFxList.Count; ++i)
		{
			buffFxList [i].transform.position = OffSetPos + GetOffSetVector(i);
		}
	}

	//버프를 추가
	public void InjectNewBuff(iResistReduction resistAttr, bool isDebuff)
	{
		BuffFx buffFx_Org = Resources.Load<BuffFx>(fxPath);
		
		BuffFx buffFx = (BuffFx)GameObject.Instantiate(buffFx_Org);
		
		buffFx.transform.position = headPos;
		if (BattleMgr.s_Instance != null)
		{
			if (BattleMgr.s_Instance.globalParent != null)
				buffFx.transform.SetParent(BattleMgr.s_Instance.globalParent.transform);
		}

		buffFx.Set(resistAttr, isDebuff, this);
		
		buffFxList.Add(buffFx);
		
		//offset 결정
		for (int i = 0; i < buffFxList.Count; ++i)
		{
			buffFxList [i].transform.position = OffSetPos + GetOffSetVector(i);
		}
	}

	//버프를 추가
	public void InjectNewBuff(iSubAttackCalculate attackAttr, bool isDebuff)
	{
		BuffFx buffFx_Org = Resources.Load<BuffFx>(fxPath);
		
		BuffFx buffFx = (BuffFx)GameObject.Instantiate(buffFx_Org);
		
		buffFx.transform.position = headPos;
		if (BattleMgr.s_Instance != null)
		{
			if (BattleMgr.s_Instance.globalParent != null)
				buffFx.transform.SetParent(BattleMgr.s_Instance.globalParent.transform);
		}
		if (BattleMgr.s_Instance != null)
		{
			if (BattleMgr.s_Instance.globalParent != null)
				buffFx.transform.SetParent(BattleMgr.s_Instance.globalParent.transform);
		}

		buffFx.Set(attackAttr, isDebuff, this);
		
		buffFxList.Add(buffFx);
		
		//offset 결정
		for (int i = 0; i < buffFxList.Count; ++i)
		{
			buffFxList [i].transform.position = OffSetPos + GetOffSetVector(i);
		}
	}


	/// <summary>
	/// Adds a marker without calling any Set method, so it keeps the prefab's own color and
	/// texture.
	/// </summary>
	public void InjectClearArmor()
	{
		BuffFx buffFx_Org = Resources.Load<BuffFx>(fxPath);
		
		BuffFx buffFx = (BuffFx)GameObject.Instantiate(buffFx_Org);
		
		buffFx.transform.position = headPos;
		if (BattleMgr.s_Instance != null)
		{
			if (BattleMgr.s_Instance.globalParent != null)
				buffFx.transform.SetParent(BattleMgr.s_Instance.globalParent.transform);
		}
		
		buffFx.parentMgr = this;
		buffFxList.Add(buffFx);
		
		//offset 결정
		Vector3 startPos = headPos + new Vector3(-0.25f * buffFxList.Count, 0f, 0);
		// The start here is 0.25 × n along x in every stage type instead of OffSetPos; outside
		// Abyss, two markers sit at −0.5 and 0 from the head until the next LateUpdate re-lays the
		// row.
		for (int i = 0; i < buffFxList.Count; ++i)
		{
			buffFxList [i].transform.position = startPos + GetOffSetVector(i);
		}
	}

	/// <summary>
	/// Shows the clear-buff marker through ClearAttr(false).
	/// </summary>
	public void InjectClearGoodBuff()
	{
		ClearAttr(false);
	}

	public void InjectNewBuff(SilenceAttr silenceAttr)
	{
		BuffFx buffFx_Org = Resources.Load<BuffFx>(fxPath);
		
		BuffFx buffFx = (BuffFx)GameObject.Instantiate(buffFx_Org);
		
		buffFx.transform.position = headPos;
		if (BattleMgr.s_Instance != null)
		{
			if (BattleMgr.s_Instance.globalParent != null)
				buffFx.transform.SetParent(BattleMgr.s_Instance.globalParent.transform);
		}
		
		buffFx.Set(silenceAttr, this);
		
		buffFxList.Add(buffFx);
		
		//offset 결정
		for (int i = 0; i < buffFxList.Count; ++i)
		{
			buffFxList [i].transform.position = OffSetPos + GetOffSetVector(i);
		}
	}

	/// <summary>
	/// clearDebuff true shows the clear-debuff look and false the clear-buff look; placement
	/// follows the same steps as InjectNewBuff.
	/// </summary>
	public void ClearAttr(bool clearDebuff)
	{
		BuffFx buffFx_Org = Resources.Load<BuffFx>(fxPath);
		
		BuffFx buffFx = (BuffFx)GameObject.Instantiate(buffFx_Org);
		
		buffFx.transform.position = headPos;
		if (BattleMgr.s_Instance != null)
		{
			if (BattleMgr.s_Instance.globalParent != null)
				buffFx.transform.SetParent(BattleMgr.s_Instance.globalParent.transform);
		}
		
		if (clearDebuff)
			buffFx.SetClearDeBuff(this);
		else
			buffFx.SetClearBuff(this);
		
		buffFxList.Add(buffFx);
		
		//offset 결정
		for (int i = 0; i < buffFxList.Count; ++i)
		{
			buffFxList [i].transform.position = OffSetPos + GetOffSetVector(i);
		}
	}
	
	/// <summary>
	/// Called by BuffFx when its time runs out; it only drops the list entry, and the marker
	/// destroys itself.
	/// </summary>
	public void Remove(BuffFx releaseFx)
	{
		buffFxList.Remove (releaseFx);
	}
}
