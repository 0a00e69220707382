/*
 * Fills a soul stone detail popup each time it is enabled, using the stone currently selected on
 * the hero place solidarity view. OnEnable caches that stone and writes its name, reinforce level,
 * icons, grade, set affiliations, main option and sub options into the UI. The click handlers then
 * act on that cached stone: reinforce is gated first by an adventure-clear check and then by the
 * maximum reinforce constant before the stone is handed to the reinforce popup. Equip-out hands
 * the stone, its slot and the solidarity view's base object to the equip-out popup.
 */
using UnityEngine;
using UnityEngine.UI;


public class EquipSoulStonePopup : MonoBehaviour {
    public Image mi_SoulStoneIcon;
    public Image mi_SoulStoneFrame;
    public Image mi_Amulet;
    public Text mt_SellCount;

    public Image mi_Quality;
    public Text mt_Reinforce;
    public Text mt_SoulStoneName;
    public Text mt_GradeText;


    public Image[] mi_SetIcon;
    public Text[] mt_SetName;

    public Text mt_MainOption;
    public GameObject[] mt_SubOptionObj;
    public Text[] mt_SubOption;

    public GameObject mg_ReinforceBtnLock;

    private ProtoSoulStone m_ProtoSoulStone;
    private SoulStoneElement m_SoulStoneElement;

