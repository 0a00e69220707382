/*
 * Shows the arena ranking list and one floating detail panel for a chosen ranker. Show creates the
 * shared tooltip once. If the network is connected, it then clears the list and requests page 1,
 * and the callback sorts the rankers by ascending rank into the scroller. ShowDetailRankerInfo
 * toggles the panel for a row. Update keeps the panel beside that row every frame and closes it
 * once the row's cell shows a different record or the selection is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ArenaSystem;

public class RankingListPopup : UIPopup
{
    public ReuseableScroller scroller;
	public GameObject detailInfoToolTip;
	public List<ArenaEnemyCell> detailHeroList = new List<ArenaEnemyCell> ();
	private SubInfoTooltip toolTip;

	private  RectTransform showingTrans; 
	private bool active;
	/// <summary>
	/// Holds the record the panel shows, or null when the panel is closed. It is compared by
	/// reference with both the clicked record and the cell's current record.
	/// </summary>
	private Arena showingInfo = null;
	private ArenaRankerCell selectCell;

	private float lower;



	public void HidePopup()
	{
		
		UIManager.s_Instance.HidePopup (POPUPNAME_E.RankingListPopup);
		
	}

    public override void Show()
	{

		if (toolTip == null) {
			GameObject toolTipObj = (GameObject)EpicTales.s_Instance.ItemInfo;

			GameObject toolTipField = GameObject.Instantiate (toolTipObj, Vector3.zero, Quaternion.identity) as GameObject;
			toolTip = toolTipField.GetComponent<SubInfoTooltip> ();
			toolTip.transform.SetParent (this.transform);
			toolTip.transform.localScale = Vector3.one;
		}
		toolTip.InitTooltip ();

		if (NetworkMgr.IsConnected ())
		{
			scroller.Clear();
			base.Show ();
			base.StartCoroutine (ArenaMgr.s_Instance.getArenaRankerListOPR (1, GetArenaRankerList));
		}
	}

	public override void Hide (bool bToolTip = true)
	{
		detailInfoToolTip.SetActive (false);
		showingInfo = null;
		selectCell = null;
		active = false;
		base.Hide (true);
	}

    // ***** Network Callback -------------------------------------------------

	private void GetArenaRankerList(sbyte retCode, List<Arena> rankers)
	{
		if (EpicTales.s_Instance.ArenaErrorCheck (retCode))
		{
			rankers.Sort (compare);
			for (int i = 0; i < rankers.Count; i++) {
				scroller.Add (rankers[i]);
			}

			scroller.FocusIndex(0);
		}
	}

	/// <summary>
	/// Orders by ascending Rank. For example, ranks 3 and 7 return -1, so rank 3 is listed first,
	/// and equal ranks return 0.
	/// </summary>
	public int compare(Arena l, Arena r)
	{
		if (l.Rank > r.Rank)
		{
			return 1;
		}
		else if (l.Rank == r.Rank)
		{
			return 0;
		}
		return -1;
	}

	public void ShowDetailRankerInfo(ArenaSystem.Arena info, RectTransform cellPos, ArenaRankerCell cell)
	{
		if (info == null)
			throw new System.ArgumentNullException("info");

		showingTrans = cellPos;
		// Clicking the row that is already open closes the panel instead of reopening it.
		if (showingInfo == info) 
		{
			detailInfoToolTip.SetActive (false);
			active = false;
			showingInfo = null;
			selectCell = null;
			active = false;
		} 
		else 
		{ 
			detailInfoToolTip.SetActive (true);
			// Heroes map to the panel's slots by index, so the counts must match. On a mismatch it
			// logs and returns before the selection is stored.
			if (detailHeroList.Count != info.heroList.Count) {
				DBG.LogError ("arena heroes count isn't 5");
				return;
			}

			for (int i = 0; i < info.heroList.Count; i++) {
				detailHeroList [i].SettingEnemyInfo (info.heroList [i]);
			}
			selectCell = cell;
			showingInfo = info;
			active = true;
		} 
	}

	private void Update()
	{
		// The cell check catches scroller reuse: once the selected cell is rebound to another
		// ranker, the panel closes.
		if (active && selectCell != null && selectCell.CurrentVisibleInfo == showingInfo) 
		{
			// The offset is subtracted from the row's world y. For a row at y 10, rank 120 gives
			// 13, which puts the panel above the row, and rank 5 gives 9.4, which puts it below.
			if (showingInfo.Rank >= 99) 
			{
				lower = -3f;
			} 
			else 
			{
				lower = 0.6f;
			}
			float heigh = showingTrans.position.y - lower;
			Vector3 pos = detailInfoToolTip.transform.position;
			pos.y = heigh;

			detailInfoToolTip.transform.position = pos;

			

		}
		else
		{
			detailInfoToolTip.SetActive (false);
			showingInfo = null;
			selectCell = null;
			active = false;
		}
	}


}
