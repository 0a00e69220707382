/*
 * Lets the player choose a hero to summon from the trophy shop, in two steps within one popup.
 * SettingPopup resets the choice and fills the scroller with one entry per baseObjDic entry, in
 * ascending key order. A cell click stores its scroller index and that hero's vNum through
 * SettingSelectIdx, then redraws all cells. The first confirm switches to the buy view for the
 * chosen hero, and the second sends the purchase through the shop menu. Closing from the buy view
 * returns to the list instead of closing the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SelectHeroSummonCell : MonoBehaviour
{
    public Image iconImage;
    public Image starImage;
    public GameObject selectImage;

    SelectHeroSummonCellInfo myInfo;

    public void OnVisible(SelectHeroSummonCellInfo info)
    {
        myInfo = info;

        SettingCell();
        SetSelectImage();
    }


    void SettingCell()
    {
        // The icon is looked up with the vNum offset by 2000, so vNum 15 reads entry 2015 in
        // heroElementDic.
        iconImage.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.vNum + 2000].heroIcon);
        starImage.sprite = EpicTales.s_Instance.getHeroGradeIcon(myInfo.grade);
    }

    void SetSelectImage()
    {
        if (UIManager.s_Instance.m_SelectHeroSummonPopup.selectIdx == myInfo.idx)
            selectImage.SetActive(true);
        else
            selectImage.SetActive(false);
    }

    /// <summary>
    /// Clicking the cell that is already selected is ignored, which avoids a needless redraw.
    /// </summary>
    public void ClickCell()
    {
        if (UIManager.s_Instance.m_SelectHeroSummonPopup.selectIdx == myInfo.idx)
            return;

        UIManager.s_Instance.m_SelectHeroSummonPopup.SettingSelectIdx(myInfo.idx);
    }
}

public class SelectHeroSummonCellInfo
{
    public int vNum;
    public int grade;
    public int idx;
}

public class SelectHeroSummonPopup : UIPopup
{
    public ReuseableScroller scroller;
    public Text okBtnText;

    public GameObject buyObj;
    public Image heroIcon;
    public Image starImage;
    public Text subText;
    public Text priceText;

    /// <summary>
    /// Holds the chosen hero's vNum, and 0 means none. ClickSelect refuses to continue while it is
    /// 0.
    /// </summary>
    [HideInInspector]
    public int selectHeroVNum;
    /// <summary>
    /// Holds the chosen scroller index, and -1 means nothing is picked.
    /// </summary>
    [HideInInspector]
    public int selectIdx = -1;

    public void SettingPopup()
    {
        selectIdx = -1;
        selectHeroVNum = 0;

        subText.text = string.Format(Translation.GetStr(4281), 30, 100);
        // The price label shows 500 when IsTrophyShopFirstBuy(4) is true, and 100 otherwise.
        priceText.text = EpicTales.s_Instance.IsTrophyShopFirstBuy(4) ? "500" : "100";

        SettingContents(false);

        SettingScroll();
    }

    public void HidePopup()
    {
        // In the buy view the close button steps back to the list; only the list view actually
        // hides the popup.
        if(buyObj.activeSelf == true)
        {
            SettingContents(false);
        }
        else
            UIManager.s_Instance.HidePopup(POPUPNAME_E.SelectHeroSummonPopup);
    }

    public void SettingContents(bool bBuy)
    {
        if (bBuy == true)
        {
            buyObj.gameObject.SetActive(true);
            scroller.gameObject.SetActive(false);
            okBtnText.text = Translation.GetStr(10124);

            SettingSelectHeroIcon();
        }
        else
        {
            buyObj.gameObject.SetActive(false);
            scroller.gameObject.SetActive(true);
            okBtnText.text = Translation.GetStr(4235);
        }
    }

    void SettingSelectHeroIcon()
    {
        // Uses the same 2000 offset as the cells for the icon. The star grade is read from
        // baseObjDic by the raw vNum.
        heroIcon.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[selectHeroVNum + 2000].heroIcon);
        starImage.sprite = EpicTales.s_Instance.getHeroGradeIcon(EpicTales.s_Instance.baseObjDic[selectHeroVNum].heroElement.startGrade);
    }


    void SettingScroll()
    {
        scroller.Clear();

        BaseElementDic bDic = EpicTales.s_Instance.baseObjDic;

        // Sorting the keys fixes the list order, so each entry's idx equals its scroller position,
        // which SettingSelectIdx relies on to read the entry back.
        List<int> vList = new List<int>(bDic.Keys);
        vList.Sort();

        for (var i = 0; i < bDic.Count; i++)
        {
            var _vNum = vList[i];

            BaseObj summonHeroInfo = bDic[_vNum];

            var info = new SelectHeroSummonCellInfo();
            // The stored vNum comes from the object's m_iVnum rather than from the dictionary key.
            info.vNum = summonHeroInfo.m_iVnum;
            info.grade = summonHeroInfo.heroElement.startGrade;
            info.idx = i;
            scroller.Add(info);
        }

        scroller.FocusIndex(0);
    }

    public void SettingSelectIdx(int idx)
    {
        selectIdx = idx;
        // The index is the position assigned in SettingScroll, so the cast reads back the matching
        // cell info.
        selectHeroVNum = ((SelectHeroSummonCellInfo)scroller[idx]).vNum;
        scroller.RefreshAll();
    }

    public void ClickSelect()
    {
        if (selectIdx == -1 || selectHeroVNum == 0)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(252));
        }
        else
        {
            // An active buy view means the hero was already confirmed once, so this press buys it.
            if(buyObj.activeSelf == true)
            {
                UIManager.s_Instance.m_ShopMenu.BuyShop(ShopType.Trophy, selectHeroVNum, (byte)SHOP_TROPHY_ITEM_TYPE.ITEM_GUILD_HERO_SUMMON);
            }
            else
                SettingContents(true);
        }
    }
}
