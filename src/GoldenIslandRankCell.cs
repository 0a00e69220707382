/*
 * GoldenIslandRankInfo carries one ranking row, and GoldenIslandRankCell draws it. The cell shows
 * a badge chosen by rank, the rank, the name, the score in a localized format, and a level label
 * and frame except for type 1. It also shows a hero icon or a guild mark, depending on type.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldenIslandRankInfo
{
    public int rank;
    public int type;
    public string name;
    public int level;
    public long score;
    public int iconNum;


    public GoldenIslandRankInfo(int _rank)
    {
        rank = _rank;
    }
}

public class GoldenIslandRankCell : MonoBehaviour
{
    public Image heroIcon;
    public Image rankBg;
    public Text rank;
    public Text lordLv;
    public LocalizedText rankerNickname;
    public Text score;
    public Image frame;

    public void OnVisible(GoldenIslandRankInfo rankerInfo)
    {
        Sprite rankBgSprite = null;
        // Ranks 1 to 4 get their own badge; every other value, including 0 and ranks of 5 and
        // beyond, uses badge 5.
        switch (rankerInfo.rank)
        {
            case 1:
                rankBgSprite = EpicTales.s_Instance.getArenaRankerBadgeIcon(1);
                break;
            case 2:
                rankBgSprite = EpicTales.s_Instance.getArenaRankerBadgeIcon(2);
                break;
            case 3:
                rankBgSprite = EpicTales.s_Instance.getArenaRankerBadgeIcon(3);
                break;
            case 4:
                rankBgSprite = EpicTales.s_Instance.getArenaRankerBadgeIcon(4);
                break;
            default:
                rankBgSprite = EpicTales.s_Instance.getArenaRankerBadgeIcon(5);
                break;
        }
        rankBg.sprite = rankBgSprite;
        
        rank.text = rankerInfo.rank.ToString();
        rankerNickname.text = rankerInfo.name;
        score.text = string.Format(Translation.GetStr(2277), rankerInfo.score.ToString());

        if (rankerInfo.type == 1)
        {
            lordLv.gameObject.SetActive(false);
            frame.gameObject.SetActive(false);
        }
        else
        {
            lordLv.gameObject.SetActive(true);
            frame.gameObject.SetActive(true);
            lordLv.text = rankerInfo.level.ToString();
            // The second assignment wins, so the label reads "Lv.12" for level 12.
            lordLv.text = "Lv." + rankerInfo.level;
        }

        //0이면 직업
        //1이면 ㄹpc
        //2면 길드
        if (rankerInfo.type == 0)
        {
            //직업 아이콘 프로토에 없음
            if (rankerInfo.iconNum != 0)
            heroIcon.sprite = EpicTales.s_Instance.getHeroIcon(rankerInfo.iconNum);
        }
        else
        {
            // Types other than 0 use the guild mark; an iconNum of 0 in either branch leaves
            // whatever sprite the Image already had.
            if (rankerInfo.iconNum != 0)
            heroIcon.sprite = EpicTales.s_Instance.getGuildMarkIcon(rankerInfo.iconNum);
        }

    }

    public void OnVisible(int i )
    {

    }
}
