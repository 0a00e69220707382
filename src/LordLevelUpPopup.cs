/*
 * Shows a lord level-up notice as a level panel, a function-open panel, or both in sequence,
 * chosen by LordLevelUpKind_E. SettingPopup stores kind and openKind in fields that the child
 * panels and their cells read back through UIManager, so they are set before any panel is filled.
 * Closing can open a banner popup once, driven by a flag on EpicTales.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LordLevelUpPopup : UIPopup
{
    public LordLevelUpInfo levelInfo;
    public FuncOpenInfo funcInfo;

    [HideInInspector]
    public LordLevelUpKind_E myKind;
    public eSystemOpenType openKind;

    /// <summary>
    /// type : 0-Level, 1-Func
    /// </summary>
    /// <param name="kind"></param>
    public void SettingPopup(LordLevelUpKind_E kind, eSystemOpenType openType = eSystemOpenType.None)
    {
        this.myKind = kind;
        this.openKind = openType;

        // Both panels start hidden so that only the chosen one shows.
        this.levelInfo.gameObject.SetActive(false);
        this.funcInfo.gameObject.SetActive(false);
        EpicTales.s_Instance.m_audioBoxMgr.PlayUISound(8, -1, false);

        switch (kind)
		{
            case LordLevelUpKind_E.LevelUp:
                this.levelInfo.gameObject.SetActive(true);
                levelInfo.SettingTab();
			break;
            case LordLevelUpKind_E.Func:
                this.funcInfo.gameObject.SetActive(true);
                // Act1Stage8 opens two functions, so two cells are shown; every other openKind
                // uses one.
                if(openKind == eSystemOpenType.Act1Stage8)
                {
                    funcInfo.SettingTab(2);
                }
                else
                {
                    funcInfo.SettingTab(1);
                }
                break;
            case LordLevelUpKind_E.All:
                StartCoroutine(CoShowAllPopup());
                break;
        }
    }

    private IEnumerator CoShowAllPopup()
    {
        this.levelInfo.gameObject.SetActive(true);
        levelInfo.SettingTab();

        // Waits each frame until the level panel is hidden, normally by its own HidePopup, and
        // only then shows the function panel.
        while(levelInfo.gameObject.activeSelf)
        {
            yield return null;
        }

        this.funcInfo.gameObject.SetActive(true);
        if (openKind == eSystemOpenType.Act1Stage8)
        {
            funcInfo.SettingTab(2);
        }
        else
        {
            funcInfo.SettingTab(1);
        }
    }

	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup (POPUPNAME_E.LordLevelUpPopup);

        // The flag is cleared before the banner opens, so the banner opens only once each time the
        // flag is set.
        if(EpicTales.s_Instance.m_LordLevelUpPack)
        {
            EpicTales.s_Instance.m_LordLevelUpPack = false;
            UIManager.s_Instance.OpenLevelUpBannerPopup();
        }
    }
}
