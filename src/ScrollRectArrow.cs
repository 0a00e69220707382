using UnityEngine;

/// <summary>
/// The arrows beside a horizontal list: they show only while the list holds more cells than the
/// view fits, the left one once the list has moved from its start and the right one until its end
/// is in view.
/// </summary>
public class ScrollRectArrow : MonoBehaviour
{
	public RectTransform mt_View;
	public RectTransform mt_Content;
	public GameObject mg_LeftArrow;
	public GameObject mg_RightArrow;
	public int mi_ShowCellCount = 1;

	int mi_CellAllCount;

	public void SetCellAllCount(int count)
	{
		mi_CellAllCount = count;
		Update();
	}

	void Update()
	{
		bool bScroll = mi_CellAllCount > mi_ShowCellCount;
		float offset = -mt_Content.anchoredPosition.x;

		mg_LeftArrow.SetActive(bScroll && offset > 0f);
		mg_RightArrow.SetActive(bScroll && offset + mt_View.rect.width < mt_Content.rect.width);
	}
}
