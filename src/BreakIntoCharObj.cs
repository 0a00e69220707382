/*
 * Character that alternates position on each OnMove: first it breaks in beside the first target of
 * its ACTIVE skill, then it returns to a landing spot, with isBreakIntoOn recording which move is
 * next. The return spot comes first from a quadrant search near the edge of its team; if that
 * yields zero, it falls back to the ally, or else the enemy, farthest away on x, backed off by
 * half the attack range. Update can also return early when a subclass's CheckReturnTrigger fires.
 * Subclasses customize the moves through the virtual hooks, and sector4 keeps the searched
 * rectangles for the editor gizmos.
 */
using UnityEngine;
using System.Collections.Generic;

public class BreakIntoCharObj : CharObj
{
    /// <summary>
    /// True while standing at the break-in spot; the next OnMove then returns.
    /// </summary>
    public bool isBreakIntoOn;
	Texture2D gizmoTex;
	/// <summary>
	/// Every rectangle tested by the last quadrant search; it is cleared at the start of each
	/// search.
	/// </summary>
	List<Rect> sector4 = new List<Rect>();
	protected override bool OnMove(int idx)
	{
		if (BattleMgr.s_Instance == null)
			return false;
		if(!BeforeCheckOnMove(idx))
			return false;
		// The flag flips only after the teleport, so each successful call alternates between the
		// two positions.
		if (!isBreakIntoOn)
        {
			transform.position = this.GetLandingPosition(idx);
            isBreakIntoOn = true;

			OnAfterBreakInto(idx);
        }
        else
        {
			transform.position = this.GetReturnLandingPosition(idx);
            isBreakIntoOn = false;

			OnAfterReturn(idx);
        }

        return true;
	}
    virtual protected Vector3 GetLandingPosition(int index)
    {
        //스킬에서 타격대상 하나를 가져와서 그 앞에 있는 스킬로 변경하기.
		if( baseObj.GetSkill(eSkillType.ACTIVE)==null)
			return transform.position;
        // Requires the ACTIVE skill to have at least one target. The landing spot is 2 units to
        // the left on x, for example target x 5 gives 3.
        Vector3 landingPos = baseObj.GetSkill(eSkillType.ACTIVE).objList[0].transform.position;
        landingPos.x -= 2f;
		return landingPos;
    }
	virtual protected Vector3 GetReturnLandingPosition(int index)
	{
		Vector3 tPos = GetQuadDivLandingPos();
		// An exact zero result is treated as no spot found.
		if (tPos != Vector3.zero)
			return tPos;

        //우리팀, 적팀에서 가장 멀리 있는 사람 찾아내기
		//팀 공백 처리 - 점멸을 이용
		//팀 Add 처리 - 버프가 주형이 정해져 있다
		List<CharObj> allyTeam = GetAllyCharList();
		List<CharObj> enemyTeam = GetEnemyCharList();
        Vector3 farTeamPos = transform.position;
		if (enemyTeam.Count > 0)
        {
            //최적의 회귀 포지션 구하기 - 자신을 제외하고 멀리있는 몹을 향해 2/10만큼 이동하기
            CharObj farEnemy = null;
            float farEnemyDis = 0;
            for (int i = 0; i < enemyTeam.Count; ++i)
            {
				//스스로나 소환수는 제외하자.
				if (enemyTeam[i] == this
					|| enemyTeam[i].IsSummon())
					continue;
                // Distance is measured on x only, so depth on z is ignored.
                float temp = Mathf.Abs(transform.position.x - enemyTeam[i].transform.position.x);
                if (temp > farEnemyDis)
                {
                    farEnemyDis = temp;
                    farEnemy = enemyTeam[i];
                }
            }
            if (farEnemy != null)
                farTeamPos = farEnemy.transform.position;

			// y축 설정제거
			farTeamPos = new Vector3(farTeamPos.x, 0, farTeamPos.z);
			// 이동가능 사정거리만큼의 포지션 계산
			if(farEnemy!=null)
				farTeamPos += farEnemy.transform.forward * -baseObj.m_fAttackRange / 2f;
		}

        //몹의 경우 555맵 회피시 본인과 가장 멀리 떨어진 몹으로 이동한다.
		if (allyTeam.Count > 0 )
        {
			// When any allies exist, this ally-based result replaces the enemy-based one, which is
			// kept only as the fallback position.
			CharObj farEnemy = null;
			float farEnemyDis = 0;
			for ( int i=0; i<allyTeam.Count; ++i)
			{
				//자신과 소환수는 무시한다.
				if ( allyTeam[i] == this
					|| allyTeam[i].IsSummon())
					continue;
				//파해강은 따로처리 예외
				if( allyTeam[i] is BreakIntoCharObj)
				{
					// Allies of this same type that are currently broken in are not used as
					// anchors.
					BreakIntoCharObj temp= allyTeam[i] as BreakIntoCharObj;
					if( temp.isBreakIntoOn==true)
						continue;
				}
				float iTemp = Mathf.Abs(transform.position.x - allyTeam[i].transform.position.x);
				if( iTemp > farEnemyDis)
				{
					farEnemyDis = iTemp;
					farEnemy = allyTeam[i];
				}
			}
			Vector3 landPos = farTeamPos;
			if (farEnemy != null)
				landPos = farEnemy.transform.position;

			// y축 설정제거
			landPos = new Vector3(landPos.x, 0, landPos.z);
			// 이동가능 사정거리만큼의 포지션 계산
			if(farEnemy!=null)
				landPos += farEnemy.transform.forward * -baseObj.m_fAttackRange / 2f;

			return landPos;
		}

		// Reached only when there are no allies.
		return farTeamPos;
	}
	virtual protected bool BeforeCheckOnMove(int index)
	{
		return true;
	}
	virtual protected bool CheckReturnTrigger()
	{
		return false;
	}
	public override void Update ()
	{
		base.Update();

		if (BattleMgr.s_Instance == null)
			return;
		
		// Early return while broken in; ReturnAction can still be refused by BeforeCheckOnMove.
		if (isBreakIntoOn && this.CheckReturnTrigger())
		{
			this.ReturnAction();
			this.OnAfterReturn(0);
		}
	}
	/// <summary>
	/// Teleports to the return spot and turns to face the main target if one exists.
	/// </summary>
	virtual protected void ReturnAction()
	{
		if (!this.BeforeCheckOnMove(0))
			return;
		
		transform.position = this.GetReturnLandingPosition(0);
		if (this.m_MainTarget != null)
			gameObject.transform.LookAt(m_MainTarget.transform);
	} 
    virtual protected void OnAfterBreakInto(int idx)
    {

    }

