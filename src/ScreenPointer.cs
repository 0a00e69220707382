/*
 * Shows where the final skill of BattleMgr's finalChar will land and marks the characters it would
 * hit, every frame. Update first caches that skill, drives a tutorial pointer prefab, and makes
 * sure a range ring (SkillRangeRing) exists around the caster for the skill's target kind. While
 * BattleMgr.finalTargeting is set, it casts a ray from the mouse onto Ground. The first such frame
 * spawns a cursor marker (TargetRing); later frames move it, compute the hit set, call
 * FinalAnimation with true for characters in the area and false for the rest, and write
 * finalTargetList and targetPos back to finalChar. When targeting stops, the marker is destroyed
 * and highlights are reset, and OnDisable tears the rings down; all shared state lives on the
 * BattleMgr and EpicTales singletons.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenPointer : MonoBehaviour
{
    #region 마우스 포인터
    /// <summary>
    /// Cursor-following marker for the area being aimed at. It holds the first child of a spawned
    /// prefab, so removing it means destroying its parent. It is created on the first Ground hit
    /// while aiming and destroyed when aiming stops; the WIDTH branch never creates it.
    /// </summary>
    private Transform TargetRing;
    /// <summary>
    /// Ring or band around the caster showing the skill's reach. It is created once at the caster's
    /// position and then left there, since only the WIDTH code moves it, so range checks below
    /// measure from where the caster stood when it was made.
    /// </summary>
    private Transform SkillRangeRing;
    /// <summary>
    /// Tutorial pointer instance; it is hidden rather than destroyed so a later frame can
    /// reactivate it with a new target.
    /// </summary>
    private Transform SkillPosition;

    /// <summary>
    /// The final skill of finalChar. It is refreshed each frame while finalChar is set and keeps
    /// its last value when finalChar becomes null.
    /// </summary>
    private ProtoSkill skill;

    /// <summary>
    /// 비주얼 효과 색 설정 구분
    /// </summary>
    private Transform CreateVFX(string vfxName, Vector3 pos, Color color)
    {
        // Loads the prefab by name from the Prefabs/Battle folder; a missing prefab makes this
        // return null before anything is spawned.
        GameObject VFX = BundleResources.Load("Prefabs/Battle/" + vfxName) as GameObject;
        if (VFX == null)
            return null;

        // Flattens the spawn point onto the ground plane whatever height the caller passed, e.g. a
        // caster at (2, 1.5, 3) gets an effect at (2, 0, 3).
        pos.y = 0.0f;
        // Spawns with the prefab's own rotation rather than identity, so the authored orientation
        // of the effect is kept.
        GameObject VFXobj = Instantiate(VFX, pos, VFX.transform.rotation) as GameObject;
        // The visible part is the first child; callers keep this child, scale and tint it, and
        // destroy its parent to remove the whole instance.
        Transform VFXTransform = VFXobj.transform.GetChild(0);
        Renderer rend = VFXTransform.gameObject.GetComponent<Renderer>();
        // Renderer.materials gives this instance its own material copies, so setting _TintColor on
        // the first one colours only this spawned effect.
        if (rend != null)
            rend.materials[0].SetColor("_TintColor", color);

        return VFXTransform;
    }
    /// <summary>
    /// Clears BattleMgr.finalChar and removes both rings by destroying their parent instances. The
    /// tutorial pointer is only deactivated so it can be shown again later.
    /// </summary>
    private void OnDisable()
    {

        BattleMgr.s_Instance.finalChar = null;

        // Unity's overloaded null check is used here, so a ring already destroyed by Update is not
        // destroyed twice.
        if (TargetRing != null)
        {
            DestroyObject(TargetRing.parent.gameObject);
        }

        if (SkillRangeRing != null)
        {
            DestroyObject(SkillRangeRing.parent.gameObject);
        }

        if (SkillPosition != null)
        {
            if (SkillPosition.gameObject.activeSelf)
                SkillPosition.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs in a fixed order each frame: refresh skill, update the tutorial pointer, ensure the
    /// range ring exists, then either aim (finalTargeting) or reset. The aiming and reset parts
    /// read skill and SkillRangeRing, so they depend on an earlier frame having run while finalChar
    /// was set.
    /// </summary>
    private void Update()
    {
        if (BattleMgr.s_Instance.finalChar != null)
            skill = BattleMgr.s_Instance.finalChar.baseObj.GetSkill(eSkillType.FINAL);

        //튜토리얼 튜토리얼 변신 스킬텍스트
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial)
        {
            // Hides the tutorial pointer whenever there is no caster or the caster's bTutoSkill
            // flag is off.
            if (BattleMgr.s_Instance.finalChar == null || BattleMgr.s_Instance.finalChar.bTutoSkill == false)
            {
                if (SkillPosition != null)
                {
                    if (SkillPosition.gameObject.activeSelf)
                        SkillPosition.gameObject.SetActive(false);
                }
            }
            else
            {
                // Picks what the tutorial pointer points at. For caster vnum 201 it is the first
                // living enemy with vnum 116, and for vnum 203 the first living hero with vnum 1;
                // any other caster leaves target null. Null and dead entries are skipped, and each
                // scan stops at its first match.
                CharObj target = null;
                if (BattleMgr.s_Instance.finalChar.m_iVnum == 201)         //드라큐라 튜토리얼
                {
                    for (int i = 0; i < BattleMgr.s_Instance.m_EnemyCharList.Length; i++)
                    {
                        if (BattleMgr.s_Instance.m_EnemyCharList[i] == null)
                            continue;

                        if (BattleMgr.s_Instance.m_EnemyCharList[i].IsDead() == true)
                            continue;

                        if (BattleMgr.s_Instance.m_EnemyCharList[i].m_iVnum == 116) //박쥐
                        {
                            target = BattleMgr.s_Instance.m_EnemyCharList[i];
                            break;
                        }
                    }
                }
                else if (BattleMgr.s_Instance.finalChar.m_iVnum == 203)
                {
                    for (int i = 0; i < BattleMgr.s_Instance.m_HeroCharList.Length; i++)
                    {
                        if (BattleMgr.s_Instance.m_HeroCharList[i] == null)
                            continue;

                        if (BattleMgr.s_Instance.m_HeroCharList[i].IsDead() == true)
                            continue;

                        if (BattleMgr.s_Instance.m_HeroCharList[i].m_iVnum == 1)
                        {
                            target = BattleMgr.s_Instance.m_HeroCharList[i];
                            break;
                        }
                    }
                }

                if (SkillPosition == null)
                {
                    // The pointer is spawned once at the world origin with no rotation.
                    GameObject obj = Instantiate(BundleResources.Load("Prefabs/Battle/TutoTargeting"), Vector3.zero, Quaternion.identity) as GameObject;
                    SkillPosition = obj.transform;
                    // SetParent keeps the world position by default, so the local position and
                    // scale are reset just after to put the pointer at the origin of btnInfo's
                    // parent with unit scale.
                    SkillPosition.SetParent(BattleMgr.s_Instance.btnInfo.transform.parent);
                    SkillPosition.localPosition = new Vector3(0, 0.0f, 0);
                    SkillPosition.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    SkillPosition.GetComponent<TutorialTarget>().SetTarget(target);
                }
                else
                {
                    // A pointer that is already visible keeps its current target; the target is
                    // only set again when the pointer is re-shown after being hidden.
                    if (SkillPosition.gameObject.activeSelf == false)
                    {
                        SkillPosition.gameObject.SetActive(true);
                        SkillPosition.GetComponent<TutorialTarget>().SetTarget(target);
                    }
                }
            }

        }


        // Unity's implicit bool on finalChar is false for a destroyed object as well as for null.
        // This block only creates and sizes SkillRangeRing while it is null, except for
        // POINT_AUTO, which also highlights every frame.
        if (BattleMgr.s_Instance.finalChar)
        {
            float SplashRange = skill.m_fSplashRange;
            float TargetRange = skill.m_fTargetRange;
            float lineRange = skill.m_fLineRange;
            float lineWidth = skill.m_fLineWidth;
            float lineAngle = skill.m_fLineAngle;

            // POINT_AUTO skills need no cursor: everyone within SplashRange of the caster is
            // highlighted each frame. The no-pointer branch below returns early for this kind, so
            // these highlights are not reset there.
            if (skill.m_eTargetKind == eTargetKind.POINT_AUTO)
            {
                List<CharObj> BTList = new List<CharObj>();
                List<CharObj> CompList = new List<CharObj>();

                // CompList becomes the caster's own side and BTList the opposing side; the lists
                // created just above are replaced by BattleMgr's lists.
                if (BattleMgr.s_Instance.finalChar.IsPlayer())
                {
                    CompList = BattleMgr.s_Instance.arrPlayerList;
                    BTList = BattleMgr.s_Instance.arrMonsterList;
                }
                else
                {
                    CompList = BattleMgr.s_Instance.arrMonsterList;
                    BTList = BattleMgr.s_Instance.arrPlayerList;
                }
                List<CharObj> list_BigStunType = new List<CharObj>();
                // Target type 5 or caster vnum Mon_106 selects the caster's own side with a green
                // ring; every other POINT_AUTO skill selects the opposing side with a red ring.
                if (skill.m_iTargetType == 5 || BattleMgr.s_Instance.finalChar.m_iVnum == (int)eMonster_Type.Mon_106)
                {
                    if (SkillRangeRing == null)
                    {
                        SkillRangeRing = CreateVFX("Target_Range", BattleMgr.s_Instance.finalChar.gameObject.transform.position, new Color(00.00f, 0.77f, 0.00f));
                        // The scale is the diameter, e.g. SplashRange 3 gives a ring scaled 6 by
                        // 6.
                        SkillRangeRing.localScale = new Vector3(SplashRange * 2, SplashRange * 2, 1);
                    }
                    list_BigStunType = RangeUtility.GetRangeContains(SplashRange, BattleMgr.s_Instance.finalChar, CompList);
                }
                else
                {
                    if (SkillRangeRing == null)
                    {
                        SkillRangeRing = CreateVFX("Target_Range", BattleMgr.s_Instance.finalChar.gameObject.transform.position, new Color(0.77f, 0.00f, 0.00f));
                        SkillRangeRing.localScale = new Vector3(SplashRange * 2, SplashRange * 2, 1);
                    }
                    list_BigStunType = RangeUtility.GetRangeContains(SplashRange, BattleMgr.s_Instance.finalChar, BTList);
                }

                // In Abyss stages, when the first character found in range is a dummy monster, the
                // first entry of m_EnemyCharList is highlighted as well.
                if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss && list_BigStunType.Count > 0 && list_BigStunType[0].bDummyMon)
                {
                    BattleMgr.s_Instance.m_EnemyCharList[0].FinalAnimation(0.0f, true, true, false);
                }

                // Null, dead and NonSearchTarget characters in range get no call, so they keep
                // whatever highlight they already had.
                for (int i = 0; i < list_BigStunType.Count; i++)
                {
                    if (list_BigStunType[i] == null)
                        continue;

                    if (list_BigStunType[i].IsDead() == true)
                        continue;

                    if (list_BigStunType[i].NonSearchTarget() == true)
                        continue;
                    list_BigStunType[i].FinalAnimation(0.0f, true, true, false);
                }
            }
            else if (skill.m_eTargetKind == eTargetKind.POSITION)
            {
                // POSITION sizes the ring by TargetRange, the distance the aim point may be placed
                // from the caster. The ring is green when IsTargettForAlly matches the caster's
                // vnum and red otherwise.
                if (SkillRangeRing == null)
                {
                    if (IsTargettForAlly(BattleMgr.s_Instance.finalChar.m_iVnum))
                    {
                        SkillRangeRing = CreateVFX("Target_Range", BattleMgr.s_Instance.finalChar.gameObject.transform.position, new Color(00.00f, 0.77f, 0.00f));
                    }
                    else
                    {
                        SkillRangeRing = CreateVFX("Target_Range", BattleMgr.s_Instance.finalChar.gameObject.transform.position, new Color(0.77f, 0.00f, 0.00f));
                    }
                    SkillRangeRing.localScale = new Vector3(TargetRange * 2, TargetRange * 2, 1);
                }
            }
            else if (skill.m_eTargetKind == eTargetKind.TARGET)
            {
                // TARGET, RECT and ANGLE get a red ring. RECT and ANGLE size it by lineRange
                // because that is the reach their aim point is clamped to below.
                if (SkillRangeRing == null)
                {
                    SkillRangeRing = CreateVFX("Target_Range", BattleMgr.s_Instance.finalChar.gameObject.transform.position, new Color(0.77f, 0.00f, 0.00f));
                    SkillRangeRing.localScale = new Vector3(TargetRange * 2, TargetRange * 2, 1);
                }

            }
            else if (skill.m_eTargetKind == eTargetKind.RECT)
            {
                if (SkillRangeRing == null)
                {
                    SkillRangeRing = CreateVFX("Target_Range", BattleMgr.s_Instance.finalChar.gameObject.transform.position, new Color(0.77f, 0.00f, 0.00f));
                    SkillRangeRing.localScale = new Vector3(lineRange * 2, lineRange * 2, 1);
                }
            }
            else if (skill.m_eTargetKind == eTargetKind.ANGLE)
            {
                if (SkillRangeRing == null)
                {
                    SkillRangeRing = CreateVFX("Target_Range", BattleMgr.s_Instance.finalChar.gameObject.transform.position, new Color(0.77f, 0.00f, 0.00f));
                    SkillRangeRing.localScale = new Vector3(lineRange * 2, lineRange * 2, 1);
                }
            }
            else if (skill.m_eTargetKind == eTargetKind.WIDTH)
            {
                if (SkillRangeRing == null)
                {
                    // WIDTH uses the Target_Width band instead of a ring. Its y scale becomes
                    // lineWidth and its x scale keeps the prefab's value.
                    SkillRangeRing = CreateVFX("Target_Width", BattleMgr.s_Instance.finalChar.gameObject.transform.position, new Color(0.77f, 0.00f, 0.00f));
                    SkillRangeRing.localScale = new Vector3(SkillRangeRing.localScale.x, lineWidth, 1);
                }
            }
        }

        // Aiming mode. Physics.Raycast reports the nearest collider within 1000 units, so when
        // something other than a Ground-tagged collider is nearest under the cursor, the frame
        // leaves markers, highlights and finalTargetList as they were.
        if (BattleMgr.s_Instance.finalTargeting == true)         // 마우스 포인터 있을때
        {
            float SplashRange = skill.m_fSplashRange;
            float TargetRange = skill.m_fTargetRange;
            float lineRange = skill.m_fLineRange;
            float lineWidth = skill.m_fLineWidth;
            float lineAngle = skill.m_fLineAngle;


            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 1000))
            {
                if (hit.transform.gameObject.CompareTag("Ground"))
                {
                    // Once the marker exists it is moved and targets are computed. On the frame it
                    // is created (else branch), no targets are computed, except for WIDTH, which
                    // never creates a marker and so runs in that branch every frame.
                    if (TargetRing != null)
                    {
                        Vector3 pos = hit.point;
                        pos.y = 0.0f;

                        if (skill.m_eTargetKind == eTargetKind.POSITION)        //원의 타겟팅
                        {
                            // Clamps the aim point onto the reach circle around the ring centre.
                            // Example: centre (0,0,0), TargetRange 5, hit (6,0,8); the distance is
                            // 10 > 5 and the direction is (0.6,0,0.8), so pos becomes (3,0,4).
                            if (Vector3.Distance(SkillRangeRing.position, pos) > TargetRange)
                            {
                                Vector3 att = pos - SkillRangeRing.position;
                                pos = (SkillRangeRing.position + (att.normalized * TargetRange));
                            }

                            pos.y = 0.0f;

                            // POSITION stores the clamped point as the caster's targetPos and
                            // centres the marker instance on it.
                            BattleMgr.s_Instance.finalChar.targetPos = pos;
                            TargetRing.parent.gameObject.transform.position = pos;

                            List<CharObj> compList = new List<CharObj>();
                            // Ally skills compare against the caster's own side and all others
                            // against the opposing side.
                            if (IsTargettForAlly(BattleMgr.s_Instance.finalChar.m_iVnum))
                            {
                                if (BattleMgr.s_Instance.finalChar.IsPlayer())
                                {
                                    compList = BattleMgr.s_Instance.arrPlayerList;
                                }
                                else
                                {
                                    compList = BattleMgr.s_Instance.arrMonsterList;
                                }
                            }
                            else
                            {
                                if (BattleMgr.s_Instance.finalChar.IsPlayer())
                                    compList = BattleMgr.s_Instance.arrMonsterList;
                                else
                                    compList = BattleMgr.s_Instance.arrPlayerList;
                            }

                            // Everyone from compList within SplashRange of the clamped point.
                            List<CharObj> list = RangeUtility.GetRangeContains(SplashRange, pos, compList);

                            // In Abyss stages where the first compared character is a monster, the
                            // first m_EnemyCharList entry mirrors whether anything is in range.
                            // The list is counted before NonSearchTarget entries are removed
                            // below.
                            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss && compList.Count > 0 && compList[0].IsMonster())
                            {
                                if (list.Count > 0)
                                {
                                    BattleMgr.s_Instance.m_EnemyCharList[0].FinalAnimation(0.0f, true, true, false);
                                }
                                else
                                    BattleMgr.s_Instance.m_EnemyCharList[0].FinalAnimation(0.0f, true, false, false);
                            }

                            // Walks every live character on the compared side. Searchable
                            // characters inside get true; NonSearchTarget characters inside are
                            // dropped from list and get false; those outside get false. The caster
                            // is skipped so an ally skill never marks itself, and removing from
                            // list is fine because the loop runs over compList.
                            for (int i = 0; i < compList.Count; i++)
                            {
                                if (compList[i] == null)
                                    continue;

                                if (compList[i].IsDead() == true)
                                    continue;

                                if (compList[i] == BattleMgr.s_Instance.finalChar)
                                    continue;

                                if (list.Contains(compList[i]))
                                {
                                    if (compList[i].NonSearchTarget() == true)
                                    {
                                        list.Remove(compList[i]);
                                        compList[i].FinalAnimation(0.0f, true, false, false);
                                    }
                                    else
                                    {
                                        compList[i].FinalAnimation(0.0f, true, true, false);
                                    }
                                }
                                else
                                    compList[i].FinalAnimation(0.0f, true, false, false);
                            }
                            // finalTargetList now holds only searchable characters in range.
                            BattleMgr.s_Instance.finalChar.finalTargetList = list;

                        }
                        else if (skill.m_eTargetKind == eTargetKind.TARGET)         // 레인지 원 타겟 선정
                        {
                            // Same clamp as POSITION. Here pos only guides which character is
                            // picked, and targetPos is written only in tutorial stages.
                            if (Vector3.Distance(SkillRangeRing.position, pos) > TargetRange)
                            {
                                Vector3 att = pos - SkillRangeRing.position;
                                pos = (SkillRangeRing.position + (att.normalized * TargetRange));
                            }

                            pos.y = 0.0f;

                            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial)
                            {
                                BattleMgr.s_Instance.finalChar.targetPos = pos;
                            }



                            List<CharObj> compList = new List<CharObj>();
                            if (BattleMgr.s_Instance.finalChar.IsPlayer())
                                compList = BattleMgr.s_Instance.arrMonsterList;
                            else
                                compList = BattleMgr.s_Instance.arrPlayerList;


                            // Picks the searchable, living opponent nearest to pos among those
                            // within TargetRange of the ring centre. 999 is the starting best
                            // distance, so a candidate farther than that from pos is never picked.
                            CharObj targetObj = null;
                            float distance = 999.0f;
                            for (int i = 0; i < compList.Count; i++)
                            {
                                if (compList[i] == null)
                                    continue;

                                if (compList[i].IsDead() == true)
                                    continue;

                                if (compList[i].NonSearchTarget() == true)
                                    continue;

                                if (Vector3.Distance(SkillRangeRing.position, compList[i].transform.position) > TargetRange)
                                    continue;

                                float ab = Vector3.Distance(pos, compList[i].transform.position);

                                if (ab < distance)
                                {
                                    distance = ab;
                                    targetObj = compList[i];
                                }
                            }


                            // With no candidate, Update returns: the marker stays where it was and
                            // finalTargetList keeps its previous contents.
                            if (targetObj == null)
                                return;


                            // The marker snaps onto the chosen character rather than following the
                            // cursor.
                            pos = targetObj.transform.position;
                            TargetRing.parent.gameObject.transform.position = pos;

                            // The chosen character goes first in list, followed by other opponents
                            // within SplashRange of it; the check below keeps it from appearing
                            // twice.
                            List<CharObj> list = new List<CharObj>();
                            list.Add(targetObj);

                            List<CharObj> list2 = RangeUtility.GetRangeContains(SplashRange, pos, compList);
                            for (int i = 0; i < list2.Count; i++)
                            {
                                if (targetObj == list2[i])
                                    continue;

                                list.Add(list2[i]);
                            }

                            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss && compList.Count > 0 && compList[0].IsMonster())
                            {
                                if (list.Count > 0)
                                {
                                    BattleMgr.s_Instance.m_EnemyCharList[0].FinalAnimation(0.0f, true, true, false);
                                }
                                else
                                    BattleMgr.s_Instance.m_EnemyCharList[0].FinalAnimation(0.0f, true, false, false);
                            }


                            // Same marking pass as POSITION, without the caster check, since
                            // compList here is only the opposing side.
                            for (int i = 0; i < compList.Count; i++)
                            {
                                if (compList[i] == null)
                                    continue;

                                if (compList[i].IsDead() == true)
                                    continue;

                                if (list.Contains(compList[i]))
                                {
                                    if (compList[i].NonSearchTarget() == true)
                                    {
                                        list.Remove(compList[i]);
                                        compList[i].FinalAnimation(0.0f, true, false, false);
                                    }
                                    else
                                    {
                                        compList[i].FinalAnimation(0.0f, true, true, false);
                                    }

                                }
                                else
                                    compList[i].FinalAnimation(0.0f, true, false, false);
                            }

                            BattleMgr.s_Instance.finalChar.finalTargetList = list;

                        }
                        else if (skill.m_eTargetKind == eTargetKind.RECT)        //사각 타겟팅
                        {
                            // RECT clamps the aim point to lineRange in the same way TargetRange
                            // is used above.
                            if (Vector3.Distance(SkillRangeRing.position, pos) > lineRange)
                            {
                                Vector3 att = pos - SkillRangeRing.position;
                                pos = (SkillRangeRing.position + (att.normalized * lineRange));
                            }

                            pos.y = 0.0f;

                            BattleMgr.s_Instance.finalChar.targetPos = pos;
                            // cc is the point exactly lineRange from the ring centre in the aim
                            // direction, e.g. centre (0,0,0), lineRange 4 and pos (1,0,0) give cc
                            // (4,0,0). The parent is first placed at the centre so LookAt(cc)
                            // points it along the aim, then moved to cc. If pos equals the centre,
                            // normalized yields zero and cc is the centre.
                            Vector3 cc = Vector3.zero;
                            Vector3 att2 = pos - SkillRangeRing.position;
                            cc = (SkillRangeRing.position + (att2.normalized * lineRange));
                            TargetRing.parent.gameObject.transform.position = SkillRangeRing.position;
                            TargetRing.parent.transform.LookAt(cc);
                            TargetRing.parent.gameObject.transform.position = cc;

                            // Looking at a point at the caster's own height turns it only around
                            // the vertical axis, without tilting.
                            pos.y = BattleMgr.s_Instance.finalChar.gameObject.transform.position.y;
                            BattleMgr.s_Instance.finalChar.gameObject.transform.LookAt(pos);

                            List<CharObj> compList = new List<CharObj>();
                            if (BattleMgr.s_Instance.finalChar.IsPlayer())
                                compList = BattleMgr.s_Instance.arrMonsterList;
                            else
                                compList = BattleMgr.s_Instance.arrPlayerList;

                            // The caster is turned before GetRectContains receives it, so its
                            // transform already reflects this frame's aim.
                            List<CharObj> list = RangeUtility.GetRectContains(lineWidth, lineRange, BattleMgr.s_Instance.finalChar, compList, false);

                            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss && compList.Count > 0 && compList[0].IsMonster())
                            {
                                if (list.Count > 0)
                                {
                                    BattleMgr.s_Instance.m_EnemyCharList[0].FinalAnimation(0.0f, true, true, false);
                                }
                                else
                                    BattleMgr.s_Instance.m_EnemyCharList[0].FinalAnimation(0.0f, true, false, false);
                            }


                            for (int i = 0; i < compList.Count; i++)
                            {
                                if (compList[i] == null)
                                    continue;

                                if (compList[i].IsDead() == true)
                                    continue;

                                if (list.Contains(compList[i]))
                                {
                                    if (compList[i].NonSearchTarget() == true)
                                    {
                                        list.Remove(compList[i]);
                                        compList[i].FinalAnimation(0.0f, true, false, false);
                                    }
                                    else
                                    {
                                        compList[i].FinalAnimation(0.0f, true, true, false);
                                    }
                                }
                                else
                                    compList[i].FinalAnimation(0.0f, true, false, false);
                            }

                            BattleMgr.s_Instance.finalChar.finalTargetList = list;
                        }
                        else if (skill.m_eTargetKind == eTargetKind.ANGLE)        // 부채꼴 타겟팅
                        {
                            // ANGLE follows RECT, but the parent stays at the ring centre after
                            // LookAt, so the sector's pivot sits where the ring is.
                            if (Vector3.Distance(SkillRangeRing.position, pos) > lineRange)
                            {
                                Vector3 att = pos - SkillRangeRing.position;
                                pos = (SkillRangeRing.position + (att.normalized * lineRange));
                            }

                            pos.y = 0.0f;

                            BattleMgr.s_Instance.finalChar.targetPos = pos;
                            Vector3 cc = Vector3.zero;
                            Vector3 att2 = pos - SkillRangeRing.position;
                            cc = (SkillRangeRing.position + (att2.normalized * lineRange));
                            TargetRing.parent.gameObject.transform.position = SkillRangeRing.position;
                            TargetRing.parent.transform.LookAt(cc);

                            pos.y = BattleMgr.s_Instance.finalChar.gameObject.transform.position.y;
                            BattleMgr.s_Instance.finalChar.gameObject.transform.LookAt(pos);

                            List<CharObj> compList = new List<CharObj>();
                            if (BattleMgr.s_Instance.finalChar.IsPlayer())
                                compList = BattleMgr.s_Instance.arrMonsterList;
                            else
                                compList = BattleMgr.s_Instance.arrPlayerList;

                            // GetSectorContains receives lineRange and lineAngle along with the
                            // caster that was just turned.
                            List<CharObj> list = RangeUtility.GetSectorContains(lineRange, lineAngle, BattleMgr.s_Instance.finalChar, compList, false);

                            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss && compList.Count > 0 && compList[0].IsMonster())
                            {
                                if (list.Count > 0)
                                {
                                    BattleMgr.s_Instance.m_EnemyCharList[0].FinalAnimation(0.0f, true, true, false);
                                }
                                else
                                    BattleMgr.s_Instance.m_EnemyCharList[0].FinalAnimation(0.0f, true, false, false);
                            }

                            for (int i = 0; i < compList.Count; i++)
                            {
                                if (compList[i] == null)
                                    continue;

                                if (compList[i].IsDead() == true)
                                    continue;

                                if (list.Contains(compList[i]))
                                {
                                    if (compList[i].NonSearchTarget() == true)
                                    {
                                        list.Remove(compList[i]);
                                        compList[i].FinalAnimation(0.0f, true, false, false);
                                    }
                                    else
                                    {
                                        compList[i].FinalAnimation(0.0f, true, true, false);
                                    }
                                }
                                else
                                    compList[i].FinalAnimation(0.0f, true, false, false);
                            }

                            BattleMgr.s_Instance.finalChar.finalTargetList = list;
                        }
                    }
                    else
                    {
                        // First frame of aiming: the marker is spawned at the clamped point, and
                        // targets are computed from the next frame on.
                        if (skill.m_eTargetKind == eTargetKind.POSITION)
                        {
                            Vector3 pos = hit.point;
                            pos.y = 0.0f;

                            if (Vector3.Distance(SkillRangeRing.position, pos) > TargetRange)
                            {
                                Vector3 att = pos - SkillRangeRing.position;
                                pos = (SkillRangeRing.position + (att.normalized * TargetRange));
                            }

                            pos.y = 0.0f;

                            // Green-tinted marker for ally skills and orange-red otherwise; the
                            // scale below is the splash diameter.
                            if (IsTargettForAlly(BattleMgr.s_Instance.finalChar.m_iVnum))
                            {
                                TargetRing = CreateVFX("Target_Pos", pos, new Color(0.40f, 1.0f, 0.04f));
                            }
                            else
                            {
                                TargetRing = CreateVFX("Target_Pos", pos, new Color(1.00f, 0.13f, 0.04f));
                            }

                            TargetRing.localScale = new Vector3(SplashRange * 2, SplashRange * 2, 1);
                        }
                        else if (skill.m_eTargetKind == eTargetKind.TARGET)
                        {
                            Vector3 pos = hit.point;
                            pos.y = 0.0f;

                            if (Vector3.Distance(SkillRangeRing.position, pos) > TargetRange)
                            {
                                Vector3 att = pos - SkillRangeRing.position;
                                pos = (SkillRangeRing.position + (att.normalized * TargetRange));
                            }

                            pos.y = 0.0f;

                            TargetRing = CreateVFX("Target_Target", pos, new Color(1.00f, 0.13f, 0.04f));

                            // A TARGET skill with no splash still gets a small marker of 0.5 by
                            // 0.5 instead of a zero-sized one.
                            if (SplashRange > 0)
                            {
                                TargetRing.localScale = new Vector3(SplashRange * 2, SplashRange * 2, 1);
                            }
                            else
                            {
                                TargetRing.localScale = new Vector3(0.5f, 0.5f, 1);
                            }

                        }
                        else if (skill.m_eTargetKind == eTargetKind.RECT)        // 사각 타겟팅 표시
                        {
                            Vector3 pos = hit.point;
                            pos.y = 0.0f;

                            if (Vector3.Distance(SkillRangeRing.position, pos) > lineRange)
                            {
                                Vector3 att = pos - SkillRangeRing.position;
                                pos = (SkillRangeRing.position + (att.normalized * lineRange));
                            }

                            pos.y = 0.0f;

                            // Cyan rect marker, oriented the same way as in the update branch; its
                            // z scale becomes lineRange, the length of the rectangle.
                            TargetRing = CreateVFX("Target_Rect", pos, new Color(00.04f, 0.90f, 1.00f));

                            Vector3 cc = Vector3.zero;
                            Vector3 att2 = pos - SkillRangeRing.position;
                            cc = (SkillRangeRing.position + (att2.normalized * lineRange));
                            TargetRing.parent.gameObject.transform.position = SkillRangeRing.position;
                            TargetRing.parent.transform.LookAt(cc);
                            TargetRing.parent.gameObject.transform.position = cc;
                            TargetRing.localScale = new Vector3(TargetRing.gameObject.transform.localScale.x, TargetRing.gameObject.transform.localScale.y, lineRange);
                        }
                        else if (skill.m_eTargetKind == eTargetKind.ANGLE)        // 부채꼴 타겟팅 표시
                        {
                            Vector3 pos = hit.point;
                            pos.y = 0.0f;

                            if (Vector3.Distance(SkillRangeRing.position, pos) > lineRange)
                            {
                                Vector3 att = pos - SkillRangeRing.position;
                                pos = (SkillRangeRing.position + (att.normalized * lineRange));
                            }

                            pos.y = 0.0f;

                            TargetRing = CreateVFX("Target_Angle", pos, new Color(1.00f, 0.13f, 0.04f));

                            Vector3 cc = Vector3.zero;
                            Vector3 att2 = pos - SkillRangeRing.position;
                            cc = (SkillRangeRing.position + (att2.normalized * lineRange));
                            TargetRing.parent.gameObject.transform.position = SkillRangeRing.position;
                            TargetRing.parent.transform.LookAt(cc);

                            // Passes lineAngle to the marker shader's _Angle so the drawn sector
                            // matches the angle given to GetSectorContains.
                            Renderer rend = TargetRing.gameObject.GetComponent<Renderer>();
                            if (rend != null)
                                rend.materials[0].SetFloat("_Angle", lineAngle);

                            TargetRing.localScale = new Vector3(lineRange * 2, lineRange * 2, 1);
                        }
                        else if (skill.m_eTargetKind == eTargetKind.WIDTH)     // 양쪽 타겟팅
                        {
                            // WIDTH runs here every frame because no marker is made. The band
                            // keeps its x and y and slides to the cursor's z, and targetPos takes
                            // the raw hit point without clamping.
                            Vector3 pos = hit.point;
                            pos.y = 0.0f;
                            BattleMgr.s_Instance.finalChar.targetPos = pos;
                            SkillRangeRing.position = new Vector3(SkillRangeRing.position.x, SkillRangeRing.position.y, pos.z);

                            List<CharObj> compList = new List<CharObj>();
                            if (BattleMgr.s_Instance.finalChar.IsPlayer())
                                compList = BattleMgr.s_Instance.arrMonsterList;
                            else
                                compList = BattleMgr.s_Instance.arrPlayerList;


                            // A character is in the band when its z is within lineWidth / 2 of the
                            // band's z; e.g. lineWidth 4 and band z 10 take characters with z from
                            // 8 to 12. Position along x is not checked.
                            List<CharObj> list = new List<CharObj>();
                            for (int i = 0; i < compList.Count; i++)
                            {
                                float atlenth = Mathf.Abs((compList[i].gameObject.transform.position.z - SkillRangeRing.position.z));
                                if (atlenth <= lineWidth / 2.0f)
                                {
                                    list.Add(compList[i]);
                                }
                            }

                            // Same Abyss mirroring as the other kinds, counted before
                            // NonSearchTarget removal.
                            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss && compList.Count > 0 && compList[0].IsMonster())
                            {
                                if (list.Count > 0)
                                {
                                    BattleMgr.s_Instance.m_EnemyCharList[0].FinalAnimation(0.0f, true, true, false);
                                }
                                else
                                    BattleMgr.s_Instance.m_EnemyCharList[0].FinalAnimation(0.0f, true, false, false);
                            }


                            for (int i = 0; i < compList.Count; i++)
                            {
                                if (compList[i] == null)
                                    continue;

                                if (compList[i].IsDead() == true)
                                    continue;

                                if (list.Contains(compList[i]))
                                {
                                    if (compList[i].NonSearchTarget() == true)
                                    {
                                        list.Remove(compList[i]);
                                        compList[i].FinalAnimation(0.0f, true, false, false);
                                    }
                                    else
                                    {
                                        compList[i].FinalAnimation(0.0f, true, true, false);
                                    }
                                }
                                else
                                    compList[i].FinalAnimation(0.0f, true, false, false);
                            }

                            BattleMgr.s_Instance.finalChar.finalTargetList = list;
                        }
                    }
                }
            }
        }
        else                                                       // 마우스 포인터 없을때
        {
            // Not aiming. Destruction is deferred until after the current Update, after which
            // Unity's null check reports TargetRing as null, so the next aim recreates it.
            if (TargetRing != null)
            {
                    DestroyObject(TargetRing.parent.gameObject);
            }
            if (BattleMgr.s_Instance.finalChar != null)
            {
                if (skill.m_eTargetKind == eTargetKind.WIDTH)
                {
                    float lineWidth = skill.m_fLineWidth;

                    // The WIDTH band re-centres on the caster's x and z at ground level and keeps
                    // highlighting, but finalTargetList is not written here.
                    SkillRangeRing.position = new Vector3(BattleMgr.s_Instance.finalChar.transform.position.x, 0.0f, BattleMgr.s_Instance.finalChar.transform.position.z);


                    List<CharObj> compList = new List<CharObj>();
                    if (BattleMgr.s_Instance.finalChar.IsPlayer())
                        compList = BattleMgr.s_Instance.arrMonsterList;
                    else
                        compList = BattleMgr.s_Instance.arrPlayerList;

                    List<CharObj> list = new List<CharObj>();
                    for (int i = 0; i < compList.Count; i++)
                    {
                        float atlenth = Mathf.Abs((compList[i].gameObject.transform.position.z - SkillRangeRing.position.z));
                        if (atlenth <= lineWidth / 2.0f)
                        {
                            list.Add(compList[i]);
                        }
                    }

                    if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss && compList.Count > 0 && compList[0].IsMonster())
                    {
                        if (list.Count > 0)
                        {
                            BattleMgr.s_Instance.m_EnemyCharList[0].FinalAnimation(0.0f, true, true, false);
                        }
                        else
                            BattleMgr.s_Instance.m_EnemyCharList[0].FinalAnimation(0.0f, true, false, false);
                    }

                    for (int i = 0; i < compList.Count; i++)
                    {
                        if (compList[i] == null)
                            continue;

                        if (compList[i].IsDead() == true)
                            continue;

                        // In this pass an in-band NonSearchTarget character gets no FinalAnimation
                        // call and keeps its previous state.
                        if (list.Contains(compList[i]))
                        {
                            if (compList[i].NonSearchTarget() == false)
                            {
                                compList[i].FinalAnimation(0.0f, true, true, false);
                            }
                        }
                        else
                            compList[i].FinalAnimation(0.0f, true, false, false);
                    }
                }
                else
                {
                    // POINT_AUTO returns before the reset so the highlights it set earlier this
                    // frame stay.
                    if (skill.m_eTargetKind == eTargetKind.POINT_AUTO)
                        return;

                    // Clears highlights on both sides, skipping the caster itself, and then on the
                    // first Abyss enemy.
                    for (int i = 0; i < BattleMgr.s_Instance.arrPlayerList.Count; i++)
                    {
                        CharObj target = BattleMgr.s_Instance.arrPlayerList[i];
                        if (target == null)
                            continue;

                        if (BattleMgr.s_Instance.finalChar.IsPlayer())
                        {
                            if (target == BattleMgr.s_Instance.finalChar)
                                continue;
                        }

                        target.FinalAnimation(0.0f, true, false, false);
                    }

                    for (int i = 0; i < BattleMgr.s_Instance.arrMonsterList.Count; i++)
                    {
                        CharObj target = BattleMgr.s_Instance.arrMonsterList[i];
                        if (target == null)
                            continue;

                        if (BattleMgr.s_Instance.finalChar.IsMonster())
                        {
                            if (target == BattleMgr.s_Instance.finalChar)
                                continue;
                        }

                        target.FinalAnimation(0.0f, true, false, false);
                    }

                    if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
                        BattleMgr.s_Instance.m_EnemyCharList[0].FinalAnimation(0.0f, true, false, false);


                    // Drops the aim result and turns the caster back to its main target when it
                    // has one.
                    BattleMgr.s_Instance.finalChar.finalTargetList.Clear();
                    BattleMgr.s_Instance.finalChar.targetPos = Vector3.zero;


                    if (BattleMgr.s_Instance.finalChar.m_MainTarget != null)
                        BattleMgr.s_Instance.finalChar.RotateToTarget(BattleMgr.s_Instance.finalChar, BattleMgr.s_Instance.finalChar.m_MainTarget, 0.0f);
                }
            }
        }
    }

    /// <summary>
    /// Returns true for a fixed set of six vnums from the monster and hero enums. These skills
    /// select the caster's own side and get green visuals.
    /// </summary>
    private bool IsTargettForAlly(int vnum)
    {
        if (vnum == (int)eMonster_Type.Mon_119 || vnum == (int)eMonster_Type.Mon_110 ||
                        vnum == (int)eHero_Type.Hero_203 || vnum == (int)eMonster_Type.Mon_213 ||
                        vnum == (int)eHero_Type.Hero_102 || vnum == (int)eMonster_Type.Mon_106)
        {
            return true;
        }

        return false;
    }
    #endregion
}
