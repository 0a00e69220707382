/*
 * Pools achievement popups. AddPopupInfo reuses the first inactive popup, or instantiates one from
 * the prefab, and shows the given achievement on top of the others. A coroutine then waits for
 * that popup's fade-in time plus gapTime and hides every other active popup. bAdd and currentIdx
 * are shared between the two and mark the popup that must stay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementDirectPopupManager : MonoBehaviour
{
    // 팝업들을 담고 있는 리스트
    public List<AchievementDirectPopup> objList = new List<AchievementDirectPopup>();

    // 보여지는 팝업 오브젝트와 팝업오브젝트 사이의 딜레이 시간
    public float   gapTime = 0.5f;

    // Prefab이 담기는 변수
    public GameObject tempPopupObj;

    // 현재 팝업중인 팝업의 idx;
    int currentIdx = 0;

    // 업적 팝업 리스트에 정보가 추가될 때
    [HideInInspector]
    public bool bAdd = false;

    public void AddPopupInfo( int idx )
    {
        // Each call starts another CoCheckAdd. The one whose timer runs out first clears bAdd,
        // hides everything except currentIdx (the newest popup), and thereby ends the loops of the
        // others.
        bAdd = true;

        bool bEmpty = false;

        for ( int i = 0; i < objList.Count; i++ )
        {
            if ( objList[i].gameObject.activeSelf )
                continue;
            objList[ i ].gameObject.SetActive(true);
            objList[ i ].gameObject.transform.SetAsLastSibling();
            objList[ i ].SettingPopup( idx );

            currentIdx = i;
            bEmpty = true;

            break;
        }

        if ( !bEmpty )
        {
            GameObject newTemp = GameObject.Instantiate<GameObject>(tempPopupObj);
            newTemp.transform.SetParent(transform);
            newTemp.transform.localScale = Vector3.one;

            AchievementDirectPopup noticeT = newTemp.GetComponent<AchievementDirectPopup>();
            // x and z are reset to 0 and y is taken from the animation's fromPos.
            newTemp.transform.localPosition = new Vector3(0, noticeT.anim.fromPos.y, 0);

            objList.Add(noticeT);

            objList[objList.Count - 1].gameObject.transform.SetAsLastSibling();
            objList[objList.Count - 1].SettingPopup(idx);

            currentIdx = (objList.Count - 1);
        }


        StartCoroutine(CoCheckAdd());
    }

    // 팝업 표시 후 일정 시간이 지나면 다른 팝업을 숨김.
    IEnumerator CoCheckAdd()
    {
        float waitTime = 0.0f;

        while(bAdd)
        {
            if(!gameObject.activeSelf)
            {
                yield break;
            }

            // For example, with an inTime of 0.3 and a gapTime of 0.5, the older popups are hidden
            // after 0.8 seconds of unscaled time.
            if(objList[currentIdx].anim.inTime + gapTime <= waitTime)
            {
                bAdd = false;

                for(int i = 0; i < objList.Count; i++)
                {
                    if(!objList[i].gameObject.activeSelf || i == currentIdx)
                    {
                        continue;
                    }

                    objList[i].HidePopup();
                }

                break;
            }

            // Unscaled delta time counts real time, also while timeScale is 0.
            waitTime += Time.unscaledDeltaTime;
            yield return null;
        }
    }

    // 현재 보여지고 있는 업적 팝업들의 수를 반환함.
    public int GetActiveObjCnt()
    {
        int cnt = 0;

        for (int i = 0; i < objList.Count; i++)
        {
            // The total includes the popup that is still fading, which is what ClickOutBtn
            // compares against 1.
            if (objList[i].gameObject.activeSelf)
            {
                cnt++;
            }
        }

        return cnt;
    }
}
