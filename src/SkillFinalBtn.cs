/*
 * Toggles whether the final-skill effect is shown, keeping the choice in the static bSkillFinalEff
 * and BattleMgr.m_bSkillFinalEff and saving it under "SkillFinal" as 0 or 1. While
 * m_iFinalSkillTime is positive, a click only changes the stored choice and icon, and Update
 * copies it into BattleMgr once the timer is zero or below. Otherwise the click applies at once
 * and shows a help message. The button is hidden in tutorial stages.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillFinalBtn : MonoBehaviour
{
    public Image skillFinalBtn;
    public Sprite skillFinalOnImg;
    public Sprite skillFinalOffImg;

    public GameObject lightImg;

    public BattleHelpInfo descObj;
    public Text descText;

    /// <summary>
    /// Static, so every instance shares the pending choice; Start reloads it from BattleMgr.
    /// </summary>
    static bool bSkillFinalEff = true;

    // Use this for initialization
    void Start()
    {
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial)
        {
            gameObject.SetActive(false);
        }

        bSkillFinalEff = BattleMgr.s_Instance.m_bSkillFinalEff;
        if (bSkillFinalEff)
        {
            skillFinalBtn.sprite = skillFinalOnImg;
            lightImg.SetActive(true);
        }
        else
        {
            skillFinalBtn.sprite = skillFinalOffImg;
            lightImg.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Deferred apply of a choice made while a final skill was running.
        if (BattleMgr.s_Instance.m_iFinalSkillTime <= 0f && BattleMgr.s_Instance.m_bSkillFinalEff != bSkillFinalEff)
        {
            BattleMgr.s_Instance.m_bSkillFinalEff = bSkillFinalEff;
        }

        // A difference left here means the timer is still running, so the icon is redrawn from the
        // pending choice each frame.
        if (BattleMgr.s_Instance.m_bSkillFinalEff != bSkillFinalEff)
        {
            if (bSkillFinalEff)
            {
                skillFinalBtn.sprite = skillFinalOnImg;
                lightImg.SetActive(true);
            }
            else
            {
                skillFinalBtn.sprite = skillFinalOffImg;
                lightImg.SetActive(false);
            }
        }
    }

    public void OnClick()
    {
        if (BattleMgr.s_Instance.IsGameOver())
            return;

        if (BattleMgr.s_Instance.m_iFinalSkillTime > 0f)
        {
            if (bSkillFinalEff)
            {
                bSkillFinalEff = false;

                skillFinalBtn.sprite = skillFinalOffImg;
                lightImg.SetActive(false);
            }
            else
            {
                bSkillFinalEff = true;

                skillFinalBtn.sprite = skillFinalOnImg;
                lightImg.SetActive(true);
            }
            PlayerPrefsMgr.SaveValue("SkillFinal", System.Convert.ToInt32(bSkillFinalEff));
        }
        else
        {
            if (bSkillFinalEff)
            {
                bSkillFinalEff = false;

                BattleMgr.s_Instance.m_bSkillFinalEff = bSkillFinalEff;

                skillFinalBtn.sprite = skillFinalOffImg;
                lightImg.SetActive(false);

                ShowDesc(false);
            }
            else
            {
                bSkillFinalEff = true;

                BattleMgr.s_Instance.m_bSkillFinalEff = bSkillFinalEff;

                skillFinalBtn.sprite = skillFinalOnImg;
                lightImg.SetActive(true);

                ShowDesc(true);
            }
            PlayerPrefsMgr.SaveValue("SkillFinal", System.Convert.ToInt32(bSkillFinalEff));
        }
    }

    /// <summary>
    /// bOn picks the string id shown in the help panel, 444 when on and 445 when off.
    /// </summary>
    void ShowDesc(bool bOn)
    {
        if (descObj == null)
            return;
        if (bOn)
        {
            descText.text = Translation.GetStr(444);
        }
        else
        {
            descText.text = Translation.GetStr(445);
        }
        descObj.ShowHelpInfo(1f);
    }
}
