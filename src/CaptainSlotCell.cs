/*
 * Fills one captain display slot from a BaseObj. The icon, upgrade frame, class icon, level, star
 * grade and grade number come from the character's fields through EpicTales lookups, and the name
 * and battle power are placed into localized format strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class CaptainSlotCell : MonoBehaviour
{
    public Image heroIcon;
    public Image gradeFrame;
    public Image battleTypeIcon;
    public Image starGradeIcon;
    public UIImageFont lvFont;
    public Text gradeText;

    public LocalizedText captainName;
    public LocalizedText captainPower;

    public void SetUp( BaseObj setCharacter )
    {
        heroIcon.sprite = EpicTales.s_Instance.getHeroIcon( setCharacter.heroElement.heroIcon );
        gradeFrame.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG( setCharacter.m_iUpgrade );
        battleTypeIcon.sprite = EpicTales.s_Instance.getHeroClassIcon( setCharacter.heroElement.heroClass );
        lvFont.SetText( setCharacter.m_iHeroLevel.ToString() );
        starGradeIcon.sprite = EpicTales.s_Instance.getHeroGradeOneStarIcon( setCharacter.m_iGrade );
        gradeText.text = setCharacter.m_iGrade.ToString();

        // Translation strings 2211 and 2212 are used as format strings, so each needs a {0} slot
        // for its value.
        captainName.text = string.Format( Translation.GetStr(2211), setCharacter.m_sHeroName ); // 대장 캐릭터 이름
        captainPower.text = string.Format( Translation.GetStr(2212), setCharacter.GetBattlePower() ); // 대장 캐릭터 전투력
    }
}
