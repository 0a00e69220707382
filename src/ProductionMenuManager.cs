/*
 * Production hub menu. SettingMenu refreshes each sub-menu's lock state and ends the town tutorial
 * if it is active. Each Click method opens its building's popup or menu only when
 * GetNormalAdventureClear passes for that building's chapter pair, and otherwise shows a notice.
 */
using UnityEngine;

public class ProductionMenuManager : UIMenu
{
    public ProductionSubMenu[] m_SubMenus;


    public void SettingMenu()
    {
        for (int i = 0; i < m_SubMenus.Length; i++)
        {
            m_SubMenus[i].SettingSubMenu();
        }
        // The tutorial-ending coroutine runs on the game singleton rather than on this menu, so
        // deactivating this menu does not stop it.
        if (EpicTales.IsTutorial((int)TUTORIALPHASEKIND_E.OPENTOWNTUTORIAL))
            EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial((int)TUTORIALPHASEKIND_E.OPENTOWNTUTORIAL));
    }

    public void ClickMine()
    {

        // The notice text is translation entry 6082 filled with two fixed numbers. Each button's
        // pair matches ClickLock in ProductionSubMenu for the same kind.
        if (!EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_STAGE_MINE_CHAPTER, (int)STAGE_CHAPTER.OPEN_STAGE_MINE_LIMIT_CHAPTER))
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082),4,12));
        }
        else
        {
            // Each unlocked branch shows its popup first and then calls that popup's SettingPopup.
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.MinePopup);
            UIManager.s_Instance.m_MinePopup.SettingPopup();
        }
    }

    public void ClickPort()
    {
        if (!EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_STAGE_PORT_CHAPTER, (int)STAGE_CHAPTER.OPEN_STAGE_PORT_LIMIT_CHAPTER))
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082),2,12));
        }
        else
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.PortPopup);
            UIManager.s_Instance.m_PortPopup.SettingPopup();
        }
    }
    public void ClickMagicSociety()
    {
        if (!EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_STAGE_MAGICSOCIETY_CHAPTER, (int)STAGE_CHAPTER.OPEN_STAGE_MAGICSOCIETY_LIMIT_CHAPTER))
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 3, 10));
        }
        else
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.MagicsocietyPopup);
            UIManager.s_Instance.m_MagicsocietyPopup.SettingPopup();
        }
    }

    public void ClickTown()
    {
        if (!EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_STAGE_TOWN_CHAPTER, (int)STAGE_CHAPTER.OPEN_STAGE_TOWN_LIMIT_CHAPTER))
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082),2,10));
        }
        else
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TownPopup);
            UIManager.s_Instance.m_TownPopup.SettingPopup();
        }
    }

    public void CllickTrainingSchool()
    {
        if (!EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_STAGE_TRAINING_CHAPTER, (int)STAGE_CHAPTER.OPEN_STAGE_TRAINING_LIMIT_CHAPTER))
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082),1,3));
        }
        else
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TrainingSchoolPopup);
            UIManager.s_Instance.m_TrainingShcoolPopup.SettingPopup();
        }
    }

    /// <summary>
    /// Fusion is gated by the OPEN_HERO_FUSION_MINE chapter constants. Unlike the other buildings,
    /// it opens a full menu through ShowMenu rather than a popup.
    /// </summary>
    public void ClickFusion()
    {
        if (!EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_HERO_FUSION_MINE_CHAPTER, (int)STAGE_CHAPTER.OPEN_HERO_FUSION_MINE_LIMIT_CHAPTER))
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 4, 3));
        }
        else
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.FusionMenu);
            UIManager.s_Instance.m_FusionMenuManager.SettingMenu();
        }
    }
}
