/*
 * Drives one building tile on the production menu, chosen by m_isMenuKind. SettingSubMenu shows
 * either the open object or the locked object, depending on whether that kind's chapter pair is
 * cleared. ClickLock repeats the same test and shows a notice while the tile is still locked.
 * Update polls the UI manager each frame to show or hide a notify badge. ProductionMenuManager
 * calls SettingSubMenu for every tile when it sets up its menu.
 */
using UnityEngine;

public class ProductionSubMenu : MonoBehaviour
{
    /// <summary>
    /// Selects which chapter constants, notify query and notice numbers this tile uses.
    /// </summary>
    public ProductionSubMenuKind_E m_isMenuKind;
    public GameObject mg_Open;
    public GameObject mg_Lock;
    /// <summary>
    /// Optional; Update does nothing when it is unassigned.
    /// </summary>
    public GameObject mg_NotifyIcon;

    /// <summary>
    /// Polled every frame. SetActive is called only when the wanted state differs from activeSelf,
    /// so a steady state makes no calls. Only Town, Mine, MagicSociety and TrainingSchool have a
    /// notify query; tiles of any other kind, Port and Fusion included, leave the badge as it is.
    /// </summary>
    void Update()
    {
        if (mg_NotifyIcon != null)
        {
            if (m_isMenuKind == ProductionSubMenuKind_E.Town)
            {
                if(UIManager.s_Instance.getTownNotify())
                {
                    if(!mg_NotifyIcon.activeSelf)
                        mg_NotifyIcon.SetActive(true);
                }
                else if(mg_NotifyIcon.activeSelf)
                    mg_NotifyIcon.SetActive(false);
            }
            else if (m_isMenuKind == ProductionSubMenuKind_E.Mine)
            {
                if(UIManager.s_Instance.getMineNotify())
                {
                    if(!mg_NotifyIcon.activeSelf)
                        mg_NotifyIcon.SetActive(true);
                }
                else if(mg_NotifyIcon.activeSelf)
                    mg_NotifyIcon.SetActive(false);
            }
            else if (m_isMenuKind == ProductionSubMenuKind_E.MagicSociety)
            {
                if(UIManager.s_Instance.getMagicSocietyNotify())
                {
                    if(!mg_NotifyIcon.activeSelf)
                        mg_NotifyIcon.SetActive(true);
                }
                else if(mg_NotifyIcon.activeSelf)
                    mg_NotifyIcon.SetActive(false);
            }
            else if (m_isMenuKind == ProductionSubMenuKind_E.TrainingSchool)
            {
                if(UIManager.s_Instance.getTrainingNotify())
                {
                    if(!mg_NotifyIcon.activeSelf)
                        mg_NotifyIcon.SetActive(true);
                }
                else if(mg_NotifyIcon.activeSelf)
                    mg_NotifyIcon.SetActive(false);
            }
        }
    }

