/*
 * Shows a hero's base info panel from a BaseObj: SettingHeroInfo fills name, race, class, battle
 * type, position, flight, an optional mini hero icon, the level bar and the notification badges.
 * The BaseObj is stored so that PressType and PressRace can later show details for the same hero.
 * PressType opens a positioned type popup, and Update closes it on any left mouse button release.
 * ResetSolidarityNotify refreshes one badge without redoing the whole setup.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HeroPlaceBaseInfo : MonoBehaviour {
    public Image mi_HeroUpgradeBG;
    public Text mt_HeroName;
    public Image mi_RaceIcon;
    public Text mt_RaceName;
    public Image mi_ClassIcon;
    public Text mt_ClassName;
    public Image mi_AttackPosIcon;
    public Text mt_AttackPosName;
    public Image mi_FlyIcon;
    public Text mt_FlyName;
    public Image mi_Position;
    public Text mt_Position;
    public Image mi_MiniHeroIcon;
    public Image mi_MiniHeroFrame;

    public UIProgressBar m_HeroLevelBar;
    public UIImageFont mt_HeroLevel;
    public Text mt_HeroLevelExp;

    public GameObject mg_HeroNotify;
    public GameObject mg_SkillNotify;
    public GameObject mg_SolidarityNotify;
    public GameObject[] mg_NotifyEquip;
    public GameObject[] mg_GetNotifyEquip;

    public BattleHelpInfo mg_VictoryObj;

    public Text mt_VictoryText;

    public HeroPlaceTypePopup m_HeroPlaceTypePopup;

    private BaseObj m_BaseObj;
    private HeroElement m_HeroElement;

    public void SettingHeroInfo(BaseObj bo) {
        // The selected hero id is recorded on UIManager before any UI is filled.
        UIManager.s_Instance.mi_SelectHeroCanvasVnum = bo.heroElement.heroID;

        // Any type popup left open for the previous hero is closed.
        m_HeroPlaceTypePopup.gameObject.SetActive(false);
        m_BaseObj = bo;
        // The hero entry is looked up by heroElement.heroID, while the mini icon below uses
        // m_iVnum as its key.
        m_HeroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_BaseObj.heroElement.heroID];
        mt_HeroName.text = Translation.GetStr(m_HeroElement.heroNameID);
        mi_HeroUpgradeBG.sprite = EpicTales.s_Instance.getHeroUpgradeNameBG(m_BaseObj.m_iUpgrade);
        mi_RaceIcon.sprite = EpicTales.s_Instance.getHeroHexagonRaceIcon(m_BaseObj.m_eHeroRace);
        mt_RaceName.text = EpicTales.s_Instance.getRaceText(m_BaseObj.m_eHeroRace);
        mi_ClassIcon.sprite = EpicTales.s_Instance.getHeroPlaceHexagonClassIcon(m_BaseObj.m_eHeroClass);
        mt_ClassName.text = EpicTales.s_Instance.getClass(m_BaseObj.m_eHeroClass);
        mi_AttackPosIcon.sprite = EpicTales.s_Instance.getHeroHexagonBattleTypeIcon(m_BaseObj.m_eBattleType);
        mt_AttackPosName.text = EpicTales.s_Instance.getBattleType(m_BaseObj.m_eBattleType);
        mi_Position.sprite = EpicTales.s_Instance.getHexagonBattlePositionIcon(m_BaseObj.m_eBattlePosition);
        mt_Position.text = EpicTales.s_Instance.getBattlePosition(m_BaseObj.m_eBattlePosition);

        // The mini icon appears only for non-Hero character types and uses the hero entry keyed by
        // m_iVnum.
        if (m_BaseObj.IsCharType() == eCharType.Hero) {
            mi_MiniHeroIcon.gameObject.SetActive(false);
        } else {
            mi_MiniHeroIcon.gameObject.SetActive(true);
            HeroElement heroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_BaseObj.m_iVnum];
            mi_MiniHeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(heroElement.heroIcon);
        }

        // The flight label text is set only when flying; when not flying the icon object is hidden
        // and the label text is left as it was.
        mi_FlyIcon.gameObject.SetActive(m_BaseObj.m_bFlight);
        if (m_BaseObj.m_bFlight) {
            mt_FlyName.text = Translation.GetStr(10158);
        }
        HeroLevelProgressBar();
        mg_SkillNotify.SetActive(false);
        // The skill badge turns on if any entry in the state list is true; an empty list leaves it
        // off.
        List<bool> states = EpicTales.s_Instance.m_InfoNotifyData.getProtoHeroNotify(m_BaseObj.m_iVnum).getState(NotifyType_e.SkillLevelUp);

        for (int i = 0; i < states.Count; i++) {
            if (states[i] ) {
                mg_SkillNotify.SetActive(true);
                break;
            }
        }


        // A grade of 0 or below forces the solidarity badge off; otherwise it follows the global
        // new-soul-stone flag, which is not per hero.
        if (m_BaseObj.m_iGrade <= 0) {
            mg_SolidarityNotify.SetActive(false);
        } else {
            mg_SolidarityNotify.SetActive(EpicTales.s_Instance.m_InfoNotifyData.getNewSoulStone());
        }


        
        // For each equip slot i, the main badge shows when either the upgrade or the grade-up
        // state is true; each state list is indexed by i, so it needs at least
        // mg_NotifyEquip.Length entries.
        for (int i = 0; i < mg_NotifyEquip.Length; i++) {
            bool Upgrade = EpicTales.s_Instance.m_InfoNotifyData.getProtoHeroNotify(m_BaseObj.m_iVnum).getState(NotifyType_e.EquipUpgrade)[i];
            bool UpgradeLimit = EpicTales.s_Instance.m_InfoNotifyData.getProtoHeroNotify(m_BaseObj.m_iVnum).getState(NotifyType_e.EquipGradeUp)[i];
            mg_NotifyEquip[i].SetActive(Upgrade || UpgradeLimit);

            // The get-material badge shows only when the main badge for that slot is off, so at
            // most one of the two is visible per slot.
            if (!mg_NotifyEquip[i].activeSelf ) {
                mg_GetNotifyEquip[i].SetActive(EpicTales.s_Instance.m_InfoNotifyData.getProtoHeroNotify(m_BaseObj.m_iVnum).getState(NotifyType_e.GetMaterialUpgrade)[i]);
            } else {
                mg_GetNotifyEquip[i].SetActive(false);
            }
        }

        // The hero badge reflects only the per-slot main equip badges, not the get-material, skill
        // or solidarity badges.
        bool newExistence = false;
        for (int i = 0; i < mg_NotifyEquip.Length; i++) {
            if (mg_NotifyEquip[i].activeSelf) {
                newExistence = true;
                break;
            }
        }
        mg_HeroNotify.SetActive(newExistence);
    }

    /// <summary>
    /// Unlike SettingHeroInfo, no grade check is applied, so a grade 0 hero can get the badge
    /// turned on here.
    /// </summary>
    public void ResetSolidarityNotify() {
        mg_SolidarityNotify.SetActive(EpicTales.s_Instance.m_InfoNotifyData.getNewSoulStone());
    }

    private void HeroLevelProgressBar() {
        mt_HeroLevel.SetText(m_BaseObj.m_iHeroLevel.ToString());

        // The experience table is always the entry stored under key 1.
        var level = EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1];

        int exp = 0;
        // Example: level 50 needs level.level[51]; at level 99, 99 + 1 reaches 100, so the last
        // table entry is used instead.
        if (m_BaseObj.m_iHeroLevel + 1 >= 100) {
            exp = level.level[level.level.Count - 1];
        } else {
            exp = level.level[m_BaseObj.m_iHeroLevel + 1];
        }

        mt_HeroLevelExp.text = string.Format("{0}/{1}", m_BaseObj.m_iHeroExp, exp);
        // Example: 300 exp against a requirement of 1200 gives a bar value of 0.25.
        m_HeroLevelBar.Value = (float)m_BaseObj.m_iHeroExp / (float)exp;
    }

    /// <summary>
    /// kind 0, 1 and 2 show class, battle type and position at local y 275, 180 and 85, keeping the
    /// current x; any other kind activates the popup with no message and its position unchanged.
    /// </summary>
    public void PressType(int kind) {
        m_HeroPlaceTypePopup.gameObject.SetActive(true);
        Vector3 p = m_HeroPlaceTypePopup.transform.localPosition;
        switch (kind) {
            case 0:
                m_HeroPlaceTypePopup.transform.localPosition = new Vector3(p.x, 275f, 0f);
                m_HeroPlaceTypePopup.ViewTypeMsg(m_BaseObj.heroElement.heroClass);
                break;

            case 1:
                m_HeroPlaceTypePopup.transform.localPosition = new Vector3(p.x, 180f, 0f);
                m_HeroPlaceTypePopup.ViewTypeMsg(m_BaseObj.heroElement.battleType);
                break;

            case 2:
                m_HeroPlaceTypePopup.transform.localPosition = new Vector3(p.x, 85f, 0f);
                m_HeroPlaceTypePopup.ViewTypeMsg(m_BaseObj.heroElement.battlePosition);
                break;
        }
    }

    public void PressRace() {
        UIManager.s_Instance.m_HeroPlaceMenu.ShowHeroPlaceRaceInfoPopup(m_BaseObj.heroElement.heroRace);
    }

    /// <summary>
    /// Any left-button release anywhere closes the type popup, including a release over the popup
    /// itself.
    /// </summary>
    void Update() {
        if (Input.GetMouseButtonUp(0)) {
            m_HeroPlaceTypePopup.gameObject.SetActive(false);
        }
    }
}
