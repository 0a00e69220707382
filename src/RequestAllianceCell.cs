/*
 * Scroller cell for a guild the player has applied to. OnVisible stores the info and shows the
 * guild mark, name and leader name. The cancel action asks the server to withdraw the application
 * and reloads the player's pending-application list on success.
 */
using UnityEngine;
using UnityEngine.UI;
using GuildSystem;

public class RequestAllianceCell : MonoBehaviour
{
    public Image markImage;
    public LocalizedText allianceNameText;
    public LocalizedText masterNameText;

    AllianceCellInfo		myInfo;

    public void OnVisible(AllianceCellInfo info)
    {
        myInfo = info;

        SettingCell();
    }

    void SettingCell()
    {
        markImage.sprite = EpicTales.s_Instance.getGuildMarkIcon(myInfo.guild.GMark);
        allianceNameText.text = myInfo.guild.GName;
        masterNameText.text = myInfo.guild.MasterName;
    }

    public void DeleteRequestAllainceCell()
    {
        // Offline, the click does nothing.
        if (NetworkMgr.IsConnected() == true)
            StartCoroutine(GuildMgr.s_Instance.cancelJoinGuildOPR(myInfo.guild.GId, cancelJoinGuildOPRDelegate));
    }

	/// <summary>
	/// A failure only logs, and the list is not reloaded.
	/// </summary>
	void cancelJoinGuildOPRDelegate(sbyte returnCode, int gId)
	{
		if(EpicTales.s_Instance.GuildErrorCheck(returnCode) == true)
		{
			//정상 응답
			UIManager.s_Instance.m_AllianceMenu.allianceListMenu.GetMyRequestGuildList();

			DBG.Log("[cancelJoinGuildOPR] Success! ");

		}
		else
		{
			//에러
			DBG.Log("[cancelJoinGuildOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
		}
	}
}
