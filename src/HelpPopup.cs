/*
 * Shows a help title and body chosen by the menu the popup was opened from, then puts the panel
 * back at its anchor.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpPopup : UIPopup
{
    public Text mt_Title;
    public Text mt_Body;

    public RectTransform rtf;

	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}

    //---------click event---------------
    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.HelpPopup);
    }

    //---------custom function------------
    public void SettingPopup(MENUNAME_E MenuKind)
    {
        // Menu kinds that are not listed get no branch, so the title and body keep whatever text
        // they held from the last opening.
        switch (MenuKind)
        {
            case MENUNAME_E.HeroStoryMenu:
                mt_Title.text = Translation.GetStr(58);//단테의 시련
                mt_Body.text = Translation.GetStr(15003);
                break;
            case MENUNAME_E.ArenaMenu:
                mt_Title.text = Translation.GetStr(9);//영웅 콜로세움
                mt_Body.text = Translation.GetStr(15002);
                break;
            // Fall-through cases: the dungeon lobby and the dungeon share one pair of texts, and
            // the same goes for the two abyss menus and the three golden island menus.
            case MENUNAME_E.DungeonLobbyMenu:
            case MENUNAME_E.DungeonMenu:
                mt_Title.text = Translation.GetStr(8);//던전
                mt_Body.text = Translation.GetStr(15001);
                break;
            case MENUNAME_E.AbyssMenu:
            case MENUNAME_E.AbyssReadyMenu:
                mt_Title.text = Translation.GetStr(10);//어비스
                mt_Body.text = Translation.GetStr(15004);
                break;
            case MENUNAME_E.GoldenIslandMenu:
            case MENUNAME_E.GoldenIslandSoloLeagueMenu:
            case MENUNAME_E.GoldenIslandGuildLeagueMenu:
                mt_Title.text = Translation.GetStr(2200);//황금섬
                mt_Body.text = Translation.GetStr(15006);
                break;
        }
        // Runs for every menu kind, matched or not, resetting the panel's anchored position to
        // zero.
        rtf.anchoredPosition3D = Vector3.zero;
    }
}