    void OnEnable() {
        // The lock overlay uses the same adventure-clear check that ClickReinforce enforces, so
        // the visual lock and the click behaviour agree.
        mg_ReinforceBtnLock.SetActive(!EpicTales.s_Instance.GetNormalAdventureClear(1001, 100109));

        // The stone is read once per enable, and every click handler uses this cached reference,
        // so a selection change while the popup stays open is not picked up until it is
        // re-enabled.
        m_ProtoSoulStone = UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().m_SelectEquipSoulStone;

        // Example: totalReinforce 3 gives the name followed by a gold "+3"; zero or less gives the
        // plain name.
        if (m_ProtoSoulStone.totalReinforce > 0) {
            mt_SoulStoneName.text = string.Format("{0} <color=#FFC600>+{1}</color>",
                                                    Translation.GetStr(m_ProtoSoulStone.soulStoneElement.SoulStoneNameID),
                                                    m_ProtoSoulStone.totalReinforce);
        } else {
            mt_SoulStoneName.text = Translation.GetStr(m_ProtoSoulStone.soulStoneElement.SoulStoneNameID);
        }

        mi_SoulStoneIcon.sprite = EpicTales.s_Instance.getSoulStoneIcon(m_ProtoSoulStone.soulStoneElement.SoulStoneIcon);
        mi_SoulStoneFrame.sprite = EpicTales.s_Instance.getSoulStoneFrame(m_ProtoSoulStone.grade);
        mi_Quality.sprite = EpicTales.s_Instance.getMonsterGradeIcon(m_ProtoSoulStone.soulStoneElement.Quality);
        mt_SellCount.text = m_ProtoSoulStone.soulStoneElement.Sell.ToString();
        mi_Amulet.sprite = EpicTales.s_Instance.getAmuletIcon(m_ProtoSoulStone.soulStoneElement.SoulStoneSlot);

        // Hidden first and shown only for a positive reinforce count, because the popup object is
        // reused and would otherwise keep the previous stone's state.
        mt_Reinforce.gameObject.SetActive(false);
        if (m_ProtoSoulStone.totalReinforce > 0) {
            mt_Reinforce.gameObject.SetActive(true);
            mt_Reinforce.text = m_ProtoSoulStone.totalReinforce.ToString();
        }

        mt_GradeText.text = EpicTales.s_Instance.getGradeText(m_ProtoSoulStone.grade);

        // Both set rows are hidden first and each is re-shown only when its affiliation id is
        // positive; the Text's parent is toggled so the whole row appears or disappears together.
        mt_SetName[0].transform.parent.gameObject.SetActive(false);
        mt_SetName[1].transform.parent.gameObject.SetActive(false);

        if (m_ProtoSoulStone.soulStoneElement.Affiliation1 > 0) {
            mt_SetName[0].transform.parent.gameObject.SetActive(true);
            mt_SetName[0].text = EpicTales.s_Instance.getAffiliation(m_ProtoSoulStone.soulStoneElement.Affiliation1);
        }

        if (m_ProtoSoulStone.soulStoneElement.Affiliation2 > 0) {
            mt_SetName[1].transform.parent.gameObject.SetActive(true);
            mt_SetName[1].text = EpicTales.s_Instance.getAffiliation(m_ProtoSoulStone.soulStoneElement.Affiliation2);
        }

        mt_MainOption.text = m_ProtoSoulStone.GetMainOptionText();

        // Rows are indexed in step with the stone's sub options, and a zero value hides its row;
        // rows past subOption.Length are not touched here.
        for (int i = 0; i < m_ProtoSoulStone.subOption.Length; i++) {
            if (m_ProtoSoulStone.subOption[i].Value == 0) {
                mt_SubOptionObj[i].SetActive(false);
            } else {
                mt_SubOptionObj[i].SetActive(true);
                // Example: an ability name "Attack" with value 12 shows as "Attack +12".
                mt_SubOption[i].text = string.Format("{0} +{1}",
                                                    EpicTales.s_Instance.getAbility(m_ProtoSoulStone.subOption[i].abilityType),
                                                    m_ProtoSoulStone.subOption[i].Value);
            }
        }
        // The set icons read affiliations from the proto data entry looked up by the stone's vnum,
        // not from soulStoneElement as the set names above do.
        m_SoulStoneElement = EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic[m_ProtoSoulStone.vnum];
        if(m_SoulStoneElement.Affiliation1 > 0) {
            mi_SetIcon[0].gameObject.SetActive(true);
            mi_SetIcon[0].sprite = EpicTales.s_Instance.getSoulStoneAffiliationIcon(m_SoulStoneElement.Affiliation1);
        }else {
            mi_SetIcon[0].gameObject.SetActive(false);
        }

        if(m_SoulStoneElement.Affiliation2 > 0) {
            mi_SetIcon[1].gameObject.SetActive(true);
            mi_SetIcon[1].sprite = EpicTales.s_Instance.getSoulStoneAffiliationIcon(m_SoulStoneElement.Affiliation2);
        }else {
            mi_SetIcon[1].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Only hides the popup; the cached stone is replaced on the next enable.
    /// </summary>
    public void ClickCancel() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Checks run in order, unlock first and then the reinforce cap; only when both pass is the
    /// stone passed to the reinforce popup and this popup hidden.
    /// </summary>
    public void ClickReinforce() {
        //해금 퀘스트 완료 체크
        if (!EpicTales.s_Instance.GetNormalAdventureClear(1001, 100109)) {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            // The translated message is formatted with 1 and 9 as its two arguments.
            UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 1, 9));
            return;
        }
        
        // Uses >= so a stone exactly at the cap already gets the notice instead of the reinforce
        // popup.
        if(m_ProtoSoulStone.totalReinforce >= Const.c_iMaxSoulStoneReinforce) {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(212));
            return;
        }

        UIManager.s_Instance.ShowPopup(POPUPNAME_E.SoulStoneReinforcePopup);
        UIManager.s_Instance.m_SoulStoneReinforcePopup.SettingPopup(m_ProtoSoulStone);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Unlike ClickReinforce, this popup stays active after opening the equip-out popup.
    /// </summary>
    public void ClickEquipOut() {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.SoulStoneEquipOutPopup);
        UIManager.s_Instance.m_SoulStoneEquipOutPopup.SettingPopup(UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().m_BaseObj, m_ProtoSoulStone.soulStoneElement.SoulStoneSlot, m_ProtoSoulStone);
    }

    public void ClickSell(){
    }
}
