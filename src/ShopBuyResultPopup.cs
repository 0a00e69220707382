/*
 * Fills in a shop purchase popup's item card and routes its buy button.
 * OtherResultItem.ItemSetting first resets its widgets to a default layout. It then loads icons
 * through BundleResources, fills localized text from Translation.GetStr, and reads counters,
 * timers and tier tables on the global s_Instance. ShopBuyResultPopup drives two cards:
 * ConfirmPopup stores the type, box id and slot and fills confirmMgr in confirm mode, BuyClick
 * passes those stored values to whichever shop menu is active, and SettingPopup shows the result
 * card through OtherResultItemMgr, which calls ItemSetting in non-confirm mode. ConfirmPopup must
 * run first because the other two read the state it sets.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// A card view whose widgets are wired in the inspector. The same instance is reconfigured by every
/// ItemSetting call, so its only state between calls is whatever the widgets were last set to.
/// </summary>
public class OtherResultItem : MonoBehaviour
{
	public Image Icon;
	public Image PriceIcon;
	
	public Text Title1;
	/// <summary>
	/// Title2 receives the literal price string for most slots, or a tier cost for Gold and Shoes
	/// slot 0, and is hidden whenever a slot shows Desc or the seed layout instead.
	/// </summary>
	public Text Title2;
	public Text SeedTitle;    
	
	public Text Desc;
	public Text PriceDesc;
	public Text buyBtn;

	/// <summary>
	/// After the reset, summonFrame is on and the other two frames are off. Only Summon slot 1,
	/// which turns specialFrame on, and Package, which turns seedFrame on, change that.
	/// </summary>
	public GameObject summonFrame;
	public GameObject specialFrame;
	public GameObject seedFrame;
	/// <summary>
	/// Filled by Summon slot 1 from m_ShopMainHero, so it needs one slot for each hero index that
	/// loop visits.
	/// </summary>
	public Image[] HeroIcon;
	public Image HeroStar;
	public Image SeedHeroIcon;

	public GameObject addDescObj;
	public Text addDesc;

	/// <summary>
	/// itemObj and trophyObj are swapped: the reset shows itemObj, and only Trophy confirm mode
	/// hides it and shows trophyObj with the three trophy texts below.
	/// </summary>
	public GameObject itemObj;
	public GameObject trophyObj;
	public Text trophyTitleText;
	public Text trophySubTitleText;
	public Text trophyPriceText;



	/// <summary>
	/// Configures the card for one shop slot. bConfirm only changes the outcome for Gold slot 0,
	/// Shoes slot 0 and the Trophy slots; all other branches ignore it. A type and idx pair with no
	/// branch keeps the reset layout plus whatever sprite and texts the previous call left.
	/// </summary>
	public void ItemSetting(ShopType shopType, byte idx, bool bConfirm = false)
	{
		// The reset block restores the default layout before any branch runs. Branches only toggle
		// what they need, so without it an earlier call would persist, such as a Trophy confirm
		// hiding itemObj or a free summon hiding PriceIcon.
		if(itemObj != null)
			itemObj.SetActive (true);

		if(trophyObj != null)
			trophyObj.SetActive (false);

		if(addDescObj != null)
			addDescObj.SetActive (false);
		// 가격 아이콘 온
		if(PriceIcon != null)
			PriceIcon.gameObject.SetActive(true);

		// 가격 설명 텍스트 온
		if(Title2 != null)
			Title2.gameObject.SetActive (true);

		// 아이템 설명 텍스트 오프
		if(Desc != null) 	{ Desc.gameObject.SetActive (false);}
		// 시드 설명 텍스트 오프
		if(SeedTitle != null) 	{ SeedTitle.gameObject.SetActive (false);}

		// 소환권 프레임 온
		if(summonFrame != null) summonFrame.SetActive(true);
		// 스페셜 프레임 오프
		if(specialFrame != null) specialFrame.SetActive(false);
		// 시드 프레임 오프
		if(seedFrame != null) seedFrame.SetActive(false);

		// PriceDesc and buyBtn get default labels here, and only the Package branch overrides
		// them.
		if(PriceDesc != null)
		{
			PriceDesc.gameObject.SetActive(true);
			PriceDesc.text = Translation.GetStr (10122);
		}

		if (buyBtn != null)
		{
			buyBtn.text = Translation.GetStr (10124);
		}

		if(shopType == ShopType.Summon)
		{
			if(idx == 0)
			{
				Icon.sprite 	= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Summon_01");
				if(PriceIcon != null)
					PriceIcon.sprite	= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Jewel_Icon");
				
				Title1.text		= Translation.GetStr(6023);
				if(Title2 != null)
					Title2.text 	= "300";
			}
			else if(idx == 1)
			{
				if(addDescObj != null)
					addDescObj.SetActive(false);

				if(PriceIcon != null)
					PriceIcon.sprite	= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Jewel_Icon");
				
				Title1.text		= Translation.GetStr(6084);
				if(Title2 != null)
					Title2.text 	= "1,750";

				// The loop stops at Count - 1, so with four heroes it fills HeroIcon[0] to
				// HeroIcon[2]. The star sprite comes only from the first hero's startGrade. Every
				// m_ShopMainHero entry visited must be a key in heroElementDic, or the dictionary
				// lookup throws.
				for(int i = 0; i < EpicTales.s_Instance.m_ShopMainHero.Count - 1; i++)    // 특별소환 히어로 이미지
				{
					if(i == 0)
					{
						HeroStar.sprite = EpicTales.s_Instance.getHeroGradeIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[EpicTales.s_Instance.m_ShopMainHero[i]].startGrade);
					}
					HeroIcon[i].sprite 		= EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[EpicTales.s_Instance.m_ShopMainHero[i]].heroIcon);
				}

				// 소환권 프레임 오프
				summonFrame.SetActive(false);
				// 스페셜 소환 프레임 온
				specialFrame.SetActive(true);
				// 시드 정보 오프
				seedFrame.SetActive(false);
			}
			else if(idx == 2)	   // 유료 무료 정보 표시
			{
				// Wherever addDescObj is turned on, addDesc is written without a null check, so
				// both must be assigned together.
				if(addDescObj != null)
				{
					addDescObj.SetActive(true);
					addDesc.text = Translation.GetStr(6041);
				}

				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Summon_01");
				if(PriceIcon != null)
					PriceIcon.sprite	= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Jewel_Icon");
				
				Title1.text		= Translation.GetStr(6025);
				// The price shows only while m_fSummonBuyTime1 is still ahead of
				// realtimeSinceStartup. With 500 stored and 420 now, 500 - 420 = 80 > 0, so "130"
				// is shown. At 500 or later, the price icon and Title2 are hidden and Desc is
				// shown instead.
				if (EpicTales.s_Instance.m_fSummonBuyTime1 - TimeManager.realtimeSinceStartup > 0) 
				{
					if(Title2 != null)
						Title2.text 	= "130";
				}
				else 
				{
					if(PriceIcon != null)
						PriceIcon.gameObject.SetActive(false);
					if(Title2 != null)
						Title2.gameObject.SetActive(false);
					if(Desc != null)
						Desc.gameObject.SetActive(true);
				}
			}
			else if(idx == 3)
			{
				if(addDescObj != null)
				{
					addDescObj.SetActive(true);
					addDesc.text = Translation.GetStr(6042);
				}

				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Summon_02");
				if(PriceIcon != null)
					PriceIcon.sprite	= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Jewel_Icon");
				
				Title1.text		= Translation.GetStr(6026);
				if(Title2 != null)
					Title2.text 	= "1,300";
			}
			else if(idx == 4)
			{
				if(addDescObj != null)
				{
					addDescObj.SetActive(true);
					addDesc.text = Translation.GetStr(6043);
				}
				
				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Summon_05");
				if(PriceIcon != null)
					PriceIcon.sprite	= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/GoldIcon");
				
				Title1.text		= Translation.GetStr(6027);
				
				// The price is shown while this timer is still running, or once m_iSummonBuyCount5
				// has reached Const.c_iMaxSummonBuyCount. The Desc layout replaces the price only
				// when the timer has run out and the count is below that cap.
				if (EpicTales.s_Instance.m_fSummonBuyTime5 - TimeManager.realtimeSinceStartup > 0 || EpicTales.s_Instance.m_iSummonBuyCount5 >= Const.c_iMaxSummonBuyCount) 
				{
					if(Title2 != null)
						Title2.text 	= "9,800";
				}
				else 
				{
					if(PriceIcon != null)
						PriceIcon.gameObject.SetActive(false);
					if(Title2 != null)
						Title2.gameObject.SetActive(false);
					if(Desc != null)
						Desc.gameObject.SetActive(true);
				}
			}
			else if(idx == 5)
			{
				if(addDescObj != null)
				{
					addDescObj.SetActive(true);
					addDesc.text = Translation.GetStr(6044);
				}
				
				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Summon_06");
				if(PriceIcon != null)
					PriceIcon.sprite	= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/GoldIcon");
				
				Icon.SetNativeSize ();
				
				Title1.text		= Translation.GetStr(6028);
				if(Title2 != null)
					Title2.text 	= "98,000";
			}
			else if(idx == 6)
			{
				if(addDescObj != null)
				{
					addDescObj.SetActive(true);
					addDesc.text = Translation.GetStr(6044);
				}

				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Summon_06");
				if(PriceIcon != null)
					PriceIcon.sprite	= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Friendship_Icon");
				
				Title1.text		= Translation.GetStr(6029);
				if(Title2 != null)
					Title2.text 	= "100";
			}


			// SetNativeSize runs after the sprite swap so the Image takes the new sprite's pixel
			// size. For an idx with no branch, it resizes to the sprite left by the previous call.
			Icon.SetNativeSize();
			if(PriceIcon != null)
				PriceIcon.SetNativeSize();
		}
		else if(shopType == ShopType.Gold)
		{
			// Every Gold slot is priced with the same jewel icon, so it is set once before the
			// slot checks.
			if(PriceIcon != null)
				PriceIcon.sprite	= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Jewel_Icon");
			
			if(idx == 0)
			{	
				if(addDescObj != null)
				{
					addDescObj.SetActive(true);
					// The remaining count is the table length minus m_iGoldBuyCount5. With five
					// tiers and two bought, the template receives 3 and 5.
					addDesc.text = string.Format(Translation.GetStr(6053), EpicTales.s_Instance.m_protoDataMgr.goldShopLimit.Count - EpicTales.s_Instance.m_iGoldBuyCount5, EpicTales.s_Instance.m_protoDataMgr.goldShopLimit.Count);
				}

				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Gold_01");

				// Confirm mode reads the goldShopLimit entry at index m_iGoldBuyCount5, and result
				// mode reads the entry one below it. With a count of 2, confirm reads entry 2 and
				// result reads entry 1. The counter must index inside the table, and be at least 1
				// for result mode, or the list access throws.
				if (bConfirm) 
				{
					Title1.text = string.Format(Translation.GetStr(6030), EpicTales.s_Instance.m_protoDataMgr.goldShopLimit [EpicTales.s_Instance.m_iGoldBuyCount5].amount.ToString ("n0"));
					if (Title2 != null)
						Title2.text = EpicTales.s_Instance.m_protoDataMgr.goldShopLimit [EpicTales.s_Instance.m_iGoldBuyCount5].count.ToString ();
				} 
				else 
				{
					Title1.text = string.Format (Translation.GetStr (6030), EpicTales.s_Instance.m_protoDataMgr.goldShopLimit [EpicTales.s_Instance.m_iGoldBuyCount5 - 1].amount.ToString ("n0"));
					if (Title2 != null)
						Title2.text = EpicTales.s_Instance.m_protoDataMgr.goldShopLimit [EpicTales.s_Instance.m_iGoldBuyCount5 - 1].count.ToString ();
				}
			}
			else if(idx == 1)
			{
				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Gold_02");
				
				// The fixed tiers format their amount with "n0", which adds group separators for
				// the current culture; under en-US, 200000 becomes 200,000.
				Title1.text		= string.Format(Translation.GetStr(6030), 200000.ToString("n0"));
				if(Title2 != null)
					Title2.text 	= "88";
			}
			else if(idx == 2)
			{
				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Gold_03");
				
				Title1.text		= string.Format(Translation.GetStr(6030), 700000.ToString("n0"));
				if(Title2 != null)
					Title2.text 	= "300";
			}
			else if(idx == 3)
			{
				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Gold_04");
				
				Title1.text		= string.Format(Translation.GetStr(6030), 1200000.ToString("n0"));
				if(Title2 != null)
					Title2.text 	= "500";
			}
			else if(idx == 4)
			{
				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Gold_05");
				
				Title1.text		= string.Format(Translation.GetStr(6030), 1900000.ToString("n0"));
				if(Title2 != null)
					Title2.text 	= "1,760";
			}
			else if(idx == 5)
			{
				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Gold_06");
				
				Title1.text		= string.Format(Translation.GetStr(6030), 3800000.ToString("n0"));
				if(Title2 != null)
					Title2.text 	= "3,520";
			}
			
			Icon.SetNativeSize ();
			if(PriceIcon != null)
				PriceIcon.SetNativeSize ();
		}
		else if(shopType == ShopType.Shoes)
		{
			if(PriceIcon != null)
				PriceIcon.sprite	= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Jewel_Icon");
			
			if(idx == 0)
			{
				if(addDescObj != null)
				{
					addDescObj.SetActive(true);
					// Follows the same remaining-of-total pattern as Gold slot 0, using
					// shoesShopLimit and m_iShoesBuyCount5 instead.
					addDesc.text = string.Format(Translation.GetStr(6053), EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit.Count - EpicTales.s_Instance.m_iShoesBuyCount5, EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit.Count);
				}

				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Shoes_01");

				// Uses the same index rule as Gold slot 0: confirm reads the entry at the counter
				// and result reads the one below. Here the count is also formatted with "n0".
				if (bConfirm) 
				{
					Title1.text = string.Format(Translation.GetStr(6031), EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit [EpicTales.s_Instance.m_iShoesBuyCount5].amount.ToString ("n0"));
					if (Title2 != null)
						Title2.text = EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit [EpicTales.s_Instance.m_iShoesBuyCount5].count.ToString ("n0");
				} 
				else 
				{
					Title1.text = string.Format (Translation.GetStr (6031), EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit [EpicTales.s_Instance.m_iShoesBuyCount5 - 1].amount.ToString ("n0"));
					if (Title2 != null)
						Title2.text = EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit [EpicTales.s_Instance.m_iShoesBuyCount5 - 1].count.ToString ("n0");
				}
			}
			else if(idx == 1)
			{
				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Shoes_02");
				
				Title1.text		= string.Format(Translation.GetStr(6031), 95);
				if(Title2 != null)
					Title2.text 	= "135";
			}
			else if(idx == 2)
			{
				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Shoes_03");
				
				Title1.text		= string.Format(Translation.GetStr(6031), 125);
				if(Title2 != null)
					Title2.text 	= "180";
			}
			else if(idx == 3)
			{
				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Shoes_04");
				
				Title1.text		= string.Format(Translation.GetStr(6031), 155);
				if(Title2 != null)
					Title2.text 	= "225";
			}
			else if(idx == 4)
			{
				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Shoes_05");
				
				Title1.text		= string.Format(Translation.GetStr(6031), 190);
				if(Title2 != null)
					Title2.text 	= "270";
			}

			Icon.SetNativeSize();
			if(PriceIcon != null)
				PriceIcon.SetNativeSize();
		}
		else if(shopType == ShopType.Gem)
		{
			// All Gem slots share one price icon, set before the slot checks.
			if(PriceIcon != null)
				PriceIcon.sprite	= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Won_Icon");
			
			if(idx == 0)
			{
				if(addDescObj != null)
				{
					addDescObj.SetActive(true);
					addDesc.text = Translation.GetStr(6045);
					// The format string is built by putting a newline in front of the localized
					// template, so the appended line's placeholder receives this slot's number, 3
					// here, beneath the first text.
					addDesc.text += string.Format("\n" + Translation.GetStr(10296), 3);
				}

				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Jewel_01");
				
				
				Title1.text			= Translation.GetStr(6032);
				if(Title2 != null)
					Title2.text 	= "5,500";
			}
			else if(idx == 1)
			{
				if(addDescObj != null)
				{
					addDescObj.SetActive(true);
					// IsGemFirstBuy chooses between a template filled with this slot's amount and
					// a fixed text. In both cases the line from 10296 is appended afterwards with
					// the slot's own number.
					if (EpicTales.s_Instance.IsGemFirstBuy (idx))
					{
						addDesc.text = string.Format(Translation.GetStr(6119), 120);
					} 
					else
					{
						addDesc.text = Translation.GetStr(6046);
					}

					addDesc.text += string.Format("\n" + Translation.GetStr(10296), 1);
				}

				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Jewel_02");
				
				Title1.text		= string.Format(Translation.GetStr(6033), 120);
				if(Title2 != null)
					Title2.text 	= "3,300";
			}
			else if(idx == 2)
			{
				if(addDescObj != null)
				{
					addDescObj.SetActive(true);
					if (EpicTales.s_Instance.IsGemFirstBuy (idx)) 
					{
						addDesc.text = string.Format(Translation.GetStr(6119), 200);
					} 
					else 
					{
						addDesc.text = Translation.GetStr(6047);
					}

					addDesc.text += string.Format("\n" + Translation.GetStr(10296), 2);
				}
				
				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Jewel_03");
				
				Title1.text		    = string.Format(Translation.GetStr(6033), 200);
				if(Title2 != null)
					Title2.text 	= "5,500";
			}
			else if(idx == 3)
			{
				if(addDescObj != null)
				{
					addDescObj.SetActive(true);

					if (EpicTales.s_Instance.IsGemFirstBuy (idx)) 
					{
						addDesc.text = string.Format(Translation.GetStr(6119), 400);
					} 
					else 
					{
						addDesc.text = Translation.GetStr(6048);
					}

					addDesc.text += string.Format("\n" + Translation.GetStr(10296), 3);
				}

				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Jewel_04");
				
				Title1.text		    = string.Format(Translation.GetStr(6033), 400);
				if(Title2 != null)
					Title2.text 	= "11,000";
			}
			else if(idx == 4)
			{
				if(addDescObj != null)
				{
					addDescObj.SetActive(true);
					if (EpicTales.s_Instance.IsGemFirstBuy (idx)) 
					{
						// Four-digit amounts go through "n0" so the first-buy text uses the same
						// grouping as the title line below.
						addDesc.text = string.Format(Translation.GetStr(6119), 1200.ToString("n0"));
					} 
					else 
					{
						addDesc.text = Translation.GetStr(6049);
					}

					addDesc.text += string.Format("\n" + Translation.GetStr(10296), 10);
				}
				
				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Jewel_05");
				
				Title1.text		    = string.Format(Translation.GetStr(6033), 1200.ToString("n0"));
				if(Title2 != null)
					Title2.text 	= "33,000";
			}
			else if(idx == 5)
			{
				if(addDescObj != null)
				{
					addDescObj.SetActive(true);
					if (EpicTales.s_Instance.IsGemFirstBuy (idx)) 
					{
						addDesc.text = string.Format(Translation.GetStr(6119), 2000.ToString("n0"));
					} 
					else 
					{
						addDesc.text = Translation.GetStr(6050);
					}

					addDesc.text += string.Format("\n" + Translation.GetStr(10296), 17);
				}

				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Jewel_06");
				
				Title1.text		    = string.Format(Translation.GetStr(6033), 2000.ToString("n0"));
				if(Title2 != null)
					Title2.text 	= "55,000";
			}
			else if(idx == 6)
			{
				if(addDescObj != null)
				{
					addDescObj.SetActive(true);
					if (EpicTales.s_Instance.IsGemFirstBuy (idx)) 
					{
						addDesc.text = string.Format(Translation.GetStr(6119), 4000.ToString("n0"));
					} 
					else 
					{
						addDesc.text = Translation.GetStr(6051);
					}

					addDesc.text += string.Format("\n" + Translation.GetStr(10296), 33);
				}

				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Jewel_07");
				
				Title1.text		    = string.Format(Translation.GetStr(6033), 4000.ToString("n0"));
				if(Title2 != null)
					Title2.text 	= "110,000";
			}
			
			Icon.SetNativeSize ();
			if(PriceIcon != null)
				PriceIcon.SetNativeSize ();
		}
		else if (shopType == ShopType.Friend)
		{
			// Only slots 6 and 7 are handled here; any other index keeps the previous sprite and
			// titles, with only the price icon changed.
			if (addDescObj != null) 
			{
				addDescObj.SetActive (false);
			}

			if(PriceIcon != null)
				PriceIcon.sprite	= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/FriendshipPoint_Icon");
			
			if(idx == 6)
			{
				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/Item_Shoes");

				Title1.text = string.Format(Translation.GetStr(6064), 20);
				if(Title2 != null)
					Title2.text 	= "50";
			}
			else if(idx == 7)
			{
				Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/RandomBox_Icon");

				Title1.text		= Translation.GetStr (6065);
				if(Title2 != null)
					Title2.text 	= "50";
			}

			Icon.SetNativeSize ();
			if(PriceIcon != null)
				PriceIcon.SetNativeSize ();
		}
		else if (shopType == ShopType.Package)
		{
			if (addDescObj != null)
			{
				addDescObj.SetActive (false);
			}

			// Unlike the reset block, these references are used without null checks, as are
			// SeedTitle, SeedHeroIcon and the three frames below. A card shown for Package
			// therefore needs all of them assigned.
			buyBtn.text = Translation.GetStr (10224);
			PriceDesc.text = Translation.GetStr (10293);
			Title1.text = Translation.GetStr (10294);

			// day counts down from the stored pack day, and count is purchases left out of 3. With
			// SeedPackDay 1 and SeedPackBuyCount 1, day = 7 - 1 + 1 = 7 and count = 3 - 1 = 2, so
			// the template receives 7, 2 and 3.
			int day = 7 - EpicTales.s_Instance.m_PackageShop.SeedPackDay + 1;
			int count = 3 - EpicTales.s_Instance.m_PackageShop.SeedPackBuyCount;

			SeedTitle.text = string.Format (Translation.GetStr (10280), day, count, 3);
			SeedTitle.gameObject.SetActive (true);


			// The seed layout shows SeedTitle in place of the price, so the price icon and Title2
			// that the reset turned on are hidden again.
			if(PriceIcon != null)
				PriceIcon.gameObject.SetActive(false);
			if(Title2 != null)
				Title2.gameObject.SetActive(false);


			// Index 5 requires m_ShopMainHero to hold at least six entries, and that hero must be
			// in heroElementDic.
			SeedHeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[EpicTales.s_Instance.m_ShopMainHero[5]].heroIcon);
			// 소환권 프레임 오프
			summonFrame.SetActive(false);
			// 스페셜 소환 프레임 오프
			specialFrame.SetActive(false);
			// 시드 정보 온
			seedFrame.SetActive(true);
		}
		else if (shopType == ShopType.Trophy)
		{
			// In confirm mode, each case replaces itemObj with trophyObj and hides PriceDesc and
			// addDescObj. Result mode only sets Title1, plus an icon for cases 0 and 1. Indexes
			// above 4 leave the reset layout untouched.
			switch(idx)
			{
			case 0:
				if (bConfirm) 
				{
					if(itemObj != null)
						itemObj.SetActive (false);

					if(PriceDesc != null)
						PriceDesc.gameObject.SetActive (false);

					if(addDescObj != null)
						addDescObj.SetActive (false);

					if(trophyObj != null)
						trophyObj.SetActive (true);
					
					trophyTitleText.text = Translation.GetStr (4274);
					trophySubTitleText.text = Translation.GetStr (4279);

					// The first-buy check chooses between a numeric price string and a localized
					// text for this case.
					trophyPriceText.text =EpicTales.s_Instance.IsTrophyShopFirstBuy(idx) ? "5":Translation.GetStr(10234);
				}
				else 
				{
					Title1.text = Translation.GetStr (4266);

					if(Icon != null)
					{
						Icon.sprite 		= BundleResources.Load <Sprite> ("Texture/UI/ShopUI/ShopItem_BattleCoupon");
						Icon.SetNativeSize();
					}

				}

				break;

			case 1:
				if (bConfirm) 
				{
					if(itemObj != null)
						itemObj.SetActive (false);

					if(PriceDesc != null)
						PriceDesc.gameObject.SetActive (false);

					if(addDescObj != null)
						addDescObj.SetActive (false);

					if(trophyObj != null)
						trophyObj.SetActive (true);

					trophyTitleText.text = Translation.GetStr (4275);
					trophySubTitleText.text = Translation.GetStr (4280);

					trophyPriceText.text = "10";
				}
				else 
				{
					Title1.text = Translation.GetStr (4267);

					if(Icon != null)
					{
						Icon.sprite = BundleResources.Load<Sprite> ("Texture/UI/ShopUI/ShopItem_ShoesPocket");
						Icon.SetNativeSize ();
					}
				}

				break;

			case 2:
				if (bConfirm) 
				{
					if(itemObj != null)
						itemObj.SetActive (false);

					if(PriceDesc != null)
						PriceDesc.gameObject.SetActive (false);

					if(addDescObj != null)
						addDescObj.SetActive (false);

					if(trophyObj != null)
						trophyObj.SetActive (true);

					trophyTitleText.text = Translation.GetStr (4276);
					// Cases 2 to 4 pass two numbers into the same subtitle template, then choose
					// the price string by IsTrophyShopFirstBuy for this idx.
					trophySubTitleText.text =  string.Format (Translation.GetStr (4281), 5, 20);

					trophyPriceText.text = EpicTales.s_Instance.IsTrophyShopFirstBuy(idx) ? "100": "20";
				}
				else 
				{
					Title1.text = Translation.GetStr (4268);
				}

				break;

			case 3:
				if (bConfirm) 
				{
					if(itemObj != null)
						itemObj.SetActive (false);

					if(PriceDesc != null)
						PriceDesc.gameObject.SetActive (false);

					if(addDescObj != null)
						addDescObj.SetActive (false);

					if(trophyObj != null)
						trophyObj.SetActive (true);

					trophyTitleText.text = Translation.GetStr (4277);
					trophySubTitleText.text =  string.Format (Translation.GetStr (4281), 7, 20);

					trophyPriceText.text = EpicTales.s_Instance.IsTrophyShopFirstBuy(idx) ? "100": "20";
				}
				else 
				{
					Title1.text = Translation.GetStr (4269);
				}

				break;

			case 4:
				if (bConfirm) 
				{
					if(itemObj != null)
						itemObj.SetActive (false);

					if(PriceDesc != null)
						PriceDesc.gameObject.SetActive (false);

					if(addDescObj != null)
						addDescObj.SetActive (false);

					if(trophyObj != null)
						trophyObj.SetActive (true);

					trophyTitleText.text = Translation.GetStr (4278);
					trophySubTitleText.text =  string.Format (Translation.GetStr (4281), 30, 100);

					trophyPriceText.text = EpicTales.s_Instance.IsTrophyShopFirstBuy(idx) ? "500": "100";
				}
				else 
				{
					Title1.text = Translation.GetStr (4270);
				}

				break;
			}
		}
	}
}

/// <summary>
/// A thin wrapper for the result card. ResultSetting forwards with bConfirm left false, so Gold and
/// Shoes slot 0 read the entry below the current counter, and Trophy slots get the Title1 layout.
/// </summary>
public class OtherResultItemMgr : MonoBehaviour
{
	public OtherResultItem m_ResultItem;
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	public void ResultSetting (ShopType shopType, byte idx)
	{
		m_ResultItem.ItemSetting (shopType, idx);
	}
}

public class ShopBuyResultPopup : UIPopup
{
	public OtherResultItem confirmMgr;
	public OtherResultItemMgr otherItemMgr;

	/// <summary>
	/// The box id and slot are remembered from ConfirmPopup for BuyClick. Until ConfirmPopup runs,
	/// both stay 0 and currentShopType keeps its enum default.
	/// </summary>
	private int iBoxId = 0;
	private byte iIdx = 0;

	private ShopType currentShopType;
	
	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.ShopBuyResultPopup);
	}
	
	/// <summary>
	/// Must be called before SettingPopup and BuyClick. It fills confirmMgr in confirm mode before
	/// activating it, and hides the result card so only one card is visible at a time.
	/// </summary>
	public void ConfirmPopup(ShopType shopType, int boxId, byte idx)
	{
		currentShopType = shopType;
		iBoxId = boxId;
		iIdx = idx;

		confirmMgr.ItemSetting (currentShopType, idx, true);
		otherItemMgr.gameObject.SetActive (false);
		confirmMgr.gameObject.SetActive (true);
	}
	
	/// <summary>
	/// idx comes from the caller, but the shop type is the one stored by ConfirmPopup. For Summon,
	/// both cards are hidden and no sound plays. Other types fill the result card in result mode,
	/// show it, hide the confirm card and play a UI sound through m_audioBoxMgr.
	/// </summary>
	public void SettingPopup(byte idx)
	{
		if (currentShopType == ShopType.Summon) 
		{
			otherItemMgr.gameObject.SetActive (false);
			confirmMgr.gameObject.SetActive (false);
		}
		else 
		{
			otherItemMgr.ResultSetting (currentShopType, idx);
			otherItemMgr.gameObject.SetActive (true);
			confirmMgr.gameObject.SetActive (false);
			EpicTales.s_Instance.m_audioBoxMgr.PlayUISound (7, -1, false);
		}
	}
	
	/// <summary>
	/// Sends the stored purchase to the shop menu if it is active, otherwise to the cooperative
	/// menu's friend shop, which receives only box id and slot. The shop menu is checked first, so
	/// it wins when both are active. If neither is active, the click does nothing.
	/// </summary>
	public void BuyClick()
	{
		if(UIManager.s_Instance.m_ShopMenu != null && UIManager.s_Instance.m_ShopMenu.gameObject.activeSelf)
		{
			UIManager.s_Instance.m_ShopMenu.BuyShop(currentShopType, iBoxId, iIdx);
		}
		else if(UIManager.s_Instance.m_CooperativeMenu != null && UIManager.s_Instance.m_CooperativeMenu.gameObject.activeSelf)
		{
			UIManager.s_Instance.m_CooperativeMenu.friendShopMenu.BuyFriendItem(iBoxId, iIdx);
		}
	}
}
