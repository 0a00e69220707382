/*
 * Renders one guild member row: level, name, portrait and last-connection text. A kick button
 * appears only when the guild's leader views another member of that leader's own guild.
 */
using UnityEngine;
using UnityEngine.UI;
using GuildSystem;
public class AllianceInfoPeopleCell : MonoBehaviour
{
    private AllianceInfoPeopleCellInfo myUserInfo;

    public Image charImage;
    public LocalizedText levelText;
    public LocalizedText peopleNameText;
    public LocalizedText connectTimeText;
    public GameObject kickBtn;
    public void OnVisible(AllianceInfoPeopleCellInfo info)
    {
        myUserInfo = info;
        SettingCell();
    }

    private void SettingCell()
    {
        levelText.text = string.Format("Lv.{0}", myUserInfo.userInfo.LordLevel);
        peopleNameText.text = myUserInfo.userInfo.PlayerName;
        // A non-positive LordIcon is replaced by 2001 on userInfo before the heroElementDic
        // lookup, so the lookup always uses a positive key.
        if(myUserInfo.userInfo.LordIcon <= 0)
            myUserInfo.userInfo.LordIcon = 2001;
        charImage.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myUserInfo.userInfo.LordIcon].heroIcon);

        // Connection time is hidden for lists built from the join popup (bJoin true) and for the
        // player's own row.
        if (myUserInfo.bJoin || myUserInfo.userInfo.Id == EpicTales.s_Instance.m_Id)//가입버튼으로 인한 리스트 호출
        {
            connectTimeText.gameObject.SetActive(false);
        }
        else//길드정보에서 리스트
        {
            connectTimeText.gameObject.SetActive(true);
            connectTimeText.text = EpicTales.s_Instance.GetConnectedTime(GuildMgr.s_Instance.GetPassedTime(myUserInfo.userInfo.ConTime));
        }

        SetKickBtn();
    }

    private void SetKickBtn()
    {
        // All four must hold: the row is in the player's guild, the guild is loaded, the player is
        // its master, and the row is not the player.
        if(myUserInfo.userInfo.GId == EpicTales.s_Instance.myGuildId && UIManager.s_Instance.m_AllianceMenu.myGuildRecv != null && UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MasterId == EpicTales.s_Instance.m_Id && myUserInfo.userInfo.Id != EpicTales.s_Instance.m_Id)
        {
            kickBtn.SetActive(true);
        }
        else
        {
            kickBtn.SetActive(false);
        }
    }

    public void ClickKickBtn()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.GuildKickPopup);
        UIManager.s_Instance.m_GuildKickPopup.SettingPopup(myUserInfo.userInfo);
    }
}
