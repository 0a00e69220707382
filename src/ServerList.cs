/*
 * Fills a reusable scroller with one cell per entry in the root singleton's server list and shows
 * the current server's name and status texts. Each cell carries only its list index; picking a
 * cell records that index and asks the select manager to close the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Locus.NetMessage;

public class ServerCellInfo
{
	public int index;
}

public class ServerList : MonoBehaviour 
{
	public Text mt_NowServerName;
	public Text mt_ServerOtherText;
	public Transform mt_ServerGrid;

	public ReuseableScroller serverScroller;
	public int mi_NowServerIndex;
	int mi_MaxServerCount = 0;
	
	GameObject mg_ServerListCellPrefab;
	
	/// <summary>
	/// Stores the current index and the server count, then builds the cells in a coroutine that is
	/// started by name.
	/// </summary>
	public void SettingServerList(int index, ProtoServerList psl)
	{
		mt_NowServerName.text = psl.ServerName + " " + Translation.GetStr(10247) + ServerSelectManager.sInstance.StateText[(int)psl.Status1];
		mt_ServerOtherText.text = ServerSelectManager.sInstance.OtherStateText[(int)psl.Status2];
		
		mi_NowServerIndex = index;
		mi_MaxServerCount = RootSingleTone.s_Instance.ServerList.Count;

		StartCoroutine("CreateServerList");
	}
	
	/// <summary>
	/// Clears the scroller and adds cells 0 to Count-1, moving focus to the current index when it
	/// is reached; an index outside that range leaves focus at 0.
	/// </summary>
	IEnumerator CreateServerList()
	{
		serverScroller.Clear();
		serverScroller.FocusIndex(0);

		for(int i = 0 ; i < RootSingleTone.s_Instance.ServerList.Count ; i ++)
		{
			ServerCellInfo info = new ServerCellInfo();
			info.index = i;
			serverScroller.Add(info);
			if(i == mi_NowServerIndex)
			{
				serverScroller.FocusIndex(i);
			}
		}
		yield return null;
	}
	
	public void SelectServerCell(int index)
	{
		mi_NowServerIndex = index;
		ServerSelectManager.sInstance.CloseServerList();
	}
	
	public void CloseServerList()
	{
		ServerSelectManager.sInstance.CloseServerList();
	}
}
