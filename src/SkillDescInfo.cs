/*
 * Shows a skill's icon, translated name and description, then hides itself after a countdown
 * measured with TimeManager.realtimeSinceStartup, so a frozen timeScale does not stop it; Update
 * only hides when timeScale is exactly 1 or 0.2.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillDescInfo : MonoBehaviour
{
    public Image icon;
    public Text skillName;
    public Text skillDesc;

    private float viewTime = 0f;
    private float lastRealTime;

    void Start()
    {

    }

    void Update()
    {
        viewTime -= TimeManager.realtimeSinceStartup - lastRealTime;
        if (viewTime <= 0f)
        {
            if (Time.timeScale == 1f || Time.timeScale == 0.2f)
                HideInfo();
        }
        lastRealTime = TimeManager.realtimeSinceStartup;
    }

    public void ShowInfo(ProtoSkill skill, bool bDown = true)
    {
        icon.sprite = EpicTales.s_Instance.getSkillIcon(skill.m_skillIcon);
        skillName.text = Translation.GetStr(skill.m_iSkillNameID);
        skillDesc.text = Translation.GetStr(skill.m_iSkillDescriptID);
        if (bDown)
            viewTime = 1.5f;
        else
            viewTime = float.MaxValue;
        // Reset here because Update does not run while the object is inactive, and a stale value
        // would use up the countdown at once.
        lastRealTime = TimeManager.realtimeSinceStartup;
        gameObject.SetActive(true);
    }

    public void HideInfo()
    {
        gameObject.SetActive(false);
    }
}
