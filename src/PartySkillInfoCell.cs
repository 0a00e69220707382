/*
 * Draws one row of the party skill list: the hero's icon and one line of party skill text, both
 * taken from the PartySkillInfoCellInfo passed in through OnVisible.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartySkillInfoCell : MonoBehaviour
{
	public Image frame;
	public Image charIcon;
    public Text partySkillInfoText;	

    private PartySkillInfoCellInfo myInfo;

	public void OnVisible(PartySkillInfoCellInfo info)
	{
        myInfo = info;
        SettingCell();
    }

    void SettingCell()
    {
        SetCharIcon();
        SetPartySkillInfoText();
    }

    void SetPartySkillInfoText()
    {
        partySkillInfoText.text = myInfo.partySkillInfo;
    }

    void SetCharIcon()
    {
        // Grade 5 and above uses the vnum's own heroElementDic icon; lower grades use the entry at
        // vNum + 2000.
        if (myInfo.grade >= 5)
            charIcon.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.vNum].heroIcon);
        else
            charIcon.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.vNum + 2000].heroIcon);
    }    
}
