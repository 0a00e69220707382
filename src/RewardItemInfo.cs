/*
 * Displays one reward slot and its tooltip. setRewardItem copies the vnum and total count, lets
 * EpicTales fill the images and count text, and toggles a marker for the hero or material the
 * player last chose. StartAnimation grows the slot to full scale, and bAnimFlag reports that the
 * animation is running.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

using SimpleJson;
using JsonObject = System.Collections.Generic.Dictionary<string, object>;

public class RewardItemInfo : ToolTipButton
{
    public eItemKind itemKind;
    public int iVnum;
    public int iCnt;

    public Image itemImg;
    public Image frameImg;
    public Image starImg;
    public Text itemCnt;
    public Image notiImg;
    public Image mi_Amulet;

    [HideInInspector]
    public bool bAnimFlag = false;


    public void setRewardItem(RewardItem rewardItem)
    {
        iVnum = rewardItem.vnum;
        // The count shown is totalCnt, not cnt.
        iCnt = rewardItem.totalCnt;
        EpicTales.s_Instance.SetRewardSetting(itemImg, frameImg, null, starImg, itemCnt, iVnum, iCnt, mi_Amulet);
        if (notiImg)
        {
            if (EpicTales.s_Instance.m_SaveMenuInfo.mi_HeroVnum > 0 &&
                EpicTales.s_Instance.m_SaveMenuInfo.mi_LastMaterialItemVnum == 0)
            {
                // Items match the chosen hero by vnum modulo 2000, so hero 101 marks both vnum 101
                // and vnum 2101.
                if (EpicTales.s_Instance.m_SaveMenuInfo.mi_HeroVnum == (iVnum % 2000))
                    notiImg.gameObject.SetActive(true);
                else notiImg.gameObject.SetActive(false);
            }
            else if (EpicTales.s_Instance.m_SaveMenuInfo.mi_LastMaterialItemVnum == iVnum)
                notiImg.gameObject.SetActive(true);
            else notiImg.gameObject.SetActive(false);
        }
    }

    public void StartAnimation()
    {
        StartCoroutine(CoRewardItemAnim());
    }


    IEnumerator CoRewardItemAnim()
    {
        bAnimFlag = true;
        while (true)
        {
            // Each frame moves the scale a fraction of the remaining gap toward one, so a slot
            // already at scale one finishes on the first frame.
            gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, Vector3.one, Time.deltaTime * 20);
            // Lerp only approaches one, so the loop stops once every axis passes 0.9 and then
            // snaps to exact scale.
            if (gameObject.transform.localScale.x >= 0.9f && gameObject.transform.localScale.y >= 0.9f && gameObject.transform.localScale.z >= 0.9f)
            {
                gameObject.transform.localScale = Vector3.one;
                break;
            }
            yield return null;
        }

        // bAnimFlag stays true for one extra frame after the snap.
        yield return null;
        bAnimFlag = false;
    }

    protected override void PrefareDownEvent()
    {
        // A vnum of 0 marks an empty slot, which shows no tooltip.
        if (iVnum == 0)
        {
            isShowActive = false;
            return;
        }

        isShowActive = true;
        EpicTales.s_Instance.SetRewardToolTip(iVnum, iCnt);
    }
}
