/*
 * Fills one cell of the lord level-up popup, either with before and after numbers for the lord
 * level or with the name and image of a newly opened function. The function case reads openKind
 * from the popup held by UIManager instead of taking it as a parameter, so
 * LordLevelUpPopup.SettingPopup must have stored it first. Images load from one folder through
 * GetOpenMenuSprite.
 */
using UnityEngine;
using UnityEngine.UI;


public class LordLevelUpRewardCell : MonoBehaviour 
{
    public Text beforeNumText;
	public Text afterNumText;

    /// <summary>
    /// Position of this cell among its siblings. Only the Act1Stage8 branch reads it, to pick
    /// between its two functions.
    /// </summary>
    public int iIdx;
    public LocalizedText funcNameText;
    public Image funcImage;


	/// <summary>
	/// true shows the level numbers and false shows a function. Each branch writes only its own
	/// fields, so the other fields keep their earlier values.
	/// </summary>
	public void SettingCell(bool bLevelUp)
	{
        if(bLevelUp)
        {
            // Reads entry 3's level list at the previous and current lord level. At level 5, the
            // before text shows level[4] and the after text shows level[5]. m_iLordLevel must be
            // at least 1 and within the list.
            this.beforeNumText.text = EpicTales.s_Instance.m_protoDataMgr.levelElementDic[3].level[EpicTales.s_Instance.m_iLordLevel-1].ToString();
            this.afterNumText.text = EpicTales.s_Instance.m_protoDataMgr.levelElementDic[3].level[EpicTales.s_Instance.m_iLordLevel].ToString();
        }            
        else
        {
            // Each openKind has one branch that sets a translated name and a sprite. An openKind
            // with no branch leaves the text and image unchanged.
            if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act1Stage3)       // 팩토리
            {
                funcNameText.text = Translation.GetStr(4);
                funcImage.sprite = GetOpenMenuSprite("OpenMenu_Factory");
            }
            else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act1Stage4)  // 동료
            {
                funcNameText.text = Translation.GetStr(5);
                funcImage.sprite = GetOpenMenuSprite("OpenMenu_Friend");
            }
            else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act1Stage5)  // 사령관 보옥 (영입)
            {
                funcNameText.text = Translation.GetStr(35);
                funcImage.sprite = GetOpenMenuSprite("OpenMenu_Bead");
            }
            else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act1Stage8)    // 식량, 창고
            {
                // Cell 0 gets the first function and any other index gets the second, matching
                // SettingTab(2) in FuncOpenInfo.
                if(iIdx == 0)
                {
                    funcNameText.text = Translation.GetStr(456);
                    funcImage.sprite = GetOpenMenuSprite("OpenMenu_Food");
                }
                else
                {
                    funcNameText.text = Translation.GetStr(14);
                    funcImage.sprite = GetOpenMenuSprite("OpenMenu_Inventory");
                }
            }
            else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act1Stage9)    // 사령관 보옥 (특성)
            {
                funcNameText.text = Translation.GetStr(90);
                funcImage.sprite = GetOpenMenuSprite("OpenMenu_BeadUpgrade");
            }
            else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act1Stage12)    // 정예 스테이지
            {
                funcNameText.text = Translation.GetStr(457);
                funcImage.sprite = GetOpenMenuSprite("OpenMenu_EliteStage");
            }
            else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act2Stage1)    // 골드 던전
            {
                funcNameText.text = Translation.GetStr(458);
                funcImage.sprite = GetOpenMenuSprite("OpenMenu_GoldDungeon");
            }
            else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act2Stage3)    // 정예 던전
            {
                funcNameText.text = Translation.GetStr(459);
                funcImage.sprite = GetOpenMenuSprite("OpenMenu_GiantCastle");
            }
            else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act2Stage6)    // 결투장
            {
                funcNameText.text = Translation.GetStr(9);
                funcImage.sprite = GetOpenMenuSprite("OpenMenu_PVP");
            }
            else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act2Stage10)   // 해양 도시
            {
                funcNameText.text = Translation.GetStr(102);
                funcImage.sprite = GetOpenMenuSprite("OpenMenu_Town");
            }
            else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act2Stage12)   // 항구 발전
            {
                funcNameText.text = Translation.GetStr(170);
                funcImage.sprite = GetOpenMenuSprite("OpenMenu_Port");
            }
            else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act3Stage6)    // 기사단
            {
                funcNameText.text = Translation.GetStr(393);
                funcImage.sprite = GetOpenMenuSprite("OpenMenu_Guild");
            }
            else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act3Stage10)   // 마술 시설
            {
                funcNameText.text = Translation.GetStr(146);
                funcImage.sprite = GetOpenMenuSprite("OpenMenu_Magic");
            }
            else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act3Stage12)   // 낮의 회랑?
            {
                funcNameText.text = Translation.GetStr(460);
                funcImage.sprite = GetOpenMenuSprite("OpenMenu_DayDungeon");
            }
            else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act4Stage3)   // 보옥 합성
            {
                funcNameText.text = Translation.GetStr(273);
                funcImage.sprite = GetOpenMenuSprite("OpenMenu_BeadFusion");
            }
            else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act4Stage6)   // 사령관 기록
            {
                funcNameText.text = Translation.GetStr(58);
                funcImage.sprite = GetOpenMenuSprite("OpenMenu_HeroHistory");
            }
            else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act4Stage12)   // 채굴장
            {
                funcNameText.text = Translation.GetStr(159);
                funcImage.sprite = GetOpenMenuSprite("OpenMenu_Mine");
            }
            else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act5Stage6)   // 심연
            {
                funcNameText.text = Translation.GetStr(10);
                funcImage.sprite = GetOpenMenuSprite("OpenMenu_Abyss");
            }
            else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act6Stage6)   // 강철 섬
            {
                funcNameText.text = Translation.GetStr(2200);
                funcImage.sprite = GetOpenMenuSprite("OpenMenu_SteelIsland");
            }
            else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act10Stage12)   // 영웅 스테이지
            {
                funcNameText.text = Translation.GetStr(4296);
                funcImage.sprite = GetOpenMenuSprite("OpenMenu_HeroStage");
            }
        }
	}

    Sprite GetOpenMenuSprite(string path)
    {
        // Prefixes the fixed folder, so "OpenMenu_Mine" loads
        // Texture/UI/LordLevelUpUI/OpenMenu_Mine.
        return BundleResources.Load<Sprite>("Texture/UI/LordLevelUpUI/" + path);
    }
}
