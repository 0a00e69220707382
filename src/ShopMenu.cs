/*
 * Runs a shop screen with summon, gold, gem, package and trophy tabs. ChangeShop creates each
 * tab's prefab under parentObj the first time it is needed and keeps only the chosen tab active.
 * BuyShop checks local balances and limits, then starts the coroutine for the shop type; Package
 * reuses CoSummon. Each coroutine sends the purchase, copies the returned balances, deadlines and
 * counters into EpicTales.s_Instance, and opens a result popup or summon effect. Deadlines are
 * stored as absolute TimeManager.realtimeSinceStartup values, so time left is deadline minus now.
 * rewardList is cleared and refilled per purchase by CoSummon, CoTrophy and BuyTutoShop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Locus.NetMessage;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu component for the shop screen. It holds the lazily created tab objects and the shared
/// scrollbar, and it serves as the coroutine host for every purchase request, so disabling it stops
/// any purchase still waiting on the server.
/// </summary>
public class ShopMenu : UIMenu
{
	//! public Var
	public ShopType shopType = ShopType.Summon;
	[HideInInspector]
	public GameObject summonMenu = null;
	[HideInInspector]
	public GameObject goldMenu = null;
	[HideInInspector]
	public GameObject shoesMenu = null;
	[HideInInspector]
	public GameObject gemMenu = null;
	[HideInInspector]
	public GameObject trophyMenu = null;
	public GameObject packageBtn = null;
	/// <summary>
	/// One highlight object per tab. ChangeShop turns on only the element whose index equals
	/// (int)shopType and turns off every other element.
	/// </summary>
	public GameObject[] shopSelectImg = null;
	[HideInInspector]
	public GridLayoutGroup gemLayout;
	[HideInInspector]
	public GameObject getBagObj;
	/// <summary>
	/// One horizontal scrollbar shared by all tabs. The Summon, Gem and Trophy prefabs are wired to
	/// it when they are created. ChangeShop shows it for Summon, Gem, Package and Trophy and hides
	/// it otherwise.
	/// </summary>
	public GameObject scrollBar;
	/// <summary>
	/// Optional notify icons; null skips their updates. The summon icon follows the two summon
	/// deadlines and the package icon follows the seed package state.
	/// </summary>
	public GameObject mg_SummonNotifyIcon;
	public GameObject mg_PackageNotifyIcon;
	/// <summary>
	/// Parent transform for every instantiated tab, so all tabs share one position in the shop
	/// layout.
	/// </summary>
	public GameObject parentObj;
	[HideInInspector]
	public List<ShopReward> rewardList = new List<ShopReward>();
    [HideInInspector]
    public PackageMenu packageMenu;

    /// <summary>
    /// Trophy coin counter. It is visible only while the trophy tab exists and is active, as
    /// decided by RefreshTrophyText.
    /// </summary>
    public GameObject trophyObj;
    public Text trophyText;
    //! private Var
    void OnEnable()
    {
        // The counter's visibility is not updated while the menu is disabled, so it is recomputed
        // from trophyMenu and the current coin balance on each enable.
        RefreshTrophyText();
    }

    // Update is called once per frame
	void Update () 
	{
		// Runs every frame, so a free summon that becomes available while the shop is open lights
		// its icon without reopening the menu.
		if (mg_SummonNotifyIcon != null)
		{
			// Seconds left until each stored deadline; zero or negative means the deadline has
			// passed. Example: deadline 1600 and now 1650 give -50, so the icon turns on.
			float fSummonBuyTime1 = EpicTales.s_Instance.m_fSummonBuyTime1 - TimeManager.realtimeSinceStartup;
			float fSummonBuyTime5 = EpicTales.s_Instance.m_fSummonBuyTime5 - TimeManager.realtimeSinceStartup;
			if (fSummonBuyTime1 <= 0 || fSummonBuyTime5 <= 0)
			{
				// The activeSelf checks avoid calling SetActive every frame when the state has not
				// changed.
				if (!mg_SummonNotifyIcon.activeSelf)
				{
					mg_SummonNotifyIcon.SetActive(true);
				}
			}
			else
			{
				if (mg_SummonNotifyIcon.activeSelf)
				{
					mg_SummonNotifyIcon.SetActive(false);
				}
			}
		}

        if (mg_PackageNotifyIcon != null)
        {
            // The icon stays on while SeedPackDay is positive and fewer than 3 seed packs have
            // been bought. BuyShop uses the same limit of 3 to refuse further package purchases.
            if(EpicTales.s_Instance.m_PackageShop.SeedPackDay > 0 && EpicTales.s_Instance.m_PackageShop.SeedPackBuyCount < 3)
            {
                mg_PackageNotifyIcon.SetActive(true);
            }
            else
            {
                mg_PackageNotifyIcon.SetActive(false);
            }
        }
	}

	public void HideMenu()
	{ 
		// Hides through UIManager by menu name rather than deactivating this object directly, so
		// UIManager's own record of open menus stays consistent.
		UIManager.s_Instance.HideMenu(MENUNAME_E.ShopMenu);
	}

	/// <summary>
	/// Opens the tab stored in shopType, then repeats the summon icon check from Update so the icon
	/// is correct before the first frame is drawn.
	/// </summary>
	public void SettingMenu()
	{
		ChangeShop((int)shopType);
		if (mg_SummonNotifyIcon != null)
		{
			float fSummonBuyTime1 = EpicTales.s_Instance.m_fSummonBuyTime1 - TimeManager.realtimeSinceStartup;
			float fSummonBuyTime5 = EpicTales.s_Instance.m_fSummonBuyTime5 - TimeManager.realtimeSinceStartup;
			if (fSummonBuyTime1 <= 0 || fSummonBuyTime5 <= 0)
			{
				if (!mg_SummonNotifyIcon.activeSelf)
				{
					mg_SummonNotifyIcon.SetActive(true);
				}
			}
			else
			{
				if (mg_SummonNotifyIcon.activeSelf)
				{
					mg_SummonNotifyIcon.SetActive(false);
				}
			}
		}

		// When EpicTales.IsTutorial(0) holds, tutorial dialogue id 12 is started after the tab has
		// been opened.
		if (EpicTales.IsTutorial(0))
		{
			EpicTales.s_Instance.TutoDialogue(12);
		}
	}

	private void RefreshTrophyText()
	{
        // trophyObj and trophyText must be assigned. coinExchangeDic must contain key 1 whenever
        // the trophy tab is active, or the indexer throws.
        if (trophyMenu != null && trophyMenu.activeSelf)
        {
            trophyObj.SetActive(true);
            // The "n0" format prints the balance with group separators and no decimals, for
            // example 12345 becomes "12,345" under an English culture.
            trophyText.text = EpicTales.s_Instance.coinExchangeDic[1].ExchangeCoin.ToString("n0");
        }
        else
        {
            trophyObj.SetActive(false);
        }
    }

	/// <summary>
	/// Takes an int so UI buttons can pass a tab number. The cast is not range-checked: a value
	/// matching no ShopType member opens no tab, hides the scrollbar, and leaves the highlights
	/// driven only by the index comparison.
	/// </summary>
	public void ChangeShop(int iShopType)
	{
		shopType = (ShopType)iShopType;

		if (shopType == ShopType.Summon)
		{
			if (summonMenu == null)
			{
				// Lazy creation: the prefab is loaded and instantiated only on first use. Later
				// calls only reactivate the instance, so a tab keeps its scroll position and state
				// between visits.
				GameObject tmpProfObj = BundleResources.Load("Prefabs/UI/Menu/SummonMenu") as GameObject;
				summonMenu = Instantiate(tmpProfObj);
				// Assigning transform.parent keeps the world position and scale, so local scale
				// and position are reset right after to place the tab at the parent's origin at
				// its native size.
				summonMenu.transform.parent = this.parentObj.transform;//! 부모지정
				summonMenu.transform.localScale = Vector3.one;
				summonMenu.transform.localPosition = Vector3.zero;

				// Assumes the prefab's first child carries a ScrollRect. Wiring the shared
				// scrollbar here means only one scrollbar object is needed for every tab.
				summonMenu.transform.GetChild(0).GetComponent<ScrollRect>().horizontalScrollbar = this.scrollBar.GetComponent<Scrollbar>();
			}
			else
			{
				summonMenu.SetActive(true);
			}
			// Deactivates every other tab. The checks skip tabs that have not been instantiated
			// yet.
			if (goldMenu) goldMenu.SetActive(false);
			if (shoesMenu) shoesMenu.SetActive(false);
			if (gemMenu) gemMenu.SetActive(false);
            if (packageMenu) packageMenu.gameObject.SetActive(false);
            if (trophyMenu) trophyMenu.gameObject.SetActive(false);
        }
		else if (shopType == ShopType.Gold || shopType == ShopType.Shoes)
		{
			// Gold and Shoes both resolve here, and shopType is rewritten to Gold, so the
			// highlight loop and the scrollbar logic below treat the request as the Gold tab.
			shopType = ShopType.Gold;
			if (goldMenu == null)
			{
				GameObject tmpProfObj = BundleResources.Load("Prefabs/UI/Menu/GoldMenu") as GameObject;
				goldMenu = Instantiate(tmpProfObj);
				goldMenu.transform.parent = this.parentObj.transform;//! 부모지정
				goldMenu.transform.localScale = Vector3.one;
				goldMenu.transform.localPosition = Vector3.zero;
			}
			else
			{
				goldMenu.gameObject.SetActive(true);
			}
			if (summonMenu) summonMenu.SetActive(false);
			if (shoesMenu) shoesMenu.SetActive(false);
			if (gemMenu) gemMenu.SetActive(false);
            if (packageMenu) packageMenu.gameObject.SetActive(false);
            if (trophyMenu) trophyMenu.gameObject.SetActive(false);
        }
        else if (shopType == ShopType.Shoes)
        {
            if (shoesMenu == null)
            {
                GameObject tmpProfObj = BundleResources.Load("Prefabs/UI/Menu/ShoesMenu") as GameObject;
                shoesMenu = Instantiate(tmpProfObj);
                shoesMenu.transform.parent = this.parentObj.transform;//! 부모지정
                shoesMenu.transform.localScale = Vector3.one;
                shoesMenu.transform.localPosition = Vector3.zero;
            }
            else
            {
                shoesMenu.gameObject.SetActive(true);
            }
            if (summonMenu) summonMenu.SetActive(false);
            if (goldMenu) goldMenu.SetActive(false);
            if (gemMenu) gemMenu.SetActive(false);
            if (packageMenu) packageMenu.gameObject.SetActive(false);
            if (trophyMenu) trophyMenu.gameObject.SetActive(false);
        }
        else if (shopType == ShopType.Gem)
		{
			if (gemMenu == null)
			{
				GameObject tmpProfObj = BundleResources.Load("Prefabs/UI/Menu/GemMenu") as GameObject;
				gemMenu = Instantiate(tmpProfObj);
				gemMenu.transform.parent = this.parentObj.transform;//! 부모지정
				gemMenu.transform.localScale = Vector3.one;
				gemMenu.transform.localPosition = Vector3.zero;

				gemMenu.transform.GetChild(0).GetComponent<ScrollRect>().horizontalScrollbar = this.scrollBar.GetComponent<Scrollbar>();

				// The gem bag cell and its grid are captured only when the gem tab is first
				// created. Later visits reuse these references for the hiding logic below.
				getBagObj = gemMenu.transform.GetChild(0).GetChild(0).GetChild(0).gameObject;
				gemLayout = gemMenu.transform.GetChild(0).GetChild(0).GetComponent<GridLayoutGroup>();
			}
			else
			{
				gemMenu.gameObject.SetActive(true);
			}
			if (summonMenu) summonMenu.SetActive(false);
			if (goldMenu) goldMenu.SetActive(false);
			if (shoesMenu) shoesMenu.SetActive(false);
            if (packageMenu) packageMenu.gameObject.SetActive(false);
            if (trophyMenu) trophyMenu.gameObject.SetActive(false);
        }
        else if (shopType == ShopType.Package)
        {
            if (packageMenu == null)
			{
                GameObject tmpProfObj = BundleResources.Load("Prefabs/UI/Menu/PackageMenu") as GameObject;
                // The package prefab is kept through its PackageMenu component, set just below,
                // rather than in a GameObject field like the other tabs.
                GameObject tmp = Instantiate(tmpProfObj);
                tmp.transform.parent = this.parentObj.transform;//! 부모지정
                tmp.transform.localScale = Vector3.one;
                tmp.transform.localPosition = Vector3.zero;

                packageMenu = tmp.GetComponent<PackageMenu>();
            }
            else
            {
                packageMenu.gameObject.SetActive(true);
            }
            // Called on first creation and on every reopening, so the package cells are rebuilt
            // each time the tab is shown.
            packageMenu.RefreshAllCell();
            if (summonMenu) summonMenu.SetActive(false);
            if (goldMenu) goldMenu.SetActive(false);
            if (shoesMenu) shoesMenu.SetActive(false);
            if (gemMenu) gemMenu.SetActive(false);
            if (trophyMenu) trophyMenu.gameObject.SetActive(false);
        }
        else if (shopType == ShopType.Trophy)
        {
            if(trophyMenu == null)
            {
                GameObject tmpProfObj = BundleResources.Load("Prefabs/UI/Menu/TrophyMenu") as GameObject;
                trophyMenu = Instantiate(tmpProfObj);
                trophyMenu.transform.parent = this.parentObj.transform;//! 부모지정
                trophyMenu.transform.localScale = Vector3.one;
                trophyMenu.transform.localPosition = Vector3.zero;

                trophyMenu.transform.GetChild(0).GetComponent<ScrollRect>().horizontalScrollbar = this.scrollBar.GetComponent<Scrollbar>();
            }
            else
            {
                trophyMenu.gameObject.SetActive(true);
            }

            if (summonMenu) summonMenu.SetActive(false);
            if (goldMenu) goldMenu.SetActive(false);
            if (shoesMenu) shoesMenu.SetActive(false);
            if (gemMenu) gemMenu.SetActive(false);
            if (packageMenu) packageMenu.gameObject.SetActive(false);
        }

		// The scrollbar is shown for tabs that scroll horizontally and hidden for the rest,
		// including Gold and unmatched values.
		if (shopType == ShopType.Gem)
		{
			// When this NetworkMgr flag is set, the bag cell is hidden and the grid constraint
			// drops by one. The activeSelf test makes this happen once per gemMenu instance: a
			// constraint of 4 becomes 3 on the first open and stays 3 afterwards.
			if (NetworkMgr.isReviewVer == true)
			{
				if (getBagObj.activeSelf == true)
				{
					getBagObj.SetActive(false);
					gemLayout.constraintCount -= 1;
				}
			}
			scrollBar.SetActive(true);
		}
		else if ((shopType == ShopType.Summon) || (shopType == ShopType.Package) || (shopType == ShopType.Trophy))
		{
			scrollBar.SetActive(true);
		}
		else
		{
			scrollBar.SetActive(false);
		}

		// Precondition: shopSelectImg has no null elements. Its indices match ShopType values, so
		// with Gold as the selected tab only the element at (int)ShopType.Gold is lit.
		for(int i = 0; i < shopSelectImg.Length; i++)
		{
			if(i == (int)shopType)
			{
				shopSelectImg[i].SetActive(true);
			}
			else
			{
				shopSelectImg[i].SetActive(false);
			}
		}
		// Runs last, after the tabs have been switched, so the trophy counter follows the
		// trophyMenu state just set.
		RefreshTrophyText();
	}

	/// <summary>
	/// Opens the confirmation step for a purchase. Trophy item 4 opens the hero selection popup
	/// instead of the generic buy confirmation, which receives the shop type, box id and item index
	/// unchanged.
	/// </summary>
	public void BuyConfirm(ShopType sType, int iBoxId, byte idx)
	{
        if(sType == ShopType.Trophy && idx == 4)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.SelectHeroSummonPopup, false);
            UIManager.s_Instance.m_SelectHeroSummonPopup.SettingPopup();
        }
        else
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.ShopBuyResultPopup, false);
            UIManager.s_Instance.m_ShopBuyResultPopup.ConfirmPopup(sType, iBoxId, idx);
        }
		
	}

	/// <summary>
	/// Builds a fixed tutorial reward locally without contacting the server. The reward depends on
	/// EpicTales.m_tutoStep; any step other than 2, 3 or 4 keeps the vnum and count at 0.
	/// </summary>
	public void BuyTutoShop()
	{
		rewardList.Clear();

		int iVnum = 0;
		int iCnt = 0;
		if (EpicTales.m_tutoStep == 2)
		{
			iVnum = 1;
			iCnt = 0;
		}

		else if (EpicTales.m_tutoStep == 3)
		{
			iVnum = 201;
			iCnt = 0;
		}

		else if (EpicTales.m_tutoStep == 4)
		{
			iVnum = 2002;
			iCnt = 10;
		}

		// Results are produced only while EpicTales.IsTutorial(0) holds. Otherwise the method ends
		// with rewardList cleared and empty.
		if (EpicTales.IsTutorial(0))
		{
			ShopReward tmpReward = new ShopReward();
			tmpReward.Vnum = iVnum;
			tmpReward.Cnt = iCnt;
			tmpReward.bHaveHero = false;
			tmpReward.HeroPiece = 0;
			rewardList.Add(tmpReward);

			// The same reward is repeated as an SvrRewardItem list because ShowShopSummonEff00
			// takes server item records; 0 is passed as the item index.
			SvrRewardItem tmpShopReward = new SvrRewardItem();
			tmpShopReward.Vnum = iVnum;
			tmpShopReward.Cnt = iCnt;
			List<SvrRewardItem> svrReward = new List<SvrRewardItem>();
			svrReward.Add(tmpShopReward);

			// Refreshes notify data and hides open popups before the summon effect plays, the same
			// order CoSummon uses after a real purchase.
			EpicTales.s_Instance.m_InfoNotifyData.setNotify();
			UIManager.s_Instance.IsShowPopupHide();
			UIManager.s_Instance.ShowShopSummonEff00(svrReward, 0);
			return;
		}
	}

	/// <summary>
	/// Checks balances and limits against local state, then starts the coroutine for the shop type.
	/// When NetworkMgr.IsConnected() is false the method returns with no popup. The server checks
	/// again, and each coroutine handles its own failure codes.
	/// </summary>
	public void BuyShop(ShopType sType, int iBoxId, byte idx)
	{
		if (NetworkMgr.IsConnected() == true)
		{
			if (sType == ShopType.Summon)
			{
				// Summon prices by item index: 0 needs 300 gems, 1 needs 1750, 3 needs 1300, 5
				// needs 98000 gold, and 6 needs 100 gems. Items 2 and 4 can be free depending on
				// their deadlines.
				if (idx == 0)
				{
					if (EpicTales.s_Instance.m_iGem < 300)
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
						UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
						return;
					}
				}
				else if (idx == 1)
				{
					if (EpicTales.s_Instance.m_iGem < 1750)
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
						UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
						return;
					}
				}
				else if (idx == 2)
				{
					// Item 2 is free once m_fSummonBuyTime1 has passed, so the gem check is
					// skipped. While the deadline is still ahead, 130 gems are required.
					if ((EpicTales.s_Instance.m_fSummonBuyTime1 - TimeManager.realtimeSinceStartup) <= 0)
					{

					}
					else
					{
						if (EpicTales.s_Instance.m_iGem < 130)
						{
							UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
							UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
							return;
						}
					}

					// The soul stone inventory check applies whether item 2 is free or paid.
					// Reaching Const.c_iMaxSoulStoneInven blocks the purchase.
					if (EpicTales.s_Instance.soulStoneInven.Count >= Const.c_iMaxSoulStoneInven)
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
						UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.SoulStoneInven);
						return;
					}
				}
				else if (idx == 3)
				{
					if (EpicTales.s_Instance.m_iGem < 1300)
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
						UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
						return;
					}
					// Item 3 checks the soul stone inventory against a fixed count of 190 instead
					// of the shared constant.
					if (EpicTales.s_Instance.soulStoneInven.Count >= 190)
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
						UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.SoulStoneInven);
						return;
					}
				}
				else if (idx == 4)
				{
					// Item 4 is free only when its deadline has passed and m_iSummonBuyCount5 is
					// still below Const.c_iMaxSummonBuyCount. In every other case it costs 9800
					// gold.
					if ((EpicTales.s_Instance.m_fSummonBuyTime5 - TimeManager.realtimeSinceStartup) <= 0 &&
						EpicTales.s_Instance.m_iSummonBuyCount5 < Const.c_iMaxSummonBuyCount)
					{

					}
					else
					{
						if (EpicTales.s_Instance.m_iGold < 9800)
						{
							UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
							UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
							return;
						}
					}

					if (EpicTales.s_Instance.soulStoneInven.Count >= Const.c_iMaxSoulStoneInven)
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
						UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.SoulStoneInven);
						return;
					}
				}
				else if (idx == 5)
				{
					if (EpicTales.s_Instance.m_iGold < 98000)
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
						UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
						return;
					}
					// Item 5 checks the soul stone inventory against a fixed count of 191.
					if (EpicTales.s_Instance.soulStoneInven.Count >= 191)
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
						UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.SoulStoneInven);
						return;
					}
				}
				else if (idx == 6)
				{
					if (EpicTales.s_Instance.m_iGem < 100)
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
						UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
						return;
					}
					if (EpicTales.s_Instance.soulStoneInven.Count >= Const.c_iMaxSoulStoneInven)
					{
						UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
						UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.SoulStoneInven);
						return;
					}
				}

				// Reached only after every check for the item index has passed. An index outside 0
				// to 6 skips all local checks and goes straight to the server.
				StartCoroutine(CoSummon(iBoxId, idx));
			}
            else if (sType == ShopType.Gold)
            {
                if (idx == 0)
                {

                    // Gold item 0 has tiered pricing. The price is
                    // goldShopLimit[m_iGoldBuyCount5].count, so with 2 prior buys the third
                    // entry's count applies. Once the buy count reaches the list length, notice
                    // 205 is shown, which also keeps the index in range.
                    if (EpicTales.s_Instance.m_iGoldBuyCount5 >= EpicTales.s_Instance.m_protoDataMgr.goldShopLimit.Count)
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(205));
                        return;
                    }
                    else
                    {
                        if (EpicTales.s_Instance.m_iGem < EpicTales.s_Instance.m_protoDataMgr.goldShopLimit[EpicTales.s_Instance.m_iGoldBuyCount5].count)
                        {
                            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
                            return;
                        }
                    }
                }
                else if (idx == 1)
                {
                    // Gold items 1 to 5 have fixed gem prices: 88, 300, 500, 1760 and 3520.
                    if (EpicTales.s_Instance.m_iGem < 88)
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                        UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
                        return;
                    }
                }
                else if (idx == 2)
                {
                    if (EpicTales.s_Instance.m_iGem < 300)
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                        UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
                        return;
                    }
                }
                else if (idx == 3)
                {
                    if (EpicTales.s_Instance.m_iGem < 500)
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                        UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
                        return;
                    }
                }
                else if (idx == 4)
                {
                    if (EpicTales.s_Instance.m_iGem < 1760)
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                        UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
                        return;
                    }
                }
                else if (idx == 5)
                {
                    if (EpicTales.s_Instance.m_iGem < 3520)
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                        UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
                        return;
                    }
                }
                StartCoroutine(CoGold(idx));
            }
            else if (sType == ShopType.Shoes)
            {
                if (idx == 0)
                {

                    // Shoes item 0 uses the same tiered pricing as gold item 0, reading
                    // shoesShopLimit at m_iShoesBuyCount5. Items 1 to 4 cost 135, 180, 225 and 270
                    // gems.
                    if (EpicTales.s_Instance.m_iShoesBuyCount5 >= EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit.Count)
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(205));
                        return;
                    }
                    else
                    {
                        if (EpicTales.s_Instance.m_iGem < EpicTales.s_Instance.m_protoDataMgr.shoesShopLimit[EpicTales.s_Instance.m_iShoesBuyCount5].count)
                        {
                            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
                            return;
                        }
                    }
                }
                else if (idx == 1)
                {
                    if (EpicTales.s_Instance.m_iGem < 135)
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                        UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
                        return;
                    }
                }
                else if (idx == 2)
                {
                    if (EpicTales.s_Instance.m_iGem < 180)
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                        UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
                        return;
                    }
                }
                else if (idx == 3)
                {
                    if (EpicTales.s_Instance.m_iGem < 225)
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                        UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
                        return;
                    }
                }
                else if (idx == 4)
                {
                    if (EpicTales.s_Instance.m_iGem < 270)
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                        UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
                        return;
                    }
                }

                StartCoroutine(CoShoes(idx));
            }
            else if (sType == ShopType.Gem)
            {
                // Gem purchases have no local check here; CoGem goes through the platform purchase
                // flow instead of a game server request.
                StartCoroutine(CoGem(idx));
            }
            else if (sType == ShopType.Package)
            {
                // Seed packages are capped at 3 purchases, the same limit that drives the package
                // notify icon. CoSummon increments SeedPackBuyCount only when idx is 99.
                if (EpicTales.s_Instance.m_PackageShop.SeedPackBuyCount >= 3)
                {
                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                    UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(480));
                    return;
                }
                StartCoroutine(CoSummon(iBoxId, idx));
            }
            else if (sType == ShopType.Trophy)
            {
                // Trophy prices are in trophy coins (coinExchangeDic[1].ExchangeCoin). An index
                // outside 0 to 4 leaves the cost at 0, so it always passes the balance check.
                int iCost = 0;
                switch (idx)
                {
                    case 0:
                        {
                            // Item 0 is refused once m_iTrophyShopItem1Count is positive. That
                            // count is written back from the server in CoTrophy case 0.
                            if (EpicTales.s_Instance.m_iTrophyShopItem1Count > 0)
                            {
                                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(407));
                                return;
                            }
                            // Item 0 costs 5 while IsTrophyShopFirstBuy(0) is true and 0
                            // afterwards.
                            iCost = EpicTales.s_Instance.IsTrophyShopFirstBuy(idx) ? 5 : 0;
                        }
                        break;
                    case 1: iCost = 10; break;
                    // Items 2 and 3 cost 100 while IsTrophyShopFirstBuy is true and 20 afterwards;
                    // item 4 costs 500, then 100. CoTrophy sets the flag after a successful buy,
                    // so a second purchase of item 4 costs 100.
                    case 2: iCost = EpicTales.s_Instance.IsTrophyShopFirstBuy(idx) ? 100 : 20; break;
                    case 3: iCost = EpicTales.s_Instance.IsTrophyShopFirstBuy(idx) ? 100 : 20; break;
                    case 4: iCost = EpicTales.s_Instance.IsTrophyShopFirstBuy(idx) ? 500 : 100; break;
                }

                // Example: with a balance of 80, item 2 fails on the first buy (cost 100) and
                // passes afterwards (cost 20).
                if (EpicTales.s_Instance.coinExchangeDic[1].ExchangeCoin < iCost)
                {
                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                    UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4282));
                    return;
                }
                StartCoroutine(CoTrophy(iBoxId, idx));
            }
		}
	}

	/// <summary>
	/// Sends a summon or seed package purchase and turns the returned items into rewardList rows.
	/// It updates inventory, balances, deadlines and counters, posts chat notices and analytics
	/// tags, then plays the summon effect that fits the item count.
	/// </summary>
	public IEnumerator CoSummon(int boxId, byte idx)
	{
		rewardList.Clear();
		// Result1 is the item list, Result2 the new main hero list, Result3 holds [gem, gold],
		// Result4 the seconds until the next free summon, and Result5 the new free summon count.
		Response<List<SvrRewardItem>, List<int>, List<int>, float, byte> response = NetworkMgr.GameServer.SendOPREncrypted<List<SvrRewardItem>, List<int>, List<int>, float, byte>("sendShopBuySummon", boxId, idx);
		yield return response.WaitUntilDoneWithLoadingBar();
		if (response.IsSucceeded)
		{
			DBG.Log("sendShopBuySummon Count : " + response.Result1.Count);
			bool bSeedHero = false;
			bool bHero = false;
			// rewardList grows inside this loop, so each item sees only the rewards earlier in the
			// same response when checking for duplicates.
			for (int i = 0; i < response.Result1.Count; i++)
			{
				ShopReward tmpReward = new ShopReward();
				tmpReward.Vnum = response.Result1[i].Vnum;
				tmpReward.Cnt = response.Result1[i].Cnt;
				eItemKind itemKind = TYPE_COMMON.FindType(tmpReward.Vnum);
				bool bSpeciial = false;
				if (itemKind == eItemKind.Hero)
				{
					// Both heroElementDic and baseObjDic must contain every hero vnum the server
					// returns, or these lookups throw and the coroutine stops partway.
					int iGrade = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[tmpReward.Vnum].startGrade;
					// A hero with a grade or any soul stones counts as known to the player. For a
					// hero the player has neither, the rows below depend only on duplicates within
					// this response.
					if (EpicTales.s_Instance.baseObjDic[tmpReward.Vnum].m_iGrade > 0 ||
						EpicTales.s_Instance.baseObjDic[tmpReward.Vnum].m_iSoulStone > 0)
					{
						// A known hero still below its start grade is treated as new unless the
						// same vnum appeared earlier in this response. Only later copies become
						// hero pieces.
						if (EpicTales.s_Instance.baseObjDic[tmpReward.Vnum].m_iGrade < iGrade)
						{
							tmpReward.bHaveHero = false;
							tmpReward.HeroPiece = 0;
							// Any earlier copy turns this one into pieces. Example: the same
							// unowned hero twice gives a first row with bHaveHero false and
							// HeroPiece 0, and a second row with bHaveHero true.
							for (int j = 0; j < rewardList.Count; j++)
							{
								if (rewardList[j].Vnum == tmpReward.Vnum)
								{
									tmpReward.bHaveHero = true;
									
									// The special bonus applies only to item 1 when the vnum
									// equals m_ShopMainHero[0]. m_ShopMainHero is replaced after
									// this loop, so the comparison uses the list from before the
									// purchase.
									if (idx == 1 && EpicTales.s_Instance.m_ShopMainHero[0] == tmpReward.Vnum)
									{
										tmpReward.HeroPiece = 21;
										bSpeciial = true;
									}
									else
									{
										// Pieces are start grade times 7. Example: a grade 2 hero
										// gives 14, while the special case above gives a flat 21.
										tmpReward.HeroPiece = iGrade * 7;
									}
									// Read before AddRewardItemToInven runs for this item, so the
									// sum is the existing soul stones plus the new pieces.
									// Example: 10 + 14 = 24.
									tmpReward.TotalHeroPiece = EpicTales.s_Instance.baseObjDic[tmpReward.Vnum].m_iSoulStone + tmpReward.HeroPiece;
								}
							}
						}
						else
						{
							// A hero already at or above its start grade always becomes pieces,
							// even on the first copy in the response.
							tmpReward.bHaveHero = true;

							if (idx == 1 && EpicTales.s_Instance.m_ShopMainHero[0] == tmpReward.Vnum)
							{
								tmpReward.HeroPiece = 21;
								bSpeciial = true;
							}
							else
							{
								tmpReward.HeroPiece = iGrade * 7;
							}
							tmpReward.TotalHeroPiece = EpicTales.s_Instance.baseObjDic[tmpReward.Vnum].m_iSoulStone + tmpReward.HeroPiece;
						}
						
					}
					else
					{
						tmpReward.bHaveHero = false;
						tmpReward.HeroPiece = 0;
						for (int j = 0; j < rewardList.Count; j++)
						{
							if (rewardList[j].Vnum == tmpReward.Vnum)
							{
								tmpReward.bHaveHero = true;

								if (idx == 1 && EpicTales.s_Instance.m_ShopMainHero[0] == tmpReward.Vnum)
								{
									tmpReward.HeroPiece = 21;
									bSpeciial = true;
								}
								else
								{
									tmpReward.HeroPiece = iGrade * 7;
								}
								tmpReward.TotalHeroPiece = EpicTales.s_Instance.baseObjDic[tmpReward.Vnum].m_iSoulStone + tmpReward.HeroPiece;
							}
						}
					}

					// Heroes with a start grade of at least 2 are announced in chat. Item 1 is
					// tagged Special, items 2 and 3 High, items 4 and 5 Normal; other indices send
					// no message.
					if (iGrade >= 2)
					{
						if (idx == 1)
						{
							EpicTales.s_Instance.chatCanvas.SendTagMsg(eChatType.Normal, eNoticeType.Summon, eSummonType.Special, true, iGrade, tmpReward.Vnum);
						}
						else if (idx == 2 || idx == 3)
						{
							EpicTales.s_Instance.chatCanvas.SendTagMsg(eChatType.Normal, eNoticeType.Summon, eSummonType.High, true, iGrade, tmpReward.Vnum);
						}
						else if (idx == 4 || idx == 5)
						{
							EpicTales.s_Instance.chatCanvas.SendTagMsg(eChatType.Normal, eNoticeType.Summon, eSummonType.Normal, true, iGrade, tmpReward.Vnum);
						}
					}

					bHero = true;
				}
				else if (itemKind == eItemKind.SoulStone)
				{
					// Soul stones of quality 5 or more are announced for items 2 to 5 only. The
					// tag matches the hero case, and item 1 sends no notice for stones.
					int iGrade = EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic[tmpReward.Vnum].Quality;
					if (iGrade >= 5)
					{
						if (idx == 2 || idx == 3)
						{
							EpicTales.s_Instance.chatCanvas.SendTagMsg(eChatType.Normal, eNoticeType.Summon, eSummonType.High, false, iGrade, tmpReward.Vnum);
						}
						else if (idx == 4 || idx == 5)
						{
							EpicTales.s_Instance.chatCanvas.SendTagMsg(eChatType.Normal, eNoticeType.Summon, eSummonType.Normal, false, iGrade, tmpReward.Vnum);
						}
					}
				}
				else if (itemKind == eItemKind.Avatar)
				{
					// Avatar items set the flag that picks the seed analytics tags below.
					bSeedHero = true;
				}
				// The row is added before the inventory update, and bSpeciial tells
				// AddRewardItemToInven whether the special bonus applied.
				rewardList.Add(tmpReward);

				EpicTales.s_Instance.AddRewardItemToInven(response.Result1[i], bSpeciial);
				DBG.Log("sendShopBuySummon Vnum : " + response.Result1[i].Vnum);
			}
			EpicTales.s_Instance.m_InfoNotifyData.setNotify();

			// Replaced only after every item has been processed, because the loop compares against
			// the old list.
			EpicTales.s_Instance.m_ShopMainHero = response.Result2;
			DBG.Log("Gem : " + response.Result3[0]);
			DBG.Log("Gold : " + response.Result3[1]);
			// Result3 must hold at least two entries: index 0 is gems and index 1 is gold. Both
			// balances are overwritten with server values rather than adjusted locally.
			EpicTales.s_Instance.m_iGem = response.Result3[0];
			EpicTales.s_Instance.m_iGold = response.Result3[1];

			// bFree is checked against the old deadline before it is overwritten. Example: old
			// deadline 1600 and now 1650 mean the deadline had passed, so the summon counts as
			// free.
			bool bFree = true;
			if (idx == 2)
			{
				if ((EpicTales.s_Instance.m_fSummonBuyTime1 - TimeManager.realtimeSinceStartup) > 0)
				{
					bFree = false;
				}
				// Stores the new deadline as an absolute time. Example: Result4 600 at now 1650
				// gives 2250.
				EpicTales.s_Instance.m_fSummonBuyTime1 = response.Result4 + TimeManager.realtimeSinceStartup;
			}
			else if (idx == 4)
			{
				// Item 4 was paid if its deadline was still ahead or the free count was already at
				// Const.c_iMaxSummonBuyCount, the same rule BuyShop applies.
				if ((EpicTales.s_Instance.m_fSummonBuyTime5 - TimeManager.realtimeSinceStartup) > 0 || EpicTales.s_Instance.m_iSummonBuyCount5 >= Const.c_iMaxSummonBuyCount)
				{
					bFree = false;
				}
				EpicTales.s_Instance.m_fSummonBuyTime5 = response.Result4 + TimeManager.realtimeSinceStartup;
				EpicTales.s_Instance.m_iSummonBuyCount5 = response.Result5;
			}

			// Records analytics tags by item index. Free pulls of items 2 and 4 skip the Gem1 and
			// Gold1 tags but still record hero and seed tags.
			if (idx == 1)
			{
				EpicTales.s_Instance.SetFirstTimeExperience("N_Summon_Hero");
				EpicTales.s_Instance.SetRetention("Summon_Hero");
				if (bHero)
				{
					EpicTales.s_Instance.SetRetention("Summon_GetHeroSpecial");
				}
			}
			else if (idx == 2)
			{
				if (!bFree)
				{
					EpicTales.s_Instance.SetFirstTimeExperience("N_Summon_Gem1");
					EpicTales.s_Instance.SetRetention("Summon_Gem1");
				}
				if (bHero)
				{
					EpicTales.s_Instance.SetRetention("Summon_GetHeroGem");
				}
				if (bSeedHero)
				{
					EpicTales.s_Instance.SetRetention("Summon_GetSeedGem");
				}
			}
			else if (idx == 3)
			{
				EpicTales.s_Instance.SetFirstTimeExperience("N_Summon_Gem10");
				EpicTales.s_Instance.SetRetention("Summon_Gem10");
				if (bHero)
				{
					EpicTales.s_Instance.SetRetention("Summon_GetHeroGem");
				}
				if (bSeedHero)
				{
					EpicTales.s_Instance.SetRetention("Summon_GetSeedGem");
				}
			}
			else if (idx == 4)
			{
				if (!bFree)
				{
					EpicTales.s_Instance.SetFirstTimeExperience("N_Summon_Gold1");
					EpicTales.s_Instance.SetRetention("Summon_Gold1");
				}
				if (bHero)
				{
					EpicTales.s_Instance.SetRetention("Summon_GetHeroGold");
				}
				if (bSeedHero)
				{
					EpicTales.s_Instance.SetRetention("Summon_GetSeedGold");
				}
			}
			else if (idx == 5)
			{
				EpicTales.s_Instance.SetFirstTimeExperience("N_Summon_Gold10");
				EpicTales.s_Instance.SetRetention("Summon_Gold10");
				if (bHero)
				{
					EpicTales.s_Instance.SetRetention("Summon_GetHeroGold");
				}
				if (bSeedHero)
				{
					EpicTales.s_Instance.SetRetention("Summon_GetSeedGold");
				}
			}
            else if(idx == 99)
            {
                // Seed package purchases arrive with idx 99. The local count is raised by one and
                // the package cells are rebuilt so the limit of 3 shows at once.
                EpicTales.s_Instance.m_PackageShop.SeedPackBuyCount++;
                if (packageMenu != null) packageMenu.RefreshAllCell();

                EpicTales.s_Instance.SetFirstTimeExperience("N_Summon_SeedPackage");
                EpicTales.s_Instance.SetRetention("Summon_SeedPackage");
            }

            UIManager.s_Instance.IsShowPopupHide();
			// The effect screen is chosen by item count: 1 item uses Eff00, exactly 5 use Eff03,
			// and any other count uses Eff01.
			if (response.Result1.Count == 1)
			{
				UIManager.s_Instance.ShowShopSummonEff00(response.Result1, idx);
			}
			else if (response.Result1.Count == 5)
			{
				UIManager.s_Instance.ShowShopSummonEff03(response.Result1, idx);
			}
			else
			{
				UIManager.s_Instance.ShowShopSummonEff01(response.Result1, idx);
			}

			// Achievement 59 advances by the number of items only for indices below 6, so item 6
			// and the seed package (99) do not count.
			if (idx < 6)
			{
				EpicTales.s_Instance.AchievementUpdate(59, response.Result1.Count);
			}
		}
		else if (response.ReturnCode == 101)
		{
			// Return codes listed here map to specific popups. Any code not listed falls through
			// to NetworkMgr.ProcessError.
			DBG.Log(((ErrorCode)response.ReturnCode).ToString());
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(314));
		}
		else if (response.ReturnCode == 9)
		{
			DBG.Log(((ErrorCode)response.ReturnCode).ToString());
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
		}
		else if (response.ReturnCode == 8)
		{
			DBG.Log(((ErrorCode)response.ReturnCode).ToString());
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
		}
		else if (response.ReturnCode == 54)
		{
			DBG.Log(((ErrorCode)response.ReturnCode).ToString());
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.SoulStoneInven);
		}
		else if (response.ReturnCode == 17)
		{
			DBG.Log(((ErrorCode)response.ReturnCode).ToString());
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(205));
		}
        else if (response.ReturnCode == 69) // 구매 , 개봉 횟수 부족
        {
            DBG.Log(((ErrorCode)response.ReturnCode).ToString());
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(480));
        }
        else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}

    /// <summary>
    /// Sends a gold purchase. On success it overwrites gems, gold and the gold buy count with
    /// server values and fills the shop result popup for idx. This method does not call ShowPopup
    /// for that popup itself.
    /// </summary>
    public IEnumerator CoGold(byte idx)
	{
		// Result1 is gems, Result2 gold, Result3 the gold buy count that sets BuyShop's tier for
		// item 0, and Result4 the main hero list.
		Response<int, int, byte, List<int>> response = NetworkMgr.GameServer.SendOPREncrypted<int, int, byte, List<int>>("sendShopBuyGold", idx);
		yield return response.WaitUntilDoneWithLoadingBar();
		if (response.IsSucceeded)
		{
			DBG.Log("Gem : " + response.Result1);
			DBG.Log("Gold : " + response.Result2);
			EpicTales.s_Instance.m_iGem = response.Result1;
			EpicTales.s_Instance.m_iGold = response.Result2;
			// Storing the server's count moves the next item 0 price to the next goldShopLimit
			// entry.
			EpicTales.s_Instance.m_iGoldBuyCount5 = response.Result3;

			EpicTales.s_Instance.m_ShopMainHero = response.Result4;
			
			EpicTales.s_Instance.AchievementUpdate(61, 1);

			EpicTales.s_Instance.SetFirstTimeExperience("N_BuyGold");
			EpicTales.s_Instance.SetRetention("Buy_Gold");

			UIManager.s_Instance.m_ShopBuyResultPopup.SettingPopup(idx);
		}
		else if (response.ReturnCode == 9)
		{
			DBG.Log(((ErrorCode)response.ReturnCode).ToString());
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
		}
		else if (response.ReturnCode == 51)
		{
			DBG.Log(((ErrorCode)response.ReturnCode).ToString());
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(409));
		}
		else if (response.ReturnCode == 17)
		{
			DBG.Log(((ErrorCode)response.ReturnCode).ToString());
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(205));
		}
		else if (response.ReturnCode == 101)
		{
			DBG.Log(((ErrorCode)response.ReturnCode).ToString());
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(314));
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}

	/// <summary>
	/// Mirrors CoGold for the shoes shop. Result2 is stored in m_iBlackStone and Result3 in
	/// m_iShoesBuyCount5, which sets the next tiered shoes price.
	/// </summary>
	public IEnumerator CoShoes(byte idx)
	{
		Response<int, int, byte, List<int>> response = NetworkMgr.GameServer.SendOPREncrypted<int, int, byte, List<int>>("sendShopBuyShoes", idx);
		yield return response.WaitUntilDoneWithLoadingBar();
		if (response.IsSucceeded)
		{
			DBG.Log("Gem : " + response.Result1);
			DBG.Log("Gold : " + response.Result2);
			EpicTales.s_Instance.m_iGem = response.Result1;
			EpicTales.s_Instance.m_iBlackStone = response.Result2;
			EpicTales.s_Instance.m_iShoesBuyCount5 = response.Result3;

			EpicTales.s_Instance.m_ShopMainHero = response.Result4;

			// Uses achievement 60, where gold uses 61 and summons use 59.
			EpicTales.s_Instance.AchievementUpdate(60, 1);

			EpicTales.s_Instance.SetFirstTimeExperience("N_BuyShoes");
			EpicTales.s_Instance.SetRetention("Buy_Shoes");

			UIManager.s_Instance.m_ShopBuyResultPopup.SettingPopup(idx);
		}
		else if (response.ReturnCode == 9)
		{
			DBG.Log(((ErrorCode)response.ReturnCode).ToString());
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
		}
		else if (response.ReturnCode == 52)
		{
			DBG.Log(((ErrorCode)response.ReturnCode).ToString());
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(410));
		}
		else if (response.ReturnCode == 17)
		{
			DBG.Log(((ErrorCode)response.ReturnCode).ToString());
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(205));
		}
		else if (response.ReturnCode == 101)
		{
			DBG.Log(((ErrorCode)response.ReturnCode).ToString());
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(314));
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}

	/// <summary>
	/// Runs a store purchase through NetworkMgr instead of a game server request. It shows the
	/// loading circle by hand and hides it in the callback on every outcome.
	/// </summary>
	public IEnumerator CoGem(byte idx)
	{
		if (EpicTales.s_Instance != null)
		{
			EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(true);
		}
		// Refreshes the store state and waits for it to finish before starting the purchase.
		yield return NetworkMgr.Instance.StartCoroutine(NetworkMgr.Instance.CoIAPRefresh(true));
		// The callback receives a return code and three objects. Their types depend on the code:
		// ints for success (0) and a string area code for 95.
		yield return StartCoroutine(NetworkMgr.Instance.CoIAPPurchaseIdx(idx, (returnCode, retObj, retGemBagObj, TrophyObj) =>
			{
				if (EpicTales.s_Instance != null)
				{
					EpicTales.s_Instance.mg_NetWorkCircleLoading.SetActive(false);
				}

				if (returnCode == 0)//! Gem
				{
					DBG.Log("Gem : " + retObj);
					if (retObj != null)
					{
						// These are unboxing casts, so each object must be a boxed int when it is
						// not null.
						int tmp = (int)retObj;
						EpicTales.s_Instance.m_iGem = tmp;
					}
					if (retGemBagObj != null)
					{
						int tmp = (int)retGemBagObj;
						EpicTales.s_Instance.m_iGemBagCount = tmp;
					}
                    if (TrophyObj != null)
                    {
                        int tmp = (int)TrophyObj;
                        // The trophy amount is added to Coin1 rather than replacing the balance,
                        // unlike the gem and gem bag values above.
                        EpicTales.s_Instance.AddCoin(eItemKind.Coin1, tmp);
                    }

					UIManager.s_Instance.m_ShopBuyResultPopup.SettingPopup(idx);

					// Item 0 is the gem bag. It updates the bag display and flags mail as waiting,
					// so the mail icon turns on. Every other index records its first purchase
					// instead.
					if (idx == 0)
					{
						MainUserInfo.sInstance.SetGemBag();

						EpicTales.s_Instance.bPost = true;
						if (GoodsCanvas.s_Instance != null) GoodsCanvas.s_Instance.mg_MailNotifyIcon.SetActive(true);
					}
					else
					{
						EpicTales.s_Instance.SetGemFirstBuy(idx);
					}

					EpicTales.s_Instance.SetFirstTimeExperience("N_BuyGem");
					// The analytics tag includes the product id for idx, for example "Buy_Gem_"
					// followed by that id.
					string message = string.Format("Buy_Gem_{0}", NetworkMgr.Instance.ConvertIdxToProductId(idx));
					EpicTales.s_Instance.SetRetention(message);
				}
				else if (returnCode == 99)
				{
					DBG.Log(((ErrorCode)returnCode).ToString());
				}
				else if (returnCode == 98)
				{
					DBG.Log(((ErrorCode)returnCode).ToString());
				}
				else if (returnCode == 95)
				{
					// retObj holds a server area code here. The loop keeps the name of the last
					// server with that code, and serverName stays empty if none matches; the
					// result is only logged.
					string areaCode = (string)retObj;

					string serverName = string.Empty;
					for (int i = 0; i < RootSingleTone.s_Instance.ServerList.Count; i++)
					{
						if (areaCode == RootSingleTone.s_Instance.ServerList[i].AreaCode)
						{
							serverName = RootSingleTone.s_Instance.ServerList[i].ServerName;
						}
					}

					DBG.Log("The Product " + NetworkMgr.Instance.ConvertIdxToProductId(idx) + " is already purchased from other server. serverName : " + serverName + " ("+ areaCode + ")");
				}
				else
				{
					DBG.Log(((IAPErrorCode)returnCode).ToString());
				}
			}));
	}

    /// <summary>
    /// Sends a trophy shop purchase. The success handling differs for each item index 0 to 4; after
    /// that it sets the first-buy flag, stores the server's trophy coin balance and refreshes the
    /// counter.
    /// </summary>
    public IEnumerator CoTrophy(int boxId, byte idx)
    {
        rewardList.Clear();
        // Result1 is the item list, Result2 the new trophy coin balance, and Result3 the seconds
        // until the next purchase for items 2 to 4. Result4 and Result5 change meaning by index,
        // as the cases show.
        Response<List<SvrRewardItem>, int, float, int, int> response = NetworkMgr.GameServer.SendOPREncrypted<List<SvrRewardItem>, int, float, int, int>("sendShopBuyTrophy", boxId, idx);
        yield return response.WaitUntilDoneWithLoadingBar();
        if (response.IsSucceeded)
        {
            //! Reward Process
            switch (idx)
            {
                case 0://! 25개 1회
                    // Item 0 stores Result5 as m_iTrophyShopItem1Count, which BuyShop uses to
                    // refuse another purchase of item 0.
                    EpicTales.s_Instance.m_iTrophyShopItem1Count = response.Result5;

                        for (int i = 0; i < response.Result1.Count; i++)
                        {
                            EpicTales.s_Instance.AddRewardItemToInven(response.Result1[i], false);
                            DBG.Log("sendShopBuySummon Vnum : " + response.Result1[i].Vnum);
                        }

                    UIManager.s_Instance.m_ShopBuyResultPopup.SettingPopup(idx);

                    break;
                case 1://! 마음대로 선택하기
                    // Item 1 stores Result5 as black stones and Result4 as the shoes bag count. It
                    // adds no items to the inventory and flags mail as waiting, so the bag is
                    // delivered outside this method.
                    EpicTales.s_Instance.m_iBlackStone = response.Result5;
                    EpicTales.s_Instance.m_iTrophyShoesBagCount = response.Result4;
                    GoodsCanvas.s_Instance.RefreshMain(false);
                    EpicTales.s_Instance.bPost = true;
                    if (GoodsCanvas.s_Instance != null) GoodsCanvas.s_Instance.mg_MailNotifyIcon.SetActive(true);
                    MainUserInfo.sInstance.SetShoesBag();

                    UIManager.s_Instance.m_ShopBuyResultPopup.SettingPopup(idx);
                    break;
                case 2://! 10개 2회
                    // Item 2 uses the same hero piece rule as CoSummon without the special bonus.
                    // Every vnum must exist in heroElementDic and baseObjDic, or the lookups
                    // throw.
                    for (int i = 0; i < response.Result1.Count; i++)
                    {
                        ShopReward tmpReward = new ShopReward();
                        tmpReward.Vnum = response.Result1[i].Vnum;
                        tmpReward.Cnt = response.Result1[i].Cnt;

                        int iGrade = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[tmpReward.Vnum].startGrade;
                        if (EpicTales.s_Instance.baseObjDic[tmpReward.Vnum].m_iGrade > 0 ||
                            EpicTales.s_Instance.baseObjDic[tmpReward.Vnum].m_iSoulStone > 0)
                        {
                            if (EpicTales.s_Instance.baseObjDic[tmpReward.Vnum].m_iGrade < iGrade)
                            {
                                tmpReward.bHaveHero = false;
                                tmpReward.HeroPiece = 0;
                                for (int j = 0; j < rewardList.Count; j++)
                                {
                                    if (rewardList[j].Vnum == tmpReward.Vnum)
                                    {
                                        tmpReward.bHaveHero = true;
                                        tmpReward.HeroPiece = iGrade * 7;
                                        tmpReward.TotalHeroPiece = EpicTales.s_Instance.baseObjDic[tmpReward.Vnum].m_iSoulStone + tmpReward.HeroPiece;
                                    }
                                }
                            }
                            else
                            {
                                tmpReward.bHaveHero = true;
                                tmpReward.HeroPiece = iGrade * 7;
                                tmpReward.TotalHeroPiece = EpicTales.s_Instance.baseObjDic[tmpReward.Vnum].m_iSoulStone + tmpReward.HeroPiece;
                            }
                        }
                        else
                        {
                            tmpReward.bHaveHero = false;
                            tmpReward.HeroPiece = 0;
                            for (int j = 0; j < rewardList.Count; j++)
                            {
                                if (rewardList[j].Vnum == tmpReward.Vnum)
                                {
                                    tmpReward.bHaveHero = true;
                                    tmpReward.HeroPiece = iGrade * 7;
                                    tmpReward.TotalHeroPiece = EpicTales.s_Instance.baseObjDic[tmpReward.Vnum].m_iSoulStone + tmpReward.HeroPiece;
                                }
                            }
                        }

                        rewardList.Add(tmpReward);
                        EpicTales.s_Instance.AddRewardItemToInven(response.Result1[i], false);
                        DBG.Log("sendShopBuySummon Vnum : " + response.Result1[i].Vnum);
                    }

                    // Item 2's deadline is stored as an absolute time, in the same way as the
                    // summon deadlines.
                    EpicTales.s_Instance.m_fTrophyBuyTime3 = response.Result3 + TimeManager.realtimeSinceStartup;
                    UIManager.s_Instance.IsShowPopupHide();
                    UIManager.s_Instance.ShowShopSummonEff00(response.Result1, idx);
                    break;
                case 3://! 장비상자
                    {
                        // Item 3 adds its items to rewardList as returned, with no hero piece
                        // processing.
                        for (int i = 0; i < response.Result1.Count; i++)
                        {
                            ShopReward tmpReward = new ShopReward();
                            tmpReward.Vnum = response.Result1[i].Vnum;
                            tmpReward.Cnt = response.Result1[i].Cnt;

                            eItemKind itemKind = TYPE_COMMON.FindType(tmpReward.Vnum);

                            rewardList.Add(tmpReward);
                            EpicTales.s_Instance.AddRewardItemToInven(response.Result1[i], false);
                            DBG.Log("sendShopBuySummon Vnum : " + response.Result1[i].Vnum);
                        }

                        EpicTales.s_Instance.m_fTrophyBuyTime4 = response.Result3 + TimeManager.realtimeSinceStartup;
                        UIManager.s_Instance.IsShowPopupHide();
                        UIManager.s_Instance.ShowShopSummonEff00(response.Result1, idx);
                    }
                    break;
                case 4://! 특가 10개
                    {
                        // Item 4 repeats the hero piece rule from item 2 and stores its own
                        // deadline in m_fTrophyBuyTime5.
                        for (int i = 0; i < response.Result1.Count; i++)
                        {
                            ShopReward tmpReward = new ShopReward();
                            tmpReward.Vnum = response.Result1[i].Vnum;
                            tmpReward.Cnt = response.Result1[i].Cnt;

                            int iGrade = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[tmpReward.Vnum].startGrade;
                            if (EpicTales.s_Instance.baseObjDic[tmpReward.Vnum].m_iGrade > 0 ||
                                EpicTales.s_Instance.baseObjDic[tmpReward.Vnum].m_iSoulStone > 0)
                            {
                                if (EpicTales.s_Instance.baseObjDic[tmpReward.Vnum].m_iGrade < iGrade)
                                {
                                    tmpReward.bHaveHero = false;
                                    tmpReward.HeroPiece = 0;
                                    for (int j = 0; j < rewardList.Count; j++)
                                    {
                                        if (rewardList[j].Vnum == tmpReward.Vnum)
                                        {
                                            tmpReward.bHaveHero = true;
                                            tmpReward.HeroPiece = iGrade * 7;
                                            tmpReward.TotalHeroPiece = EpicTales.s_Instance.baseObjDic[tmpReward.Vnum].m_iSoulStone + tmpReward.HeroPiece;
                                        }
                                    }
                                }
                                else
                                {
                                    tmpReward.bHaveHero = true;
                                    tmpReward.HeroPiece = iGrade * 7;
                                    tmpReward.TotalHeroPiece = EpicTales.s_Instance.baseObjDic[tmpReward.Vnum].m_iSoulStone + tmpReward.HeroPiece;
                                }
                            }
                            else
                            {
                                tmpReward.bHaveHero = false;
                                tmpReward.HeroPiece = 0;
                                for (int j = 0; j < rewardList.Count; j++)
                                {
                                    if (rewardList[j].Vnum == tmpReward.Vnum)
                                    {
                                        tmpReward.bHaveHero = true;
                                        tmpReward.HeroPiece = iGrade * 7;
                                        tmpReward.TotalHeroPiece = EpicTales.s_Instance.baseObjDic[tmpReward.Vnum].m_iSoulStone + tmpReward.HeroPiece;
                                    }
                                }
                            }

                            rewardList.Add(tmpReward);

                            EpicTales.s_Instance.AddRewardItemToInven(response.Result1[i], false);
                            DBG.Log("sendShopBuySummon Vnum : " + response.Result1[i].Vnum);
                        }

                        EpicTales.s_Instance.m_fTrophyBuyTime5 = response.Result3 + TimeManager.realtimeSinceStartup;
                        UIManager.s_Instance.IsShowPopupHide();
                        UIManager.s_Instance.IsShowPopupHide();
                        UIManager.s_Instance.ShowShopSummonEff00(response.Result1, idx);
                    }
                    break;
            }

            // After a successful purchase of any item except 1, the first-buy flag is set once, so
            // BuyShop's lower price applies from the next purchase.
            if (idx != 1)
            {
                if (EpicTales.s_Instance.IsTrophyShopFirstBuy(idx))
                {
                    EpicTales.s_Instance.SetTrophyShopFirstBuy(idx);
                }
            }

            // The balance is replaced with the server value rather than reduced by the local cost,
            // so any mismatch with BuyShop's estimate is corrected here.
            EpicTales.s_Instance.coinExchangeDic[1].ExchangeCoin = response.Result2;
            DBG.Log("TrophyNum : " + response.Result2);

            RefreshTrophyText();
            EpicTales.s_Instance.m_InfoNotifyData.setNotify();
        }
        else if (response.ReturnCode == 17) //! 17.재화 부족
        {
            DBG.Log(((ErrorCode)response.ReturnCode).ToString());
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4282));
        }
        else if (response.ReturnCode == 59)
        {
            DBG.Log(((ErrorCode)response.ReturnCode).ToString());
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(407));
        }
        else if (response.ReturnCode == 101)
        {
            DBG.Log(((ErrorCode)response.ReturnCode).ToString());
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(314));
        }
        else if (response.ReturnCode == 54)
        {
            DBG.Log(((ErrorCode)response.ReturnCode).ToString());
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.SoulStoneInven);
        }

        //! 18.1일 교환 가능 횟수 초과
        else if (response.ReturnCode == 18)
        {
            DBG.Log(((ErrorCode)response.ReturnCode).ToString());
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(407));
        }
        else
        {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
        }
    }
}
