/*
 * Draws one row of the food shop list from a FoodShopCellInfo and opens the buy confirmation for
 * its item. The row shows the owned count, with 0 when the item is missing from the inventory. It
 * shows a lock overlay when the item's Affiliation level is above the lord level. FoodShopCellInfo
 * carries the index, item and owning popup for each row.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodShopCell : UnityEngine.MonoBehaviour
{
	public Image mi_Icon;
	public Text mt_Name;
	public Text mt_Count;
	public Text mt_Level;
	public Text mt_GemCount;
	public GameObject mg_Lock; 
	
	private ItemElement m_ItemElement;
	private FoodShopPopup m_FoodShopPopup;

	public void OnVisible(FoodShopCellInfo info)
	{
		m_FoodShopPopup = info.m_FoodShopPopup;
		m_ItemElement = info.m_ItemElement;
		
		mi_Icon.sprite = EpicTales.s_Instance.getItemIcon(m_ItemElement.ItemIcon);
		mt_Name.text =  Translation.GetStr (m_ItemElement.ItemNameID );
		// Appends the Quality value through a translated format, after a space.
		mt_Name.text +=  string.Format ( " " + Translation.GetStr ( 259 ), m_ItemElement.Quality );

		if ( ! EpicTales.s_Instance.itemInven.ContainsKey ( m_ItemElement.ItemId ) )
		{
			mt_Count.text = string.Format("x{0}", 0);
		}
		else
		{
			mt_Count.text = string.Format("x{0}", EpicTales.s_Instance.itemInven[m_ItemElement.ItemId].Count);
		}

        mt_Level.text = string.Format("Lv.{0}", m_ItemElement.Affiliation);
		// Grade is shown as the gem price; "n0" adds group separators, so 12000 shows as "12,000".
		mt_GemCount.text = m_ItemElement.Grade.ToString("n0");

		if ( m_ItemElement.Affiliation > EpicTales.s_Instance.m_iLordLevel )
		{
			mg_Lock.SetActive ( true);
		}
		else
		{
			mg_Lock.SetActive ( false);
		}
	}

	public void ClickBuy()
	{
		// Activates the confirmation popup before filling it with this row's item.
		m_FoodShopPopup.m_FoodShopBuyAskPopup.gameObject.SetActive ( true);
		m_FoodShopPopup.m_FoodShopBuyAskPopup.SettingPopup ( m_ItemElement);	
	}
}

public class FoodShopCellInfo
{
	public int mi_Index;
	public ItemElement m_ItemElement;
	public FoodShopPopup m_FoodShopPopup;
}
