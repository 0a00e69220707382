/*
 * Drives one shop slot's widgets from game state held on the shared EpicTales.s_Instance, choosing
 * what to show by the pair shopType and iIdx. OnEnable sets the fixed titles and the first state
 * of the slot, and Update repeats, every frame, the parts that change over time, such as summon
 * and trophy countdowns, remaining tiered purchases, held bags and first-buy marks. Click checks
 * the same conditions before a purchase and either shows a notice popup and stops, or passes the
 * slot's type, box id and index to the shop menu's or friend shop menu's BuyConfirm. The class
 * keeps one field of its own, iHeroId, for the hero strip drawn by SetSpecialHero. Everything else
 * is read from the shared instance, except the five-pack summon counter, which the display code
 * resets there.
 */
using UnityEngine.UI;

/// <summary>
/// One component class serves every shop tab, so which widgets a cell touches and which state it
/// reads both depend on shopType and iIdx together.
/// </summary>
public class ShopCell : UnityEngine.MonoBehaviour
{
	public ShopType		shopType;			///< 상점 타입
	/// <summary>
	/// Click casts this to byte before passing it to BuyConfirm, so values outside 0–255 would not
	/// reach the menu unchanged.
	/// </summary>
	public int			iIdx;				///< 구매 아이템 Index

	public Text			Title1;
	public Text			Title2;
	/// <summary>
	/// Container of the gage bar. Summon slots show it while a free use is available and hide it
	/// during the countdown.
	/// </summary>
	public UnityEngine.GameObject GageObj;
	/// <summary>
	/// Its fillAmount is set from 0 to 1 as remaining uses divided by total uses, or to 0 while a
	/// countdown runs.
	/// </summary>
	public Image		Gage;
	/// <summary>
	/// Holds either a formatted "remaining of total" count or a countdown string, depending on the
	/// slot and state.
	/// </summary>
	public Text			Count;

	public Image		Icon;
	public Text			PriceText;
	/// <summary>
	/// Shown in place of the price for free summons. Gem slot 0 and trophy slot 1 write the held
	/// bag count into it.
	/// </summary>
	public Text			FreeText;
	/// <summary>
	/// Turned on when a tiered limit is reached, a bag is held, or IsGemFirstBuy returns true for a
	/// gem slot.
	/// </summary>
	public UnityEngine.GameObject	soldOut;

	/// <summary>
	/// Follows the free-summon state: shown while a free summon is available, hidden during its
	/// countdown.
	/// </summary>
	public UnityEngine.GameObject   mg_NotifyIcon;

	// 소환권뽑기 판매 대표용사 시스템 관련
	public Image[]		HeroIcon;
	/// <summary>
	/// Gets the grade sprite of the first hero in m_ShopMainHero. The entries of HeroIcon follow
	/// the order of that list.
	/// </summary>
	public Image		HeroStar;

	/// <summary>
	/// Id of m_ShopMainHero[0] at the last SetSpecialHero call. Update compares against it so the
	/// hero sprites are looked up again only when the first entry changes.
	/// </summary>
	int					iHeroId;

