/*
 * Fills one battle-log row: OnVisible stores the row's data, then SettingCell picks the hero icon
 * and writes the damage, heal and kill counts into the text fields.
 */
using UnityEngine;

using UnityEngine.UI;
using SimpleJson;

public class RewardBattleLogCell : MonoBehaviour
{
    public Image icon;
    public Image frame;
    public Text dmgText;
    public Text healText;
    public Text killText;

    RewardBattleLogCellInfo myInfo;

    public RewardBattleLogCell()
    {
        return;
    }

    public void OnVisible(RewardBattleLogCellInfo info)
    {
        myInfo = info;
        SettingCell();
    }

    void SettingCell()
    {
        // Heroes of grade 5 or more use the icon entry keyed by their own vNum; lower grades look
        // up vNum + 2000 instead, so vNum 101 at grade 3 reads entry 2101.
        if (EpicTales.s_Instance.baseObjDic[myInfo.vNum].m_iGrade >= 5)
            icon.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.vNum].heroIcon);
        else
            icon.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.vNum + 2000].heroIcon);

        dmgText.text = myInfo.dmg.ToString();
        healText.text = myInfo.heal.ToString();
        killText.text = myInfo.kill.ToString();
    }
}
