/*
 * Binds every button in skillBtn to one character and sets up its portrait. InitSkillUI sets each
 * button's index, hero icon, grade or seed image and frame, and re-enables its Button;
 * InitAutoSkillUI only sets the index and the name label.
 */
using UnityEngine;
using UnityEngine.UI;
public class SkillUIMgr : MonoBehaviour
{
    public SkillBtn[] skillBtn;

    public Text charName;

    public GameObject silenceIndi;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitSkillUI(int idx, string name, int icon, int grade)
    {
        for (int i = 0; i < skillBtn.Length; i++)
        {
            skillBtn[i].iIdx = idx;
            if (skillBtn[i].mi_HeroIcon != null)
            {
                skillBtn[i].mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(icon);
            }
            // mi_HeroSeed and mi_HeroFrame are used without null checks in this block, so a button
            // with a grade image must have both assigned.
            if (skillBtn[i].mi_HeroGrade != null)
            {
                // Grade 0 shows the seed image instead of a grade icon; any other grade below 5,
                // negatives included, shows its grade icon; both use Avatar_Frame, while grade 5
                // and above switch to HeroFrame. For example, grade 3 gets grade icon 3 on
                // Avatar_Frame.
                if (grade < 5)
                {
                    if (grade == 0)
                    {
                        skillBtn[i].mi_HeroGrade.gameObject.SetActive(false);
                        skillBtn[i].mi_HeroSeed.gameObject.SetActive(true);
                    }
                    else
                    {
                        skillBtn[i].mi_HeroGrade.gameObject.SetActive(true);
                        skillBtn[i].mi_HeroSeed.gameObject.SetActive(false);
                        skillBtn[i].mi_HeroGrade.sprite = EpicTales.s_Instance.getHeroGradeIcon(grade);
                    }
                    skillBtn[i].mi_HeroFrame.sprite = BundleResources.Load<Sprite>("Texture/Battle/Avatar_Frame");
                }
                else
                {
                    skillBtn[i].mi_HeroGrade.gameObject.SetActive(true);
                    skillBtn[i].mi_HeroSeed.gameObject.SetActive(false);
                    skillBtn[i].mi_HeroGrade.sprite = EpicTales.s_Instance.getHeroGradeIcon(grade);
                    skillBtn[i].mi_HeroFrame.sprite = BundleResources.Load<Sprite>("Texture/Battle/HeroFrame");
                }
            }

            if (skillBtn[i].btn != null)
            {
                if (!skillBtn[i].btn.interactable)
                {
                    skillBtn[i].btn.interactable = true;
                }
            }
        }

        // Unity's object-to-bool conversion makes this false for a missing or destroyed Text.
        if (charName)
            charName.text = name;
    }

    public void InitAutoSkillUI(int idx, string name)
    {
        for (int i = 0; i < skillBtn.Length; i++)
        {
            skillBtn[i].iIdx = idx;
        }

        if (charName)
            charName.text = name;
    }
}
