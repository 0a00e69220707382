/*
 * Popup comparing two soul stones: the inventory stone on the left and the equipped one on the
 * right. Both are read from the solidarity panel each time the popup is enabled, so both must be
 * set before it opens. The equip button asks for confirmation first.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 소울 스톤 착용
/// 기간토변 가능일때 Popup - 하나에 2개 다른 소울스톤
/// </summary>
public class SoulStoneChangePopup : UIPopup
{
    public ChoosePopup m_ChoosePopup;

    public SoulStoneInfo m_LeftInfo;
    public SoulStoneInfo m_RightInfo;

    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.SoulStoneChangePopup);
    }

    private void OnEnable()
    {
        // The confirmation box starts hidden on every enable.
        m_ChoosePopup.gameObject.SetActive(false);

        m_LeftInfo.SettingInfo(UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().m_SelectInvenSoulStone);
        m_RightInfo.SettingInfo(UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().m_SelectEquipSoulStone);
    }

    public void ClickCancel()
    {
        HidePopup();
    }

    public void ClickEquip()
    {
        m_ChoosePopup.gameObject.SetActive(true);

        m_ChoosePopup.SettingPopup(true, Translation.GetStr(504),
            Translation.GetStr(498), Translation.GetStr(494), (bool bOk) =>
            {
                // Only an OK answer calls EquipSoulStone; any other answer does nothing here.
                if (bOk)
                {
                    UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().EquipSoulStone();
                }
            }
            );
    }

    public void HideAskPopup()
    {
        m_ChoosePopup.gameObject.SetActive(false);
    }

}
