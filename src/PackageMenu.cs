/*
 * Builds the shop's package cells from RootSingleTone's package list, then shows or hides each
 * cell according to purchase progress, lord level and a NetworkMgr flag. Start borrows the shop
 * menu's scrollbar and calls InitPackageMenu, which creates the cells and then calls
 * RefreshAllCell. RefreshAllCell can be called again later to re-check visibility. The grid
 * layout's constraintCount is raised by one for each created cell and lowered or raised again each
 * time a cell is hidden or shown, so it follows the number of active cells.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PackageMenu : MonoBehaviour
{
    public GameObject packageCell;
    public ScrollRect scrollRect;
    public GridLayoutGroup packageLayout;
    /// <summary>
    /// Each created cell is appended here and never removed, so a second InitPackageMenu call adds
    /// a second set of cells; RefreshAllCell walks this list rather than the layout's children.
    /// </summary>
    public List<PackageCell> packageCellList;


    // Use this for initialization
    void Start()
    {
        // This needs UIManager and its shop menu to be set up before this Start runs, because the
        // scrollbar is read from there.
        scrollRect.horizontalScrollbar = UIManager.s_Instance.m_ShopMenu.scrollBar.GetComponent<Scrollbar>();
        InitPackageMenu();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitPackageMenu()
    {
        // Without the root singleton no cells are made, but the first-run flag and the refresh
        // below still run over whatever the list already holds.
        if (RootSingleTone.s_Instance != null)
        {
            int size = RootSingleTone.s_Instance.packageList.Count;

            for (int i = 0; i < size; i++)
            {


                // Cells are cloned from the packageCell template, and the scale and position are
                // reset after parenting so each cell sits in the grid at normal size.
                GameObject shopCellObj = Instantiate(packageCell);
                PackageCell shopCell = shopCellObj.GetComponent<PackageCell>();
                shopCell.transform.SetParent(packageLayout.transform);
                shopCell.transform.localScale = Vector3.one;
                shopCell.transform.localPosition = Vector3.zero;

                shopCell.shopType = ShopType.Package;
                shopCell.packageType = PackageType.Package;
                // Package numbers start at 1 while iIdx starts at 0: No 1 gives iIdx 0, which
                // RefreshAllCell checks against the starter-pack rule, and No 2 gives iIdx 1.
                shopCell.iIdx = RootSingleTone.s_Instance.packageList[i].No - 1;
                shopCell.gameObject.SetActive(true);
                packageCellList.Add(shopCell);

            }
            // Every new cell counts as visible at first; RefreshAllCell subtracts one for each
            // cell it then hides.
            packageLayout.constraintCount += size;

        }

        // The key is written only once, so SetPackage on the main menu buttons runs only the first
        // time this menu is built.
        if (!PlayerPrefsMgr.HasKey("Package"))
        {
            PlayerPrefsMgr.SaveValue("Package", 1);
            MainMenuBtnManager.sInstance.SetPackage();
        }

       


        RefreshAllCell();
    }

    public void RefreshAllCell()
    {
        // Only cells typed PackageType.Package get the visibility rules; other cells, and Package
        // cells with an iIdx such as 2 that no branch matches, keep their state and are refreshed.
        for (int i = 0; i < packageCellList.Count; i++)
        {
            if(packageCellList[i].packageType == PackageType.Package)
            {
                // Each branch changes constraintCount only when the active state actually flips,
                // so calling this repeatedly leaves the count unchanged.
                if(packageCellList[i].iIdx == 0)
                {
                    //스타터팩 구매 가능 체크
                    if (EpicTales.s_Instance.m_PackageShop.StartPackBuy)
                    {
                        if(packageCellList[i].gameObject.activeSelf)
                        {
                            packageCellList[i].gameObject.SetActive(false);
                            packageLayout.constraintCount -= 1;
                        }
                        // A hidden cell skips RefreshCell at the bottom of the loop.
                        continue;
                    }
                    else
                    {
                        if(!packageCellList[i].gameObject.activeSelf)
                        {
                            packageCellList[i].gameObject.SetActive(true);
                            packageLayout.constraintCount += 1;
                        }

                    }
                }
                else if(packageCellList[i].iIdx == 1)
                {
                    //초보자팩 구매 가능 체크
                    if (EpicTales.s_Instance.m_PackageShop.LevelPackBuyStep >= 8)
                    {
                        if (packageCellList[i].gameObject.activeSelf)
                        {
                            packageCellList[i].gameObject.SetActive(false);
                            packageLayout.constraintCount -= 1;
                        }
                        continue;
                    }
                    else
                    {
                        if (!packageCellList[i].gameObject.activeSelf)
                        {
                            packageCellList[i].gameObject.SetActive(true);
                            packageLayout.constraintCount += 1;
                        }
                    }
                }
                else if(packageCellList[i].iIdx == 3)
                {
                    // When this flag is set the cell is hidden, but when it is clear nothing
                    // re-activates it.
                    if(NetworkMgr.isReviewVer)
                    {
                        if (packageCellList[i].gameObject.activeSelf)
                        {
                            packageCellList[i].gameObject.SetActive(false);
                            packageLayout.constraintCount -= 1;
                        }
                        continue;
                    }
                }
                else if(packageCellList[i].iIdx == 4)
                {
                    if (NetworkMgr.isReviewVer)
                    {
                        if (packageCellList[i].gameObject.activeSelf)
                        {
                            packageCellList[i].gameObject.SetActive(false);
                            packageLayout.constraintCount -= 1;
                        }
                        continue;
                    }

                    // Shown at lord level 50 or less; level 51 hides it, which is where the iIdx 5
                    // range starts.
                    if (EpicTales.s_Instance.m_iLordLevel > 50)
                    {
                        if (packageCellList[i].gameObject.activeSelf)
                        {
                            packageCellList[i].gameObject.SetActive(false);
                            packageLayout.constraintCount -= 1;
                        }
                        continue;
                    }
                    else
                    {
                        if (!packageCellList[i].gameObject.activeSelf)
                        {
                            packageCellList[i].gameObject.SetActive(true);
                            packageLayout.constraintCount += 1;
                        }
                    }

                }
                else if (packageCellList[i].iIdx == 5)
                {
                    if (NetworkMgr.isReviewVer)
                    {
                        if (packageCellList[i].gameObject.activeSelf)
                        {
                            packageCellList[i].gameObject.SetActive(false);
                            packageLayout.constraintCount -= 1;
                        }
                        continue;
                    }

                    // Shown only for lord levels 51 to 80 inclusive; for example, 50 and 81 both
                    // hide it.
                    if(EpicTales.s_Instance.m_iLordLevel < 51 || EpicTales.s_Instance.m_iLordLevel > 80)
                    {
                        if (packageCellList[i].gameObject.activeSelf)
                        {
                            packageCellList[i].gameObject.SetActive(false);
                            packageLayout.constraintCount -= 1;
                        }
                        continue;
                    }
                    else
                    {
                        if (!packageCellList[i].gameObject.activeSelf)
                        {
                            packageCellList[i].gameObject.SetActive(true);
                            packageLayout.constraintCount += 1;
                        }
                    }

                }
                
            }

            // Reached only by cells left active, or by cells outside the checked cases.
            packageCellList[i].RefreshCell();
        }
    }
    


}