	virtual protected void OnAfterReturn(int idx)
	{
		
	}

	override protected void OnReturn(int idx)
	{

	}

	protected Vector3 GetQuadDivLandingPos()
	{
		sector4.Clear();

		Vector3 tPos = Vector3.zero;
		float a = Camera.main.transform.position.x;
		tPos.x += a;

		float lx = 0;

		List<CharObj> Allies = GetAllyCharList();
		List<CharObj> Enemys = GetEnemyCharList();

		// 99 acts as a "no ally found" marker; the player branch tests for it to fall back to the
		// enemy positions.
		float lowLimitX = 99;	//맨 왼쪽
		float lastLimitX = 0;	//맨 오른쪽

		// 맨 왼쪽, 오른쪽 값들을 계산
		for (int i = 0; i < Allies.Count; i++)
		{
			if (Allies[i] == this)
				continue;

			if (Allies[i].transform.position.x < lowLimitX)
				lowLimitX = Allies[i].transform.position.x;

			if (Allies[i].transform.position.x > lastLimitX)
				lastLimitX = Allies[i].transform.position.x;
		}

		// 아군쪽에서의 위치에 따라서 시작점을 찾음
		if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
		{
			// Abyss stages use a fixed left edge.
			lx = -7.5f;
		}
		else if (this.IsMonster())
		{
			// 오른쪽에 아무도 없는 경우일 경우
			if (lastLimitX <= 0)
			{
				// 적 측 위치 파악
				for (int i = 0; i < Enemys.Count; i++)
				{
					if (Enemys[i] == this)
						continue;

					if (Enemys[i].transform.position.x < lowLimitX)
						lowLimitX = Enemys[i].transform.position.x;

					if (Enemys[i].transform.position.x > lastLimitX)
						lastLimitX = Enemys[i].transform.position.x;
				}
			}

			// 오른쪽 맨 끝에서부터 일정거리 떨어지게 함
			lx = lastLimitX - 3f;
		}
		else
		{
			//아군쪽에 아무도 없는경우
			if (lowLimitX >= 99)
			{
				for (int i = 0; i < Enemys.Count; i++)
				{
					if (Enemys[i] == this)
						continue;

					if (Enemys[i].transform.position.x < lowLimitX)
						lowLimitX = Enemys[i].transform.position.x;

					if (Enemys[i].transform.position.x > lastLimitX)
						lastLimitX = Enemys[i].transform.position.x;
				}
			}
			// Players start at the leftmost ally.
			lx = lowLimitX;
		}

		float height = 3.25f;// 외곽 충돌체 높이 5

		// The rectangle's y axis maps to world z: it spans x from lx to lx+3 and z from -0.75 to
		// 5.75 before the search shifts it.
		Rect subSection = new Rect(lx, 2.5f - height, 3, 6.5f);
		DBG.Log("lx: " + lx);

		List<CharObj> targetChars = new List<CharObj>();
		targetChars.AddRange(Allies);
		targetChars.AddRange(Enemys);
		var loc = RecurvFindingSector(subSection, targetChars);

		// Players reject a spot to their right and search one width to the left; monsters reject a
		// spot to their left and search a copy raised by 0.5.
		if (IsPlayer())
		{
			if (loc.x > this.transform.position.x)
			{
				subSection = new Rect(lx - 3, 2.5f - height, 3, 6.5f);
				return RecurvFindingSector(subSection, targetChars);
			}
		}
		else
		{
			if (loc.x < this.transform.position.x) 
			{
				subSection = new Rect(lx, 3 - height, 3, 6.5f);
				return RecurvFindingSector(subSection, targetChars);
			}
		}

		return loc;
	}

