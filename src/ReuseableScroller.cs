using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A scrolling list that keeps one info per row but only as many cells as the view can show. The
/// component sits on the view, the cells are made from mg_CellPrefab under mt_Content, and a cell
/// is handed the info of the row it stands for through the OnVisible message, so each cell class
/// declares OnVisible for its own info type. Add, Remove and Clear only change the list; the cells
/// follow on the next LateUpdate, or at once with ForceUpdate, RefreshAll or FocusIndex.
/// </summary>
public class ReuseableScroller : MonoBehaviour
{
	public GameObject mg_CellPrefab;
	public RectTransform mt_Content;
	public Vector2 mv2_CellSize = new Vector2(100f, 100f);
	public Vector2 mv2_Spacing = Vector2.zero;
	/// <summary>
	/// Cells side by side across the scroll direction.
	/// </summary>
	public int mi_LineCellCount = 1;
	public bool mb_Horizontal = false;

	List<object> mlst_Info = new List<object>();
	List<GameObject> mlst_Cell = new List<GameObject>();
	List<int> mlst_CellIndex = new List<int>();

	bool mb_Changed = false;
	float mf_LastOffset = 0f;

	public int Count
	{
		get { return mlst_Info.Count; }
	}

	public object this[int index]
	{
		get { return mlst_Info[index]; }
	}

	public void Add(object info)
	{
		mlst_Info.Add(info);
		mb_Changed = true;
	}

	public void Remove(object info)
	{
		mlst_Info.Remove(info);
		mb_Changed = true;
	}

	public void RemoveAt(int index)
	{
		mlst_Info.RemoveAt(index);
		mb_Changed = true;
	}

	public void Clear()
	{
		mlst_Info.Clear();
		mb_Changed = true;
	}

	/// <summary>
	/// Lays the list out now and hands every shown cell its info again.
	/// </summary>
	public void ForceUpdate()
	{
		UpdateContentSize();
		UpdateCells(true);
	}

	public void RefreshAll()
	{
		ForceUpdate();
	}

	/// <summary>
	/// Hands the row its info again if a cell shows it.
	/// </summary>
	public void RefreshIndex(int index)
	{
		for (int i = 0; i < mlst_Cell.Count; i++)
		{
			if (mlst_CellIndex[i] == index)
			{
				mlst_Cell[i].SendMessage("OnVisible", mlst_Info[index], SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Scrolls so the line of index comes first in the view, as far as the list reaches.
	/// </summary>
	public void FocusIndex(int index)
	{
		UpdateContentSize();

		float offset = (index / mi_LineCellCount) * LineStep();
		offset = Mathf.Clamp(offset, 0f, Mathf.Max(0f, ContentLength() - ViewLength()));
		SetOffset(offset);

		UpdateCells(true);
	}

	void LateUpdate()
	{
		if (mb_Changed || GetOffset() != mf_LastOffset)
		{
			UpdateContentSize();
			UpdateCells(mb_Changed);
		}
	}

	void UpdateCells(bool bRefresh)
	{
		mb_Changed = false;
		mf_LastOffset = GetOffset();

		int first = Mathf.Max(0, Mathf.FloorToInt(mf_LastOffset / LineStep())) * mi_LineCellCount;
		int need = (Mathf.CeilToInt(ViewLength() / LineStep()) + 1) * mi_LineCellCount;

		while (mlst_Cell.Count < need && mlst_Cell.Count < mlst_Info.Count)
		{
			GameObject cell = (GameObject)Instantiate(mg_CellPrefab);
			cell.transform.SetParent(mt_Content, false);
			RectTransform rect = cell.GetComponent<RectTransform>();
			rect.anchorMin = new Vector2(0f, 1f);
			rect.anchorMax = new Vector2(0f, 1f);
			rect.pivot = new Vector2(0f, 1f);
			mlst_Cell.Add(cell);
			mlst_CellIndex.Add(-1);
		}

		for (int i = 0; i < mlst_Cell.Count; i++)
		{
			int index = first + i;
			if (index >= mlst_Info.Count)
			{
				mlst_CellIndex[i] = -1;
				mlst_Cell[i].SetActive(false);
				continue;
			}

			mlst_Cell[i].SetActive(true);

			int line = index / mi_LineCellCount;
			int column = index % mi_LineCellCount;
			if (mb_Horizontal)
				mlst_Cell[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(line * (mv2_CellSize.x + mv2_Spacing.x), -column * (mv2_CellSize.y + mv2_Spacing.y));
			else
				mlst_Cell[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(column * (mv2_CellSize.x + mv2_Spacing.x), -line * (mv2_CellSize.y + mv2_Spacing.y));

			if (bRefresh || mlst_CellIndex[i] != index)
			{
				mlst_CellIndex[i] = index;
				mlst_Cell[i].SendMessage("OnVisible", mlst_Info[index], SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void UpdateContentSize()
	{
		if (mb_Horizontal)
			mt_Content.sizeDelta = new Vector2(ContentLength(), mt_Content.sizeDelta.y);
		else
			mt_Content.sizeDelta = new Vector2(mt_Content.sizeDelta.x, ContentLength());
	}

	float LineStep()
	{
		return mb_Horizontal ? mv2_CellSize.x + mv2_Spacing.x : mv2_CellSize.y + mv2_Spacing.y;
	}

	float ContentLength()
	{
		int lines = (mlst_Info.Count + mi_LineCellCount - 1) / mi_LineCellCount;
		return Mathf.Max(0f, lines * LineStep() - (mb_Horizontal ? mv2_Spacing.x : mv2_Spacing.y));
	}

	float ViewLength()
	{
		Rect view = ((RectTransform)transform).rect;
		return mb_Horizontal ? view.width : view.height;
	}

	/// <summary>
	/// How far the list has scrolled from its start: content moves up for a vertical list and left
	/// for a horizontal one.
	/// </summary>
	float GetOffset()
	{
		return mb_Horizontal ? -mt_Content.anchoredPosition.x : mt_Content.anchoredPosition.y;
	}

	void SetOffset(float offset)
	{
		if (mb_Horizontal)
			mt_Content.anchoredPosition = new Vector2(-offset, mt_Content.anchoredPosition.y);
		else
			mt_Content.anchoredPosition = new Vector2(mt_Content.anchoredPosition.x, offset);
	}
}
