/*
 * Shows one day of the monthly attendance reward grid and claims that day's reward from the server
 * when tapped. SettingItem draws the tick, the today highlight, the day number and the reward from
 * a DayrewardItemInfo. ClickGetRewradItem lets only the current, unclaimed day through.
 * CoGetRewardItem sends the claim, updates the inventory and the claimed flag, and replaces the
 * attendance popup with a reward popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using Locus.NetMessage;

public class DayRewardItem : MonoBehaviour
{
    public Image checkIcon;
    public SummonResultItem rewardItem;

    public Image iconBG;
    public Image iconUpperBG;

    public Text numText;

    DayrewardItemInfo myInfo;

    public void SettingItem(DayrewardItemInfo info)
    {
        myInfo = info;

        checkIcon.gameObject.SetActive(info.bGetCheck);

        iconBG.sprite = info.bCurrentCheck ? UIManager.s_Instance.m_DayRewardPopup.enableBG : UIManager.s_Instance.m_DayRewardPopup.disableBG;
        iconUpperBG.sprite = info.bCurrentCheck ? UIManager.s_Instance.m_DayRewardPopup.enableUpperBG : UIManager.s_Instance.m_DayRewardPopup.disableUpperBG;
        numText.text = info.num.ToString();

        // Wrapped as a SvrRewardItem because SummonResultItem.ItemSetting takes that type.
        SvrRewardItem svrItem = new SvrRewardItem();
        svrItem.Vnum = myInfo.rewardItem.ItemId;
        svrItem.Cnt = info.rewardItem.ItemCnt;

        rewardItem.ItemSetting(svrItem);
    }

    public void ClickGetRewradItem()
    {
        // num is 1-based and m_AttendCount is 0-based. With m_AttendCount = 4, only the item with
        // num 5 passes, and only while m_AttendReward is false. This first check also rejects days
        // beyond this month's reward list.
        if (myInfo.num - 1 >= EpicTales.s_Instance.m_protoDataMgr.attendRewardElementDic[EpicTales.s_Instance.m_AttendMonth].attendRewardDataList.Count)
            return;

        if (myInfo.num - 1 != EpicTales.s_Instance.m_AttendCount)
            return;

        if (myInfo.num - 1 == EpicTales.s_Instance.m_AttendCount && EpicTales.s_Instance.m_AttendReward == true)
            return;

        if (NetworkMgr.IsConnected())
            StartCoroutine(CoGetRewardItem());
    }

    IEnumerator CoGetRewardItem()
    {
        // The server receives m_AttendCount, not num; the guards above ensure the two agree as num
        // - 1.
        var response = NetworkMgr.GameServer.SendOPREncrypted<SvrRewardItem, bool>("sendAttendReward"
                                                                                        , EpicTales.s_Instance.m_AttendCount);

        yield return response.WaitUntilDoneWithLoadingBar();

        if (response.IsSucceeded)
        {
            //  패킷 결과에 따른 갱신.
            EpicTales.s_Instance.AddRewardItemToInven(response.Result1, false);
            // Result2 replaces the claimed flag, which the guard in ClickGetRewradItem reads on
            // the next tap.
            EpicTales.s_Instance.m_AttendReward = response.Result2;
            // 출석 보상 유무를 판단
            EpicTales.s_Instance.m_InfoNotifyData.setNotify();
            // 메인 메뉴 출석 보상 알림표시
            MainMenuBtnManager.sInstance.RefreshDayRewardNoti();

            // 보상 획득 팝업 출력
            // 서버에서 넘어오는 정보는 아이템 하나이지만 방어적으로 리스트로 만든다.
            var rewardList = new System.Collections.Generic.List<SvrRewardItem>();
            rewardList.Add(response.Result1);

            UIManager.s_Instance.m_DayRewardPopup.bNoti = false;
            UIManager.s_Instance.m_DayRewardPopup.HidePopup();

            UIManager.s_Instance.ShowPopup(POPUPNAME_E.AchievementRewardPopup, false);
            UIManager.s_Instance.m_AchievementRewardPopup.SettingPopup(rewardList, false);
        }
        else
        {
            // Return codes 69, 3 and 17 each get their own notice text. Any other failure goes to
            // NetworkMgr.ProcessError and is logged.
            if (response.ReturnCode == 69)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4175));
            }
            else if (response.ReturnCode == 3)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10168));
            }
            else if (response.ReturnCode == 17)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10202));
            }
            else
            {
                NetworkMgr.Instance.ProcessError(response);
                DBG.Log(response.ReturnCode);
            }
        }
    }
}
