/*
 * Fills in one row of the server list from RootSingleTone.s_Instance.ServerList at the row's
 * index, showing the name, state label and colors, plus a highlight when this row is the current
 * selection. Each time OnVisible hands over a new info, the row stores it and rebuilds.
 * ClickServer passes the index and the states worked out in Setting to ServerSelectManager.
 */
using UnityEngine;
using UnityEngine.UI;
using Locus.NetMessage;

public class ServerCell : MonoBehaviour
{
	public Image mi_BG;
	public Image mi_SelectBG;
	public LocalizedText mt_ServerText;
	public LocalizedText mt_ServerStateText;

	/// <summary>
	/// Holds the states computed in Setting, so ClickServer sends what the row is showing,
	/// including the forced Check state.
	/// </summary>
	private ServerState_E m_ServerState;
	private ServerOtherState_E m_ServerOtherState;

	private ServerCellInfo myInfo;

	/// <summary>
	/// The row may be handed a new info whenever it becomes visible, so every displayed value is
	/// recomputed from the index.
	/// </summary>
	public void OnVisible(ServerCellInfo info)
	{
		myInfo = info;

		Setting();
	}

	public void Setting()
	{
		m_ServerState = RootSingleTone.s_Instance.ServerList[myInfo.index].Status1;

        // 점검 타입이 0이 아니면 다 점검 상태로
        if (RootSingleTone.s_Instance.ServerList[myInfo.index].MaintenanceType != 0)
        {
            // Any non-zero maintenance type overrides the reported status, so the row shows and
            // sends Check.
            m_ServerState = ServerState_E.Check;
        }

        m_ServerOtherState = RootSingleTone.s_Instance.ServerList[myInfo.index].Status2;

		// OtherStateText is indexed by the enum's int value. An empty string there means the
		// server gets no tag in front of its name.
		if (ServerSelectManager.sInstance.OtherStateText[(int)m_ServerOtherState] != string.Empty)
		{
			// The tag and the name are colored through rich-text tags, and the text's own color is
			// left unchanged.
			mt_ServerText.text = string.Format("<color=#00FFFC>{0}</color><color=white> {1}</color>", ServerSelectManager.sInstance.OtherStateText[(int)m_ServerOtherState], RootSingleTone.s_Instance.ServerList[myInfo.index].ServerName);
		}
		else
		{
			mt_ServerText.text = RootSingleTone.s_Instance.ServerList[myInfo.index].ServerName;
            mt_ServerText.color = Color.white;
        }

		mt_ServerStateText.text = ServerSelectManager.sInstance.StateText[(int)m_ServerState];

		// A state not listed here keeps whatever color the label already had, possibly from an
		// earlier server shown in this row.
		switch(m_ServerState)
		{
			case ServerState_E.Check:
			case ServerState_E.Max:
				mt_ServerStateText.color = Color.red;
				break;
			case ServerState_E.Busy:
				mt_ServerStateText.color = new Color(1f, 0.42f, 0f);
				break;
			case ServerState_E.Cool:
				mt_ServerStateText.color = new Color(0.65f, 1f, 0f);
				break;
			case ServerState_E.Normal:
				mt_ServerStateText.color = Color.white;
				break;
		}

		SelectCheck();

		// A server at Max cannot be clicked. Every other state, Check included, leaves the button
		// enabled.
		if(m_ServerState == ServerState_E.Max)
			GetComponent<Button>().enabled = false;
		else
			GetComponent<Button>().enabled = true;
	}

	public void SelectCheck()
	{
		// mi_NowServerIndex is the selected index; SelectCheck can be called on its own to refresh
		// the highlight when the selection changes.
		if(myInfo.index == ServerSelectManager.sInstance.m_ServerList.mi_NowServerIndex)
		{
			mi_SelectBG.gameObject.SetActive(true);
		}
		else
			mi_SelectBG.gameObject.SetActive(false);
	}

	public void ClickServer()
	{
        ServerSelectManager.sInstance.SelectServer(myInfo.index, m_ServerState, m_ServerOtherState);
    }
}