	/// <summary>
	/// Runs every frame and refreshes only the state that can change while the cell is open. Titles
	/// are not set here, and the Friend type and summon slots 0, 3, 5 and 6 get no per-frame work.
	/// </summary>
	void Update()
	{
		if( shopType == ShopType.Summon )
		{
			if( iIdx == 1 )
			{
				// The Count check keeps index 0 in range. A changed first hero id means the shared
				// list was replaced, so the strip is redrawn.
				if( 0 < EpicTales.s_Instance.m_ShopMainHero.Count && iHeroId != EpicTales.s_Instance.m_ShopMainHero[0] )
				{
					SetSpecialHero();
				}
			}
			else if( iIdx == 2 )
			{
				// The buy time is an absolute point on the TimeManager.realtimeSinceStartup clock.
				// A difference of zero or less means the wait is over and the slot is free. For
				// example, a buy time of 500 with now at 480 leaves 20 seconds, so the countdown
				// branch runs.
				if (EpicTales.s_Instance.m_fSummonBuyTime1 - TimeManager.realtimeSinceStartup <= 0)
				{
					GageObj.SetActive(true);
					Icon.gameObject.SetActive(false);
					PriceText.gameObject.SetActive(false);
					FreeText.gameObject.SetActive(true);

					// A single free use is shown as one of one, with the gage full.
					Count.text = string.Format(Translation.GetStr(6054), 1, 1);
					Gage.fillAmount = 1f;

					mg_NotifyIcon.SetActive(true);
				}
				else
				{
					GageObj.SetActive(false);
					Icon.gameObject.SetActive(true);
					PriceText.gameObject.SetActive(true);
					FreeText.gameObject.SetActive(false);

					float fRemainTime = EpicTales.s_Instance.m_fSummonBuyTime1 - TimeManager.realtimeSinceStartup;
					// The int cast drops the fraction, so 19.7 seconds left is passed as 19.
					Count.text = EpicTales.s_Instance.RemainTimeToString3 ((int)fRemainTime);
					Gage.fillAmount = 0f;

					mg_NotifyIcon.SetActive(false);
				}
			}
			else if( iIdx == 4 )
			{
				// Same timer check as slot 2, on the five-pack timer and with a counted number of
				// free uses.
				if (EpicTales.s_Instance.m_fSummonBuyTime5 - TimeManager.realtimeSinceStartup <= 0)
				{
					GageObj.SetActive(true);
					Icon.gameObject.SetActive(false);
					PriceText.gameObject.SetActive(false);
					FreeText.gameObject.SetActive(true);

					// When the timer has run out and every use was spent, the shared counter is
					// reset to 0 before the text is built, so a new round shows as full. This is a
					// write to the EpicTales instance from display code.
					if (EpicTales.s_Instance.m_iSummonBuyCount5 == Const.c_iMaxSummonBuyCount)
					{
						EpicTales.s_Instance.m_iSummonBuyCount5 = 0;
					}

					// Shows remaining and total. If the maximum were 5 and 2 had been used, the
					// arguments would be 3 and 5 and the fill 3/5 = 0.6.
					Count.text = string.Format(Translation.GetStr(6054), Const.c_iMaxSummonBuyCount - EpicTales.s_Instance.m_iSummonBuyCount5, Const.c_iMaxSummonBuyCount);
					// The float cast keeps the division from being integer division, which would
					// give 0 for every partly used round.
					Gage.fillAmount = (Const.c_iMaxSummonBuyCount - EpicTales.s_Instance.m_iSummonBuyCount5) / (float)Const.c_iMaxSummonBuyCount;

					mg_NotifyIcon.SetActive(true);
				}
				else
				{
					GageObj.SetActive(false);
					Icon.gameObject.SetActive(true);
					PriceText.gameObject.SetActive(true);
					FreeText.gameObject.SetActive(false);

					float fRemainTime = EpicTales.s_Instance.m_fSummonBuyTime5 - TimeManager.realtimeSinceStartup;
					Count.text = EpicTales.s_Instance.RemainTimeToString3 ((int)fRemainTime);
					Gage.fillAmount = 0f;

					mg_NotifyIcon.SetActive(false);
				}
			}			
		}
		else if( shopType == ShopType.Gold )
		{
			// Gold slot 0 is the tiered purchase. m_iGoldBuyCount5 counts purchases made and also
			// indexes goldShopLimit to find the next tier.
			if( iIdx == 0 )
			{
				FreeText.gameObject.SetActive(false);
				// The slot shows as sold out once the purchase count reaches the number of tiers.
				if(EpicTales.s_Instance.m_iGoldBuyCount5 < EpicTales.s_Instance.m_protoDataMgr.goldShopLimit.Count)
				{
					soldOut.SetActive(false);
				}
				else
				{
					soldOut.SetActive(true);
				}
				// With 4 tiers and 1 purchase, the arguments are 3 and 4 and the fill is 3/4 =
				// 0.75.
				Count.text = string.Format( Translation.GetStr(6053), EpicTales.s_Instance.m_protoDataMgr.goldShopLimit.Count - EpicTales.s_Instance.m_iGoldBuyCount5, EpicTales.s_Instance.m_protoDataMgr.goldShopLimit.Count);
				Gage.fillAmount = (EpicTales.s_Instance.m_protoDataMgr.goldShopLimit.Count - EpicTales.s_Instance.m_iGoldBuyCount5) / (float)EpicTales.s_Instance.m_protoDataMgr.goldShopLimit.Count;
				// Below the limit, the next tier's amount and price are shown. At the limit, index
				// count − 1 shows the last tier instead, so with 4 tiers and 4 purchases it reads
				// entry 3.
				if(EpicTales.s_Instance.m_iGoldBuyCount5 < EpicTales.s_Instance.m_protoDataMgr.goldShopLimit.Count)
				{
					// "n0" formats with group separators and no decimals in the current culture.
					Title1.text			= string.Format(Translation.GetStr(6030), EpicTales.s_Instance.m_protoDataMgr.goldShopLimit[EpicTales.s_Instance.m_iGoldBuyCount5].amount.ToString("n0"));
					PriceText.text		= EpicTales.s_Instance.m_protoDataMgr.goldShopLimit[EpicTales.s_Instance.m_iGoldBuyCount5].count.ToString("n0");
				}
				else
				{
					Title1.text			= string.Format(Translation.GetStr(6030), EpicTales.s_Instance.m_protoDataMgr.goldShopLimit[EpicTales.s_Instance.m_iGoldBuyCount5 - 1].amount.ToString("n0"));
					PriceText.text		= EpicTales.s_Instance.m_protoDataMgr.goldShopLimit[EpicTales.s_Instance.m_iGoldBuyCount5 - 1].count.ToString("n0");		
				}
			}
		}
		else if( shopType == ShopType.Shoes )
		{
			// Same tiered pattern as gold slot 0, using shoesShopLimit, m_iShoesBuyCount5 and
			// string 6031.
			if( iIdx == 0 )
			{
				FreeText.gameObject.SetActive(false);
				if( EpicTales.s_Instance.m_iShoesBuyCount5 < EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit.Count )
				{
					soldOut.SetActive(false);
				}
				else
				{
					soldOut.SetActive(true);
				}
				Count.text	= string.Format( Translation.GetStr(6053), EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit.Count - EpicTales.s_Instance.m_iShoesBuyCount5, EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit.Count );
				Gage.fillAmount = (EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit.Count - EpicTales.s_Instance.m_iShoesBuyCount5) / (float)EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit.Count;
				if( EpicTales.s_Instance.m_iShoesBuyCount5 < EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit.Count )
				{
					Title1.text			= string.Format(Translation.GetStr(6031), EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit[EpicTales.s_Instance.m_iShoesBuyCount5].amount.ToString("n0"));
					PriceText.text		= EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit[EpicTales.s_Instance.m_iShoesBuyCount5].count.ToString("n0");	
				}
				else
				{
					Title1.text			= string.Format(Translation.GetStr(6031), EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit[EpicTales.s_Instance.m_iShoesBuyCount5 - 1].amount.ToString("n0"));
					PriceText.text		= EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit[EpicTales.s_Instance.m_iShoesBuyCount5 - 1].count.ToString("n0");
				}				
			}			
		}
		else if( shopType == ShopType.Gem )
		{
			if( iIdx == 0 )
			{
				// While at least one gem bag is held, the price is replaced by string 6081, the
				// bag count goes into FreeText, and the price icon is hidden. Nothing here undoes
				// that when the count falls to 0; the else branch in OnEnable does.
				if( EpicTales.s_Instance.m_iGemBagCount > 0 )
				{
					PriceText.text				= PriceText.text = Translation.GetStr(6081);
					FreeText.text				= string.Format( Translation.GetStr(6079), EpicTales.s_Instance.m_iGemBagCount );
					soldOut.SetActive(true);
					Icon.gameObject.SetActive(false);
				}
			}
			else if (iIdx == 1)
			{
				// IsGemFirstBuy decides the slot's state. When it returns true, Title2 shows
				// string 6119 with the slot's fixed amount and soldOut is shown. Otherwise the
				// slot's own Title2 string is used and soldOut is hidden.
				if (EpicTales.s_Instance.IsGemFirstBuy(iIdx))
				{
					Title2.text = string.Format(Translation.GetStr(6119), 120);
					soldOut.SetActive(true);
				}
				else
				{
					Title2.text = Translation.GetStr(6046);
					soldOut.SetActive(false);
				}
			}
			else if (iIdx == 2)
			{
				if (EpicTales.s_Instance.IsGemFirstBuy(iIdx))
				{
					Title2.text = string.Format(Translation.GetStr(6119), 200);
					soldOut.SetActive(true);
				}
				else
				{
					Title2.text = Translation.GetStr(6047);
					soldOut.SetActive(false);
				}
			}
			else if (iIdx == 3)
			{
				if (EpicTales.s_Instance.IsGemFirstBuy(iIdx))
				{
					Title2.text = string.Format(Translation.GetStr(6119), 400);
					soldOut.SetActive(true);
				}
				else
				{
					Title2.text = Translation.GetStr(6048);
					soldOut.SetActive(false);
				}
			}
			else if (iIdx == 4)
			{
				if (EpicTales.s_Instance.IsGemFirstBuy(iIdx))
				{
					// Amounts of 1200 and above are passed already formatted with "n0". Smaller
					// amounts are passed as plain ints.
					Title2.text = string.Format(Translation.GetStr(6119), 1200.ToString("n0"));
					soldOut.SetActive(true);
				}
				else
				{
					Title2.text = Translation.GetStr(6049);
					soldOut.SetActive(false);
				}
			}
			else if (iIdx == 5)
			{
				if (EpicTales.s_Instance.IsGemFirstBuy(iIdx))
				{
					Title2.text = string.Format(Translation.GetStr(6119), 2000.ToString("n0"));
					soldOut.SetActive(true);
				}
				else
				{
					Title2.text = Translation.GetStr(6050);
					soldOut.SetActive(false);
				}
			}
			else if (iIdx == 6)
			{
				if (EpicTales.s_Instance.IsGemFirstBuy(iIdx))
				{
					Title2.text = string.Format(Translation.GetStr(6119), 4000.ToString("n0"));
					soldOut.SetActive(true);
				}
				else
				{
					Title2.text = Translation.GetStr(6051);
					soldOut.SetActive(false);
				}
			}
		}
		else if (shopType == ShopType.Trophy)
		{
			// Trophy slots 0–4 each read their own counter or timer. Any other index is left
			// untouched.
			switch (iIdx)
			{
			case 0:
				{
					// The daily reset time is read on the same clock as the buy times. The
					// countdown is shown while item 1 has been bought, and string 4284 is shown
					// when it has not.
					float fRemainTime = EpicTales.s_Instance.m_fDailyInitTime - TimeManager.realtimeSinceStartup;
					if (EpicTales.s_Instance.m_iTrophyShopItem1Count > 0)
					{
						Count.text = EpicTales.s_Instance.RemainTimeToString3 ((int)fRemainTime);
						// The argument 0 or 1 follows the same purchase state that chooses the
						// countdown.
						Title2.text = string.Format(string.Format( Translation.GetStr(4271), 0));
					}
					else
					{
						Count.text = Translation.GetStr(4284);
						Title2.text = string.Format(string.Format( Translation.GetStr(4271), 1));
					}

					// This uses Unity's object truth test, so a cell with no price text assigned
					// skips the price.
					if (PriceText)
					{
						// The price is "5" when IsTrophyShopFirstBuy returns true, and string
						// 10234 otherwise.
						PriceText.text = EpicTales.s_Instance.IsTrophyShopFirstBuy(iIdx) ? "5" : Translation.GetStr(10234);
					}
				}
				break;
			case 1:
				// While a trophy shoes bag is held, the count is hidden, the cell is marked sold
				// out, and the held count goes into FreeText if that widget is assigned. With none
				// held, the cell shows string 4284.
				if (EpicTales.s_Instance.m_iTrophyShoesBagCount > 0)
				{
					Count.gameObject.SetActive(false);
					if (EpicTales.s_Instance.m_iTrophyShoesBagCount > 0)
					{
						soldOut.SetActive(true);
						if (FreeText)
						{
							FreeText.text = string.Format(Translation.GetStr(6079), EpicTales.s_Instance.m_iTrophyShoesBagCount);
						}
					}
				}
				else
				{
					soldOut.SetActive(false);
					Count.gameObject.SetActive(true);
					Count.text = Translation.GetStr(4284);
				}
				break;
			case 2:
				{
					// Slots 2, 3 and 4 each have their own buy time. A positive remainder shows a
					// countdown, and zero or less shows string 4284.
					float fRemainTime = EpicTales.s_Instance.m_fTrophyBuyTime3 - TimeManager.realtimeSinceStartup;
					if (fRemainTime > 0)
					{
						Count.text = EpicTales.s_Instance.RemainTimeToString3((int)(fRemainTime));
					}
					else
					{
						Count.text = Translation.GetStr(4284);
					}

					if (PriceText)
					{
						// Slots 2 and 3 show "100" when IsTrophyShopFirstBuy returns true and "20"
						// otherwise.
						PriceText.text = EpicTales.s_Instance.IsTrophyShopFirstBuy(iIdx) ? "100" : "20";
					}
				}
				break;
			
			case 3:
				{
					float fRemainTime = EpicTales.s_Instance.m_fTrophyBuyTime4 - TimeManager.realtimeSinceStartup;
					if (fRemainTime > 0)
					{
						Count.text = EpicTales.s_Instance.RemainTimeToString3((int)(fRemainTime));
					}
					else
					{
						Count.text = Translation.GetStr(4284);
					}

					if (PriceText)
					{
						PriceText.text = EpicTales.s_Instance.IsTrophyShopFirstBuy(iIdx) ? "100" : "20";
					}
				}
				break;
			case 4:
				{
					float fRemainTime = EpicTales.s_Instance.m_fTrophyBuyTime5 - TimeManager.realtimeSinceStartup;
					if (fRemainTime > 0)
					{
						Count.text = EpicTales.s_Instance.RemainTimeToString3((int)(fRemainTime));
					}
					else
					{
						Count.text = Translation.GetStr(4284);
					}

					if (PriceText)
					{
						// Slot 4 uses a higher pair of prices, "500" or "100", under the same
						// first-buy test.
						PriceText.text = EpicTales.s_Instance.IsTrophyShopFirstBuy(iIdx) ? "500" : "100";
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Draws list entries 0 through Count − 2 into HeroIcon by position. With Count 3, only indexes
	/// 0 and 1 are drawn. Each id must be a key of heroElementDic, or the dictionary indexer
	/// throws, and HeroIcon needs at least Count − 1 elements.
	/// </summary>
	void SetSpecialHero()
	{
		for( int i = 0; i < EpicTales.s_Instance.m_ShopMainHero.Count - 1; i++ )
		{
			if( i == 0 )
			{
				// iHeroId is stored from entry 0 alone, which is the same entry the check in
				// Update compares.
				iHeroId = EpicTales.s_Instance.m_ShopMainHero[i];
				HeroStar.sprite = EpicTales.s_Instance.getHeroGradeIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[EpicTales.s_Instance.m_ShopMainHero[i]].startGrade);
			}
			HeroIcon[i].sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[EpicTales.s_Instance.m_ShopMainHero[i]].heroIcon);
		}
	}

	/// <summary>
	/// Runs each time the cell becomes active. It sets the titles once, which Update never does,
	/// and then sets the same time- and count-dependent state as Update so the first frame is
	/// already right.
	/// </summary>
	void OnEnable()
	{
		if( shopType == ShopType.Summon )
		{
			// Summon slots 0, 3, 5 and 6 only get their titles. Slots 5 and 6 share Title2 string
			// 6044.
			if( iIdx == 0 )
			{
				Title1.text		= Translation.GetStr(6023);
				Title2.text		= Translation.GetStr(6039);
			}
			else if( iIdx == 1 )
			{
				Title1.text		= Translation.GetStr(6024);
				// Slot 1 leaves Title2 as it is and draws the featured hero strip instead.
				SetSpecialHero();
			}
			else if( iIdx == 2 )
			{
				Title1.text		= Translation.GetStr(6025);
				Title2.text		= Translation.GetStr(6041);

				// Same free-or-countdown logic as slot 2 in Update, run once on enable.
				if (EpicTales.s_Instance.m_fSummonBuyTime1 - TimeManager.realtimeSinceStartup <= 0)
				{
					GageObj.SetActive(true);
					Icon.gameObject.SetActive(false);
					PriceText.gameObject.SetActive(false);
					FreeText.gameObject.SetActive(true);

					Count.text = string.Format(Translation.GetStr(6054), 1, 1);
					Gage.fillAmount = 1f;

					mg_NotifyIcon.SetActive(true);
				}
				else
				{
					GageObj.SetActive(false);
					Icon.gameObject.SetActive(true);
					PriceText.gameObject.SetActive(true);
					FreeText.gameObject.SetActive(false);

					float fRemainTime = EpicTales.s_Instance.m_fSummonBuyTime1 - TimeManager.realtimeSinceStartup;
					Count.text = EpicTales.s_Instance.RemainTimeToString3 ((int)fRemainTime);
					Gage.fillAmount = 0f;

					mg_NotifyIcon.SetActive(false);
				}
			}
			else if( iIdx == 3 )
			{
				Title1.text		= Translation.GetStr(6026);
				Title2.text		= Translation.GetStr(6042);
			}
			else if( iIdx == 4 )
			{
				Title1.text		= Translation.GetStr(6027);
				Title2.text		= Translation.GetStr(6043);

				if (EpicTales.s_Instance.m_fSummonBuyTime5 - TimeManager.realtimeSinceStartup <= 0)
				{
					GageObj.SetActive(true);
					Icon.gameObject.SetActive(false);
					PriceText.gameObject.SetActive(false);
					FreeText.gameObject.SetActive(true);

					// Same reset as in Update. If the cell is enabled after the timer has run out,
					// the counter is cleared here before anything is drawn.
					if (EpicTales.s_Instance.m_iSummonBuyCount5 == Const.c_iMaxSummonBuyCount)
					{
						EpicTales.s_Instance.m_iSummonBuyCount5 = 0;
					}

					Count.text = string.Format(Translation.GetStr(6054), Const.c_iMaxSummonBuyCount - EpicTales.s_Instance.m_iSummonBuyCount5, Const.c_iMaxSummonBuyCount);
					Gage.fillAmount = (Const.c_iMaxSummonBuyCount - EpicTales.s_Instance.m_iSummonBuyCount5) / (float)Const.c_iMaxSummonBuyCount;

					mg_NotifyIcon.SetActive(true);
				}
				else
				{
					GageObj.SetActive(false);
					Icon.gameObject.SetActive(true);
					PriceText.gameObject.SetActive(true);
					FreeText.gameObject.SetActive(false);

					float fRemainTime = EpicTales.s_Instance.m_fSummonBuyTime5 - TimeManager.realtimeSinceStartup;
					Count.text = EpicTales.s_Instance.RemainTimeToString3 ((int)fRemainTime);
					Gage.fillAmount = 0f;

					mg_NotifyIcon.SetActive(false);
				}
			}			
			else if( iIdx == 5 )
			{
				Title1.text		= Translation.GetStr(6028);
				Title2.text		= Translation.GetStr(6044);
			}
			else if( iIdx == 6 )
			{
				Title1.text		= Translation.GetStr(6029);
				Title2.text		= Translation.GetStr(6044);
			}			
		}
		else if( shopType == ShopType.Gold )
		{
			// Slot 0 repeats the tiered logic from Update. Gold slots 1–5 only get a title, built
			// from string 6030 and a fixed amount, and no per-frame refresh.
			if( iIdx == 0 )
			{
				FreeText.gameObject.SetActive(false);
				if( EpicTales.s_Instance.m_iGoldBuyCount5 < EpicTales.s_Instance.m_protoDataMgr.goldShopLimit.Count )
				{
					soldOut.SetActive(false);
				}
				else
				{
					soldOut.SetActive(true);
				}
				Count.text = string.Format( Translation.GetStr(6053), EpicTales.s_Instance.m_protoDataMgr.goldShopLimit.Count - EpicTales.s_Instance.m_iGoldBuyCount5, EpicTales.s_Instance.m_protoDataMgr.goldShopLimit.Count);
				Gage.fillAmount = (EpicTales.s_Instance.m_protoDataMgr.goldShopLimit.Count - EpicTales.s_Instance.m_iGoldBuyCount5) / (float)EpicTales.s_Instance.m_protoDataMgr.goldShopLimit.Count;
				if(EpicTales.s_Instance.m_iGoldBuyCount5 < EpicTales.s_Instance.m_protoDataMgr.goldShopLimit.Count)
				{
					Title1.text			= string.Format(Translation.GetStr(6030), EpicTales.s_Instance.m_protoDataMgr.goldShopLimit[EpicTales.s_Instance.m_iGoldBuyCount5].amount.ToString("n0"));
					PriceText.text		= EpicTales.s_Instance.m_protoDataMgr.goldShopLimit[EpicTales.s_Instance.m_iGoldBuyCount5].count.ToString("n0");
				}
				else
				{
					Title1.text			= string.Format(Translation.GetStr(6030), EpicTales.s_Instance.m_protoDataMgr.goldShopLimit[EpicTales.s_Instance.m_iGoldBuyCount5 - 1].amount.ToString("n0"));
					PriceText.text		= EpicTales.s_Instance.m_protoDataMgr.goldShopLimit[EpicTales.s_Instance.m_iGoldBuyCount5 - 1].count.ToString("n0");		
				}
			}
			else if( iIdx == 1 )
				Title1.text		= string.Format(Translation.GetStr(6030), 200000.ToString("n0"));
			else if( iIdx == 2 )
				Title1.text		= string.Format(Translation.GetStr(6030), 700000.ToString("n0"));
			else if( iIdx == 3 )
				Title1.text		= string.Format(Translation.GetStr(6030), 1200000.ToString("n0"));
			else if( iIdx == 4 )
				Title1.text		= string.Format(Translation.GetStr(6030), 1900000.ToString("n0"));
			else if( iIdx == 5 )
				Title1.text		= string.Format(Translation.GetStr(6030), 3800000.ToString("n0"));
		}
		else if( shopType == ShopType.Shoes )
		{
			// Shoes slot 0 repeats the tiered logic. Slots 1–4 only get a title from string 6031
			// with a fixed number.
			if( iIdx == 0 )
			{
				FreeText.gameObject.SetActive(false);
				if( EpicTales.s_Instance.m_iShoesBuyCount5 < EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit.Count )
				{
					soldOut.SetActive(false);
				}
				else
				{
					soldOut.SetActive(true);
				}
				Count.text	= string.Format( Translation.GetStr(6053), EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit.Count - EpicTales.s_Instance.m_iShoesBuyCount5, EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit.Count );
				Gage.fillAmount = (EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit.Count - EpicTales.s_Instance.m_iShoesBuyCount5) / (float)EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit.Count;
				if( EpicTales.s_Instance.m_iShoesBuyCount5 < EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit.Count )
				{
					Title1.text			= string.Format(Translation.GetStr(6031), EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit[EpicTales.s_Instance.m_iShoesBuyCount5].amount.ToString("n0"));
					PriceText.text		= EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit[EpicTales.s_Instance.m_iShoesBuyCount5].count.ToString("n0");	
				}
				else
				{
					Title1.text			= string.Format(Translation.GetStr(6031), EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit[EpicTales.s_Instance.m_iShoesBuyCount5 - 1].amount.ToString("n0"));
					PriceText.text		= EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit[EpicTales.s_Instance.m_iShoesBuyCount5 - 1].count.ToString("n0");
				}				
			}
			else if( iIdx == 1 )
				Title1.text			= string.Format(Translation.GetStr(6031), 95);
			else if( iIdx == 2)
				Title1.text			= string.Format(Translation.GetStr(6031), 125);
			else if( iIdx == 3 )
				Title1.text			= string.Format(Translation.GetStr(6031), 155);
			else if( iIdx == 4 )
				Title1.text			= string.Format(Translation.GetStr(6031), 190);
		}
		else if( shopType == ShopType.Gem )
		{
			// Gem titles use string 6033 with each slot's fixed amount. Slot 0's else branch hides
			// soldOut, which Update never does.
			if( iIdx == 0 )
			{
				Title1.text		= Translation.GetStr(6032);
				Title2.text		= Translation.GetStr(6045);
				if( EpicTales.s_Instance.m_iGemBagCount > 0 )
				{
					PriceText.text				= Translation.GetStr(6081);
					FreeText.text				= string.Format( Translation.GetStr(6079), EpicTales.s_Instance.m_iGemBagCount );
					soldOut.SetActive(true);
					Icon.gameObject.SetActive(false);
				}
				else
				{
					soldOut.SetActive(false);
				}
			}
			else if (iIdx == 1)
			{
				Title1.text = string.Format(Translation.GetStr(6033), 120);
				if (EpicTales.s_Instance.IsGemFirstBuy(iIdx))
				{
					Title2.text = string.Format(Translation.GetStr(6119), 120);
					soldOut.SetActive(true);
				}
				else
				{
					Title2.text = Translation.GetStr(6046);
					soldOut.SetActive(false);
				}
			}
			else if (iIdx == 2)
			{
				Title1.text = string.Format(Translation.GetStr(6033), 200);
				if (EpicTales.s_Instance.IsGemFirstBuy(iIdx))
				{
					Title2.text = string.Format(Translation.GetStr(6119), 200);
					soldOut.SetActive(true);
				}
				else
				{
					Title2.text = Translation.GetStr(6047);
					soldOut.SetActive(false);
				}
			}
			else if (iIdx == 3)
			{
				Title1.text = string.Format(Translation.GetStr(6033), 400);
				if (EpicTales.s_Instance.IsGemFirstBuy(iIdx))
				{
					Title2.text = string.Format(Translation.GetStr(6119), 400);
					soldOut.SetActive(true);
				}
				else
				{
					Title2.text = Translation.GetStr(6048);
					soldOut.SetActive(false);
				}
			}
			else if (iIdx == 4)
			{
				Title1.text = string.Format(Translation.GetStr(6033), (1200).ToString("n0"));
				if (EpicTales.s_Instance.IsGemFirstBuy(iIdx))
				{
					Title2.text = string.Format(Translation.GetStr(6119), (1200).ToString("n0"));
					soldOut.SetActive(true);
				}
				else
				{
					Title2.text = Translation.GetStr(6049);
					soldOut.SetActive(false);
				}
			}
			else if (iIdx == 5)
			{
				Title1.text = string.Format(Translation.GetStr(6033), (2000).ToString("n0"));
				if (EpicTales.s_Instance.IsGemFirstBuy(iIdx))
				{
					Title2.text = string.Format(Translation.GetStr(6119), (2000).ToString("n0"));
					soldOut.SetActive(true);
				}
				else
				{
					Title2.text = Translation.GetStr(6050);
					soldOut.SetActive(false);
				}
			}
			else if (iIdx == 6)
			{
				Title1.text = string.Format(Translation.GetStr(6033), (4000).ToString("n0"));
				if (EpicTales.s_Instance.IsGemFirstBuy(iIdx))
				{
					Title2.text = string.Format(Translation.GetStr(6119), (4000).ToString("n0"));
					soldOut.SetActive(true);
				}
				else
				{
					Title2.text = Translation.GetStr(6051);
					soldOut.SetActive(false);
				}
			}
		}
		else if( shopType == ShopType.Friend )
		{
			// Only friend slots 6 and 7 are set up here, and both hide Title2. Other friend slots
			// keep their existing text.
			if( iIdx == 6 )
			{
				Title1.text			= string.Format(Translation.GetStr(6064), 20);
				Title2.gameObject.SetActive(false);
			}
			else if( iIdx == 7 )
			{
				Title1.text			= string.Format(Translation.GetStr(6065));
				Title2.gameObject.SetActive(false);
			}
		}
		else if (shopType == ShopType.Trophy)
		{
			// Trophy titles come from strings 4266–4270, and Title2 is formatted from 4272 or 4273
			// with fixed number pairs. The state part below matches the Update cases.
			switch (iIdx)
			{
			case 0:
				Title1.text = string.Format(Translation.GetStr(4266));
				{
					float fRemainTime = EpicTales.s_Instance.m_fDailyInitTime - TimeManager.realtimeSinceStartup;
					if (EpicTales.s_Instance.m_iTrophyShopItem1Count > 0)
					{
						Count.text = EpicTales.s_Instance.RemainTimeToString3((int)fRemainTime);
						Title2.text = string.Format(string.Format(Translation.GetStr(4271), 0));
					}
					else
					{
						Count.text = Translation.GetStr(4284);
						Title2.text = string.Format(string.Format(Translation.GetStr(4271), 1));
					}

					if (PriceText)
					{
						PriceText.text = EpicTales.s_Instance.IsTrophyShopFirstBuy(iIdx) ? "5" : Translation.GetStr(10234);
					}
				}
				break;
			case 1:
				Title1.text = string.Format(Translation.GetStr(4267));
				Title2.text = string.Format(Translation.GetStr(4272));

				if (EpicTales.s_Instance.m_iTrophyShoesBagCount > 0)
				{
					Count.gameObject.SetActive(false);
					if (EpicTales.s_Instance.m_iTrophyShoesBagCount > 0)
					{
						soldOut.SetActive(true);
						if (FreeText)
						{
							FreeText.text = string.Format(Translation.GetStr(6079), EpicTales.s_Instance.m_iTrophyShoesBagCount);
						}
					}
				}
				else
				{
					soldOut.SetActive(false);
					Count.gameObject.SetActive(true);
					Count.text = Translation.GetStr(4284);
				}

				if (PriceText)
				{
					// The fixed price "10" for trophy slot 1 is set only on enable. Update does
					// not write this price.
					PriceText.text = "10";
				}
				break;
			case 2:
				Title1.text = string.Format(Translation.GetStr(4268));
				Title2.text = string.Format(string.Format(Translation.GetStr(4273), 5, 20));

				{
					float fRemainTime = EpicTales.s_Instance.m_fTrophyBuyTime3 - TimeManager.realtimeSinceStartup;
					if (fRemainTime > 0)
					{
						Count.text = EpicTales.s_Instance.RemainTimeToString3((int)(fRemainTime));
					}
					else
					{
						Count.text = Translation.GetStr(4284);
					}

					if (PriceText)
					{
						PriceText.text = EpicTales.s_Instance.IsTrophyShopFirstBuy(iIdx) ? "100" : "20";
					}
				}
				break;
			case 3:
				Title1.text = string.Format(Translation.GetStr(4269));
				Title2.text = string.Format(string.Format(Translation.GetStr(4273), 7, 20));

				{
					float fRemainTime = EpicTales.s_Instance.m_fTrophyBuyTime4 - TimeManager.realtimeSinceStartup;
					if (fRemainTime > 0)
					{
						Count.text = EpicTales.s_Instance.RemainTimeToString3((int)(fRemainTime));
					}
					else
					{
						Count.text = Translation.GetStr(4284);
					}

					if (PriceText)
					{
						PriceText.text = EpicTales.s_Instance.IsTrophyShopFirstBuy(iIdx) ? "100" : "20";
					}
				}
				break;
			case 4:
				Title1.text = string.Format(Translation.GetStr(4270));
				Title2.text = string.Format(string.Format(Translation.GetStr(4273), 30, 100));

				{
					float fRemainTime = EpicTales.s_Instance.m_fTrophyBuyTime5 - TimeManager.realtimeSinceStartup;
					if (fRemainTime > 0)
					{
						Count.text = EpicTales.s_Instance.RemainTimeToString3((int)(fRemainTime));
					}
					else
					{
						Count.text = Translation.GetStr(4284);
					}

					if (PriceText)
					{
						PriceText.text = EpicTales.s_Instance.IsTrophyShopFirstBuy(iIdx) ? "500" : "100";
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Entry point for a buy action on this cell. iBoxId comes from the caller and is passed
	/// through unchanged. Non-friend shops run the per-slot gates below, and any gate that fails
	/// shows a notice and returns before BuyConfirm.
	/// </summary>
	public void Click( int iBoxId )
	{	
		if( shopType != ShopType.Friend )
		{
			if( shopType == ShopType.Gold )
			{
				// Same condition that shows soldOut on gold slot 0: purchases made have reached
				// the number of tiers.
				if( iIdx == 0 && EpicTales.s_Instance.m_iGoldBuyCount5 >= EpicTales.s_Instance.m_protoDataMgr.goldShopLimit.Count )
				{
					UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
					UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(205));
					return;
				}
			}
			else if( shopType == ShopType.Shoes )
			{
				// Shoes slot 0 is gated the same way, against shoesShopLimit.
				if( iIdx == 0 && EpicTales.s_Instance.m_iShoesBuyCount5 >= EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit.Count )
				{
					UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
					UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(205));
					return;
				}
			}
			else if( shopType == ShopType.Gem )
			{
				// Gem slot 0 is blocked while a bag is held. Other gem slots have no gate here,
				// even when their soldOut mark is showing.
				if( iIdx == 0 && EpicTales.s_Instance.m_iGemBagCount > 0 )
				{
					UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
					UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(407));
					return;
				}
			}
			else if (shopType == ShopType.Trophy)
			{
				if (iIdx == 0)
				{
					// Trophy slot 0 is blocked once item 1 has been bought, the same state that
					// starts its countdown.
					if (EpicTales.s_Instance.m_iTrophyShopItem1Count > 0)
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
						UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(407));
						return;
					}
				}
				else if (iIdx == 1)
				{
					if (EpicTales.s_Instance.m_iTrophyShoesBagCount > 0)
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
						UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(407));
						return;
					}
				}
				else if (iIdx == 2)
				{
					// A positive remainder means the slot is still waiting, so notice 4283 is
					// shown. At zero or less the purchase proceeds.
					if (EpicTales.s_Instance.m_fTrophyBuyTime3 - TimeManager.realtimeSinceStartup > 0)
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
						UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4283));
						return;
					}
				}
				else if (iIdx == 3)
				{
					if (EpicTales.s_Instance.m_fTrophyBuyTime4 - TimeManager.realtimeSinceStartup > 0)
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
						UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4283));
						return;
					}
				}
				else if (iIdx == 4)
				{
					if (EpicTales.s_Instance.m_fTrophyBuyTime5 - TimeManager.realtimeSinceStartup > 0)
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
						UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4283));
						return;
					}
				}
			}

			// Reached by every non-Friend type that passed its gate, including all summon slots,
			// which have no gate here.
			UIManager.s_Instance.m_ShopMenu.BuyConfirm(shopType, iBoxId, (byte)iIdx);
		}
		else
		{
			// Friend purchases skip all gates above and do not pass shopType.
			UIManager.s_Instance.m_CooperativeMenu.friendShopMenu.BuyConfirm(iBoxId, (byte)iIdx);
		}		
	}
}
