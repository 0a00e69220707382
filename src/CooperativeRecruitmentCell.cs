/*
 * Fills one row of the recruitment lists. OnVisible copies the request from a
 * CooperativeRecruitmentCellInfo, shows the level, name, hero icon and time since the player last
 * connected, and picks which buttons appear. The button handlers pass the row's fId to
 * RecruitmentMenu, reached through UIManager.s_Instance.m_CooperativeMenu.recruitmentMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class CooperativeRecruitmentCell : MonoBehaviour
{
    public Image charImage;

    public LocalizedText levelText;
    public LocalizedText nameText;
    public LocalizedText connectTimeText;

    public ButtonSound deleteBtn;
    public ButtonSound acceptBtn;
    public ButtonSound addFriendBtn;

    [HideInInspector]
    public FriendSystem.ReqFriend reqFriend;

    public void OnVisible(CooperativeRecruitmentCellInfo info)
    {
        reqFriend = (FriendSystem.ReqFriend)info.reqFriend;

        levelText.text  = string.Format("Lv.{0}", reqFriend.level);
        nameText.text   = reqFriend.fName;

        // An icon id of zero or less is replaced by 2001 before the heroElementDic lookup, so the
        // lookup never uses a non-positive key.
        if(reqFriend.LordIcon <= 0)
        {
            reqFriend.LordIcon = 2001;
        }

        charImage.sprite    = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[reqFriend.LordIcon].heroIcon);

        // Recommended rows show only the add-friend button. Received requests show delete and
        // accept.
        if(info.bRecomCell == true)
        {
            deleteBtn.gameObject.SetActive(false);
            acceptBtn.gameObject.SetActive(false);
            addFriendBtn.gameObject.SetActive(true);   
        }
        else
        {
            addFriendBtn.gameObject.SetActive(false);
            deleteBtn.gameObject.SetActive(true);
            acceptBtn.gameObject.SetActive(true);
        }

        SetConnectedTime();
    }

    public void ClickAccept()
    {
        UIManager.s_Instance.m_CooperativeMenu.recruitmentMenu.SendAccept(reqFriend.fId);
    }

    public void ClickReject()
    {
        UIManager.s_Instance.m_CooperativeMenu.recruitmentMenu.SendReject(reqFriend.fId);
    }

    public void ClickRequest()
    {
        UIManager.s_Instance.m_CooperativeMenu.recruitmentMenu.SendRequest(reqFriend.fId);
    }

    public void ClickTest()
    {
        UIManager.s_Instance.m_CooperativeMenu.recruitmentMenu.SendTestRequest(reqFriend.fId);
    }

    private void SetConnectedTime()
    {
        // The time passed since conTime is computed by FriendMgr, and EpicTales formats it as
        // text.
        connectTimeText.text    = EpicTales.s_Instance.GetConnectedTime(FriendMgr.s_Instance.GetPassedTime(reqFriend.conTime));
    }
}