    /// <summary>
    /// mg_Lock and mg_Open are always set to opposite states, so exactly one of them is active
    /// after this runs for a handled kind. A kind not handled here changes neither object.
    /// </summary>
    public void SettingSubMenu()
    {
        if(m_isMenuKind == ProductionSubMenuKind_E.Town)
        {
            // Each branch passes the same chapter constants as the matching Click method in
            // ProductionMenuManager. While progress has not changed, a tile shown as open is one
            // whose click opens the building.
            if(EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_STAGE_TOWN_CHAPTER, (int)STAGE_CHAPTER.OPEN_STAGE_TOWN_LIMIT_CHAPTER))
            {
                mg_Lock.SetActive(false);
                mg_Open.SetActive(true);
            }
            else
            {
                mg_Lock.SetActive(true);
                mg_Open.SetActive(false);
            }
        }
        else if (m_isMenuKind == ProductionSubMenuKind_E.Mine)
        {
            if(EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_STAGE_MINE_CHAPTER, (int)STAGE_CHAPTER.OPEN_STAGE_MINE_LIMIT_CHAPTER))
            {
                mg_Lock.SetActive(false);
                mg_Open.SetActive(true);
            }
            else
            {
                mg_Lock.SetActive(true);
                mg_Open.SetActive(false);
            }
        }
        else if (m_isMenuKind == ProductionSubMenuKind_E.MagicSociety)
        {
            if(EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_STAGE_MAGICSOCIETY_CHAPTER, (int)STAGE_CHAPTER.OPEN_STAGE_MAGICSOCIETY_LIMIT_CHAPTER))
            {
                mg_Lock.SetActive(false);
                mg_Open.SetActive(true);
            }
            else
            {
                mg_Lock.SetActive(true);
                mg_Open.SetActive(false);
            }
        }
        else if (m_isMenuKind == ProductionSubMenuKind_E.Port)
        {
            if(EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_STAGE_PORT_CHAPTER, (int)STAGE_CHAPTER.OPEN_STAGE_PORT_LIMIT_CHAPTER))
            {
                mg_Lock.SetActive(false);
                mg_Open.SetActive(true);
            }
            else
            {
                mg_Lock.SetActive(true);
                mg_Open.SetActive(false);
            }
        }
        else if (m_isMenuKind == ProductionSubMenuKind_E.TrainingSchool)
        {
            if(EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_STAGE_TRAINING_CHAPTER, (int)STAGE_CHAPTER.OPEN_STAGE_TRAINING_LIMIT_CHAPTER))
            {
                mg_Lock.SetActive(false);
                mg_Open.SetActive(true);
            }
            else
            {
                mg_Lock.SetActive(true);
                mg_Open.SetActive(false);
            }
        }
        else if (m_isMenuKind == ProductionSubMenuKind_E.Fusion)
        {
            if (EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_HERO_FUSION_MINE_CHAPTER, (int)STAGE_CHAPTER.OPEN_HERO_FUSION_MINE_LIMIT_CHAPTER))
            {
                mg_Lock.SetActive(false);
                mg_Open.SetActive(true);
            }
            else
            {
                mg_Lock.SetActive(true);
                mg_Open.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The notice appears only if the chapter test still fails at click time. If progress cleared
    /// it after SettingSubMenu ran, the click shows nothing, and the tile keeps its locked look
    /// until SettingSubMenu is called again.
    /// </summary>
    public void ClickLock()
    {
        if (m_isMenuKind == ProductionSubMenuKind_E.Town)
        {
            if (!EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_STAGE_TOWN_CHAPTER, (int)STAGE_CHAPTER.OPEN_STAGE_TOWN_LIMIT_CHAPTER))
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                // Numbers passed into entry 6082 for each kind: Town 2 and 10, Mine 4 and 12,
                // MagicSociety 3 and 10, Port 2 and 12, TrainingSchool 1 and 3, Fusion 4 and 3.
                // These are the same pairs ProductionMenuManager uses.
                UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 2, 10));
            }
        }
        else if (m_isMenuKind == ProductionSubMenuKind_E.Mine)
        {
            if (!EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_STAGE_MINE_CHAPTER, (int)STAGE_CHAPTER.OPEN_STAGE_MINE_LIMIT_CHAPTER))
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 4, 12));
            }
        }
        else if (m_isMenuKind == ProductionSubMenuKind_E.MagicSociety)
        {
            if (!EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_STAGE_MAGICSOCIETY_CHAPTER, (int)STAGE_CHAPTER.OPEN_STAGE_MAGICSOCIETY_LIMIT_CHAPTER))
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 3, 10));
            }
        }
        else if (m_isMenuKind == ProductionSubMenuKind_E.Port)
        {
            if (!EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_STAGE_PORT_CHAPTER, (int)STAGE_CHAPTER.OPEN_STAGE_PORT_LIMIT_CHAPTER))
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 2, 12));
            }
        }
        else if (m_isMenuKind == ProductionSubMenuKind_E.TrainingSchool)
        {
            if (!EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_STAGE_TRAINING_CHAPTER, (int)STAGE_CHAPTER.OPEN_STAGE_TRAINING_LIMIT_CHAPTER))
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 1, 3));
            }
        }
        else if (m_isMenuKind == ProductionSubMenuKind_E.Fusion)
        {
            if (!EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_HERO_FUSION_MINE_CHAPTER, (int)STAGE_CHAPTER.OPEN_HERO_FUSION_MINE_LIMIT_CHAPTER))
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 4, 3));
            }
        }
    }
}
