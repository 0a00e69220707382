/*
 * Runs one timed touch-gauge sequence per InitTouchGage call. InitTouchGage picks a gauge group
 * from skillGageList, resets the timers and activates the object. Update counts fActTime down in
 * scaled time, drops Time.timeScale into slow motion, opens the group, plays its gauges one after
 * another at set intervals, then restores normal speed and hides itself. SkillWeaken tracks the
 * remaining gauge count on the CharObj and shows progress text, and OnClick forwards taps to a
 * gauge.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using Locus.NetMessage;

public class TouchTestMgr : MonoBehaviour
{

    public static TouchTestMgr s_Instance = null;

    public Text skillName;
    private int iShowIdx = 0;

    private float fActTime = 0;
    private float fShowTime = 0.5f;
    public float deSpawnTime = 2.0f;

    private bool bGageOpen = false;
    private bool bActStart = false;
    public GameObject gageDescObj;
    public GameObject gagePerObj;
    public Text gagePerText;
    /// <summary>
    /// fPlayGageTimeList holds the duration passed to PlayGage, and fRndShowTimeList holds the wait
    /// after each gauge; a single entry applies to every gauge.
    /// </summary>
    private List<float> fPlayGageTimeList = new List<float>();
    private List<float> fRndShowTimeList = new List<float>();

    List<TouchGage> tempGageList = new List<TouchGage>();
    public List<TouchGageInfo> skillGageList;

    private CharObj charObj;
    private int typeIdx;
    private int iGageCnt;

    /// <summary>
    /// This is the real-seconds length of the slow phase; Update divides 0.2 by it to get
    /// Time.timeScale.
    /// </summary>
    private float fTimeScale = 0.0f;

    // Use this for initialization
    void Awake()
    {
        if (s_Instance)
        {
            // Only the old component is destroyed, and s_Instance is assigned afterwards, so a
            // null written by its OnDestroy does not remain.
            DestroyImmediate(s_Instance);
        }

        s_Instance = this;
    }

    // Use this for initialization
    void Start () {
	
	}

    void OnDestroy()
    {
        s_Instance = null;
    }

    // Update is called once per frame
    void Update()
    {
        // Branch order matters: gauges run only while 0.8 < fActTime <= 1, and then 0.8 s at
        // normal speed pass before the object deactivates.
        fActTime -= Time.deltaTime;

        if (fActTime <= 0)
        {
            Time.timeScale = 1;
            gameObject.SetActive(false);
        }
        else if (fActTime <= 0.8f)
        {
            Time.timeScale = 1;
        }
        else if (fActTime <= 1)
        {
            if (!bGageOpen)
            {
                // At this scale, the 0.2 scaled seconds down to 0.8 take fTimeScale real seconds.
                // Example for idx 0: fTimeScale = 1.2 + 0.5 * 2 = 2.2, and timeScale = 0.2 / 2.2 ≈
                // 0.091, about 2.2 real seconds.
                Time.timeScale = 0.2f / fTimeScale;
                fActTime = 1.0f;
                bGageOpen = true;

                for (int i = 0; i < tempGageList.Count; i++)
                {
                    tempGageList[i].InitGage();
                }

                skillGageList[iGageCnt].bg.SetActive(true);
                gageDescObj.SetActive(false);
            }
            else
            {
                if (!bActStart)
                {
                    bActStart = true;
                    fActTime = 1.0f;
                }

                if (tempGageList.Count > iShowIdx)
                {
                    // Dividing by timeScale gives roughly unscaled seconds, so gauge intervals run
                    // in real time; the first gauge waits the 0.5 s set by InitTouchGage.
                    fShowTime -= Time.deltaTime / Time.timeScale;

                    if (fShowTime <= 0)
                    {
                        if (fRndShowTimeList.Count > 1 && fRndShowTimeList.Count > iShowIdx)
                        {
                            // fRndShowTimeList[i] is the wait after gauge i before gauge i+1.
                            fShowTime = fRndShowTimeList[iShowIdx];
                        }
                        else
                        {
                            fShowTime = fRndShowTimeList[0];
                        }

                        if (fPlayGageTimeList.Count > 1)
                        {
                            tempGageList[iShowIdx].PlayGage(fPlayGageTimeList[iShowIdx]);
                        }
                        else
                        {
                            tempGageList[iShowIdx].PlayGage(fPlayGageTimeList[0]);
                        }

                        // Once iShowIdx reaches the gauge count, no more gauges start, and the
                        // phase waits for fActTime to pass 0.8.
                        iShowIdx++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// idx chooses the gauge group (iGageCnt), the gap between gauges and the slow-phase length.
    /// The fixed cases use 1.2 + gap * (iGageCnt + 2); for example, idx 3 gives 1.2 + 0.4 * 3 =
    /// 2.4.
    /// </summary>
    public void InitTouchGage(CharObj obj, int idx)
    {
        charObj = obj;
        typeIdx = idx;
        gageDescObj.SetActive(true);
        gagePerObj.SetActive(false);

        Time.timeScale = 1;
        // At timeScale 1, the gauges open about 1 s later, when fActTime reaches 1.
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

            float fRndShowTime = 0.5f;
            fRndShowTimeList.Add(fRndShowTime);

            fTimeScale = 1.2f + fRndShowTimeList[0] * 2;

            fPlayGageTimeList.Add(0.5f);
        }
        else if (idx == 1)
        {
            iGageCnt = 1;

            float fRndShowTime = 0.5f;
            fRndShowTimeList.Add(fRndShowTime);

            fTimeScale = 1.2f + fRndShowTimeList[0] * 3;

            fPlayGageTimeList.Add(0.5f);
        }
        else if (idx == 2)
        {
            iGageCnt = 2;

            float fRndShowTime = 0.5f;
            fRndShowTimeList.Add(fRndShowTime);

            fTimeScale = 1.2f + fRndShowTimeList[0] * 4;

            fPlayGageTimeList.Add(0.5f);
        }
        else if (idx == 3)
        {
            iGageCnt = 1;

            float fRndShowTime = 0.4f;
            fRndShowTimeList.Add(fRndShowTime);

            fTimeScale = 1.2f + fRndShowTimeList[0] * 3;

            fPlayGageTimeList.Add(0.4f);
        }
        else if (idx == 4)
        {
            iGageCnt = 2;

            float fRndShowTime = 0.4f;
            fRndShowTimeList.Add(fRndShowTime);

            fTimeScale = 1.2f + fRndShowTimeList[0] * 4;

            fPlayGageTimeList.Add(0.4f);
        }
        else if (idx == 5)
        {
            iGageCnt = 2;

            float fTotalRndShowTime = 0;
            // There are four random gaps of 0.4 or 0.5 s, so fTimeScale lands between 2.8 and 3.2.
            for (int i = 0; i < 4; ++i)
            {
                float fRndShowTime = 0.5f;
                int iRndCnt = UnityEngine.Random.Range(0, 2);
                if (iRndCnt == 0)
                {
                    fRndShowTime = 0.4f;
                }
                fRndShowTimeList.Add(fRndShowTime);
                fTotalRndShowTime += fRndShowTime;
            }

            fTimeScale = 1.2f + fTotalRndShowTime;

            fPlayGageTimeList.Add(0.4f);
        }
        else if (idx == 6)
        {
            iGageCnt = 2;

            float fTotalRndShowTime = 0;
            for (int i = 0; i < 4; ++i)
            {
                float fRndShowTime = 0.5f;
                // Integer Range excludes the maximum, so 0, 1 or 2 map to 0.3, 0.4 or 0.5 s.
                int iRndCnt = UnityEngine.Random.Range(0, 3);
                if (iRndCnt == 0)
                {
                    fRndShowTime = 0.3f;
                }
                else if (iRndCnt == 1)
                {
                    fRndShowTime = 0.4f;
                }
                fRndShowTimeList.Add(fRndShowTime);
                fTotalRndShowTime += fRndShowTime;
            }

            fTimeScale = 1.2f + fTotalRndShowTime;

            fPlayGageTimeList.Add(0.3f);
        }
        else if (idx == 7)
        {
            iGageCnt = 2;

            float fTotalRndShowTime = 0;
            for (int i = 0; i < 4; ++i)
            {
                float fRndShowTime = 0.5f;
                int iRndCnt = UnityEngine.Random.Range(0, 4);
                if (iRndCnt == 0)
                {
                    fRndShowTime = 0.2f;
                }
                else if (iRndCnt == 1)
                {
                    fRndShowTime = 0.3f;
                }
                else if (iRndCnt == 2)
                {
                    fRndShowTime = 0.4f;
                }

                fRndShowTimeList.Add(fRndShowTime);
                fTotalRndShowTime += fRndShowTime;
            }

            fTimeScale = 1.2f + fTotalRndShowTime;

            fPlayGageTimeList.Add(0.3f);
        }
        else if (idx == 8)
        {
            iGageCnt = 2;

            float fTotalRndShowTime = 0;
            for (int i = 0; i < 4; ++i)
            {
                float fRndShowTime = 0.5f;
                // Values 0–4 map to 0.1–0.5 s, so fTimeScale ranges from 1.6 to 3.2.
                int iRndCnt = UnityEngine.Random.Range(0, 5);
                if (iRndCnt == 0)
                {
                    fRndShowTime = 0.1f;
                }
                else if (iRndCnt == 1)
                {
                    fRndShowTime = 0.2f;
                }
                else if (iRndCnt == 2)
                {
                    fRndShowTime = 0.3f;
                }
                else if (iRndCnt == 3)
                {
                    fRndShowTime = 0.4f;
                }
                fRndShowTimeList.Add(fRndShowTime);
                fTotalRndShowTime += fRndShowTime;
            }

            fTimeScale = 1.2f + fTotalRndShowTime;

            fPlayGageTimeList.Add(0.3f);
        }

        tempGageList.Clear();
        // This is a copy of the chosen group's list; nothing here removes from it, so its Count
        // stays the total that SkillWeaken uses.
        tempGageList = new List<TouchGage>(skillGageList[iGageCnt].touchGageList);
        charObj.iAbyssTouchGage = tempGageList.Count;
        charObj.iAbyssInitTouchGage = skillGageList[iGageCnt].touchGageList.Count;
        // Only the chosen group is shown, with its individual gauges hidden, and every background
        // is hidden; Update shows the chosen background when the gauges open.
        for (int i = 0; i < skillGageList.Count; ++i)
        {
            if (i == iGageCnt)
            {
                skillGageList[i].gameObject.SetActive(true);
                for (int k = 0; k < skillGageList[i].touchGageList.Count; ++k)
                {
                    skillGageList[i].touchGageList[k].gameObject.SetActive(false);
                }
            }
            else
            {
                skillGageList[i].gameObject.SetActive(false);
            }
            skillGageList[i].bg.SetActive(false);
        }

        // Activating the object lets Update run, and Update deactivates it again when fActTime
        // reaches 0.
        gameObject.SetActive(true);
    }

    public void SkillWeaken()
    {
        // Example with four gauges: the first call leaves 3 and formats text 6070 with (4 - 3) *
        // 10 = 10; the fourth call reaches 0 and shows text 6071.
        charObj.iAbyssTouchGage--;
        if (charObj.iAbyssTouchGage == 0)
        {
            gagePerText.text = Translation.GetStr(6071);
        }
        else
        {
            gagePerText.text = string.Format(Translation.GetStr(6070), ((tempGageList.Count - charObj.iAbyssTouchGage) * 10));
        }
        gagePerObj.SetActive(true);
    }

    public void OnClick()
    {
        // Only the first gauge in list order whose magic circle has a positive x scale receives
        // the tap.
        for (int i = 0; i < tempGageList.Count; ++i)
        {
            if (tempGageList[i].magicCircle.transform.localScale.x > 0)
            {
                tempGageList[i].OnClick();
                break;
            }
        }
    }
}
