/*
 * Drives one shop package button: RefreshCell fills its texts and chooses between showing the
 * price (Icon and PriceText) or a status line (FreeText), Update keeps the countdown and seed hero
 * icon current, and Click turns a press into a banner popup or a notice. Normal cells are fixed
 * products chosen by iIdx 0 to 5, judged from flags and counters in
 * EpicTales.s_Instance.m_PackageShop and the lord level. Other cells use the ProtoPackageList
 * entry whose No minus 1 equals iIdx, found and cached in data by RefreshCell. Click does nothing
 * for such a cell until RefreshCell has filled data. Every purchase path hands
 * BannerPopupMgr.SetAdsList a one-entry list, creating that popup from a prefab the first time and
 * storing it on EpicTales.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI ;

public class PackageCell : MonoBehaviour 
{
	public ShopType					shopType;
	public PackageType 				packageType;
	/// <summary>
	/// Slot number: selects the fixed product for normal cells and, plus 1, the package No for the
	/// others; it also indexes PackBuyCountList.
	/// </summary>
	public int						iIdx;
	public Text						Title1;
	public Text						Title2;
	public Image					Icon;
	public Text						PriceText;
	public Text						FreeText;
	public Text					    TimeText;
    public GameObject               trophy;
    public Text                     trophyCount;

    public Image PackageImg;
	public Image					HeroIcon;

    /// <summary>
    /// Only the seed cell (iIdx 3) toggles this; it is shown while seed buys remain.
    /// </summary>
    public GameObject mg_NotifyIcon = null;

    /// <summary>
    /// Hero id last drawn into HeroIcon, compared each frame so the icon is redrawn only when the
    /// seed main hero changes.
    /// </summary>
    private int iHeroId;
    /// <summary>
    /// Cached package entry for non-normal cells; stays null until RefreshCell resolves it.
    /// </summary>
    private ProtoPackageList data;

    // Use this for initialization
    void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{
		// Normal cells only need per-frame work for the seed slot's hero icon; the others have no
		// timer.
		if(packageType == PackageType.Normal)
		{
			if(iIdx == 3)
			{
				if(iHeroId != EpicTales.s_Instance.m_ShopMainHero[(int)MainHeroType.seed])
				{
					SetSpecialHero();
				}
			}
		}
		else
		{
            // Re-checks the sale window every frame so the cell flips to the ended state while the
            // shop is open.
            if (data != null)
            {
                float ftime = UIManager.s_Instance.IsPackageBuyPeriod(data);
                if (ftime <= 0)
                {
                    TimeText.text = Translation.GetStr(10279);
                    FreeText.text = Translation.GetStr(10279);
                    Title2.gameObject.SetActive(false);
                    FreeText.gameObject.SetActive(true);
                    Icon.gameObject.SetActive(false);
                    PriceText.gameObject.SetActive(false);
                }
                else
				{
                    // The remaining time is truncated to a whole int before formatting.
                    TimeText.text = EpicTales.s_Instance.RemainTimeToString7((int)ftime);
                }
            }
		}
	}

	/// <summary>
	/// Recomputes all visible state from shared shop data; each branch sets which of FreeText, Icon
	/// and PriceText is active, so the last call fully decides what the cell shows.
	/// </summary>
	public void RefreshCell()
	{
		if(packageType == PackageType.Normal)
		{
			// Start pack: one purchase, after which the price is swapped for the text 6081.
			if(iIdx == 0)
			{
				Title2.text = Translation.GetStr(10270);

				if(EpicTales.s_Instance.m_PackageShop.StartPackBuy == false)
				{
					FreeText.gameObject.SetActive(false);
                    Icon.gameObject.SetActive(true);
					PriceText.gameObject.SetActive(true);
				}
				else
				{
                    FreeText.text = Translation.GetStr(6081);
					FreeText.gameObject.SetActive(true);
					Icon.gameObject.SetActive(false);
					PriceText.gameObject.SetActive(false);
				}
			}
			else if(iIdx == 1)
			{
				if(EpicTales.s_Instance.m_PackageShop.LevelPackBuyStep >= 8) //max
				{
                    FreeText.text = Translation.GetStr(6081);
					FreeText.gameObject.SetActive(true);
					Title2.gameObject.SetActive(false);
					Icon.gameObject.SetActive(false);
					PriceText.gameObject.SetActive(false);
				}
				else
				{
					FreeText.gameObject.SetActive(false);

					// The advertised level is 20 below lord level 20 or at step 0, else (step + 1)
					// * 10, e.g. step 3 shows 40.
					if(EpicTales.s_Instance.m_iLordLevel < 20)
					{
                        Title2.text = string.Format(Translation.GetStr(10271), 20);
					}
					else
					{
						{
							if(EpicTales.s_Instance.m_PackageShop.LevelPackBuyStep == 0)
							{
                                Title2.text = string.Format(Translation.GetStr(10271), 20);
							}
							else
							{
                                Title2.text = string.Format(Translation.GetStr(10271), (EpicTales.s_Instance.m_PackageShop.LevelPackBuyStep + 1) * 10);
							}
						}
					}
				}
			}
			else if(iIdx == 2)
			{
                // Shows buys left out of 3, e.g. GrowthPackBuyCount 1 formats as 2 of 3.
                Title2.text = string.Format(Translation.GetStr(10272) + "\n" + Translation.GetStr(10275), (3 - EpicTales.s_Instance.m_PackageShop.GrowthPackBuyCount), 3);

				if(EpicTales.s_Instance.m_PackageShop.GrowthPackBuyCount < 3)
				{
					FreeText.gameObject.SetActive(false);
                    Icon.gameObject.SetActive(true);
					PriceText.gameObject.SetActive(true);
				}
				else
				{
                    FreeText.text = Translation.GetStr(6081);
					FreeText.gameObject.SetActive(true);
					Icon.gameObject.SetActive(false);
					PriceText.gameObject.SetActive(false);
				}
			}
			else if(iIdx == 3)//seed
			{
				if(EpicTales.s_Instance.m_PackageShop.SeedPackDay > 0)
				{
					// Once bought, SeedPackDay counts from 7 down to 1, so iDay = 8 - SeedPackDay:
					// 7 gives day 1 and 1 gives day 7; iCount is buys left out of 3.
					int iDay = 7 - EpicTales.s_Instance.m_PackageShop.SeedPackDay + 1;
					int iCount = 3 - EpicTales.s_Instance.m_PackageShop.SeedPackBuyCount;

                    Title2.text = string.Format(Translation.GetStr(10280), iDay, iCount, 3);

					if(iCount == 0)
					{
						FreeText.text = string.Format(Translation.GetStr(10281), iDay, 7);
                        mg_NotifyIcon.SetActive(false);
					}
					else
					{
						FreeText.text = string.Format(Translation.GetStr(10282), iDay, 7);
                        mg_NotifyIcon.SetActive(true);
					}

					FreeText.gameObject.SetActive(true);
                    Icon.gameObject.SetActive(false);
					PriceText.gameObject.SetActive(false);
				}
				else
				{
                    // Not yet bought: shows the purchase title and price instead of the daily
                    // progress.
                    Title2.text = Translation.GetStr(10269);
					FreeText.gameObject.SetActive(false);
                    Icon.gameObject.SetActive(true);
					PriceText.gameObject.SetActive(true);
				}

				// Redraws the hero icon on every refresh of the seed cell, whether or not it was
				// bought.
				SetSpecialHero();
			}
			else if (iIdx == 4)
			{
				Title2.text = string.Format(Translation.GetStr(10295), 50);

				if (EpicTales.s_Instance.m_PackageShop.Growth1thPackBuy == false)
				{
					// The level 50 pack is sellable only up to lord level 50; above that the cell
					// shows the ended text 10279 and hides the title.
					if ( EpicTales.s_Instance.m_iLordLevel > 50 )
					{
						FreeText.text = Translation.GetStr(10279);
						Title2.gameObject.SetActive( false );
						FreeText.gameObject.SetActive(true);
						Icon.gameObject.SetActive(false);
						PriceText.gameObject.SetActive(false);
					}
					else
					{
						FreeText.gameObject.SetActive(false);
						Icon.gameObject.SetActive(true);
						PriceText.gameObject.SetActive(true);
					}
					
				}
				else
				{
					FreeText.text = Translation.GetStr(6081);
					FreeText.gameObject.SetActive(true);
					Icon.gameObject.SetActive(false);
					PriceText.gameObject.SetActive(false);
				}
			}
			else if (iIdx == 5)
			{
				Title2.text = string.Format(Translation.GetStr(10295), 80);

				if (EpicTales.s_Instance.m_PackageShop.Growth2thPackBuy == false)
				{
					// 51LV -80LV
					if ( ( EpicTales.s_Instance.m_iLordLevel < 51 ) || 
					     ( EpicTales.s_Instance.m_iLordLevel > 80 ) )
					{
						FreeText.text = Translation.GetStr(10279);
						Title2.gameObject.SetActive( false );
						FreeText.gameObject.SetActive(true);
						Icon.gameObject.SetActive(false);
						PriceText.gameObject.SetActive(false);
					}
					else
					{
						FreeText.gameObject.SetActive(false);
						Icon.gameObject.SetActive(true);
						PriceText.gameObject.SetActive(true);
					}
					
				}
				else
				{
					FreeText.text = Translation.GetStr(6081);
					FreeText.gameObject.SetActive(true);
					Icon.gameObject.SetActive(false);
					PriceText.gameObject.SetActive(false);
				}
			}
		}
		else
		{
            // Without RootSingleTone the package list cannot be read, so the cell is left as it
            // was.
            if ( RootSingleTone.s_Instance != null )
            {
                if (data == null)
                {
                    // Linear search assigns data before testing it, so if no entry matches, data
                    // is left at the last entry examined.
                    for (int i = 0; i < RootSingleTone.s_Instance.packageList.Count; ++i)
                    {
                        data = RootSingleTone.s_Instance.packageList[i];

                        // No is 1-based and iIdx 0-based, so No 3 belongs to slot 2.
                        if (data.No-1 == iIdx)
                        {
                            break;
                        }
                    }
                }

                if (data.Trophy > 0)
                {
                    trophy.SetActive(true);
                    trophyCount.text = string.Format("x{0}", data.Trophy);
                }
                    
                else
                    trophy.SetActive(false);

                Title1.text = data.Desc;

			    // Nos 1-5 and 6-10 share prices and sprites pairwise, e.g. No 7 gets "11,000" and
			    // PackageItem_05; any other No keeps the previous price text and sprite.
			    if (data.No == 1 || data.No == 6)
			    {
                    PriceText.text = "5,500";
				    PackageImg.sprite = BundleResources.Load<Sprite>("Texture/UI/ShopUI/PackageItem_04");
			    }
			    else if (data.No == 2 || data.No == 7)
			    {
                    PriceText.text = "11,000";
				    PackageImg.sprite = BundleResources.Load<Sprite>("Texture/UI/ShopUI/PackageItem_05");
			    }
			    else if (data.No == 3 || data.No == 8)
			    {
                    PriceText.text = "33,000";
				    PackageImg.sprite = BundleResources.Load<Sprite>("Texture/UI/ShopUI/PackageItem_06");
			    }
			    else if (data.No == 4 || data.No == 9)
			    {
                    PriceText.text = "55,000";
				    PackageImg.sprite = BundleResources.Load<Sprite>("Texture/UI/ShopUI/PackageItem_07");
			    }
			    else if (data.No == 5 || data.No == 10)
			    {
                    PriceText.text = "110,000";
				    PackageImg.sprite = BundleResources.Load<Sprite>("Texture/UI/ShopUI/PackageItem_08");
			    }

			    // A result of zero or less means the sale window is over, and overrides every
			    // buy-count state below.
			    float ftime = UIManager.s_Instance.IsPackageBuyPeriod(data);
			    if (ftime <= 0)
			    {
                    TimeText.text = Translation.GetStr(10279);
				    FreeText.text = Translation.GetStr(10279);
				    Title2.gameObject.SetActive(false);
				    FreeText.gameObject.SetActive(true);
				    Icon.gameObject.SetActive(false);
				    PriceText.gameObject.SetActive(false);
			    }
                else
                {
                    TimeText.text = EpicTales.s_Instance.RemainTimeToString7((int)ftime);

                    // A BuyCount above zero is a purchase limit checked against this slot's count;
                    // at the limit the cell shows the sold-out text 6081 but keeps the count line.
                    if (data.BuyCount > 0 && EpicTales.s_Instance.m_PackageShop.PackBuyCountList[iIdx] >= data.BuyCount)
                    {
                        FreeText.text = Translation.GetStr(6081);
                        Title2.text = string.Format(Translation.GetStr(10273) + "\n" + Translation.GetStr(10275), EpicTales.s_Instance.m_PackageShop.PackBuyCountList[iIdx], data.BuyCount);
                        Title2.gameObject.SetActive(true);
                        FreeText.gameObject.SetActive(true);
                        Icon.gameObject.SetActive(false);
                        PriceText.gameObject.SetActive(false);
                    }
                    else if (data.BuyCount > 0)
                    {
                        Title2.text = string.Format(Translation.GetStr(10273) + "\n" + Translation.GetStr(10275), EpicTales.s_Instance.m_PackageShop.PackBuyCountList[iIdx], data.BuyCount);
                        Title2.gameObject.SetActive(true);
                        FreeText.gameObject.SetActive(false);
                        Icon.gameObject.SetActive(true);
                        PriceText.gameObject.SetActive(true);
                    }
                    else
                    {
                        // A BuyCount of zero or less has no limit, so the title shows text 10274
                        // without counts.
                        Title2.text = Translation.GetStr(10274);
                        Title2.gameObject.SetActive(true);
                        FreeText.gameObject.SetActive(false);
                        Icon.gameObject.SetActive(true);
                        PriceText.gameObject.SetActive(true);
                    }
                }
            }
        }
	}

	/// <summary>
	/// Repeats RefreshCell's eligibility checks at press time and either shows a notice explaining
	/// why the product cannot be bought, or opens the purchase flow.
	/// </summary>
	public void Click(int idx)
	{
		if(packageType == PackageType.Normal)
		{
			if(iIdx == 0)
			{
				if(EpicTales.s_Instance.m_PackageShop.StartPackBuy == false)
				{
					// The fixed-product banner entry uses ADSNo 0, a fixed tag as ADSUrl, special
					// true and the slot number as product.
					List<ProtoADSList> adsList = new List<ProtoADSList>();

					ProtoADSList ads = new ProtoADSList();
					ads.ADSNo = 0;
					ads.ADSUrl = "StartPack";
					ads.paramList = new ParamData();
					ads.paramList.special = true;
					ads.paramList.product = "0";
					
					adsList.Add(ads);

					// 배너 팝업 (스페셜 상품)
					if( null == EpicTales.s_Instance.m_BannerPopupMgr ) 
					{
						// The banner popup is created once from its prefab and kept on EpicTales
						// for later presses.
						GameObject go = BundleResources.Load("Prefabs/UI/Popup/BannerPopup") as GameObject;
						GameObject bannerPopup = (GameObject)GameObject.Instantiate( go , Vector3.zero , Quaternion.identity );
						
						EpicTales.s_Instance.m_BannerPopupMgr = bannerPopup.GetComponent<BannerPopupMgr>();
					}
					
					EpicTales.s_Instance.m_BannerPopupMgr.SetAdsList(adsList , false);
				}
				else
				{
					UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
					UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(407));
				}
			}
			else if(iIdx == 1)
			{
				if(EpicTales.s_Instance.m_PackageShop.LevelPackBuyStep >= 8) //max
				{
					UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
					UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(263));
				}
				else
				{
					if(EpicTales.s_Instance.m_iLordLevel >= 20)
					{
						// The step must be below lord level / 10, e.g. level 35 gives 3, so step 2
						// may buy while step 3 is told the next threshold, 40.
						if(EpicTales.s_Instance.m_PackageShop.LevelPackBuyStep < EpicTales.s_Instance.m_iLordLevel / 10)
						{
							List<ProtoADSList> adsList = new List<ProtoADSList>();
							
							ProtoADSList ads = new ProtoADSList();
							ads.ADSNo = 0;
							ads.ADSUrl = "LevelPack";
							ads.paramList = new ParamData();
							ads.paramList.special = true;
							ads.paramList.product = "1";
							
							adsList.Add(ads);

							// 배너 팝업 (스페셜 상품)
							if( null == EpicTales.s_Instance.m_BannerPopupMgr ) 
							{
								GameObject go = BundleResources.Load("Prefabs/UI/Popup/BannerPopup") as GameObject;
								GameObject bannerPopup = (GameObject)GameObject.Instantiate( go , Vector3.zero , Quaternion.identity );
								
								EpicTales.s_Instance.m_BannerPopupMgr = bannerPopup.GetComponent<BannerPopupMgr>();
							}
							
							EpicTales.s_Instance.m_BannerPopupMgr.SetAdsList(adsList , false);
						}
						else
						{
							UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);

                            UIManager.s_Instance.m_NoticePopup.Setting (string.Format(Translation.GetStr(10277), (EpicTales.s_Instance.m_PackageShop.LevelPackBuyStep + 1) * 10));
						}
					}
					else
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting (string.Format(Translation.GetStr(10277), 20));
					}
				}
			}
			else if(iIdx == 2)
			{
				if(EpicTales.s_Instance.m_PackageShop.GrowthPackBuyCount < 3)
				{
					List<ProtoADSList> adsList = new List<ProtoADSList>();
					
					ProtoADSList ads = new ProtoADSList();
					ads.ADSNo = 0;
					ads.ADSUrl = "GrowthPack";
					ads.paramList = new ParamData();
					ads.paramList.special = true;
					ads.paramList.product = "2";
					
					adsList.Add(ads);
					
					// 배너 팝업 (스페셜 상품)
					if( null == EpicTales.s_Instance.m_BannerPopupMgr ) 
					{
						GameObject go = BundleResources.Load("Prefabs/UI/Popup/BannerPopup") as GameObject;
						GameObject bannerPopup = (GameObject)GameObject.Instantiate( go , Vector3.zero , Quaternion.identity );
						
						EpicTales.s_Instance.m_BannerPopupMgr = bannerPopup.GetComponent<BannerPopupMgr>();
					}
					
					EpicTales.s_Instance.m_BannerPopupMgr.SetAdsList(adsList , false);
				}
				else
				{
					UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
					UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(205));
				}
			}
			else if(iIdx == 3)//seed
			{
				// After the first seed purchase, later buys go straight to BuyConfirm with the
				// boss hero package type and 99 instead of the banner, capped at 3.
				if(EpicTales.s_Instance.m_PackageShop.SeedPackDay > 0)
				{
					if(EpicTales.s_Instance.m_PackageShop.SeedPackBuyCount >= 3)
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
						UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(480));
					}
					else
					{
                        UIManager.s_Instance.m_ShopMenu.BuyConfirm(ShopType.Package, (int)PackageType.BossHeroPackage, 99);
					}
				}
				else
				{
					List<ProtoADSList> adsList = new List<ProtoADSList>();
					
					ProtoADSList ads = new ProtoADSList();
					ads.ADSNo = 0;
					ads.ADSUrl = "SeedPack";
					ads.paramList = new ParamData();
					ads.paramList.special = true;
					ads.paramList.product = "3";
					
					adsList.Add(ads);
					
					// 배너 팝업 (스페셜 상품)
					if( null == EpicTales.s_Instance.m_BannerPopupMgr ) 
					{
						GameObject go = BundleResources.Load("Prefabs/UI/Popup/BannerPopup") as GameObject;
						GameObject bannerPopup = (GameObject)GameObject.Instantiate( go , Vector3.zero , Quaternion.identity );
						
						EpicTales.s_Instance.m_BannerPopupMgr = bannerPopup.GetComponent<BannerPopupMgr>();
					}
					
					EpicTales.s_Instance.m_BannerPopupMgr.SetAdsList(adsList , false);
				}
			}
			else if( iIdx == 4) //50 LV. 상품
			{
				if ( EpicTales.s_Instance.m_PackageShop.Growth1thPackBuy == false )
				{
					// Same level cap as the refresh view, so a press beyond level 50 gets notice
					// 10278.
					if ( EpicTales.s_Instance.m_iLordLevel > 50 )
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
						UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr(10278));
					}
					else
					{
						List<ProtoADSList> adsList = new List<ProtoADSList>();
						
						ProtoADSList ads = new ProtoADSList();
						ads.ADSNo = 0;
						ads.ADSUrl = "Growth1thPack";
						ads.paramList = new ParamData();
						ads.paramList.special = true;
						ads.paramList.product = "4";
						
						adsList.Add(ads);
						
						// 배너 팝업 (스페셜 상품)
						if( null == EpicTales.s_Instance.m_BannerPopupMgr ) 
						{
							GameObject go = BundleResources.Load("Prefabs/UI/Popup/BannerPopup") as GameObject;
							GameObject bannerPopup = (GameObject)GameObject.Instantiate( go , Vector3.zero , Quaternion.identity );
							
							EpicTales.s_Instance.m_BannerPopupMgr = bannerPopup.GetComponent<BannerPopupMgr>();
						}
						
						EpicTales.s_Instance.m_BannerPopupMgr.SetAdsList(adsList , false);
					}
				}
				else
				{
					UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
					UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(407));
				}
			}
			else if( iIdx == 5) //80 LV. 상품
			{
				// 51LV -80LV
				if ( EpicTales.s_Instance.m_PackageShop.Growth2thPackBuy == false )
				{
					if ( EpicTales.s_Instance.m_iLordLevel < 51 || EpicTales.s_Instance.m_iLordLevel > 80 )
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
						UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr(10278));
					}
					else
					{
						List<ProtoADSList> adsList = new List<ProtoADSList>();
						
						ProtoADSList ads = new ProtoADSList();
						ads.ADSNo = 0;
						ads.ADSUrl = "Growth2thPack";
						ads.paramList = new ParamData();
						ads.paramList.special = true;
						ads.paramList.product = "5";
						
						adsList.Add(ads);
						
						// 배너 팝업 (스페셜 상품)
						if( null == EpicTales.s_Instance.m_BannerPopupMgr ) 
						{
							GameObject go = BundleResources.Load("Prefabs/UI/Popup/BannerPopup") as GameObject;
							GameObject bannerPopup = (GameObject)GameObject.Instantiate( go , Vector3.zero , Quaternion.identity );
							
							EpicTales.s_Instance.m_BannerPopupMgr = bannerPopup.GetComponent<BannerPopupMgr>();
						}
						
						EpicTales.s_Instance.m_BannerPopupMgr.SetAdsList(adsList , false);
					}
				}
				else
				{
					UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
					UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(407));
				}
			}
		}
		else if (data != null)
		{
            // The ended sale window is checked before the purchase limit, matching the order in
            // RefreshCell.
            if (UIManager.s_Instance.IsPackageBuyPeriod(data) <= 0)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10278));
            }
            else if (data.BuyCount > 0 && EpicTales.s_Instance.m_PackageShop.PackBuyCountList[iIdx] >= data.BuyCount)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(263));
            }
            else
            {
			
				List<ProtoADSList> adsList = new List<ProtoADSList>();

				ProtoADSList ads = new ProtoADSList();
				// Unlike fixed products, the entry carries the real package No, link, image and
				// description, with special false and product No - 1, which equals iIdx for a
				// matched entry.
				ads.ADSNo = data.No;
				ads.ADSUrl = data.Url;
				ads.ImgName = data.ImgName;
				ads.Desc = data.Desc;
				ads.paramList = new ParamData();
				ads.paramList.special = false;
				ads.paramList.product = (data.No-1).ToString();
				
				adsList.Add(ads);
				
                if (adsList.Count>0)
                {
                    // 배너 팝업 (스페셜 상품)
                    if (null == EpicTales.s_Instance.m_BannerPopupMgr)
                    {
                        GameObject go = BundleResources.Load("Prefabs/UI/Popup/BannerPopup") as GameObject;
                        GameObject bannerPopup = (GameObject)GameObject.Instantiate(go, Vector3.zero, Quaternion.identity);

                        EpicTales.s_Instance.m_BannerPopupMgr = bannerPopup.GetComponent<BannerPopupMgr>();
                    }

                    EpicTales.s_Instance.m_BannerPopupMgr.SetAdsList(adsList, false);
                }
			}
		}
	}

	/// <summary>
	/// Does nothing when HeroIcon is unassigned; otherwise records the drawn id in iHeroId so
	/// Update stops redrawing until the seed main hero changes.
	/// </summary>
	void SetSpecialHero()
	{
		if(HeroIcon)
		{
			iHeroId = EpicTales.s_Instance.m_ShopMainHero[(int)MainHeroType.seed];
			HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon( EpicTales.s_Instance.m_protoDataMgr.heroElementDic[ EpicTales.s_Instance.m_ShopMainHero[(int)MainHeroType.seed] ].heroIcon ); 
		}
	}
}
