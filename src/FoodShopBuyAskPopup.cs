/*
 * Confirms a food item purchase: shows the item's icon, a formatted message and the Grade value as
 * the price. Buying hands the item id to FoodShopPopup.FoodItemBuy, which closes this popup on
 * success.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodShopBuyAskPopup : UnityEngine.MonoBehaviour
{
	public FoodShopPopup m_FoodShopPopup;

	public Image mi_Icon;
	public Text mt_Msg;
	public Text mt_Goods;

	private ItemElement m_ItemElement;	
		
	public void SettingPopup(ItemElement ie)
	{
		m_ItemElement = ie;

		mi_Icon.sprite = EpicTales.s_Instance.getItemIcon ( m_ItemElement.ItemIcon );
		mt_Msg.text = string.Format ( Translation.GetStr ( 512), Translation.GetStr(m_ItemElement.ItemNameID) , m_ItemElement.Quality);
		mt_Goods.text =  m_ItemElement.Grade.ToString();
		
	}

	public void ClickCancel()
	{
		gameObject.SetActive ( false);
	}

	public void ClickBuy()
	{
		m_FoodShopPopup.FoodItemBuy ( m_ItemElement.ItemId );
	}

}
