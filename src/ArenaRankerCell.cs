/*
 * Fills one arena ranking row from an Arena record and lets a click on the row toggle that
 * ranker's party detail in the ranking popup. OnVisible stores the record, and ShowDetailPartyInfo
 * later passes it with the row's RectTransform and the cell itself. The popup reads
 * CurrentVisibleInfo each frame to notice when the scroller has reused the cell for another
 * ranker.
 */
using UnityEngine;
using UnityEngine.UI;
using ArenaSystem;

public class ArenaRankerCell : MonoBehaviour {

	public Image heroIcon;
	public Image rankBg;
	public Text rank;
	public Text lordLv;
	public LocalizedText rankerNickname;
	public AutoMakeSpriteNumber power;

	private Arena _visibleInfo;
	public Arena CurrentVisibleInfo{ get { return _visibleInfo; } }

	private RectTransform rectTrans;

	void Staart()
	{
		rectTrans = transform.GetComponent<RectTransform> ();
	}

	public void OnVisible(Arena rankerInfo)
	{
		_visibleInfo = rankerInfo;

		rank.text = rankerInfo.Rank.ToString ();

		Sprite rankBgSprite = null;
		// Ranks 1 to 4 each get their own badge, and any other rank uses badge 5. For example,
		// rank 2 gets badge 2, while rank 17 or rank 0 gets badge 5.
		switch (rankerInfo.Rank)
		{
		case 1: rankBgSprite = EpicTales.s_Instance.getArenaRankerBadgeIcon (1); break;
		case 2: rankBgSprite = EpicTales.s_Instance.getArenaRankerBadgeIcon (2); break;
		case 3: rankBgSprite = EpicTales.s_Instance.getArenaRankerBadgeIcon (3); break;
		case 4: rankBgSprite = EpicTales.s_Instance.getArenaRankerBadgeIcon (4); break;
		default: rankBgSprite = EpicTales.s_Instance.getArenaRankerBadgeIcon (5); break;
		}
		this.rankBg.sprite = rankBgSprite;
		
		rankerNickname.text = rankerInfo.PlayerName;
		power.SetSpriteNumber (rankerInfo.BattlePower, false);

		heroIcon.sprite = EpicTales.s_Instance.getHeroIcon( EpicTales.s_Instance.m_protoDataMgr.heroElementDic [rankerInfo.LordIcon].heroIcon);
		lordLv.text = "Lv." + rankerInfo.LordLevel;

	}

	public void ShowDetailPartyInfo()
	{
		// The RectTransform is fetched on first use if it is not set yet.
		if (rectTrans == null) {
			rectTrans = transform.GetComponent<RectTransform> ();
		}

		UIManager.s_Instance.m_RankingListPoup.ShowDetailRankerInfo (_visibleInfo,rectTrans,this);
	}
}
