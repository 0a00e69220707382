/*
 * Builds one character skill from the skill tables, chooses the objects it hits in battle, and
 * computes its level-scaled values. The constructor calls SetInitSkill. That method copies the
 * table row (type, target type, ranges and skillData growth rows) and picks an animation state, or
 * sets up a plain attack when no row applies. SetSkillInfo must then bind the owning CharObj and
 * fill skillinfo from skillData and m_iLevel before GetHitPlayer runs, because target selection
 * reads m_charObj and some branches read skillinfo.val. GetHitPlayer filters fresh copies of the
 * ally and enemy lists, selects targets according to the target type, and records the aim point
 * through SetTargetPos.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ProtoSkill
{
    /// <summary>
    /// Serves two lookups: an index into the character's skillElement list and a key into
    /// skillLevelElementDic. SetInitSkill reads the tables only when it is above -1; otherwise it
    /// builds a plain attack. SetSkillInfo compares it with the owner's m_iUpgrade to decide
    /// learning, and treats 0 as the row an abyss boss always learns.
    /// </summary>
    public int m_iVnum;
    /// <summary>
    /// Level used by every growth formula in SetSkillInfo, mostly as (m_iLevel - 1), so the default
    /// of 1 yields the table's initData alone. Values are computed only inside SetSkillInfo, so the
    /// level must be set before that call, and SetSkillInfo must be called again after the level
    /// changes.
    /// </summary>
    public int m_iLevel = 1;
    /// <summary>
    /// Copied from the table row's bUsed flag in SetInitSkill; nothing in this class reads it
    /// afterwards.
    /// </summary>
    public bool m_bSkillUsed;

    /// <summary>
    /// Icon name from the table row; stays "None" on the plain-attack path, which never reads a
    /// row.
    /// </summary>
    public string m_skillIcon = "None";

    /// <summary>
    /// Target kind cast from the table's stored integer; target selection in this class goes by
    /// m_iTargetType instead, so this value is only carried for other code.
    /// </summary>
    public eTargetKind m_eTargetKind;
    /// <summary>
    /// The ACTIVE default never survives construction: SetInitSkill sets either the table's type or
    /// ATTACK, and ATTACK is what sends GetHitPlayer into its basic-attack branch.
    /// </summary>
    public eSkillType m_eSkillType = eSkillType.ACTIVE;
	/// <summary>
	/// Not assigned anywhere in this class, so it keeps whatever value the enum default or a
	/// serializer gives it.
	/// </summary>
	public eMaximizationType m_eMaximizationType;

    /// <summary>
    /// Text IDs for name, description and value description, copied unchanged from the table row
    /// and not used in any calculation here.
    /// </summary>
    public int m_iSkillNameID;
    public int m_iSkillDescriptID;
    public int m_iSkillValueDescID;
	/// <summary>
	/// Animation state chosen from m_eSkillType by SetInitSkill; the plain-attack path sets attack.
	/// </summary>
	public AnimState aniState = AnimState.none;

	/// <summary>
	/// Backing flag for learnSkill. Because it is public, writing it directly has the same effect
	/// as the setter, but reading it directly skips the BlockLearnSkill check the getter applies.
	/// </summary>
	public bool _learnSkill;
    /// <summary>
    /// Whether the skill counts as learned. The setter stores the value as given; the getter can
    /// still report false for a stored true, so code that needs the effective state must read the
    /// property, not the field.
    /// </summary>
    public bool learnSkill{
        get{
            // While EpicTales.s_Instance.BlockLearnSkill is set, every type except FINAL reads as
            // unlearned. The single & evaluates both sides, which for two bools gives the same
            // result as &&. Example: stored true, block on, type ACTIVE → false; the same with
            // type FINAL → true; block off → the stored value either way.
            if(EpicTales.s_Instance.BlockLearnSkill & m_eSkillType != eSkillType.FINAL){
                return false;
            }
            return _learnSkill;
        }
        set{
            _learnSkill = value;
        }
    }

    /// <summary>
    /// True for eight target type values, each of which GetHitPlayer resolves from listA, the
    /// filtered copy of the ally list, rather than from enemies. Any other value, including target
    /// types added later, reports false until listed here.
    /// </summary>
    public bool isTargetAlly{
        get{
            // The bare 5 matches the raw target type 5 branch of GetHitPlayer, which takes allies
            // around the caster; the other seven are eTargetType members compared as ints.
            if(m_iTargetType == (int)eTargetType.HP_percent10_BELOW
            || m_iTargetType == 5
            || m_iTargetType == (int)eTargetType.RangeEnemy
            || m_iTargetType == (int)eTargetType.RANDOM
            || m_iTargetType == (int)eTargetType.LowHPAlly
            || m_iTargetType == (int)eTargetType.LongEnemy
            || m_iTargetType == (int)eTargetType.RandomAllyOne
            || m_iTargetType == (int)eTargetType.EnemyRangeAll){
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Display name; keeps "skill" on the plain-attack path, where no table row is read.
    /// </summary>
    public string m_sSkillName = "skill";
    /// <summary>
    /// Cooldown from the table, 10 by default. Character case 9's ACTIVE branch in SetSkillInfo
    /// adds a level-scaled amount to it with +=, so every SetSkillInfo call on the same instance
    /// adds that amount again. Example: table 12, row 3 worth 2 → 14 after one call, 16 after a
    /// second.
    /// </summary>
    public float m_fSkillCooltime = 10f;
    /// <summary>
    /// The requirement and gold lists are taken from skillLevelElementDic by m_iVnum, not by
    /// character, and stay empty on the plain-attack path.
    /// </summary>
    public List<int> m_arrSkillReqLevel = new List<int>();
    public List<int> m_arrSkillGold = new List<int>();

    /// <summary>
    /// Caster, set only by SetSkillInfo. GetHitPlayer, both search helpers and the forward fallback
    /// read its position, facing, AttackDistance, baseObj and flags, so SetSkillInfo has to run
    /// before any target selection.
    /// </summary>
    public CharObj m_charObj;
    /// <summary>
    /// Result of GetHitPlayer, cleared and refilled on each call and returned by reference, so a
    /// caller that keeps the returned list sees it change on the next call. A few target types
    /// point this field at another list instead of filling it, and later calls then clear that
    /// list.
    /// </summary>
    public List<CharObj> objList = new List<CharObj>();
	/// <summary>
	/// Aim point of the last GetHitPlayer call. It is reset to Vector3.zero at the start; for
	/// non-ATTACK skills a zero left at the end is replaced with a point in front of the caster.
	/// </summary>
	public Vector3 targetPos = Vector3.zero;
	/// <summary>
	/// Head height point of the chosen single target, or the same ground midpoint as targetPos for
	/// the two-target aim. GetHitPlayer does not reset it, so after a call where no branch runs
	/// SetTargetPos it still holds the previous value.
	/// </summary>
	public Vector3 targetHeadPos = Vector3.zero;
    /// <summary>
    /// Growth rows; SetSkillInfo turns row i into initData + growData * (m_iLevel - 1).
    /// SetInitSkill assigns the table's List object itself, so every skill built from the same
    /// table row shares one list.
    /// </summary>
    public List<SkillInitData> skillData = new List<SkillInitData>();
    /// <summary>
    /// Level-dependent values, replaced by a new instance on every SetSkillInfo call. GetHitPlayer
    /// reads val[3] as a draw count for target type 27 and RandomEnem, and the FarEnemy branch
    /// reads val[1] of the caster's PASSIVE2 skill.
    /// </summary>
    public ProtoSkillInfo skillinfo = new ProtoSkillInfo();
    /// <summary>
    /// Target type kept as a raw int. GetHitPlayer compares it with eTargetType members and also
    /// with bare literals (1, 4, 5, 23, 27, 28, 29 and 31), so a new type needs a matching branch
    /// there to select anything.
    /// </summary>
    public int m_iTargetType;
    /// <summary>
    /// Selection radius for non-ATTACK skills. A 0 is replaced with the caster's AttackDistance the
    /// first time GetHitPlayer runs, and the field keeps that value for later calls.
    /// </summary>
    public float m_fTargetRange;

    /// <summary>
    /// Radius of the circle gathered around the main target, or around the caster for raw types 1
    /// and 5; 0 turns the splash step off.
    /// </summary>
    public float m_fSplashRange;
    /// <summary>
    /// Copied from the table; not read anywhere in this class.
    /// </summary>
    public float m_fBulletRange;
    /// <summary>
    /// Length of the rectangle or sector shape. When it is 0 and m_fLineWidth is positive,
    /// GetHitPlayer writes 100 into it, and the value stays for later calls.
    /// </summary>
    public float m_fLineRange;
    /// <summary>
    /// Width of the rectangle shape; consulted only when m_fSplashRange is 0.
    /// </summary>
    public float m_fLineWidth;
    /// <summary>
    /// Sector angle; consulted only when both m_fSplashRange and m_fLineWidth are 0.
    /// </summary>
    public float m_fLineAngle;
    /// <summary>
    /// Copied from the table; case 113's AUTO1 branch in SetSkillInfo uses it as skillinfo.time.
    /// </summary>
    public float m_fDamageDiv;

    /// <summary>
    /// Not assigned or read in this class.
    /// </summary>
    public EventEffectPlayer effectPlayer;
    
    /// <summary>
    /// Table manager cached from EpicTales.s_Instance by SetInitSkill, so SetSkillInfo and
    /// GetHitPlayer do not touch it.
    /// </summary>
    ProtoDataMgr m_ProtoDataMgr;

    /// <summary>
    /// The row index is stored before SetInitSkill because that method reads it.
    /// EpicTales.s_Instance must already hold its table manager and stage info, since SetInitSkill
    /// reads both.
    /// </summary>
    public ProtoSkill(int iCharVnum, int Vnum)
    {
        m_iVnum = Vnum;
        SetInitSkill(iCharVnum);
    }

    /// <summary>
    /// Fills this skill from the table of character iCharVnum at row m_iVnum. When m_iVnum is -1 or
    /// below, or no table exists for the key, it sets up a plain attack instead. In an Abyss stage
    /// the passed character number is discarded in favour of the stage's abyssSkillID.
    /// </summary>
    public void SetInitSkill(int iCharVnum)
    {
        m_ProtoDataMgr = EpicTales.s_Instance.m_protoDataMgr;
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
        {
            // The key comes from abyssElementDic at the current map index, then from its
            // abyssAttrElement at the current stage index. Both entries must exist, or the lookup
            // fails before any field is set.
            iCharVnum = EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].abyssAttrElement[EpicTales.s_Instance.stageInfo.iStageIdx].abyssSkillID;
        }

        // Both tests gate the table path: a non-negative row index, and a table for the key.
        // m_iVnum is then used directly as a list index into skillElement, so it must be below
        // that list's length.
        if(m_iVnum > -1 
        && m_ProtoDataMgr.skillTableElementDic.ContainsKey(iCharVnum) ){
            SkillElement skillElem = m_ProtoDataMgr.skillTableElementDic[iCharVnum].skillElement[m_iVnum];
            m_sSkillName = skillElem.skillName;
            m_bSkillUsed = skillElem.bUsed;
            // Target kind and skill type are stored as ints in the table and cast here. A value
            // with no enum member still casts and just matches no branch below.
            m_eTargetKind = (eTargetKind)skillElem.targetKind;
            m_eSkillType = (eSkillType)skillElem.skillType;

            m_iSkillNameID = skillElem.skillNameID;
            m_iSkillDescriptID = skillElem.skillDescriptID;
            m_iSkillValueDescID = skillElem.skillValueDescID;

            m_fSkillCooltime = skillElem.skillCoolTime;
            m_skillIcon = skillElem.skillIcon;
            m_iTargetType = skillElem.targetType;
            m_fTargetRange = skillElem.targetRange;
            m_fSplashRange = skillElem.splashRange;
            m_fBulletRange = skillElem.bulletRange;
            m_fLineRange = skillElem.lineRange;
            m_fLineWidth = skillElem.lineWidth;
            m_fLineAngle = skillElem.lineAngle;
            m_fDamageDiv = skillElem.damageDiv;
            // Assigns the row list itself. SetSkillInfo indexes it by position, so the row must
            // hold at least as many entries as the highest index read for this character and type.
            skillData = skillElem.skillData;
            // Maps type to cast animation: FINAL, ACTIVE and AUTO1 to AUTO3 have their own states,
            // the three passive and two party types get none, and any other type keeps the current
            // aniState.
            if (m_eSkillType == eSkillType.FINAL)
            {
                aniState = AnimState.skill_final;
            }
            else if (m_eSkillType == eSkillType.ACTIVE)
            {
                aniState = AnimState.skill_active;
            }
            else if (m_eSkillType == eSkillType.PASSIVE)
            {
                aniState = AnimState.none;
            }
            else if (m_eSkillType == eSkillType.PASSIVE2)
            {
                aniState = AnimState.none;
            }
            else if (m_eSkillType == eSkillType.PASSIVE3)
            {
                aniState = AnimState.none;
            }
            else if (m_eSkillType == eSkillType.PARTY)
            {
                aniState = AnimState.none;
            }
            else if (m_eSkillType == eSkillType.PARTY2)
            {
                aniState = AnimState.none;
            }
            else if (m_eSkillType == eSkillType.AUTO1)
            {
                aniState = AnimState.skill_auto1;
            }
            else if (m_eSkillType == eSkillType.AUTO2)
            {
                aniState = AnimState.skill_auto2;
            }
            else if (m_eSkillType == eSkillType.AUTO3)
            {
                aniState = AnimState.skill_auto3;
            }


            // Requirement and gold lists are looked up by m_iVnum alone, so skillLevelElementDic
            // needs an entry for every row index any character uses. A missing key makes the
            // Dictionary indexer throw.
            m_arrSkillReqLevel = m_ProtoDataMgr.skillLevelElementDic[m_iVnum].skillReqLevel;
            m_arrSkillGold = m_ProtoDataMgr.skillLevelElementDic[m_iVnum].skillGold;
        }
        else
        {
            // Plain attack: no row is read, so name, cooldown, ranges and target type keep their
            // defaults, and GetHitPlayer takes its ATTACK branch. learnSkill goes through the
            // setter. ATTACK is not FINAL, so the getter still reads false while BlockLearnSkill
            // is set.
            learnSkill = true;
            m_eSkillType = eSkillType.ATTACK;
			aniState = AnimState.attack;
        }
    }
    /// <summary>
    /// Returns the objects this skill hits. Allies go into listA and enemies into listB. For a
    /// captivated caster's basic attack the roles swap, so listB holds the caster's own side as
    /// victims. ATTACK skills then pick by the caster's baseObj target type and AttackDistance.
    /// Every other type picks by this skill's m_iTargetType and range fields. Most branches record
    /// the aim point through SetTargetPos.
    /// </summary>
    public List<CharObj> GetHitPlayer(CharObj target, List<CharObj> ally, List<CharObj> enemy){
        // The current objList instance is cleared rather than reallocated, so a list handed out by
        // the previous call is emptied here.
        objList.Clear();
		// Reset so the forward fallback at the end can tell whether a non-ATTACK branch set an aim
		// point; targetHeadPos is not reset.
		targetPos = Vector3.zero;
        List<CharObj> listA = null;
        List<CharObj> listB = null;
        // Captivated basic attack: listA gets the enemies, and listB gets the allies minus the
        // caster, so the attack turns on the caster's own side. Both branches build new lists, so
        // every later removal leaves the caller's lists untouched.
        if(m_charObj.isCaptivate 
        && (int)m_eSkillType == (int)eSkillType.ATTACK){
            listA = new List<CharObj>(enemy);
            listB = new List<CharObj>(ally);
            listB.Remove(m_charObj);
        }else{
            // Normal case: listA starts as all allies, and listB starts empty and is filled by the
            // enemy loop below.
            listA = new List<CharObj>(ally);
            listB = new List<CharObj>();
        }

		// Cleans listA in place. It removes dead objects, the six listed m_iVnum values, and
		// objects with yuiHide or invincible set. After each removal i steps back so the element
		// that slid into slot i is checked next. Example: [A dead, B] → A removed, i returns to 0
		// after the increment, B checked at index 0.
		for (int i = 0; i < listA.Count; i++)
		{
            CharObj tempObj = listA[i];
            
			if (tempObj.IsDead())
			{
				listA.Remove(tempObj);
				i--;
				continue;
			}

            // These six m_iVnum values are never selectable; the enemy loop below excludes the
            // same six, so changing the set means changing both places.
            if(tempObj.m_iVnum == 1204 
            || tempObj.m_iVnum == 1106 
            || tempObj.m_iVnum == 1107 
            || tempObj.m_iVnum == 1119 
            || tempObj.m_iVnum == 1120 
            || tempObj.m_iVnum == 1121){
                listA.Remove(tempObj);
                i--;
				continue;
            }else if(tempObj.yuiHide || tempObj.invincible){
                listA.Remove(tempObj);
                i--;
				continue;
            }else{
            }
		}

        // Builds listB from the enemy list without modifying it. It skips dead objects, the same
        // six m_iVnum values, and hidden or invincible objects. For a captivated basic attack it
        // skips every enemy, because listB already holds the allies in that case.
        for (int t = 0; t < enemy.Count; t++)
        {
            CharObj tempObj = enemy[t];
            if (tempObj.IsDead() || tempObj == null)
            {
                continue;
            }
            else if (tempObj.m_iVnum == 1204 //KAJO 은닉
            || tempObj.m_iVnum == 1106 //유이 ?
            || tempObj.m_iVnum == 1107 //유이 ?
            || tempObj.m_iVnum == 1119 //유이 ?
            || tempObj.m_iVnum == 1120 //유이 ?
            || tempObj.m_iVnum == 1121) //유이 ?
            {
                continue;
            }
            else if(tempObj.yuiHide || tempObj.invincible){
                continue;
            }
            else if (m_charObj.isCaptivate
            && (int)m_eSkillType == (int)eSkillType.ATTACK)
            {
                continue;
            }
            else
            {                
                // Enemies whose x is 10.5 or more away from the main camera's x are left out. The
                // exception is when the caster or the enemy is an abyss boss, or the enemy is a
                // dummy monster. Only x is compared. Example: camera x 0, enemy x 11 → skipped;
                // enemy x 10 → kept; an abyss boss at x 40 → kept.
                if (!m_charObj.bAbyssBoss
                && Mathf.Abs((float)(Camera.main.transform.position.x - tempObj.transform.position.x)) >= 10.5f
                && !tempObj.bDummyMon && !tempObj.bAbyssBoss)
                { //스킬 타겟 X 적
                    continue;
                }
            }
            listB.Add(tempObj);
        }

        // A mark target that has died is cleared before use, so the basic-attack branch below
        // never picks a dead mark and the caster forgets it for later calls too.
        if(m_charObj.m_MarkTarget != null
        && m_charObj.m_MarkTarget.IsDead()){
            m_charObj.m_MarkTarget = null;
        }
        
        // Basic-attack branch: selection uses the caster's baseObj target type and splash range
        // and the caster's AttackDistance, not this skill's m_iTargetType or range fields.
        if ((int)m_eSkillType == (int)eSkillType.ATTACK)
        {
            // A living mark target is taken ahead of every other rule, except for caster m_iVnum
            // 1106 and 1107, which fall through. No SetTargetPos call is made here, so targetPos
            // stays Vector3.zero. The forward fallback at the end belongs to the non-ATTACK branch
            // and does not run for this pick.
            if (m_charObj.m_MarkTarget != null
            && m_charObj.m_iVnum != 1106   //낙오자 고정
            && m_charObj.m_iVnum != 1107   //낙오자 고정
            )
            {
                objList.Add(m_charObj.m_MarkTarget);
            }else if(m_charObj.bAbyssBoss){
                if(m_charObj.GetAbyssAttackTarget() != null){
                    objList.Add(m_charObj.GetAbyssAttackTarget());
                    SetTargetPos(m_charObj.GetAbyssAttackTarget());
                }
            }
            else if (m_charObj.baseObj.m_iTargetType == (int)eTargetType.ENEMY)
            {
                // 가까운 하나  
                CharObj nearObj = null;
                // Nearest search: the bound starts at 999 and only objects within AttackDistance
                // compete. Example: distances 2, 5 and 8 with AttackDistance 6 → 8 is skipped, 2
                // replaces 999, 5 does not beat 2, so the object at 2 is chosen. With no object in
                // reach, objList stays empty.
                float nearDist = 999f;

                for (int cnt = 0; cnt < listB.Count; cnt++)
                {
                    float dis = Vector3.Distance(m_charObj.transform.position, listB[cnt].transform.position);

                    if(dis > m_charObj.AttackDistance){
                        continue;
                    }
                    
                    if (dis < nearDist)
                    {
                        nearDist = dis;
                        nearObj = listB[cnt];
                    }
                }
                if (nearObj != null)
                {
                    objList.Add(nearObj);
                    SetTargetPos(nearObj);
                }

                // Splash adds the listB objects that RangeUtility returns for the base splash
                // radius around the first target. The first target is skipped if it appears in
                // that result, so it is not listed twice.
                if(objList.Count > 0 && m_charObj.baseObj.m_fSplashRange > 0){
                    List<CharObj> objs = RangeUtility.GetRangeContains<CharObj>(m_charObj.baseObj.m_fSplashRange, objList[0], listB);
                    for(int a = 0 ; a < objs.Count ; a++){
                        if (objList[0] == objs[a])
                        {
                            continue;
                        }
                        objList.Add(objs[a]);
                    }
                }
            }
            else if (m_charObj.baseObj.m_iTargetType == (int)eTargetType.RANDOM_ONE)
            {
                // 타겟 랜덤 하나  
                if (listB.Count > 0)
                {
                    // Random pick within reach: draws from a copy of listB, removing each miss,
                    // until a drawn object is within AttackDistance. Unity's int Random.Range
                    // excludes its upper bound, so the index is always valid. Example: three
                    // candidates all out of reach → three draws, the copy empties, objList stays
                    // empty.
                    List<CharObj> targetList = new List<CharObj>(listB);
                    CharObj rObj = null;
                    while (targetList.Count > 0)
                    {
                        int randomObj = Random.Range(0, targetList.Count);
                        rObj = targetList[randomObj];
                        
                        float dis = Vector3.Distance(m_charObj.transform.position, rObj.transform.position);
                        if (dis <= m_charObj.AttackDistance)
                        {
                            objList.Add(rObj);
                            SetTargetPos(rObj);
                            break;
                        }
                        targetList.Remove(rObj);
                    }
                    
                    // With nothing in reach, any listB object is taken at random regardless of
                    // distance, so a non-empty listB always yields one target here.
                    if (objList.Count == 0)
                    {
                        int randomObj = Random.Range(0, listB.Count);
                        rObj = listB[randomObj];
                        objList.Add(rObj);
                        SetTargetPos(rObj);
                    }
                    
                    // rObj holds the chosen object from either path, so the splash circle is
                    // centred on it, and it is skipped in the result to avoid listing it twice.
                    if(objList.Count > 0 && m_charObj.baseObj.m_fSplashRange > 0){
                        List<CharObj> objs = RangeUtility.GetRangeContains<CharObj>(m_charObj.baseObj.m_fSplashRange, rObj, listB);
                        for(int a = 0 ; a < objs.Count ; a++){
                            if (rObj == objs[a]){
                                continue;
                            }
                            objList.Add(objs[a]);
                        }
                    }
                }
            }
        }
        else
        {
            // A zero target range borrows the caster's AttackDistance. The field itself is
            // overwritten, so later calls keep this number even if AttackDistance changes.
            if(m_fTargetRange == 0){
                m_fTargetRange = m_charObj.AttackDistance;
            }

            // ENEMY: the nearest enemy within m_fTargetRange becomes the main target, then at most
            // one area shape around it adds more.
            if (m_iTargetType == (int)eTargetType.ENEMY)
            {
                CharObj nearObj = null;
                float nearDist = 999f;

                //가장 가까운 적
                for (int cnt = 0; cnt < listB.Count; cnt++)
                {
                    float dis = Vector3.Distance(m_charObj.transform.position, listB[cnt].transform.position);
                    if(dis > m_fTargetRange){
                        continue;
                    }
                    if (dis < nearDist)
                    {
                        nearDist = dis;
                        nearObj = listB[cnt];
                    }
                }
                if (nearObj != null)
                {
                    objList.Add(nearObj);
                    SetTargetPos(nearObj);
                }

                // The shapes are exclusive and tried in order: the splash circle, then a rectangle
                // if a width is set, then a sector if an angle is set. Example: splash 2 with
                // width 1 → only the circle is used and the width is ignored.
                if (objList.Count > 0 && m_fSplashRange > 0)
                {
                    List<CharObj> objs = RangeUtility.GetRangeContains<CharObj>(m_fSplashRange, objList[0], listB); //근접 범위공격
                    for(int i = 0; i < objs.Count; i++)
                    {                        
                        if(objList[0] == objs[i])
                        {
                            continue;
                        }
                        objList.Add(objs[i]);
                    }
                }
                else if (objList.Count > 0 && m_fLineWidth > 0)
                {
                    // A rectangle with no length gets 100, written into the field so it stays for
                    // later calls. The inner width test repeats the branch condition and always
                    // holds here.
                    if(m_fLineWidth > 0 && m_fLineRange == 0){
                        m_fLineRange = 100f;
                    }

                    // The rectangle is built from the first target with the flag true, whereas raw
                    // type 1 passes the caster with false. Every object it returns except the
                    // first target is appended.
                    List<CharObj> objs = RangeUtility.GetRectContains<CharObj>(m_fLineWidth, m_fLineRange, objList[0], listB, true); //적 타겟방향으로 사각형범위 직선
                    for (int i = 0; i < objs.Count; i++)
                    {
                        if (objList[0] == objs[i])
                        {
                            continue;
                        }
                        objList.Add(objs[i]);
                    }
                }
                else if (objList.Count > 0 && m_fLineAngle > 0)
                {
                    // The sector uses m_fLineRange as its length, which this path never defaults,
                    // so a sector-only skill takes its length straight from the table.
                    List<CharObj> objs = RangeUtility.GetSectorContains<CharObj>(m_fLineRange, m_fLineAngle, objList[0], listB, true); //적 타겟방향으로 부체꼴 범위
                    for (int i = 0; i < objs.Count; i++)
                    {
                        if (objList[0] == objs[i])
                        {
                            continue;
                        }
                        objList.Add(objs[i]);
                    }
                }

            }
            else if (m_iTargetType == (int)eTargetType.ALL_ENEMY)
            {
                // The field is pointed at listB itself, so the result is every filtered enemy
                // regardless of range or shape. No aim point is set, and the next call's Clear
                // empties this same list.
                objList = listB;
                 //모든 적
            }
            else if (m_iTargetType == (int)eTargetType.RANDOM_ONE)
            {
                //랜덤 사거리내적
                if (listB.Count > 0)
                {
                    // Same draw-without-replacement as the basic-attack random pick, but reach is
                    // m_fTargetRange, and the splash uses this skill's own radius.
                    List<CharObj> targetList = new List<CharObj>(listB);
                    CharObj rObj = null;
                    while (targetList.Count > 0)
                    {
                        int randomObj = Random.Range(0, targetList.Count);
                        rObj = targetList[randomObj];
                        float dis = Vector3.Distance(m_charObj.transform.position, rObj.transform.position);
                        if (dis <= m_fTargetRange)
                        {
                            objList.Add(rObj);
                            SetTargetPos(rObj);
                            break;
                        }
                        targetList.Remove(rObj);
                    }

                    //범위내 적이 없을경우 랜덤으로
                    if (objList.Count == 0)
                    {
                        int randomObj = Random.Range(0, listB.Count);
                        rObj = listB[randomObj];
                        objList.Add(rObj);
                        SetTargetPos(rObj);
                    }


                    // The splash is taken from listB around whichever object was drawn, skipping
                    // that object itself.
                    if (objList.Count > 0 && m_fSplashRange > 0)
                    {
                        List<CharObj> objs = RangeUtility.GetRangeContains<CharObj>(m_fSplashRange, rObj, listB); //근접 범위공격
                        for (int i = 0; i < objs.Count; i++)
                        {
                            if (rObj == objs[i])
                            {
                                continue;
                            }
                            objList.Add(objs[i]);
                        }
                    }
                }
            }
            else if (m_iTargetType == (int)eTargetType.NEAR_MARK)
            {
                //8.마크된 적 주변에 랜덤으로 2명
                CharObj nearObj = null;
                float dis;
                float nearDist = 999f;
                // The first target is the nearest enemy within m_fTargetRange; this branch reads
                // no mark field.
                for (int cnt = 0; cnt < listB.Count; cnt++)
                {
                    dis = Vector3.Distance(m_charObj.transform.position, listB[cnt].transform.position);
                    if(dis > m_fTargetRange){
                        continue;
                    }
                    if (dis < nearDist)
                    {                        
                        nearDist = dis;
                        nearObj = listB[cnt];
                    }
                }
                if (nearObj != null)
                {
                    objList.Add(nearObj);
                    SetTargetPos(nearObj);
                }

                if (objList.Count > 0)
                {
                    List<CharObj> preList = new List<CharObj>();
                    for (int a = 0; a < listB.Count; a++)
                    {
                        // Neighbours are live listB objects other than the first target whose
                        // distance to it rounds to 3 or less. Mathf.Round rounds to the nearest
                        // integer, so a distance of 3.4 counts and 3.6 does not.
                        dis = Mathf.Round(Vector3.Distance(objList[0].transform.position, listB[a].transform.position));
                        if (listB[a] != objList[0] && !listB[a].IsDead() && dis <= 3)
                        {
                            preList.Add(listB[a]);
                        }
                    }

                    // One neighbour is added at random. With no neighbour, random listB objects
                    // are tried, and each rejected one is removed, until one is alive and not the
                    // first target, so the second pick may lie anywhere. If only the first target
                    // remains, it is removed and the result keeps one entry.
                    if (preList.Count != 0)
                    {
                        int random = Random.Range(0, preList.Count);
                        objList.Add(preList[random]);
                    }
                    else
                    {
                        while (listB.Count > 0)
                        {
                            int random = Random.Range(0, listB.Count);
                             if (listB[random] != objList[0] && !listB[random].IsDead())
                            {
                                objList.Add(listB[random]);
                                break;
                            }

                            listB.Remove(listB[random]);
                        }
                    }
                }
            }
            else if (m_iTargetType == (int)eTargetType.EnemyRangeAll)
            {
                // Works on listA, the allies: the nearest ally within m_fTargetRange other than
                // the caster, plus allies in the splash circle around it. The caster is excluded
                // only from the nearest search, not from the splash. No SetTargetPos call is made,
                // so targetPos ends at the forward fallback.
                List<CharObj> listInSplashRange = new List<CharObj>();
                CharObj nObj = null;
                float dis = 999f;
                for (int cnt = 0; cnt < listA.Count; cnt++)
                {
                    float targetDis = Vector3.Distance(m_charObj.transform.position, listA[cnt].transform.position);
                    if (m_charObj == listA[cnt])
                    {
                        continue;
                    }

                    if (targetDis > m_fTargetRange)
                    { //대상 거리
                        continue;
                    }
                    if (targetDis < dis)
                    {
                        dis = targetDis;
                        nObj = listA[cnt];
                    }
                }
                if (nObj != null)
                {
                    objList.Add(nObj);
                }

                if (objList.Count > 0 && m_fSplashRange > 0)
                {
                    listInSplashRange = RangeUtility.GetRangeContains<CharObj>(m_fSplashRange, nObj, listA); //근접 범위공격
                    for (int i = 0; i < listInSplashRange.Count; i++)
                    {
                        if (objList[0] == listInSplashRange[i])
                        {
                            continue;
                        }

                        objList.Add(listInSplashRange[i]);
                    }
                }
            }
            else if (m_iTargetType == (int)eTargetType.EnemyRangeAll_P2)
            {
                // Same shape as the previous branch, but over enemies: it sets the aim point on
                // the nearest one and skips null or dead objects in the splash result.
                List<CharObj> listInSplashRange = new List<CharObj>();
                CharObj nObj = null;
                float dis = 999f;
                for (int cnt = 0; cnt < listB.Count; cnt++)
                {
                    float targetDis = Vector3.Distance(m_charObj.transform.position, listB[cnt].transform.position);
                    if (targetDis > m_fTargetRange)
                    { //대상 거리
                        continue;
                    }
                    if (targetDis < dis)
                    {
                        dis = targetDis;
                        nObj = listB[cnt];
                    }
                }
                if (nObj != null)
                {
                    objList.Add(nObj);
                    SetTargetPos(nObj);
                }

                if (objList.Count > 0 && m_fSplashRange > 0)
                {
                    listInSplashRange = RangeUtility.GetRangeContains<CharObj>(m_fSplashRange, nObj, listB); //근접 범위공격
                    for (int i = 0; i < listInSplashRange.Count; i++)
                    {
                        if (objList[0] == listInSplashRange[i])
                        {
                            continue;
                        }
                        else if (listInSplashRange[i] == null || listInSplashRange[i].IsDead())
                        {
                            continue;
                        }

                        objList.Add(listInSplashRange[i]);
                    }
                }
            }
            else if (m_iTargetType == 27)
            {
                // Finds the nearest enemy within range, then adds val[3], truncated to int, random
                // draws with replacement from the splash circle around it. An enemy can repeat,
                // and the nearest enemy is listed only if drawn. Example: val[3] 3.9 → 3 draws;
                // splash holding A and B might give A, A, B. No aim point is set here.
                List<CharObj> listInSplashRange = new List<CharObj>();
                CharObj nObj = null;
                float dis = 999f;
                for (int cnt = 0; cnt < listB.Count; cnt++)
                {
                    float targetDis = Vector3.Distance(m_charObj.transform.position, listB[cnt].transform.position);
                    if (targetDis > m_fTargetRange)
                    {
                        continue;
                    }
                    if (targetDis < dis)
                    {
                        dis = targetDis;
                        nObj = listB[cnt];
                    }
                }
                if (nObj != null)
                {
                    if (m_fSplashRange > 0)
                    {
                        listInSplashRange = RangeUtility.GetRangeContains<CharObj>(m_fSplashRange, nObj, listB);
                    }
                    int skillReinforce = (int)skillinfo.val[3];
                    if (skillReinforce > 0)
                    {
                        for (; skillReinforce > 0; skillReinforce--)
                        {
                            int random = Random.Range(0, listInSplashRange.Count);
                            objList.Add(listInSplashRange[random]);
                        }
                    }
                }
            }
            else if (m_iTargetType == 1)
            {
                // The nearest enemy within range comes first. Then come all enemies in a shape
                // centred on the caster rather than on that enemy: the splash circle, else the
                // rectangle with flag false, else the sector.
                List<CharObj> listInRange = new List<CharObj>();
                CharObj nObj = null;
                float dis = 999f;
                for (int cnt = 0; cnt < listB.Count; cnt++)
                {
                    float targetDis = Vector3.Distance(m_charObj.transform.position, listB[cnt].transform.position);
                    if (targetDis > m_fTargetRange)
                    {
                        continue;
                    }
                    if (targetDis < dis)
                    {
                        dis = targetDis;
                        nObj = listB[cnt];
                    }
                }
                if (nObj != null)
                {
                    objList.Add(nObj);
                    SetTargetPos(nObj);
                }

                if (m_fSplashRange > 0)
                {
                    listInRange = RangeUtility.GetRangeContains<CharObj>(m_fSplashRange, m_charObj, listB);
                }
                else if (m_fLineWidth > 0)
                {
                    // Same 100 default for a missing rectangle length as in the ENEMY branch,
                    // written back into the field.
                    if (m_fLineRange == 0)
                    {
                        m_fLineRange = 100f;
                    }
                    listInRange = RangeUtility.GetRectContains<CharObj>(m_fLineWidth, m_fLineRange, m_charObj, listB, false);
                }
                else if (m_fLineAngle > 0)
                {
                    listInRange = RangeUtility.GetSectorContains<CharObj>(m_fLineRange, m_fLineAngle, m_charObj, listB, false);
                }
                else
                {
                    // With no shape configured, the nearest enemy is dropped and the caster alone
                    // is queued, so the copy loop below makes the result the caster itself unless
                    // it equals nObj.
                    objList.Clear();
                    listInRange.Add(m_charObj);
                }

                // nObj is skipped so it is not listed twice; when nObj is null, nothing matches
                // and every shape entry is copied.
                if (listInRange.Count > 0)
                {
                    for (int i = 0; i < listInRange.Count; i++)
                    {
                        if (nObj == listInRange[i])
                        {
                            continue;
                        }
                        objList.Add(listInRange[i]);
                    }
                }
            }
            else if (m_iTargetType == 5)
            {
                // Allies around the caster within m_fSplashRange, or all of listA when the radius
                // is 0, with no distance check in that case. objList is replaced, not filled, and
                // no aim point is set.
                if (m_fSplashRange > 0)
                {
                    objList = RangeUtility.GetRangeContains<CharObj>(m_fSplashRange, m_charObj, listA);
                }
                else
                {
                    objList = listA;
                }
            }
            else if (m_iTargetType == 4)
            {
                // Adds the nearest and then the farthest enemy within m_fTargetRange. With exactly
                // one enemy in range, that enemy is both, so it is listed twice and the midpoint
                // below is simply its own x and z.
                if (listB.Count > 0)
                {
                    CharObj nObj = null;
                    float nDis = 999f;
                    for (int cnt = 0; cnt < listB.Count; cnt++)
                    {
                        float d = Vector3.Distance(m_charObj.transform.position, listB[cnt].transform.position);
                        if (d > m_fTargetRange)
                        {
                            continue;
                        }
                        if (d < nDis)
                        {
                            nDis = d;
                            nObj = listB[cnt];
                        }
                    }
                    if (nObj != null)
                    {
                        objList.Add(nObj);
                    }
                    // The second search starts at 0 and keeps strictly larger distances, so it
                    // finds the farthest in range; among equal distances the first in list order
                    // stays.
                    nObj = null;
                    nDis = 0f;
                    for (int cnt = 0; cnt < listB.Count; cnt++)
                    {
                        float d = Vector3.Distance(m_charObj.transform.position, listB[cnt].transform.position);
                        if (d > m_fTargetRange)
                        {
                            continue;
                        }
                        if (d > nDis)
                        {
                            nDis = d;
                            nObj = listB[cnt];
                        }
                    }
                    if (nObj != null)
                    {
                        objList.Add(nObj);
                    }

                    // Two entries aim at their ground midpoint. One entry can only occur when the
                    // single in-range enemy stands at distance 0, which the farthest search never
                    // accepts. An empty result logs an error and leaves targetPos to the forward
                    // fallback.
                    if (objList.Count > 1)
                    {
                        SetTargetPos(objList[0], objList[1]);
                    }
                    else if (objList.Count > 0)
                    {
                        SetTargetPos(objList[0]);
                    }
                    else
                    {
                        DBG.LogError("not found skill targets");
                    }
                }
            }
			else if(m_iTargetType == (int)eTargetType.HP_percent10_BELOW)
			{
				// Picks the ally within range with the lowest Hp / MaxHp. pLower starts at 1 and
				// the test is <=, so a full-health ally can be chosen and ties go to the later
				// ally. Example: ratios 0.5, 0.2, 0.2 → the third ally.
				CharObj nObj = null;
				float pLower = 1f;
				for(int cnt = 0; cnt < listA.Count; cnt ++)
				{
					if(Vector3.Distance(m_charObj.transform.position, listA[cnt].transform.position) > m_fTargetRange)
						continue;
					float HpPercent = listA[cnt].Hp / listA[cnt].MaxHp;
					if(HpPercent <= pLower)
					{
						pLower = HpPercent;
						nObj = listA[cnt];
					}
				}
				if(nObj != null)
				{
					SetTargetPos(nObj);
					objList.Add(nObj);
				}
				// The splash here is taken from listA around the chosen ally, so it adds further
				// allies rather than enemies.
				if(m_fSplashRange > 0)
				{
					List<CharObj> objs = RangeUtility.GetRangeContains<CharObj>(m_fSplashRange, nObj, listA); //근접 범위공격
					for (int i = 0; i < objs.Count; i++)
					{
						if (nObj == objs[i])
						{
							continue;
						}
						objList.Add(objs[i]);
					}
				}
			}
            else if (m_iTargetType == (int)eTargetType.LowHPEnemy)
            {
                //가장 HP가 낮은 타겟 하나
                CharObj nObj = null;
                // Same lowest-ratio rule as above but over enemies in range, with no splash step.
                float pLower = 1f;
                for (int cnt = 0; cnt < listB.Count; cnt++)
                {
                    if (Vector3.Distance(m_charObj.transform.position, listB[cnt].transform.position) > m_fTargetRange)
                        continue;
                    float HpPercent = listB[cnt].Hp / listB[cnt].MaxHp;
                    if (HpPercent <= pLower)
                    {
                        pLower = HpPercent;
                        nObj = listB[cnt];
                    }
                }
                if (nObj != null)
                {
                    objList.Add(nObj);
                    SetTargetPos(nObj);
                }
            }
            else if (m_iTargetType == (int)eTargetType.ManaMaxEnemy)
            {
                // 마나포인트 높은적
                CharObj nObj = null;
                // Keeps the highest ManaPoint / MaxManaPoint within range. Because the test is >=
                // from 0, ties go to the later enemy, and an enemy at ratio 0 can still be chosen.
                float pLower = 0;
                for (int cnt = 0; cnt < listB.Count; cnt++)
                {
                    if (Vector3.Distance(m_charObj.transform.position, listB[cnt].transform.position) > m_fTargetRange)
                        continue;
                    float HpPercent = listB[cnt].ManaPoint / listB[cnt].MaxManaPoint;
                    if (HpPercent >= pLower)
                    {
                        pLower = HpPercent;
                        nObj = listB[cnt];
                    }
                }
                if (nObj != null)
                {
                    objList.Add(nObj);
                    SetTargetPos(nObj);
                }
            }
            else if (m_iTargetType == (int)eTargetType.LowHPAlly)
            {
                //가장 HP가 낮은 아군
                CharObj nObj = null;
                // The first loop keeps the in-range ally with the highest Hp / MaxHp; >= from 0
                // means the last of several equally full allies wins.
                float pLower = 0;
                for (int cnt = 0; cnt < listA.Count; cnt++)
                {
                    if (Vector3.Distance(m_charObj.transform.position, listA[cnt].transform.position) > m_fTargetRange)
                        continue;
                    float HpPercent = listA[cnt].Hp / listA[cnt].MaxHp;
                    if (HpPercent >= pLower)
                    {
                        pLower = HpPercent;
                        nObj = listA[cnt];
                    }
                }
                if (nObj != null)
                {
                    objList.Add(nObj);
                }
                // The second loop keeps the lowest ratio strictly below 1 among the other in-range
                // allies. Example: ratios 1.0, 0.4 and 0.7 → the first loop picks the 1.0 ally,
                // the second picks the 0.4 ally.
                nObj = null;
                pLower = 1f;

                for (int cnt = 0; cnt < listA.Count; cnt++)
                {
                    if (Vector3.Distance(m_charObj.transform.position, listA[cnt].transform.position) > m_fTargetRange)
                        continue;
                    // objList[0] is reached only for an ally in range. Any ally in range was
                    // already found by the first loop, so objList is not empty at this point.
                    if (objList[0] == listA[cnt])
                        continue;

                    float HpPercent = listA[cnt].Hp / listA[cnt].MaxHp;
                    if (HpPercent >= 1)
                        continue;

                    if (HpPercent <= pLower)
                    {
                        pLower = HpPercent;
                        nObj = listA[cnt];
                    }
                }
                if (nObj != null)
                {
                    objList.Add(nObj);
                    SetTargetPos(nObj);
                }
                // Both picks are required: with fewer than two entries the result is emptied. The
                // aim point is set only from the second pick, so it survives the Clear.
                if (objList.Count < 2)
                {
                    objList.Clear();
                }
            }
            else if (m_iTargetType == (int)eTargetType.FarAlly)
            {
                // Picks the farthest listB object within range (strictly greater than the best so
                // far, starting from 0), then adds the splash circle around it from listB.
                if (listB.Count > 0)
                {
                    CharObj fObj = null;
                    float fDistance = 0f;
                    for (int cnt = 0; cnt < listB.Count; cnt++)
                    {
                        float d = Vector3.Distance(m_charObj.transform.position, listB[cnt].transform.position);
                        if(d > m_fTargetRange){
                            continue;
                        }
                        if (d > fDistance)
                        {
                            //참일때 바꾸고
                            fDistance = d;
                            fObj = listB[cnt];
                        }
                    }
                    if (fObj != null)
                    {
                        objList.Add(fObj);
                        SetTargetPos(fObj);
                        if(m_fSplashRange > 0){
                            List<CharObj> listInSplashRange = RangeUtility.GetRangeContains<CharObj>(m_fSplashRange, fObj, listB); //근접 범위공격
                            for (int i = 0; i < listInSplashRange.Count; i++)
                            {
                                if (fObj == listInSplashRange[i])
                                {
                                    continue;
                                }

                                objList.Add(listInSplashRange[i]);
                            }
                        }

                    }
                }
            }
            else if (m_iTargetType == (int)eTargetType.RandomEnem8)
            {
                // With no enemy in range there is nothing to draw.
                if (listB.Count > 0 && FindFarTargetOne(listB) != null)
                {
                    // count rises only on an in-range draw, and draws use replacement, so the
                    // result is exactly eight entries, possibly repeated. The guard above ensures
                    // at least one enemy is in range, so the loop ends. Example: in-range A and B
                    // among five enemies → eight entries mixing A and B.
                    CharObj rObj = null;
                    int count = 0;
                    while (count < 8)
                    {
                        int random = Random.Range(0, listB.Count);
                        rObj = listB[random];
                        if (Vector3.Distance(m_charObj.transform.position, rObj.transform.position) > m_fTargetRange)
                        {
                            continue;
                        }

                        count++;
                        objList.Add(rObj);
                    }
                }
            }
            else if (m_iTargetType == (int)eTargetType.RandomEnemy3)
            {
                // Three rounds, each taking the enemy with the lowest Hp / MaxHp regardless of
                // range and removing it from listB while more than one remains. With two enemies,
                // A lowest, the result is A, B, B; with one enemy it is listed three times.
                if (listB.Count > 0)
                {
                    CharObj rObj = null;
                    float nLow = 1f;

                    for (int cnt = 0; cnt < 3; cnt++)
                    {
                        nLow = 1f;
                        for (int a = 0; a < listB.Count; a++)
                        {
                            float dis = listB[a].Hp / listB[a].MaxHp;
                            if (dis <= nLow)
                            {
                                nLow = dis;
                                rObj = listB[a];
                            }
                        }

                        objList.Add(rObj);
                        if (listB.Count > 1)
                        {
                            listB.Remove(rObj);
                        }
                    }
                }
            }
            else if (m_iTargetType == (int)eTargetType.RANDOM)
            {
                // A random ally within range is drawn without replacement, or any ally at random
                // if none is in range. SetTargetPos runs only in that second case, so an in-range
                // pick leaves targetPos to the forward fallback.
                if (listA.Count > 0)
                {
                    List<CharObj> targetList = new List<CharObj>(listA);

                    CharObj rObj = null;
                    while (targetList.Count > 0)
                    {
                        int randomObj = Random.Range(0, targetList.Count);
                        rObj = targetList[randomObj];

                        float dis = Vector3.Distance(m_charObj.transform.position, rObj.transform.position);
                        if (dis <= m_fTargetRange)
                        {
                            objList.Add(rObj);
                            break;
                        }
                        targetList.Remove(rObj);
                    }
                    
                    if (objList.Count == 0)
                    {
                        int randomObj = Random.Range(0, listA.Count);
                        rObj = listA[randomObj];
                        objList.Add(rObj);

                        SetTargetPos(rObj);
                    }
                }
            }
            else if (m_iTargetType == (int)eTargetType.NearEnem3)
            {
                if (listB.Count > 0)
                {
                    // 가까운 적 3명
                    CharObj nObj = null;
                    float nNearDis = 999f;
                    // Takes up to three nearest enemies with no range limit. Each round takes the
                    // closest remaining enemy and removes it from listB; when listB is down to
                    // one, that one is added and the loop stops. The aim point follows each pick,
                    // so it ends on the last. Example: enemies at 2 and 6 → [2, 6].
                    for (int cnt = 0; cnt < 3; cnt++)
                    {
                        nNearDis = 999f;
                        for (int a = 0; a < listB.Count; a++)
                        {
                            float dis = Vector3.Distance(m_charObj.transform.position, listB[a].transform.position);
                            if (dis < nNearDis)
                            {
                                nNearDis = dis;
                                nObj = listB[a];
                            }
                        }

                        objList.Add(nObj);
                        SetTargetPos(nObj);
                        if (listB.Count > 1)
                        {
                            listB.Remove(nObj);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            else if (m_iTargetType == (int)eTargetType.FarEnemy)
            {
                // The farthest enemy within range comes first, then extra enemies drawn from a
                // radius-3 circle around it.
                CharObj fObj = null;
                float fDistance = 0f;
                for (int cnt = 0; cnt < listB.Count; cnt++)
                {
                    float d = Vector3.Distance(m_charObj.transform.position, listB[cnt].transform.position);
                    if(d > m_fTargetRange){
                        continue;
                    }
                    if (d > fDistance)
                    {
                        fDistance = d;
                        fObj = listB[cnt];
                    }
                }
                if (fObj != null)
                {
                    objList.Add(fObj);
                }
                if (objList.Count > 0)
                {
                    // The number of extras is val[1] of the caster's PASSIVE2 skill, so the
                    // caster's baseObj must have such a skill with skillinfo already computed.
                    ProtoSkill passiveSkill = m_charObj.baseObj.GetSkill(eSkillType.PASSIVE2);
                    int targetCount = (int)passiveSkill.skillinfo.val[1];
                    if (targetCount > 0)
                    {
                        List<CharObj> list = RangeUtility.GetRangeContains<CharObj>(3f, objList[0], listB); //근접 범위공격
                        // Candidates are drawn at random and removed whether or not they are used;
                        // dead ones and the first target are not added. The loop stops once
                        // objList holds more than targetCount entries, giving at most targetCount
                        // extras. Example: targetCount 2 → stops at three entries.
                        while (list.Count > 0)
                        {
                            int random = Random.Range(0, list.Count);
                            if (list[random] != objList[0] && !list[random].IsDead())
                            {
                                objList.Add(list[random]);
                            }
                            list.Remove(list[random]);
                            if (objList.Count > targetCount)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            else if (m_iTargetType == (int)eTargetType.BuffAlly)
            {
                // Collects listB objects carrying at least one buff with clearType set and
                // buffType Good; the break lists each object once even if it has several such
                // buffs.
                CharObj rObj = null;
                List<CharObj> bList = new List<CharObj>();
                for (int cnt = 0; cnt < listB.Count; cnt++)
                {
                    rObj = listB[cnt];
                    if (rObj.BuffDataList.Count > 0)
                    {
                        for (int b = 0; b < rObj.BuffDataList.Count; b++)
                        {
                            if(rObj.BuffDataList[b].clearType && rObj.BuffDataList[b].buffType == eBuffType.Good)
                            {
                                bList.Add(rObj);
                                break;
                            }
                        }
                    }
                }

                rObj = null;
                if (bList.Count > 0)
                {
                    // Among the buffed objects, FindNearTargetOne returns one within range. If
                    // none is in range, the nearest in-range object of all of listB is tried. When
                    // no object carries such a buff, the in-range nearest of listB from
                    // FindFarTargetOne is added directly.
                    rObj = FindNearTargetOne(bList);
                    if(rObj != null){
                        objList.Add(rObj);
                        SetTargetPos(rObj);
                    }else{
                        rObj = FindNearTargetOne(listB);
                        if(rObj != null){
                            objList.Add(rObj);
                            SetTargetPos(rObj);
                        }
                    }
                }
                else
                {
                    objList.Add(FindFarTargetOne(listB));
                }
            }
            else if (m_iTargetType == (int)eTargetType.ShortEnemy)
            {
                // The nearest enemy whose base battle type is not Short, with no range limit,
                // becomes the target.
                CharObj rObj = null;
                float dis = 999f;
                for (int tSum = 0; tSum < listB.Count; tSum++)
                {
                    if (listB[tSum].baseObj.m_eBattleType == eBattleType.Short)
                    {
                        continue;
                    }
                    float cDis = Vector3.Distance(m_charObj.transform.position, listB[tSum].transform.position);
                    if (cDis < dis)
                    {
                        dis = cDis;
                        rObj = listB[tSum];
                    }
                }
                if (rObj != null)
                {
                    objList.Add(rObj);
                    SetTargetPos(rObj);
                }

                // Only when no such enemy exists is the nearest enemy of any battle type taken,
                // again without a range limit.
                if (objList.Count == 0)
                {
                    dis = 999f;
                    for (int tSum = 0; tSum < listB.Count; tSum++)
                    {
                        float cDis = Vector3.Distance(m_charObj.transform.position, listB[tSum].transform.position);
                        if (cDis < dis)
                        {
                            dis = cDis;
                            rObj = listB[tSum];
                        }
                    }
                    if (rObj != null)
                    {
                        objList.Add(rObj);
                        SetTargetPos(rObj);
                    }
                }
                // The splash is centred on whichever enemy was chosen by either search.
                if (m_fSplashRange > 0)
                {
                    List<CharObj> listInSplashRange = RangeUtility.GetRangeContains<CharObj>(m_fSplashRange, rObj, listB); //근접 범위공격
                    for (int i = 0; i < listInSplashRange.Count; i++)
                    {
                        if (rObj == listInSplashRange[i])
                        {
                            continue;
                        }

                        objList.Add(listInSplashRange[i]);
                    }
                }
            }
            else if (m_iTargetType == (int)eTargetType.LongEnemy)
            {
                // Every ally in listA whose battle type is not Short, regardless of range; no aim
                // point is set.
                for (int tSum = 0; tSum < listA.Count; tSum++)
                {
                    if (listA[tSum].baseObj.m_eBattleType == eBattleType.Short)
                    {
                        continue;
                    }
                    objList.Add(listA[tSum]);
                }
            }
            else if (m_iTargetType == (int)eTargetType.FLY_Enemy)
            {
                // Every enemy whose baseObj.m_bFlight is false; flagged ones are skipped, with no
                // range check.
                for (int tSum = 0; tSum < listB.Count; tSum++)
                {
                    if (listB[tSum].baseObj.m_bFlight)
                    {
                        continue;
                    }
                    objList.Add(listB[tSum]);
                }
            }
            else if (m_iTargetType == (int)eTargetType.RandomEnem)
            {
                // val[3], truncated to int, random draws from listB with replacement and no range
                // check. Example: val[3] 4.7 → 4 draws, duplicates possible.
                int skillReinforce = (int)skillinfo.val[3];
                if (skillReinforce > 0 && listB.Count > 0)
                {
                    for (; skillReinforce > 0; skillReinforce--)
                    {
                        int random = Random.Range(0, listB.Count);
                        objList.Add(listB[random]);
                    }
                }
            }
            else if (m_iTargetType == 23)
            {
                // Only logs; no target is chosen, and the aim point falls back to the point ahead
                // of the caster.
                DBG.Log("Not USE [LONGENEMY] target type");
            }
            else if (m_iTargetType == (int)eTargetType.RangeEnemy)
            {
                //24. 가장 가까운 적 + 현재기준 가장 먼 적
                if (listA.Count > 0)
                {
                    // Over listA: the nearest and then the farthest ally within range, as in raw
                    // type 4 but without setting the aim point. With one ally in range, it is
                    // listed twice.
                    CharObj nObj = null;
                    float nLow = 999f;

                    for (int a = 0; a < listA.Count; a++)
                    {
                        float distance = Vector3.Distance(m_charObj.transform.position, listA[a].transform.position);
                        if (distance > m_fTargetRange)
                        {
                            continue;
                        }
                        if (distance < nLow)
                        {
                            nLow = distance;
                            nObj = listA[a];
                        }
                    }
                    if (nObj != null)
                    {
                        objList.Add(nObj);
                    }
                    nObj = null;
                    nLow = 0f;
                    for (int cnt = 0; cnt < listA.Count; cnt++)
                    {
                        float d = Vector3.Distance(m_charObj.transform.position, listA[cnt].transform.position);
                        if (d > m_fTargetRange)
                        {
                            continue;
                        }
                        if (d > nLow)
                        {
                            nLow = d;
                            nObj = listA[cnt];
                        }
                    }
                    if (nObj != null)
                    {
                        objList.Add(nObj);
                    }
                }
            }
            else if (m_iTargetType == 28) //근거리의 적
            {
                // Collects allies whose battle type is Short and takes one at random. Unity's
                // Random.Range(0, 0) returns 0, so the Count > rNum test stops an empty list from
                // being indexed.
                List<CharObj> nList = new List<CharObj>();
                for (int a = 0; a < listA.Count; a++)
                {
                    if (listA[a].baseObj.m_eBattleType == eBattleType.Short)
                    {
                        nList.Add(listA[a]);
                    }
                }
                int rNum = Random.Range(0, nList.Count);
                if (nList.Count > rNum)
                {
                    if (nList[rNum] != null)
                    {
                        objList.Add(nList[rNum]);
                    }
                }
            }
            else if (m_iTargetType == 29) //악마족
            {
                // Every enemy whose race is Devil, with no range check and no aim point.
                for (int a = 0; a < listB.Count; a++)
                {
                    if (listB[a].baseObj.m_eHeroRace == eHeroRace.Devil)
                    {
                        objList.Add(listB[a]);
                    }
                }
            }
            else if (m_iTargetType == (int)eTargetType.RandomAllyOne)
            {
                // 타겟 랜덤 하나  
                if (listA.Count > 0)
                {
                    // Same draw as RANDOM_ONE, but over allies in listA, with the splash also
                    // taken from listA.
                    List<CharObj> targetList = new List<CharObj>(listA);
                    CharObj rObj = null;
                    while (targetList.Count > 0)
                    {
                        int randomObj = Random.Range(0, targetList.Count);
                        rObj = targetList[randomObj];

                        float dis = Vector3.Distance(m_charObj.transform.position, rObj.transform.position);
                        if (dis <= m_fTargetRange)
                        {
                            objList.Add(rObj);
                            SetTargetPos(rObj);
                            break;
                        }
                        targetList.Remove(rObj);
                    }
                    if (objList.Count == 0)
                    {
                        int randomObj = Random.Range(0, listA.Count);
                        rObj = listA[randomObj];
                        objList.Add(rObj);
                        SetTargetPos(rObj);
                    }

                    if (objList.Count > 0 && m_fSplashRange > 0)
                    {
                        List<CharObj> objs = RangeUtility.GetRangeContains<CharObj>(m_fSplashRange, rObj, listA); //근접 범위공격
                        for (int i = 0; i < objs.Count; i++)
                        {
                            if (rObj == objs[i])
                            {
                                continue;
                            }
                            objList.Add(objs[i]);
                        }
                    }
                }
            }
            else if (m_iTargetType == 31)
            {
                // One random Devil-race enemy. With none present, the whole listB stands in, so
                // any non-empty listB yields a target.
                List<CharObj> devilList = new List<CharObj>();
                for (int a = 0; a < listB.Count; a++)
                {
                    if (listB[a].baseObj.m_eHeroRace == eHeroRace.Devil)
                    {
                        devilList.Add(listB[a]);
                    }
                }
                if (devilList.Count == 0)
                {
                    devilList = new List<CharObj>(listB);
                }
                if (devilList.Count > 0)
                {
                    objList.Add(devilList[Random.Range(0, devilList.Count)]);
                    SetTargetPos(objList[0]);
                }
            }

            // Fallback aim for non-ATTACK skills: a point AttackDistance ahead of the caster.
            // Example: caster at (0,0,0) facing (0,0,1) with AttackDistance 3 → (0,0,3). A chosen
            // target standing exactly at the world origin also leaves zero here and gets this
            // point instead.
            if (targetPos == Vector3.zero)
            {
                targetPos = m_charObj.transform.position + m_charObj.transform.forward * m_charObj.AttackDistance;
            }
        }

        // Returns whichever list the objList field now refers to, the cleared-and-refilled one or
        // a list assigned by one of the branches above.
        return objList;
    }

    /// <summary>
    /// Aims at one target: its transform position for targetPos and its headBone position for
    /// targetHeadPos, so the target must have a headBone.
    /// </summary>
    void SetTargetPos(CharObj singleTarget)
    {
        targetPos = singleTarget.transform.position;
        targetHeadPos = singleTarget.headBone.position;
    }

    /// <summary>
    /// Aims at the midpoint of two targets with y forced to 0 and uses the same point for the head.
    /// Example: (2,1,4) and (6,3,8) → (4,0,6).
    /// </summary>
    void SetTargetPos(CharObj naerTarget, CharObj farTarget)
    {
        Vector3 targetPos1 = naerTarget.transform.position;
        Vector3 targetPos2 = farTarget.transform.position;
        Vector3 center = new Vector3((targetPos1.x + targetPos2.x) / 2f, 0, (targetPos1.z + targetPos2.z) / 2f);

        targetPos = center;
		targetHeadPos = targetPos;
	}

    /// <summary>
    /// Returns the searchList object closest to the caster among those within m_fTargetRange, or
    /// null when none is in range; 999 is the starting bound. RandomEnem8 uses it as an
    /// is-anything-in-range test, and BuffAlly as a pick.
    /// </summary>
    CharObj FindFarTargetOne(List<CharObj> searchList)
    {
        float nFarDis = 999f;
        CharObj rObj = null;
        for (int cnt = 0; cnt < searchList.Count; cnt++)
        {
            float d = Vector3.Distance(m_charObj.transform.position, searchList[cnt].transform.position);
            if (d > m_fTargetRange)
            {
                continue;
            }
            if (d < nFarDis)
            {
                nFarDis = d;
                rObj = searchList[cnt];
            }
        }
        return rObj;
    }
    /// <summary>
    /// Returns the closest object within m_fTargetRange, or null, and needs a non-empty list.
    /// Element 0's distance is the starting bound, and only strictly smaller distances are kept, so
    /// element 0 is returned only by the check after the loop. Example: distances 4, 2 with range 5
    /// → second element; distances 2, 4 → none beats 2, then element 0 is returned.
    /// </summary>
    CharObj FindNearTargetOne(List<CharObj> searchList)
    {
        float nFarDis = Vector3.Distance(searchList[0].transform.position, m_charObj.transform.position);
        CharObj rObj = null;
        for (int cnt = 0; cnt < searchList.Count; cnt++)
        {
            float d = Vector3.Distance(m_charObj.transform.position, searchList[cnt].transform.position);
            if (d > m_fTargetRange)
            {
                continue;
            }
            if (d < nFarDis)
            {
                nFarDis = d;
                rObj = searchList[cnt];
            }
        }

        if(rObj == null)
        {
            float dis = Vector3.Distance(searchList[0].transform.position, m_charObj.transform.position);
            if (dis <= m_fTargetRange)
            {
                rObj = searchList[0];
            }
        }
        return rObj;
    }

    /// <summary>
    /// Binds the caster, decides learnSkill, and recomputes skillinfo for the current m_iLevel from
    /// skillData. Call it after every level change and before GetHitPlayer.
    /// </summary>
    public void SetSkillInfo(CharObj obj)
    {
        m_charObj = obj;
        // A fresh skillinfo drops values from any earlier call. A character m_iVnum with no case
        // below leaves it at its defaults.
        skillinfo = new ProtoSkillInfo();
        // Without RootSingleTone the skill counts as learned. Otherwise a hero of grade above 0
        // learns row m_iVnum once m_iUpgrade exceeds it, and nothing on this path sets the flag
        // back to false. Example: m_iUpgrade 2 → rows 0 and 1 learned, row 2 keeps its earlier
        // flag.
        if(RootSingleTone.s_Instance == null)
        {
            learnSkill = true;
        }else if (m_charObj.baseObj.m_iGrade > 0)
        {
            if(m_charObj.baseObj.m_iUpgrade > m_iVnum)
            {
                learnSkill = true;
            }
        }
        // The monster rules run afterwards and override. Every table skill becomes unlearned, then
        // an abyss boss's row 0, and every skill of a monster whose m_iVnum exceeds 5000, become
        // learned again. Example: monster 5001 with row 2 → set false, then true.
        if (obj.baseObj.IsCharType() == eCharType.Monster)
        {
            if (m_iVnum > -1)
            {
                learnSkill = false;
            }

            if(obj.bAbyssBoss
            && m_iVnum == 0){
                learnSkill = true;
            }
            
            if(obj.m_iVnum > 5000){
                learnSkill = true;
            }
        }

        // Per-character values keyed by the caster's m_iVnum. Row i yields initData + growData *
        // (m_iLevel - 1); for example initData 100, growData 10, level 3 → 120. Rows are read by
        // position, so the row list must cover the highest index the matched type reads. Types
        // without a branch leave skillinfo at its defaults.
        switch (obj.m_iVnum)
        {

            // Only FINAL is filled, from four rows, with damage and val[0] both taken from row 0.
            // Example: row 0 initData 50, growData 5, level 2 → 55 for both.
            case 4001://렉의 혼 =============================================================================
                {
                    if(m_eSkillType == eSkillType.FINAL){
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                }
                break;
            // These four character numbers fall through to one shared block that fills FINAL only,
            // from three rows, with damage equal to val[0].
            case 4002://킴의 혼 =============================================================================
            case 4003://로이의 혼 =============================================================================
            case 4004://레나의 혼 =============================================================================
            case 4005://로비의 혼 =============================================================================
                {
                    if(m_eSkillType == eSkillType.FINAL){
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                }
                break;
            // FINAL fills damage and three values, and AUTO1 only damage and val[0]. PASSIVE and
            // PASSIVE2 each fill three values, and PARTY marks the buff as Party with two values.
            // AUTO2 and every other type leave skillinfo at its defaults.
            case 1://렉 ===============================================================================
                {
                    if(m_eSkillType == eSkillType.FINAL){ //공격은 A
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }else if(m_eSkillType == eSkillType.AUTO1){
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }else if(m_eSkillType == eSkillType.PASSIVE){ //버프는 C
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }else if(m_eSkillType == eSkillType.PARTY){
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }else if(m_eSkillType == eSkillType.PASSIVE2){
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
					// This break sits inside the braces, which ends the case exactly as a break
					// placed after them would.
					break;
                }
            // FINAL, AUTO1 and AUTO2 set only damage from row 0. The party types differ in value
            // count: PARTY carries one and PARTY2 carries two, both as Party buffs.
            case 6://레나 =============================================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }else if (m_eSkillType == eSkillType.AUTO1)
                    { 
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }else if (m_eSkillType == eSkillType.PASSIVE)
                    { 
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }else if (m_eSkillType == eSkillType.PARTY2)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // AUTO2 carries damage plus two values, whereas AUTO1 carries damage only; PASSIVE
            // reads two rows and PARTY one.
            case 2://킴 =============================================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    { 
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // AUTO1 takes damage from row 0 but val[0] from row 1, so the two can differ here.
            // AUTO2 fills two values and no damage.
            case 5://로이 =============================================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    break;
                }

            // FINAL reads one row into damage and val[0]. AUTO1 puts row 1 into both val[0] and
            // val[1] and row 0 into damage. AUTO2 reads three rows, with damage from row 0.
            case 201://렉 ==========카론에서 스킬사용=============================================================
                {
                    if(m_eSkillType == eSkillType.FINAL){ // 공격은 A
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }else if(m_eSkillType == eSkillType.AUTO1){
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }else if(m_eSkillType == eSkillType.PASSIVE){
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL is a Region buff with a fixed 8-second time and clear set. AUTO1 and AUTO2 get
            // a fixed 3-second time. None of these times grow with level.
            case 101://막고 ========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.buffType = eBuffType.Region;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.time = 8f; //범위 유지시간으로 변경
                        skillinfo.clear = true;
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.time = 3f;
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.time = 3f;
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL is a Region buff lasting a fixed 10 seconds with clear set. AUTO2 is a Heal
            // buff with clear false and one value, and AUTO1 carries damage only.
            case 203://호로 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.buffType = eBuffType.Region;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.time = 10f;
                        skillinfo.clear = true;
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.buffType = eBuffType.Heal;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL and AUTO1 here multiply growth by m_iLevel, not m_iLevel - 1, so one growth
            // step is already included at level 1; the other types use m_iLevel - 1. Example:
            // initData 100, growData 10, level 1 → 110 for FINAL, 100 for AUTO2. AUTO1 reads four
            // rows.
            case 3://카미유 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * m_iLevel;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * m_iLevel;
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * m_iLevel;
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * m_iLevel;
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * m_iLevel;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * m_iLevel;
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * m_iLevel;
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * m_iLevel;
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * m_iLevel;
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL is a Heal buff with clear false and one value. AUTO1 sets damage only, and
            // PARTY is a Party buff with two values.
            case 102://베아 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
						skillinfo.buffType = eBuffType.Heal;
						skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
					}
					else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
					break;
				}
            // PASSIVE is a Good buff with clear true and two values. FINAL and AUTO1 each carry
            // damage plus three values, and AUTO2 damage plus two.
            case 210://클라우드 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.buffType = eBuffType.Good;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.clear = true;
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
				break;
				}
            // AUTO1 is a Summon with clear false and one value, and PASSIVE a Good buff with clear
            // false. AUTO2 reads four rows without damage.
            case 209://세피로스 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.buffType = eBuffType.Summon;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.buffType = eBuffType.Good;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // PASSIVE carries damage as well as two values, while AUTO1 carries damage only. PARTY
            // has two values.
            case 215://운햇 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL has damage and two values; AUTO1 and AUTO2 both carry damage plus three
            // values.
            case 204://에스테르 =========================================================
			{
				if (m_eSkillType == eSkillType.FINAL)
				{
						skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
						skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
						skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
					}
					else if (m_eSkillType == eSkillType.AUTO1)
					{
						skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
						skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
						skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
						skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
					}
					else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
					else if (m_eSkillType == eSkillType.PASSIVE)
					{
						skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
						skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
						skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
					}
					else if (m_eSkillType == eSkillType.PARTY)
					{
						skillinfo.buffType = eBuffType.Party;
						skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                }
                    break;
                }
            // AUTO1 fills three values without damage; FINAL and AUTO2 add damage from row 0 to
            // their three values.
            case 202://폴라리스=========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL and AUTO1 carry three values and no damage. AUTO2 adds damage and sets clear
            // false.
            case 218://레건 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // PASSIVE carries one value with clear false, and AUTO2 three values without damage.
            case 19://비비 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL is a Change buff whose time equals val[3], so row 3 must exist. AUTO1 is a
            // Region buff whose time is m_fDamageDiv from the table. Example: row 3 initData 6,
            // growData 0.5, level 3 → time 7.
            case 113://백쿠레나 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.buffType = eBuffType.Change;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                        skillinfo.time = skillinfo.val[3];
                        skillinfo.clear = true;
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.buffType = eBuffType.Region;
                        skillinfo.time = m_fDamageDiv;
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL is a Shield buff with clear true and three values, and PASSIVE a Survival buff
            // with clear false. PARTY and PARTY2 differ only in value count.
            case 10://이슈카 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.buffType = eBuffType.Shield;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.clear = true;
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.buffType = eBuffType.Survival;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY2)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // AUTO2 is the widest branch here, with damage plus four rows. PASSIVE carries two
            // values, and FINAL and AUTO1 damage plus two.
            case 211://리엘카 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // AUTO2 and PASSIVE carry two values without damage, while FINAL and AUTO1 carry
            // damage plus three.
            case 111://율리하 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if(m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // AUTO1 is a Heal buff that sets damage from row 0 and val[1] and val[2] from rows 1
            // and 2, leaving val[0] at its default. FINAL reads four rows.
            case 14://운노=========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    else if(m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.buffType = eBuffType.Heal;
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // PASSIVE is a Good buff with clear false and three values, and PASSIVE2 has three
            // values without a buff type. There is no AUTO2 branch, so an AUTO2 skill keeps
            // defaults.
            case 115://시리니 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.buffType = eBuffType.Good;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // PARTY sets clear true along with the Party type, and PASSIVE2 has three values.
            // There is no AUTO2 branch.
            case 17://인형 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.clear = true;
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL's time is computed from row 2, the same number as val[2]. There is no AUTO2
            // branch.
            case 114://이린 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.time = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // AUTO1 is a Summon with clear false, and PASSIVE a Good buff with clear false. AUTO2
            // reads four rows without damage.
            case 205://비아 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.buffType = eBuffType.Summon;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.buffType = eBuffType.Good;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL is a Good buff with clear false and a time equal to val[2]. PASSIVE reads
            // three rows, and AUTO1 damage plus two.
            case 7://리엘 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.buffType = eBuffType.Good;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.time = skillinfo.val[2];
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // AUTO1 and PASSIVE are both Summon buffs carrying damage. AUTO1's time equals val[2]
            // and PASSIVE's equals val[1].
            case 109://리지 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.buffType = eBuffType.Summon;
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.time = skillinfo.val[2];
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.buffType = eBuffType.Summon;
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.time = skillinfo.val[1];
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // AUTO1 carries damage plus four values, and PASSIVE2 three values. There is no AUTO2
            // branch.
            case 208://루크 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // PARTY and PARTY2 are both Party buffs with two values. There is no AUTO2 or PASSIVE2
            // branch.
            case 4://미사 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY2)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // AUTO1 sets damage only; PARTY and PARTY2 are identical two-value Party buffs.
            case 11://벨라 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY2)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL's time equals val[2]. PARTY and PARTY2 are both two-value Party buffs, and
            // AUTO1 sets damage only.
            case 12://론돈 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.time = skillinfo.val[2];
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY2)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL carries four values without damage, and PASSIVE is a Good buff with clear
            // false.
            case 13://라비 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
					else if (m_eSkillType == eSkillType.PASSIVE)
					{
						skillinfo.buffType = eBuffType.Good;
						skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
						skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
					}
					else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL is an HpSteal buff with clear false and no damage, and PASSIVE a Good buff
            // with clear false. AUTO2 has damage plus four values.
            case 18://레스케 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.buffType = eBuffType.HpSteal;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.buffType = eBuffType.Good;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // PASSIVE carries damage plus three values, while AUTO1 carries four values and no
            // damage.
            case 107://올라프 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // Only FINAL carries damage; AUTO1, PASSIVE and PASSIVE2 each carry three values.
            case 207://제노비아=========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL is a Region buff with a fixed groupNo, a fixed 5-second time and clear true.
            // PASSIVE2 is a Good buff with one value and clear false.
            case 15://라하나 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.groupNo = 503;
                        skillinfo.buffType = eBuffType.Region;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.time = 5f;
                        skillinfo.clear = true;
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE2)
                    {
                        skillinfo.buffType = eBuffType.Good;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // AUTO1 is a Heal buff and PASSIVE a Clear buff, both with clear false. FINAL has
            // three values and no damage.
            case 106://로로타 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.buffType = eBuffType.Heal;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.buffType = eBuffType.Clear;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY2)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // PASSIVE is a Heal buff with clear false. PARTY2 fills three values but leaves
            // buffType at its default, unlike every other PARTY2 branch in this switch.
            case 112://하메틸 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.buffType = eBuffType.Heal;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.PARTY2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // No branch of this case carries damage; PARTY2 is a three-value Party buff.
            case 119://힌츠=========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY2)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL is a Good buff with clear true and four values. AUTO1 carries damage plus
            // three values.
            case 213://갈톤=========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.buffType = eBuffType.Good;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                        skillinfo.clear = true;
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL adds one BuffLevel entry holding row 1's value, 8 seconds and clear true.
            // skillinfo itself gets 8 seconds with clear false, and row 1 is also stored in
            // val[1]. AUTO2 uses a fixed 30-second time, and PASSIVE is a Region buff with clear
            // true.
            case 214://폴=========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        BuffLevel buffLevel = new BuffLevel();
                        buffLevel.buffLevelVal = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        buffLevel.time = 8f;
                        buffLevel.clear = true;
                        skillinfo.buffLevelList.Add(buffLevel);

                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.time = 8f;
                        skillinfo.clear = false;

                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                        skillinfo.time = 30f;
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.buffType = eBuffType.Region;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.clear = true;
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL has two values with clear false and no damage, and AUTO2 four values.
            case 110://크루=========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // PARTY fills val[0] but sets no buff type, unlike every other PARTY branch in this
            // switch. PASSIVE sets clear true.
            case 8://제피 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.clear = true;
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // This case has an ACTIVE branch: three values, plus row 3's amount added to
            // m_fSkillCooltime rather than stored. AUTO1 is an HpSteal buff with clear false.
            case 9://모네 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.buffType = eBuffType.HpSteal;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.ACTIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        m_fSkillCooltime += (skillData[3].initData + skillData[3].growData * (m_iLevel - 1));
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // PASSIVE is a Good buff with clear false, and PARTY carries three values.
            case 16://리세 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.buffType = eBuffType.Good;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);

                    }
                    else if (m_eSkillType == eSkillType.PASSIVE2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // Three character numbers share this block. PASSIVE and PARTY read four rows, AUTO2
            // sets damage only, and FINAL sets clear false.
            case 104: //테라 =========================================================
            case 1103: //키웨비 =========================================================
            case 1104: //루수에테 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // AUTO2 carries damage and one value, and FINAL damage plus four values. There is no
            // PASSIVE2 branch.
            case 105://루수 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL, AUTO1 and AUTO2 each carry damage plus three values.
            case 103://루에잔 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // AUTO1's time equals row 3's value, with clear true. FINAL carries damage plus four
            // values.
            case 216://솔라리스 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                        skillinfo.time = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                        skillinfo.clear = true;
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL has a fixed 10-second time and clear true, without damage. AUTO1 reads four
            // rows.
            case 108://아이노 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.time = 10f;
                        skillinfo.clear = true;
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL has three values without damage, and PASSIVE2 three values. There is no AUTO2
            // branch.
            case 117://루수에테 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // PASSIVE and PASSIVE2 are both Bad buffs. PASSIVE sets clear false, while PASSIVE2
            // leaves clear at its default.
            case 116: //루사 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
					{
						skillinfo.buffType = eBuffType.Bad;
						skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
						skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.clear = false;
					}
					else if (m_eSkillType == eSkillType.PASSIVE2)
                    {
                        skillinfo.buffType = eBuffType.Bad;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // PASSIVE2 reads five rows, the most of any branch in this switch, so its skillData
            // needs at least five entries and skillinfo.val at least five slots. FINAL sets clear
            // true.
            case 118://루자 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                        skillinfo.clear = true;
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
					{
						skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
						skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
						skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
					}
					else if (m_eSkillType == eSkillType.PASSIVE2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                        skillinfo.val[4] = skillData[4].initData + skillData[4].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // AUTO1's time equals row 2's value, with clear true. AUTO2 carries damage plus four
            // values.
            case 206://사리아 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.time = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.clear = true;
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL, AUTO1 and AUTO2 each carry damage plus three values; PASSIVE carries two
            // values.
            case 212://쇼페로나 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO2)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    break;
                }
            // FINAL carries damage plus four values; AUTO1, PASSIVE and PASSIVE2 carry three
            // values each.
            case 217://팡이 =========================================================
                {
                    if (m_eSkillType == eSkillType.FINAL)
                    {
                        skillinfo.damage = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                        skillinfo.val[3] = skillData[3].initData + skillData[3].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.AUTO1)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PARTY)
                    {
                        skillinfo.buffType = eBuffType.Party;
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                    }
                    else if (m_eSkillType == eSkillType.PASSIVE2)
                    {
                        skillinfo.val[0] = skillData[0].initData + skillData[0].growData * (m_iLevel - 1);
                        skillinfo.val[1] = skillData[1].initData + skillData[1].growData * (m_iLevel - 1);
                        skillinfo.val[2] = skillData[2].initData + skillData[2].growData * (m_iLevel - 1);
                    }
                    break;
                }
        }
    }
}
