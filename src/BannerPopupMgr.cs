/*
 * Shows a queue of promotional banners one at a time and drives their buy and hide-for-today
 * buttons. SetAdsList copies the queue, draws its head through adsView and activates the object.
 * The head is adsDataList[0]. OnDailyHide and OnHide remove it and clear bUpdate. The next Update
 * then draws the new head, or, if the queue is empty, clears isBannerOpen and deactivates the
 * object. RefreshBuyBtn and OnClickBanner apply the same per-pack purchase rules: the first shows
 * or hides BuyBtn, and the second starts a purchase.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BannerPopupMgr : MonoBehaviour
{

    public Image mi_adsImg;
    public GameObject DailyHideBtn;
    public GameObject BuyBtn;
    public BannerBuyPopup BannerBuyPopup;

    //system
    private bool bUpdate = false;
    /// <summary>
    /// Index 0 is the banner on screen; most methods here read or remove that entry without
    /// checking, so they expect the list to be non-empty.
    /// </summary>
    private List<ProtoADSList> adsDataList = new List<ProtoADSList>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // bUpdate acts as a gate: Update works once per removal, because OnDailyHide and OnHide
        // clear bUpdate and both branches below set it again first.
        if (bUpdate == true)
        {
            return;
        }

        // With the queue empty, the global banner flag is cleared and the manager hides itself.
        if (adsDataList.Count == 0)
        {
            bUpdate = true;
            EpicTales.s_Instance.isBannerOpen = false;
            gameObject.SetActive(false);
            return;
        }

        bUpdate = true;
        adsView();
    }

    public void SetAdsList(List<ProtoADSList> dataList, bool bDailyBtn = true)
    {
        // Passing false leaves the hide-for-today button out for this queue.
        DailyHideBtn.SetActive(bDailyBtn);

        EpicTales.s_Instance.isBannerOpen = true;
        adsDataList.Clear();
        // The copy keeps later RemoveAt calls from changing the caller's list; adsView runs at
        // once below, so dataList needs at least one entry.
        adsDataList = new List<ProtoADSList>(dataList);
        // Setting bUpdate before adsView keeps the next Update from drawing the same head a second
        // time.
        bUpdate = true;
        adsView();
        gameObject.SetActive(true);
    }

    public void adsView()
    {
        // The button state and the image both come from the same head entry.
        RefreshBuyBtn();

        // Korean gets _kr.jpg and every other language _en.jpg; for example, LevelPack in English
        // loads Texture/UI/PackageUI/LevelPack_en.jpg.
        string extension = "_kr.jpg";
        switch (Translation.s_Instance.m_LocalizationType)
        {
            case eLocalizationType.KOREAN_0: extension = "_kr.jpg"; break;
            case eLocalizationType.ENGLISH_1: extension = "_en.jpg"; break;
            default: extension = "_en.jpg"; break;
        }

        // The six named ADSUrl values use bundled sprites; any other value loads an image file
        // from persistent storage.
        if (adsDataList[0].ADSUrl == "LevelPack")
        {
            mi_adsImg.sprite = BundleResources.Load<Sprite>("Texture/UI/PackageUI/LevelPack"+ extension);
        }
        else if (adsDataList[0].ADSUrl == "GrowthPack")
        {
            mi_adsImg.sprite = BundleResources.Load<Sprite>("Texture/UI/PackageUI/GrowthPack" + extension);
        }
        else if (adsDataList[0].ADSUrl == "StartPack")
        {
            mi_adsImg.sprite = BundleResources.Load<Sprite>("Texture/UI/PackageUI/StartPack" + extension);
        }
        else if (adsDataList[0].ADSUrl == "SeedPack")
        {
            mi_adsImg.sprite = BundleResources.Load<Sprite>("Texture/UI/PackageUI/SeedPack" + extension);
        }
        else if (adsDataList[0].ADSUrl == "Growth1thPack")
        {
            mi_adsImg.sprite = BundleResources.Load<Sprite>("Texture/UI/PackageUI/Growth1thPack" + extension);
        }
        else if (adsDataList[0].ADSUrl == "Growth2thPack")
        {
            mi_adsImg.sprite = BundleResources.Load<Sprite>("Texture/UI/PackageUI/Growth2thPack" + extension);
        }
        else
        {
            /**
             * 어드밴스그룹이면 ads로(패키지구매때문에), 패키지그룹이면 package
             * 
             **/

            string pathName = "/ads/";
            // A non-empty Desc selects the package folder, otherwise the ads folder, under
            // persistantPath, with ImgName as the file name.
            if( string.IsNullOrEmpty( adsDataList[0].Desc ) == false )
            {
                pathName = "/package/";
            }

            // If the file is missing the sprite is left untouched, so the previous banner's image
            // stays on screen.
            if (File.Exists(RootSingleTone.s_Instance.persistantPath + pathName + adsDataList[0].ImgName))
            {
                byte[] b_arr = File.ReadAllBytes(RootSingleTone.s_Instance.persistantPath + pathName + adsDataList[0].ImgName);
                // LoadImage replaces the 1024 by 1024 size with the image's own size, which is why
                // the rectangle reads width and height after loading.
                Texture2D tempTex = new Texture2D(1024, 1024, TextureFormat.RGB24, false);

                tempTex.LoadImage(b_arr);
                Rect tempRect = new Rect(0, 0, tempTex.width, tempTex.height);

                // The pivot is the bottom-left corner, at 0.01 pixels per unit.
                mi_adsImg.sprite = Sprite.Create(tempTex, tempRect, new Vector2(0, 0), 0.01f);
            }
        }
    }

    /// <summary>
    /// Saves an expiry time for the head banner under every key that matches it, then advances the
    /// queue.
    /// </summary>
    public void OnDailyHide()
    {
        // [받은 시간]의 유효기간
        DateTime aTempCototay = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);

        // Negative build types cut the expiry to the end of the current hour: at 14:20 the value
        // becomes 14:59:59 instead of 23:59:59 the same day.
        if (NetworkMgr.GetBuildType() < 0)
        {
            aTempCototay = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, 59, 59);
        }

        // DateTime.ToString uses the current culture's format, so whatever reads these keys has to
        // parse that same format.
        string temp = aTempCototay.ToString();

        // The key index is the banner's position in adsList, matched by ImgName; only the first
        // match is saved, written straight to PlayerPrefs.
        for (int i = 0; i < RootSingleTone.s_Instance.adsList.Count; ++i)
        {
            if (RootSingleTone.s_Instance.adsList[i].ImgName == adsDataList[0].ImgName)
            {
                PlayerPrefs.SetString("Banner" + i, temp);
                break;
            }
        }

        // The same lookup runs over packageList, saved through PlayerPrefsMgr under BannerPackage
        // plus the index.
        for (int i = 0; i < RootSingleTone.s_Instance.packageList.Count; ++i)
        {
            if (RootSingleTone.s_Instance.packageList[i].ImgName == adsDataList[0].ImgName)
            {
                PlayerPrefsMgr.SaveValue("BannerPackage" + i, temp);
                break;
            }
        }

        // Four special ADSUrl values also get a key of their own that does not depend on list
        // position.
        if (adsDataList[0].ADSUrl == "GrowthPack")
        {
            PlayerPrefsMgr.SaveValue("BannerGrowthPack", temp);
        }

        if (adsDataList[0].ADSUrl == "StartPack")
        {
            PlayerPrefsMgr.SaveValue("BannerStartPack", temp);
        }

        if (adsDataList[0].ADSUrl == "Growth1thPack")
        {
            PlayerPrefsMgr.SaveValue("BannerGrowth1thPack", temp);
        }

        if (adsDataList[0].ADSUrl == "Growth2thPack")
        {
            PlayerPrefsMgr.SaveValue("BannerGrowth2thPack", temp);
        }

        // Removing the head and clearing bUpdate lets the next Update show the following banner.
        adsDataList.RemoveAt(0);
        bUpdate = false;
    }

    public void OnHide()
    {
        // Called when the buy popup closes; it advances the queue without saving any expiry.
        adsDataList.RemoveAt(0);
        bUpdate = false;
    }

    /// <summary>
    /// Shows BuyBtn only when the head has a product and its purchase rule still allows buying;
    /// with bBuy true it first hands the head to the buy popup.
    /// </summary>
    public void RefreshBuyBtn(bool bBuy = false)
    {
        if (bBuy == true)
        {
            BannerBuyPopup.SetBuyResult(adsDataList[0]);
        }

        // An empty product string means the banner has nothing to sell.
        if (string.IsNullOrEmpty(adsDataList[0].paramList.product))
        {
            BuyBtn.SetActive(false);
        }
        else
        {
            // The button is shown by default, and each failed rule below hides it again.
            BuyBtn.SetActive(true);
            if (adsDataList[0].paramList.special == true)
            {
                if (adsDataList[0].ADSUrl == "StartPack")
                {
                    if (EpicTales.s_Instance.m_PackageShop.StartPackBuy == true)
                    {
                        BuyBtn.SetActive(false);
                    }
                }
                else if (adsDataList[0].ADSUrl == "LevelPack")
                {
                    // Buying needs lord level 20 or more, a step below level / 10, and a step
                    // below 8. At level 37 the limit is 3, so step 2 shows the button and step 3
                    // hides it.
                    if (EpicTales.s_Instance.m_iLordLevel < 20
                        || EpicTales.s_Instance.m_PackageShop.LevelPackBuyStep >= EpicTales.s_Instance.m_iLordLevel / 10
                        || EpicTales.s_Instance.m_PackageShop.LevelPackBuyStep >= 8)
                    {
                        BuyBtn.SetActive(false);
                    }
                }
                else if (adsDataList[0].ADSUrl == "GrowthPack")
                {
                    // The growth pack can be bought up to three times.
                    if (EpicTales.s_Instance.m_PackageShop.GrowthPackBuyCount >= 3)
                    {
                        BuyBtn.SetActive(false);
                    }
                }
                else if (adsDataList[0].ADSUrl == "SeedPack")
                {
                    // Any remaining SeedPackDay counts as already owned.
                    if (EpicTales.s_Instance.m_PackageShop.SeedPackDay > 0)
                    {
                        BuyBtn.SetActive(false);
                    }
                }
                else if (adsDataList[0].ADSUrl == "Growth1thPack")
                {
                    if (EpicTales.s_Instance.m_PackageShop.Growth1thPackBuy == true)
                    {
                        BuyBtn.SetActive(false);
                    }
                }
                else if (adsDataList[0].ADSUrl == "Growth2thPack")
                {
                    if (EpicTales.s_Instance.m_PackageShop.Growth2thPackBuy == true)
                    {
                        BuyBtn.SetActive(false);
                    }
                }
            }
            else
            {
                if (RootSingleTone.s_Instance != null)
                {
                    // Loops over a copy of packageList and matches the package by No against the
                    // banner's ADSNo.
                    List<ProtoPackageList> packList = new List<ProtoPackageList>(RootSingleTone.s_Instance.packageList);
                    for (int i = 0; i < packList.Count; ++i)
                    {
                        ProtoPackageList packageInfo = packList[i];
                        if (packageInfo.No == adsDataList[0].ADSNo)
                        {
                            // A buy-period value of zero or less hides the button.
                            if (UIManager.s_Instance.IsPackageBuyPeriod(packageInfo) <= 0)
                            {
                                BuyBtn.SetActive(false);
                            }

                            if (packageInfo.BuyCount > 0)
                            {
                                // PackBuyCountList is indexed by No - 1, so package numbers start
                                // at 1; a BuyCount of zero means no purchase limit.
                                if (EpicTales.s_Instance.m_PackageShop.PackBuyCountList[packageInfo.No - 1] >= packageInfo.BuyCount)
                                {
                                    BuyBtn.SetActive(false);
                                }
                            }
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts the purchase for the head banner after re-checking its pack's rule; if the rule now
    /// fails, it hides BuyBtn instead of buying.
    /// </summary>
    public void OnClickBanner()
    {
        // product has to be a decimal integer string, since int.Parse throws on empty or other
        // text; it is passed on as a byte, which keeps only its low 8 bits.
        int product = int.Parse(adsDataList[0].paramList.product);
        if (adsDataList[0].paramList.special == true)
        {
            if (adsDataList[0].ADSUrl == "StartPack")
            {
                if (EpicTales.s_Instance.m_PackageShop.StartPackBuy == false)
                {
                    EpicTales.s_Instance.BuyPackage(PackageType.Special, (byte)product);
                }
                else
                {
                    BuyBtn.SetActive(false);
                }
            }
            else if (adsDataList[0].ADSUrl == "LevelPack")
            {
                // Level rule: level 20 or higher and a step below level / 10; at level 25 only
                // steps 0 and 1 can buy.
                if (EpicTales.s_Instance.m_iLordLevel >= 20
                    && EpicTales.s_Instance.m_PackageShop.LevelPackBuyStep < EpicTales.s_Instance.m_iLordLevel / 10)
                {
                    EpicTales.s_Instance.BuyPackage(PackageType.Special, (byte)product);
                }
                else
                {
                    BuyBtn.SetActive(false);
                }
            }
            else if (adsDataList[0].ADSUrl == "GrowthPack")
            {
                if (EpicTales.s_Instance.m_PackageShop.GrowthPackBuyCount < 3)
                {
                    EpicTales.s_Instance.BuyPackage(PackageType.Special, (byte)product);
                }
                else
                {
                    BuyBtn.SetActive(false);
                }
            }
            else if (adsDataList[0].ADSUrl == "SeedPack")
            {
                if (EpicTales.s_Instance.m_PackageShop.SeedPackDay > 0)
                {
                    BuyBtn.SetActive(false);
                }
                else
                {
                    EpicTales.s_Instance.BuyPackage(PackageType.Special, (byte)product);
                }
            }
            else if (adsDataList[0].ADSUrl == "Growth1thPack")
            {
                if (EpicTales.s_Instance.m_PackageShop.Growth1thPackBuy == false)
                {
                    EpicTales.s_Instance.BuyPackage(PackageType.Special, (byte)product);
                }
                else
                {
                    BuyBtn.SetActive(false);
                }
            }
            else if (adsDataList[0].ADSUrl == "Growth2thPack")
            {
                if (EpicTales.s_Instance.m_PackageShop.Growth2thPackBuy == false)
                {
                    EpicTales.s_Instance.BuyPackage(PackageType.Special, (byte)product);
                }
                else
                {
                    BuyBtn.SetActive(false);
                }
            }
        }
        else
        {
            // Non-special banners buy as PackageType.Package once the package whose No equals
            // ADSNo is found; with no match nothing is bought and the button is left as it is.
            if (RootSingleTone.s_Instance != null)
            {
                List<ProtoPackageList> packList = new List<ProtoPackageList>(RootSingleTone.s_Instance.packageList);
                for (int i = 0; i < packList.Count; ++i)
                {
                    ProtoPackageList packageInfo = packList[i];
                    if (packageInfo.No == adsDataList[0].ADSNo)
                    {
                        // Outside the buy period, or with the purchase limit reached, the button
                        // is hidden and the loop stops without buying.
                        if (UIManager.s_Instance.IsPackageBuyPeriod(packageInfo) <= 0)
                        {
                            BuyBtn.SetActive(false);
                            break;
                        }
                        else
                        {
                            if (packageInfo.BuyCount > 0)
                            {
                                if (EpicTales.s_Instance.m_PackageShop.PackBuyCountList[packageInfo.No - 1] >= packageInfo.BuyCount)
                                {
                                    BuyBtn.SetActive(false);
                                    break;
                                }
                            }

                            EpicTales.s_Instance.BuyPackage(PackageType.Package, (byte)product);
                            break;
                        }
                    }
                }
            }
        }
    }
}
