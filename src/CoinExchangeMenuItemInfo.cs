/*
 * Fills one row of the coin exchange list from a CoinExchangeData entry and handles its purchase
 * click. SettingItem first lets the shared reward setup fill the icon, frame, stars and name. It
 * then adjusts the name by item kind and shows the cost and sold-out state. ClickItemCell compares
 * the coin balance of the selected coin tab with this row's cost, found through myIdx. If the
 * balance is short it shows a notice; otherwise it records myIdx on the menu and opens the result
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinExchangeMenuItemInfo : MonoBehaviour
{
    public LocalizedText	itemName;
	public Image			itemFrame;
	public Image			itemIcon;
	public Image		    coinImage;
	public Image		    starImage;
	public Image		    mi_Amulet;
	public Image		    redIcon;
	[HideInInspector]
	public int myIdx;
	public LocalizedText	needCoinText;
	public RectTransform 	soldOutTrans;
	public ButtonSound 		buyBtn;
	
	//==========================================================================================
	// Item Cell Info Setting
	//==========================================================================================
	public void SettingItem(int coinType, CoinExchangeData ced)
	{
		// Runs before the switch below because several cases read and build on the name text this
		// call leaves in itemName.
		EpicTales.s_Instance.SetRewardSetting(itemIcon, itemFrame, null, starImage, itemName, ced.Vnum, ced.Cnt, mi_Amulet);


		//--------------------------------------------------
		// 아이템 타입에 따른 이름 설정 
		//--------------------------------------------------
		eItemKind itemType = TYPE_COMMON.FindType( ced.Vnum );
		// Hero and SoulStone replace the name with the translated prototype name. Avatar and Item
		// put the translated name in front of the text already set, so a name "X" with translated
		// name "Y" becomes "YX". Currency kinds and unlisted kinds keep the text unchanged. A Vnum
		// missing from the looked-up dictionary throws KeyNotFoundException.
		switch ( itemType )
		{
			case eItemKind.Hero:
			{
				itemName.text = string.Format("{0}", Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[ced.Vnum].heroNameID));

			}
				break;

			case eItemKind.Avatar:
			{
				itemName.text = string.Format("{0}{1}", Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[ced.Vnum].heroNameID), itemName.text);
			}
				break;
				
			case eItemKind.SoulStone:
			{
				itemName.text = string.Format("{0}", Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic[ced.Vnum].SoulStoneNameID));
			}
				break;
			
			case eItemKind.Item:
			{
				itemName.text = string.Format("{0}{1}"	, Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.itemElementDic[ced.Vnum].ItemNameID), itemName.text);
			}
				break;
				
			case eItemKind.Gold:
			case eItemKind.Gem:
			case eItemKind.Shoes:
			case eItemKind.LordExp:
			case eItemKind.SkillGem:
			case eItemKind.Coin1:
			case eItemKind.Coin2:
			case eItemKind.Coin3:
			case eItemKind.Coin4:
			case eItemKind.Coin5:
			{
				itemName.text = string.Format("{0}"	, itemName.text);
			}
				break;
				
			default:
				break;
		}

		itemName.gameObject.SetActive(true);


		//--------------------------------------------------
		// 교환 데이터 설정
		//--------------------------------------------------
		coinImage.sprite = UIManager.s_Instance.m_CoinExchangeMenu.btnCoinImageList[coinType].sprite;
		// "n0" formats with group separators and no decimals; for example, 12000 becomes "12,000"
		// under an English culture.
		needCoinText.text = ced.Coin.ToString("n0");
		// Here ced.Reward true means sold out: the overlay is shown and the buy button is
		// disabled.
		SoldOutTransOnOff(ced.Reward);

		//--------------------------------------------------
		// Hero Unlock Setting
		//--------------------------------------------------
		if (redIcon)
		{
			redIcon.gameObject.SetActive(EpicTales.s_Instance.CheckItemNeedHero(ced.Vnum));
		}
	}
	
	//==========================================================================================
	// Sold Out 화면 보여 줄지 설정
	//==========================================================================================
	public void SoldOutTransOnOff(bool bFlag)
	{
		// Overlay visibility and button enablement are always opposite: bFlag true gives a visible
		// overlay and a disabled buyBtn component.
		soldOutTrans.gameObject.SetActive( bFlag );

		if ( bFlag )
		{
			buyBtn.enabled = false;
		}
		else
		{
			buyBtn.enabled = true;
		}
	}
	
	//==========================================================================================
	// 아이템 셀 클릭시 "CoinExchange 결과 창" 보여주기
	//==========================================================================================
	public void ClickItemCell()
	{
		int ItemKindCnt = UIManager.s_Instance.m_CoinExchangeMenu.currentBtnNum;


		//==========================================================================================
		// 코인보유량 체크
		//==========================================================================================
		int coinLeft = EpicTales.s_Instance.coinExchangeDic[ItemKindCnt+1].ExchangeCoin - EpicTales.s_Instance.coinExchangeDic[ItemKindCnt+1].exchangeDataList[myIdx].Coin ;
		if ( coinLeft < 0 )
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4005));
			return;
		}

		
		// The selected index is stored on the menu before the result popup is shown and set up.
		UIManager.s_Instance.m_CoinExchangeMenu.currentItemIdx = myIdx;
		UIManager.s_Instance.ShowPopup(POPUPNAME_E.CoinExchangeResultPopup, false);
		UIManager.s_Instance.m_CoinExchangeResultPopup.SettingPopup();
	}
}