	/// <summary>
	/// 재귀적으로 찾아가며 사각형 영역 안에 가장 비어 있는하며 적절한 위치값을 찾아낸다.
	/// </summary>
	/// <returns>The quad div landing position.</returns>
	/// <param name="source">Source.</param>
	/// <param name="checkChars">Check chars.</param>
	protected Vector3 RecurvFindingSector(Rect source, List<CharObj> checkChars)
	{
		List<Rect> Divs = new List<Rect>();
		List<Rect> Divs_Sub = new List<Rect>();

		float height = -(source.height / 2);

		Divs.Add(new Rect(source.position.x, source.position.y + height, source.width / 2, source.height / 2));
		Divs.Add(new Rect(source.position.x, source.position.y, source.width / 2, source.height / 2));
		Divs.Add(new Rect(source.position.x + source.width / 2, source.position.y + height, source.width / 2, source.height / 2));
		Divs.Add(new Rect(source.position.x + source.width / 2, source.position.y, source.width / 2, source.height / 2));

		sector4.Add(Divs[0]);
		sector4.Add(Divs[1]);
		sector4.Add(Divs[2]);
		sector4.Add(Divs[3]);

		int[] counts = new int[4] { 0, 0, 0, 0 };
		// Starting at 10 means a quarter holding 10 or more characters is never chosen; if all
		// quarters hold that many, index 0 is kept.
		int lowCount = 10;
		int lowIndex = 0;

		for (int i = 0; i < Divs.Count; i++)
		{
			for (int k = 0; k < checkChars.Count; k++)
			{
				if (checkChars[k] == this)
					continue;

				if (Divs[i].Contains(new Vector2(checkChars[k].transform.position.x, checkChars[k].transform.position.z)))
				{
					counts[i] += 1;
				}
			}

			if (lowCount > counts[i])
			{
				lowIndex = i;
				lowCount = counts[i];
			}
		}

		Vector3 val = Vector3.zero;

		if (lowCount == 0)// 가장 최하의 빈박스가 찾아짐.
		{
			val = new Vector3(Divs[lowIndex].center.x, 0, Divs[lowIndex].center.y);
			return val;
		}
		else
		{
			Divs_Sub = new List<Rect>(Divs);
			val = RecurvFindingSector(new Rect(Divs_Sub[lowIndex].x, Divs_Sub[lowIndex].y + Divs_Sub[lowIndex].height / 2, Divs_Sub[lowIndex].width, Divs_Sub[lowIndex].height), checkChars);
			if (val != Vector3.zero)
				return val;
		}

		return val;
	}

	protected virtual void OnDrawGizmos()
    {	
		// Draws each tested rectangle as a flat wire box at height 0, cycling through four
		// colours.
		Color[] cols = new Color[] { Color.green, Color.blue, Color.yellow, Color.cyan };
		if (gizmoTex == null)
			gizmoTex = new Texture2D(1,1);

		Gizmos.color = Color.green;

		for (int i = 0; i < sector4.Count; ++i)
		{
			int colind = 0;
			if (i < cols.Length)
				colind = i;
			else
				colind = i % cols.Length;

			Gizmos.color = cols[colind];
			Gizmos.DrawWireCube(new Vector3(sector4[i].center.x, 0, sector4[i].center.y), new Vector3(sector4[i].size.x, 0, sector4[i].size.y));
		}
    }
}
