/*
 * Shows one rock slot in the mine popup and reports taps on it by index. Setting creates an
 * ItemKindSet child on its first call and reuses it after that, showing or hiding it according to
 * the item id.
 */
using UnityEngine;
using UnityEngine.UI;

public class RockCell : MonoBehaviour 
{
	public int mi_Index;

	public Image mi_Rock;
	public Text mt_ItemCount;
	ItemKindSetting m_ItemKindSetting;

	public void Click()
	{
		// While the item overlay is visible the tap is ignored, so a rock reaches ClickRock only
		// when it shows no item.
		if ( m_ItemKindSetting != null && m_ItemKindSetting.gameObject.activeSelf)
			return;

		UIManager.s_Instance.m_MinePopup.ClickRock (mi_Index);
	}

	public void IndexSetting(int index)
	{
		mi_Index = index;
	}

	public void Setting(int Vnum, int Count)
	{

		if (m_ItemKindSetting == null)
		{
			GameObject obj = BundleResources.Load ("Prefabs/UI/ItemKindSet") as GameObject;
			GameObject newobj = ((GameObject)Instantiate (obj, Vector3.zero, Quaternion.identity));
			newobj.transform.SetParent (transform);
			newobj.transform.localPosition = Vector3.zero;
			newobj.transform.localScale = Vector3.one * 0.77f;
			m_ItemKindSetting = newobj.GetComponent<ItemKindSetting> ();
		}

		// A positive id shows the item. The Hero and soul stone kinds blank the count text, and a
		// soul stone uses Count to pick its frame instead. Among non-positive ids only -2 is
		// shown; any other hides the overlay.
		if ( Vnum > 0 )
		{
			m_ItemKindSetting.gameObject.SetActive(true);
			m_ItemKindSetting.SetItem( Vnum, Count );

			switch( TYPE_COMMON.FindType(Vnum) )
			{
			case eItemKind.Point:
				break;
			case eItemKind.Equip:
				break;
			case eItemKind.Hero:
				m_ItemKindSetting.mt_ItemCount.text = string.Empty;
				break;
			case eItemKind.SoulStone:
				m_ItemKindSetting.mt_ItemCount.text = string.Empty;
				m_ItemKindSetting.mi_SoulStoneFrame.sprite = EpicTales.s_Instance.getSoulStoneFrame(Count);
				break;
			case eItemKind.HeroTeam:
				break;
			case eItemKind.Box:
				break;
			case eItemKind.Etc:
				break;
			}
		}
		else
		{	
			if(Vnum == -2) // 스킬스톤
			{
				m_ItemKindSetting.gameObject.SetActive(true);
				m_ItemKindSetting.SetItem( Vnum, Count );
			}
			else
				m_ItemKindSetting.gameObject.SetActive(false);
		}
	}

	public void SetItemActive(bool st)
	{
		// Before the first Setting call there is no overlay, so this call does nothing.
		if ( m_ItemKindSetting == null )
			return;

		m_ItemKindSetting.gameObject.SetActive (st);
	}

}
