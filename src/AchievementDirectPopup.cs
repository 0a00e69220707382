/*
 * Shows one achievement notice. It finds the achievement whose Vnum equals the given number and
 * fills in its icon and title. It then plays the fade animation and deactivates itself once the
 * animation state reaches End. ClickOutBtn starts the fade-out early only while the show phase is
 * running, no notice is queued and at most one popup is active.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using ProtoBuf;
using ProtoBuf.Meta;

public class AchievementDirectPopup : MonoBehaviour
{
    public Image iconImage;
    public LocalizedText titleText1;

    public FadeInOutAnimation anim;

    public void SettingPopup(int idx)
    {
        IntAchievementElementDic data = EpicTales.s_Instance.m_protoDataMgr.achievementElementDic;

        // 업적이 끝없이 추가될 수도 있어 key값이나 Count 값으로 정확한 idx값을 불러올 수 없음.
        System.Collections.Generic.List<int> keys = new System.Collections.Generic.List<int>(data.Keys);

        // This is a linear search by Vnum. If nothing matches, the icon and title keep whatever
        // the pooled popup showed last.
        for (int i = 0; i < data.Count; i++)
        {
            if (data[keys[i]].Vnum == idx)
            {
                iconImage.sprite = EpicTales.s_Instance.getMissionIcon(data[ keys[i]].IconType);
                titleText1.text = Translation.GetStr(data[keys[i]].MissionNameID);

                break;
            }
        }


        anim.animState = FadeInOutState_E.End;
        anim.Play();

        StartCoroutine(CoCheckHidePopup());
    }

    IEnumerator CoCheckHidePopup()
    {
        // The state is polled once per frame. If the object was deactivated elsewhere, such as by
        // the manager, the loop ends without calling HidePopup.
        while (anim.animState != FadeInOutState_E.End)
        {
            if (!gameObject.activeSelf)
                yield break;

            if (anim.animState == FadeInOutState_E.End)
                break;

            yield return null;
        }

        HidePopup();
    }

    public void ClickOutBtn()
    {
        if (anim.animState != FadeInOutState_E.ShowStart || EpicTales.s_Instance.achievementNoticeList.Count >= 1 || EpicTales.s_Instance.achievementManager.GetActiveObjCnt() > 1)
            return;

        anim.animState = FadeInOutState_E.OutStart;
    }

    public void HidePopup()
    {
        gameObject.SetActive( false );
    }
}
