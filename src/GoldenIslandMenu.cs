/*
 * Golden Island mode menu whose intro button layout and solo rank layout replace each other. Show
 * and SettingMenu both open the solo rank view and fill its race icon and text from EpicTales'
 * solo race type. The league buttons open their own menus, and the guild rank and island buttons
 * show notice string 119. It also creates the race info popup on first use and switches the reward
 * info buttons between open and closed sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldenIslandMenu : UIMenu 
{
    public GameObject introButtonLayout;

    public GameObject SoloRankLayout;
    public GameObject GuildRankLayout;

    public Image[] rewardInfoPopupBtns;
    public Sprite open;
    public Sprite close;

    public Image soloRankRaceIcon;
    public LocalizedText soloRankRaceText;

    public Image guildRankRaceIcon;

    public LocalizedText challengeText;
    public LocalizedText IntroMyRank;

    public LocalizedText ticket;

    public void ClickSoloLeague()
    {
        UIManager.s_Instance.ShowMenu(MENUNAME_E.GoldenIslandSoloLeagueMenu);
    }

    public void ClickGuildLeague()
    {
        UIManager.s_Instance.ShowMenu(MENUNAME_E.GoldenIslandGuildLeagueMenu);
    }

    public void CloseSoloRank()
    {
        introButtonLayout.SetActive(true);
        SoloRankLayout.SetActive(false);
    }

    public void IntoSoloRank()
    {
        introButtonLayout.SetActive(false);
        SoloRankLayout.SetActive(true);

        soloRankRaceIcon.sprite = EpicTales.s_Instance.getHeroHexagonRaceIcon(EpicTales.s_Instance.m_goldenIslandSoloRaceType);
        soloRankRaceText.text = EpicTales.s_Instance.getRaceText(EpicTales.s_Instance.m_goldenIslandSoloRaceType);

        // The ticket count is set to "0" and its parent object hidden, so the solo rank view shows
        // no ticket display.
        ticket.text = "0";

        ticket.transform.parent.gameObject.SetActive(false);
    }

    public void IntoGuildRank()
    {
        // Shows the notice and hides the guild league menu; nothing happens when EpicTales has no
        // instance.
        if (EpicTales.s_Instance != null)
        {
            UIManager.s_Instance.ShowPopup( POPUPNAME_E.NoticePopup, false );
            UIManager.s_Instance.m_NoticePopup.Setting( Translation.GetStr(119) );

            UIManager.s_Instance.HideMenu(MENUNAME_E.GoldenIslandGuildLeagueMenu);
        }
        
    }

    public void ShowWeeklyRaceInfo()
    {
        // The prefab is loaded and instantiated only the first time; later calls reuse the
        // instance cached on UIManager.
        if ( UIManager.s_Instance.m_HeroPlaceRaceInfoPopup == null )
        {
            GameObject popup = BundleResources.Load<GameObject>("Prefabs/UI/Menu/HeroPlaceRaceInfoPopup");
            GameObject obj = (GameObject)Instantiate(popup, Vector3.zero, Quaternion.identity);

            UIManager.s_Instance.m_HeroPlaceRaceInfoPopup = obj.GetComponent<HeroPlaceRaceInfoPopup>();
        }
        UIManager.s_Instance.m_HeroPlaceRaceInfoPopup.gameObject.SetActive(true);
        // The popup is set up with the Beast race.
        UIManager.s_Instance.m_HeroPlaceRaceInfoPopup.SettingPopup( eHeroRace.Beast, false );
    }

    public override void Show() 
    {
        base.Show();
        IntoSoloRank();
    }

    public void SettingMenu() {
        IntoSoloRank();
    }

    public void ClickBeforeRanking()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.GoldenIslandBeforeRankingPopup,false);
    }

    public void ClickBattleReady()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.GoldenIslandReadyPopup, false );
    }

    public void CnageRewardPoupToggle(int idx)
    {
        // Every button is reset to the closed sprite before idx is set open, so exactly one shows
        // open; idx must be a valid index into rewardInfoPopupBtns.
        for (int i = 0; i < rewardInfoPopupBtns.Length; i++)
        {
            rewardInfoPopupBtns[i].sprite = close;
        }
        rewardInfoPopupBtns[idx].sprite = open;
    }

    public void ClickIsland( int idx )
    {
        UIManager.s_Instance.ShowPopup( POPUPNAME_E.NoticePopup, false );
        UIManager.s_Instance.m_NoticePopup.Setting( Translation.GetStr(119) );
    }
}
