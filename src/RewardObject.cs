/*
 * Spawns and drives drop effects in battle. MakeMoney creates a short-lived effect that is removed
 * after two seconds. MakeTreasure creates one that waits 1.5 seconds, flies to BattleMgr's box
 * object and then refreshes the box count text. While BattleMgr's final skill timer is above its
 * threshold, Update pauses every child particle system and freezes the treasure's flight, then
 * resumes both when the timer drops.
 */
using UnityEngine;

using UnityEngine.UI;
using SimpleJson;

public class RewardObject : MonoBehaviour
{

    int iValue;
    bool TreasureEnough;
    ParticleSystem[] particle;

    float delayTime = 1.5f;

    public static void MakeMoney(GameObject obj, int iCnt, Vector3 position)
    {
        // No drop is spawned unless the battle is playing.
        if (!BattleMgr.s_Instance.IsPlaying()) { return; }

        GameObject go = Instantiate(obj, position, Quaternion.identity) as GameObject;
        RewardObject ro = go.GetComponent<RewardObject>();
        ro.iValue = iCnt;
        ro.TreasureEnough = false;
        ro.transform.position = position;
        // Money drops never move; they are destroyed two seconds after spawning.
        DestroyObject(go, 2);
    }

    public static void MakeTreasure(GameObject obj, int iCnt, Vector3 position)
    {
        if (!BattleMgr.s_Instance.IsPlaying()) { return; }

        GameObject go = Instantiate(obj, position, Quaternion.identity) as GameObject;
        RewardObject ro = go.GetComponent<RewardObject>();
        ro.iValue = iCnt;
        ro.TreasureEnough = true;
        ro.transform.position = position;
    }

    void Awake()
    {
        // Children are collected once, and entries destroyed later are skipped by the null checks
        // in Update.
        particle = gameObject.GetComponentsInChildren<ParticleSystem>();
    }

    void Update()
    {
        if (BattleMgr.s_Instance != null)
        {
            float mTime = 0;
            
            // The threshold is 0 in a normal battle and 1 in test or simulation runs, so a timer
            // of 1 pauses effects only in a normal battle.
            if (BattleMgr.s_Instance.bTest || BattleMgr.s_Instance.bSimulation) { mTime = 1; }

            if (BattleMgr.s_Instance.m_iFinalSkillTime <= mTime)
            {
                for (int i = 0; i < particle.Length; i++)
                {
                    ParticleSystem ps = particle[i];
                    if (ps == null) { continue; }
                    if (ps.isPaused) { ps.Play(); }
                }
            }
            else
            {
                for (int i = 0; i < particle.Length; i++)
                {
                    ParticleSystem ps = particle[i];
                    if (ps == null) { continue; }
                    if (ps.isPlaying) { ps.Pause(); }
                }
            }
        }

        if (TreasureEnough)
        {
            // The 1.5 second delay keeps counting down even while the final skill freezes the
            // flight.
            delayTime -= Time.deltaTime;
            if (delayTime <= 0)
            {
                float mTime = 0;

                if (BattleMgr.s_Instance.bTest || BattleMgr.s_Instance.bSimulation) { mTime = 1; }

                if (BattleMgr.s_Instance.m_iFinalSkillTime <= mTime)
                {
                    Vector3 target = BattleMgr.s_Instance.boxObj.transform.position;
                    // The treasure moves at most 10 units per second toward the box.
                    transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * 10);

                    if (Vector3.Distance(transform.position, target) < 0.1f)
                    {
                        TreasureEnough = false;
                        Destroy(gameObject);
                        // The text shows iBoxCnt minus m_iRCnt, so 5 and 2 display "3".
                        BattleMgr.s_Instance.mt_BoxCntText.text = (EpicTales.s_Instance.stageInfo.iBoxCnt - EpicTales.s_Instance.m_iRCnt).ToString();
                    }
                }
            }
        }
    }
}
