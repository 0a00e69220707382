/*
 * Fills one arena lineup slot from a hero number. A value of 0 or -1 shows the empty-slot marker.
 * Any other value is looked up in the shared object table to set the hero icon, upgrade frame,
 * level digits, grade star, grade text and class icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaEntryCell : MonoBehaviour
{
    public Image heroIcon;
    public GameObject noSelect;
    public Image cellFrame;
    public Image classIcon;
    public AutoMakeSpriteNumber levelNumSprite;
    public Text gradeText;
    public Image starImage;

    int vnum = 0;

    public void SetHeroIcon(int vnum)
    {
        this.vnum = vnum;
        if (vnum == -1 || vnum == 0)
        {
            noSelect.SetActive(true);
        }
        else
        {
            noSelect.SetActive(false);
            BaseObj obj = EpicTales.s_Instance.baseObjDic[vnum];
            heroIcon.sprite = EpicTales.s_Instance.getHeroIcon(obj.heroElement.heroIcon);
            cellFrame.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG(obj.m_iUpgrade);
            int levelNum = obj.m_iHeroLevel;
            // Offline, the level shown is a random value from 1 to 99, because the int overload of
            // Random.Range excludes its upper bound.
            if (NetworkMgr.IsConnected() == false)
                levelNum = UnityEngine.Random.Range(1, 100);
            levelNumSprite.SetSpriteNumber(levelNum);
            starImage.sprite = EpicTales.s_Instance.getHeroGradeOneStarIcon(obj.m_iGrade);

            // Grade 0 hides the grade number but still sets the star sprite above.
            if (obj.m_iGrade == 0)
            {
                gradeText.gameObject.SetActive(false);
            }
            else
            {
                gradeText.gameObject.SetActive(true);
                int grade = obj.m_iGrade;
                gradeText.text = grade.ToString();
            }
            classIcon.sprite = EpicTales.s_Instance.getHeroClassIcon(obj.m_eHeroClass);
        }
    }
}
