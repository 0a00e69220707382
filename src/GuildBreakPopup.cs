/*
 * Asks the server to delete the player's current guild. After a successful reply it tells the
 * alliance menu the player has left, then closes the popup.
 */
using UnityEngine;
using GuildSystem;

public class GuildBreakPopup : UIPopup
{
    public void SettingPopup()
    {

    }

    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.GuildBreakPopup);
    }

    public void ClickBreakAllianceBtn()
    {
        if (NetworkMgr.IsConnected())
        {
            StartCoroutine(GuildMgr.s_Instance.deleteGuildOPR(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId, deleteGuildOPRDelegate));
        }
    }

    public void deleteGuildOPRDelegate(sbyte returnCode)
    {
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode))
        {
            DBG.Log("[deleteGuildOPR] Success! ");
            UIManager.s_Instance.m_AllianceMenu.WithdrawalAlliance();
        }
        else
        {
            DBG.Log("[deleteGuildOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
        }

        // Closes whether or not the deletion succeeded, and failures are only logged.
        HidePopup();
    }
}
