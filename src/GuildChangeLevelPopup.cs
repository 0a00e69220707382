/*
 * Edits the minimum lord level for joining the player's guild. The popup starts with the current
 * value, checks the entered number, then sends a guild info update.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GuildChangeLevelPopup : UIPopup
{
    public InputField inputField;

    public void SettingPopup()
    {
        inputField.text = UIManager.s_Instance.m_AllianceMenu.myGuildRecv.JoinLevel.ToString();
    }

    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.GuildChangeLevelPopup);
    }

    public void ClickChangeBtn()
    {
        string str = inputField.text.Trim();

        // Accepts 1 to Const.c_iMaxLordLevel inclusive, so "0" or an empty field shows notice
        // 10129 with that range.
        if (string.IsNullOrEmpty(str) == true || Convert.ToInt32(str) < 1 || Convert.ToInt32(str) > Const.c_iMaxLordLevel)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10129) + string.Format(" (Lv.1 ~ Lv.{0})", Const.c_iMaxLordLevel));
            return;
        }

        if (NetworkMgr.IsConnected())
        {
            // Sends the current mark and auto-join setting back unchanged, so only the join level
            // changes, and the admin menu's delegate handles the reply.
            StartCoroutine(GuildMgr.s_Instance.updateGuildInfoOPR(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId,
                UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GMark,
                UIManager.s_Instance.m_AllianceMenu.myGuildRecv.AutoJoin,
                Convert.ToInt32(inputField.text),
                UIManager.s_Instance.m_AllianceMenu.adminMenu.updateGuildInfoOPRDelegate));
        }
    }
}
